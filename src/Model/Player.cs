namespace PAJ.WP7.Model
{
    /// <summary>
    /// The one playing: the score carries over from level to level, and a level is complete once
    /// the score reaches 50 for each level played.
    /// </summary>
    public class Player
    {
        private int _level = 1;
        private int _score;

        public string Name { get; set; }

        public int Score
        {
            get { return _score; }
        }

        public int Level
        {
            get { return _level; }
        }

        /// <summary>
        /// The seconds a level lasts.
        /// </summary>
        public int GameTime
        {
            get { return 60; }
        }

        /// <summary>
        /// What a hit earns.
        /// </summary>
        public int AdditionalScore
        {
            get { return 10; }
        }

        /// <summary>
        /// What a wrong tap costs.
        /// </summary>
        public int SubtractionScore
        {
            get { return 5; }
        }

        public bool IsCompleteLevel
        {
            get { return _score >= 50 * _level; }
        }

        public void NextLevel()
        {
            _level++;
        }

        public void AddScore(int score)
        {
            _score += score;
        }

        public void SubtractScore(int score)
        {
            _score -= score;
        }
    }
}
