/*
 * A second story screen built the same way. Its storyboard starts each time the layout root loads.
 * Natural completion and the skip button both send the stored CurrentPlayer to the game page
 * through the root PageManager. Each GetInstance call overwrites CurrentPlayer on the one cached
 * instance, so callers must pass the current player every time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class ThirdTransitionPage : UserControl
    {

        #region Singleton Implementation
        private Player _currentPlayer;
        public Player CurrentPlayer
        {
            get { return _currentPlayer; }
            set { _currentPlayer = value; }
        }
        private static UserControl _instance;
        private ThirdTransitionPage()
        {
            InitializeComponent();
        }
        public static UserControl GetInstance(Player player)
        {
            if (_instance == null)
                _instance = new ThirdTransitionPage();
            ((ThirdTransitionPage)_instance).CurrentPlayer = player;
            return _instance;
        }
        #endregion

        private void OnBtnSkipClick(object sender, RoutedEventArgs e)
        {
            // The storyboard is halted before leaving, so a skipped story does not go on animating
            // on the reused page.
            StoryboardStory.Stop();
            ((PageManager)Application.Current.RootVisual).ChangePage(GamePage.GetInstance(CurrentPlayer));
        }

        private void OnStoryboardStoryCompleted(object sender, EventArgs e)
        {
            ((PageManager)Application.Current.RootVisual).ChangePage(GamePage.GetInstance(CurrentPlayer));
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            StoryboardStory.Begin();
        }
    }
}
