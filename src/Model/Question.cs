using System.Collections.Generic;

namespace PAJ.WP7.Model
{
    /// <summary>
    /// A word of aksara for the player to spell, one syllable at a time.
    /// </summary>
    public class Question
    {
        public delegate void NotifyChangedEventHandler(object sender, NotifyChangedEventArgs args);

        public event NotifyChangedEventHandler NotifyChanged;

        /// <summary>
        /// The 20 basic syllables in hanacaraka order, spelled as the keys' Tags: each level adds a row.
        /// </summary>
        public static readonly string[][] WordTable =
        {
            new string[] { "ha", "na", "ca", "ra", "ka" },
            new string[] { "da", "ta", "sa", "wa", "la" },
            new string[] { "pa", "dha", "ja", "ya", "nya" },
            new string[] { "ma", "ga", "ba", "tha", "nga" }
        };

        /// <summary>
        /// Each syllable's Javanese letter, in the same place as in WordTable.
        /// </summary>
        public static readonly string[][] WordToAksaraTable =
        {
            new string[] { "ꦲ", "ꦤ", "ꦕ", "ꦫ", "ꦏ" },
            new string[] { "ꦢ", "ꦠ", "ꦱ", "ꦮ", "ꦭ" },
            new string[] { "ꦥ", "ꦝ", "ꦗ", "ꦪ", "ꦚ" },
            new string[] { "ꦩ", "ꦒ", "ꦧ", "ꦛ", "ꦔ" }
        };

        private static readonly System.Random _random = new System.Random();
        private readonly List<int> _syllables = new List<int>();
        private readonly List<bool> _answered = new List<bool>();

        public int Count
        {
            get { return _syllables.Count; }
        }

        /// <summary>
        /// A new question of 3 to 2 + 2 × level syllables, each from the first five of every level's row.
        /// </summary>
        public void Random(int level)
        {
            _syllables.Clear();
            _answered.Clear();
            int count = _random.Next(3, 3 + 2 * level);
            for (int i = 0; i < count; i++)
            {
                _syllables.Add(_random.Next(5 * level));
                _answered.Add(false);
            }
            OnNotifyChanged();
        }

        /// <summary>
        /// The aksara of syllable i.
        /// </summary>
        public string GetWord(int i)
        {
            return WordToAksaraTable[_syllables[i] / 5][_syllables[i] % 5];
        }

        /// <summary>
        /// Whether syllable i is the given Latin syllable; false past the question's end.
        /// </summary>
        public bool IsCorrect(int i, string word)
        {
            return i < Count && WordTable[_syllables[i] / 5][_syllables[i] % 5] == word;
        }

        public bool IsAnswered(int i)
        {
            return _answered[i];
        }

        public void SetAnswered(int i)
        {
            _answered[i] = true;
            OnNotifyChanged();
        }

        public void ResetAnswered()
        {
            for (int i = 0; i < _answered.Count; i++) _answered[i] = false;
            OnNotifyChanged();
        }

        private void OnNotifyChanged()
        {
            if (NotifyChanged != null)
            {
                NotifyChanged(this, new NotifyChangedEventArgs());
            }
        }
    }
}
