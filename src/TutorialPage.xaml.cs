/*
 * Offers a play button that hides itself and the back button, shows the tutorial grid and runs the
 * tutorial storyboard. When the storyboard completes, or whenever the layout root loads, the
 * buttons come back and the grid is hidden. Back switches the root PageManager to the main menu.
 * The page is created once and reused. GetInstance resets nothing, so the loaded handler is what
 * restores the starting layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class TutorialPage : UserControl
    {
        #region Singleton Implementation
        private static UserControl _instance;
        private TutorialPage()
        {
            InitializeComponent();
        }

        public static UserControl GetInstance()
        {
            if (_instance == null)
                _instance = new TutorialPage();
            
            return _instance;
        }
        #endregion

        private void OnBtnPlayClick(object sender, RoutedEventArgs e)
        {
            // Hiding both buttons during playback keeps them from being pressed until the
            // completion handler shows them again.
            btnPlay.Visibility = Visibility.Collapsed;
            btnBack.Visibility = Visibility.Collapsed;
            grdTutorial.Visibility = Visibility.Visible;
            StoryboardTutorial.Begin();
        }

        private void OnStoryboardTutorialCompleted(object sender, EventArgs e)
        {
            btnPlay.Visibility = Visibility.Visible;
            btnBack.Visibility = Visibility.Visible;
            grdTutorial.Visibility = Visibility.Collapsed;
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            btnPlay.Visibility = Visibility.Visible;
            btnBack.Visibility = Visibility.Visible;
            grdTutorial.Visibility = Visibility.Collapsed;
        }

        private void OnBtnBackClick(object sender, RoutedEventArgs e)
        {
            ((PageManager)Application.Current.RootVisual).ChangePage(MainMenuPage.GetInstance());
        }

    }
}
