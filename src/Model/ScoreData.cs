namespace PAJ.WP7.Model
{
    /// <summary>
    /// One row of the highscore list.
    /// </summary>
    public class ScoreData
    {
        public string Rank { get; set; }
        public string Name { get; set; }
        public string Time { get; set; }
        public int Score { get; set; }
    }
}
