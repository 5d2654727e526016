/*
 * A shared transition page plays its story once loaded. On completion or on Skip, it passes the
 * stored player to the game page through the root PageManager, which also switches the music for
 * that page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class FourthTransitionPage : UserControl
    {
        private static UserControl _instance;

        public Player CurrentPlayer
        {
            get; set;
        }

        private FourthTransitionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the one cached instance, creating it on first use and overwriting its
        /// CurrentPlayer on every call.
        /// </summary>
        public static UserControl GetInstance(Player player)
        {
            if (_instance == null)
            {
                _instance = new FourthTransitionPage();
            }
            (_instance as FourthTransitionPage).CurrentPlayer = player;
            return _instance;
        }

        private void OnBtnSkipClick(object sender, RoutedEventArgs e)
        {
            // Halting the storyboard before leaving keeps its Completed handler from also changing
            // the page.
            StoryboardStory.Stop();

            (Application.Current.RootVisual as PageManager).ChangePage(GamePage.GetInstance(CurrentPlayer));
        }

        private void OnStoryboardStoryCompleted(object sender, EventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(GamePage.GetInstance(CurrentPlayer));
        }

        /// <summary>
        /// The instance is reused, so this runs on each visit and begins the story again.
        /// </summary>
        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            StoryboardStory.Begin();
        }
    }
}
