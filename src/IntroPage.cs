/*
 * A shared intro page runs its intro storyboard when loaded. When the storyboard completes or Skip
 * is pressed, it moves the stored player on to the first transition page through the root
 * PageManager.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;
using System.Windows.Browser;

namespace PAJ.SL
{
    public partial class IntroPage : UserControl
    {
        private static UserControl _instance;
        private Player _player;

        public Player CurrentPlayer
        {
            get { return _player; }
            set { _player = value; }
        }

        private IntroPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One instance is created and reused, and every call sets CurrentPlayer, so a new game's
        /// player replaces the previous one.
        /// </summary>
        public static UserControl GetInstance(Player player)
        {
            if (_instance == null)
            {
                _instance = new IntroPage();
            }
            (_instance as IntroPage).CurrentPlayer = player;
            return _instance;
        }

        private void OnBtnSkipClick(object sender, RoutedEventArgs e)
        {
            // Stopping the storyboard before the swap keeps the completion handler from navigating
            // again.
            StoryboardIntro.Stop();

            (Application.Current.RootVisual as PageManager).ChangePage(FirstTransitionPage.GetInstance(CurrentPlayer));
        }

        private void OnStoryboardIntroCompleted(object sender, EventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(FirstTransitionPage.GetInstance(CurrentPlayer));
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            // Because the page is reused, this runs on every visit and replays the intro.
            StoryboardIntro.Begin();
        }
    }
}
