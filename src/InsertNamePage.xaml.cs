/*
 * Collects a player name typed on an on-screen keyboard, one pressed key at a time, up to 25
 * characters, with a backspace that drops the last character. The single cached page is reset on
 * every GetInstance call and again when its layout root loads: the name is cleared and the error
 * text is hidden. OK with an empty name shows the error text. Otherwise a new Player carrying the
 * name goes to the intro page through the root PageManager.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class InsertNamePage : UserControl
    {
        private static UserControl _instance;

        #region Singleton Implementation
        private InsertNamePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the about page, InitializePage runs on every call and not just the first, so the
        /// reused page never shows the previous player's name.
        /// </summary>
        public static UserControl GetInstance()
        {
            if (_instance == null)
                _instance = new InsertNamePage();
            ((InsertNamePage)_instance).InitializePage();
            return _instance;
        }

        public void InitializePage()
        {
            txbError.Visibility = Visibility.Collapsed;
            // Initialize Name
            tblName.Text = string.Empty;
        }
        #endregion

        private void OnBtnOkClicked(object sender, RoutedEventArgs e)
        {
            // Input Name: Should Not Empty
            if (tblName.Text.Length == 0)
            {
                txbError.Visibility = Visibility.Visible;
            }
            else
            {
                Player newPlayer = new Player();
                newPlayer.Name = tblName.Text;
                ((PageManager)Application.Current.RootVisual).ChangePage(IntroPage.GetInstance(newPlayer));
            }
        }

        private void OnKeyboardClick(object sender, KeyboardClickEventArgs args)
        {
            // Keys are appended only while the text is shorter than 25 characters. For example, at
            // length 24 one more key brings it to 25, and every key after that is ignored.
            if (tblName.Text.Length < 25)
            {
                tblName.Text = tblName.Text + args.PressedKey;
            }
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            // Initialize Name
            txbError.Visibility = Visibility.Collapsed;
            tblName.Text = string.Empty;
        }

        private void OnBtnBackClicked(object sender, RoutedEventArgs e)
        {
            ((PageManager)Application.Current.RootVisual).ChangePage(MainMenuPage.GetInstance());
        }

        private void OnBtnBackspaceClick(object sender, RoutedEventArgs e)
        {
            if (tblName.Text.Length > 0)
            {
                tblName.Text = tblName.Text.Substring(0, tblName.Text.Length - 1);
            }
        }
    }
}
