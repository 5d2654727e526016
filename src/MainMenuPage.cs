/*
 * A single shared main menu whose buttons each send the root PageManager to another page's cached
 * instance: name entry for a new game, plus the high score, help, about and tutorial pages. Each
 * target is fetched through its GetInstance, so returning to a page reuses the same control rather
 * than building a new one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace PAJ.SL
{
    public partial class MainMenuPage : UserControl
    {
        private static UserControl _instance;

        private MainMenuPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the menu on the first call and returns that same instance afterwards, so its
        /// state persists between visits.
        /// </summary>
        public static UserControl GetInstance()
        {
            if (_instance == null)
            {
                _instance = new MainMenuPage();
            }
            return _instance;
        }

        /// <summary>
        /// Name entry starts a new game, and its GetInstance takes no player, unlike the story
        /// pages.
        /// </summary>
        private void OnBtnNewClick(object sender, RoutedEventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(InsertNamePage.GetInstance());
        }

        /// <summary>
        /// The high score page reloads its data each time it is shown, so every press fetches fresh
        /// scores.
        /// </summary>
        private void OnBtnHighscoreClick(object sender, RoutedEventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(HighscorePage.GetInstance());
        }

        private void OnBtnBantuanClick(object sender, RoutedEventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(HelpPage.GetInstance());
        }

        private void OnBtnAboutClick(object sender, RoutedEventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(AboutPage.GetInstance());
        }

        private void OnBtnTutorialClick(object sender, RoutedEventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(TutorialPage.GetInstance());
        }

        private void OnBtnKeluarClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
