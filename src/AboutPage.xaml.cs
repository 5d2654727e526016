/*
 * Shows one lazily created about page whose back handler casts the root visual to PageManager and
 * switches it to the main menu page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace PAJ.SL
{
    public partial class AboutPage : UserControl
    {
        private static UserControl _instance;

        #region Singleton Implementation
        private AboutPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the page only on the first call and returns that same object after that, so the
        /// page keeps its state between visits.
        /// </summary>
        public static UserControl GetInstance()
        {
            if (_instance == null)
                _instance = new AboutPage();
            return _instance;
        }
        #endregion
        private void OnBtnBackClick(object sender, RoutedEventArgs e)
        {
            ((PageManager)Application.Current.RootVisual).ChangePage(MainMenuPage.GetInstance());
        }
    }
}
