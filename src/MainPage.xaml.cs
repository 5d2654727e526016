/*
 * Opening page whose intro-completed handler switches the root PageManager to the main menu.
 * Unlike the other pages, it has a public constructor and keeps no cached instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void OnIntroCompleted(object sender, EventArgs e)
        {
            ((PageManager)Application.Current.RootVisual).ChangePage(MainMenuPage.GetInstance());
        }
    }
}
