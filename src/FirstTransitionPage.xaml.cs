/*
 * Plays an intro storyboard for a player and then moves to the game page for that player through
 * the root PageManager, either when the storyboard completes or when the skip button is pressed.
 * One page instance is shared and reused, with its player replaced on each request.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class FirstTransitionPage
    {
        /// <summary>
        /// Created lazily by GetInstance and kept for the whole application.
        /// </summary>
        private static UserControl _instance;
        private Player _currentPlayer;

        public Player CurrentPlayer
        {
            get
            {
                return _currentPlayer;
            }
            set
            {
                _currentPlayer = value;
            }
        }

        private FirstTransitionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reuses the existing page, so a later call overwrites the player set by an earlier one.
        /// </summary>
        public static UserControl GetInstance(Player player)
        {
            if (_instance == null)
            {
                _instance = new FirstTransitionPage();
            }

            ((FirstTransitionPage)_instance).CurrentPlayer = player;
            
            return _instance;
        }

        private void OnBtnSkipClick(object sender, RoutedEventArgs e)
        {
            StoryboardStory.Stop();
            PageManager manager = (PageManager)Application.Current.RootVisual;
            manager.ChangePage(GamePage.GetInstance(CurrentPlayer));
        }

        private void OnStoryboardStoryCompleted(object sender, EventArgs e)
        {
            PageManager manager = (PageManager)Application.Current.RootVisual;
            manager.ChangePage(GamePage.GetInstance(CurrentPlayer));
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            StoryboardStory.Begin();
        }
    }
}
