/*
 * A single shared ending page plays its story storyboard when loaded. When the storyboard finishes
 * or Skip is pressed, it hands the current player on to the result page through the root
 * PageManager.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class EndingPage : UserControl
    {
        private static UserControl _instance;
        private Player _player;

        public Player CurrentPlayer
        {
            get { return _player; }
            set { _player = value; }
        }

        private EndingPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The page is created once and reused, and each call replaces CurrentPlayer, so the last
        /// caller's player is the one passed on.
        /// </summary>
        public static UserControl GetInstance(Player player)
        {
            if (_instance == null)
            {
                _instance = new EndingPage();
            }
            (_instance as EndingPage).CurrentPlayer = player;
            return _instance;
        }

        private void OnBtnSkipClick(object sender, RoutedEventArgs e)
        {
            // The storyboard is halted before the page is swapped out, so its completion handler
            // does not navigate a second time.
            StoryboardStory.Stop();

            (Application.Current.RootVisual as PageManager).ChangePage(ResultPage.GetInstance(CurrentPlayer));
        }

        private void OnStoryboardStoryCompleted(object sender, EventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(ResultPage.GetInstance(CurrentPlayer));
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the reused page is added back, so the story restarts on every
            // visit.
            StoryboardStory.Begin();
        }

    }
}
