namespace PAJ.WP7.Model
{
    /// <summary>
    /// The countdown of a level.
    /// </summary>
    public class Time
    {
        private int _gameTime;
        private int _second;

        /// <summary>
        /// Setting it starts a countdown of that many seconds.
        /// </summary>
        public int GameTime
        {
            get { return _gameTime; }
            set
            {
                _gameTime = value;
                _second = value;
            }
        }

        /// <summary>
        /// The seconds left, as text.
        /// </summary>
        public string Second
        {
            get { return _second.ToString(); }
        }

        public bool IsTimeUp
        {
            get { return _second == 0; }
        }

        /// <summary>
        /// Takes one second off, not below 0.
        /// </summary>
        public void Update()
        {
            if (_second > 0) _second--;
        }
    }
}
