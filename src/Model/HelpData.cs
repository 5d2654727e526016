namespace PAJ.SL.Model
{
    /// <summary>
    /// One row of the help list: an aksara and its Latin syllable.
    /// </summary>
    public class HelpData
    {
        public string Symbol { get; set; }
        public string Word { get; set; }
    }
}
