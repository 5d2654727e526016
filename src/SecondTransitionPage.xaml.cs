/*
 * Plays a story storyboard when the layout root loads, then opens the game page for the stored
 * player. This happens either when the storyboard completes or when skip is pressed. The cached
 * page's CurrentPlayer is replaced on every GetInstance call, so the game receives the player
 * passed in most recently. Both exits hand the same player to GamePage.GetInstance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class SecondTransitionPage : UserControl
    {
        #region Singleton Implementation
        private Player _currentPlayer;
        public Player CurrentPlayer
        {
            get { return _currentPlayer; }
            set { _currentPlayer = value; }
        }
        private static UserControl _instance;
        private SecondTransitionPage()
        {
            InitializeComponent();
        }
        public static UserControl GetInstance(Player player) {
            if (_instance == null)
                _instance = new SecondTransitionPage();
            ((SecondTransitionPage)_instance).CurrentPlayer = player;
            return _instance;
        }
        #endregion
        private void OnBtnSkipClick(object sender, RoutedEventArgs e)
        {
            // Skip stops the storyboard before switching pages, so the animation does not keep
            // running on the cached page.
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
