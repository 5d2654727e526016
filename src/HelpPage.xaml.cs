/*
 * Fills a help list with symbol and word pairs taken from two parallel jagged tables. It shares
 * one page through GetInstance, so the list is built only on the first request. The back button
 * hands the main menu page to the root PageManager.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.SL.Model;

namespace PAJ.SL {
    public partial class HelpPage : UserControl {

        /// <summary>
        /// Holds the single shared page, and stays null until GetInstance first runs.
        /// </summary>
        static UserControl _instance = null;

        private HelpPage() {
            InitializeComponent();
            InitializeAksara();
        }

        private void InitializeAksara() { 
            // physically binding the words and symbols to the list
            List<HelpData> items = new List<HelpData>();
            for (int i = 0; i < WP7.Model.Question.WordToAksaraTable.Length; i++)
            {
                for(int j = 0; j < WP7.Model.Question.WordToAksaraTable[i].Length; j++)
                {
                    HelpData help = new HelpData();
                    help.Symbol = WP7.Model.Question.WordToAksaraTable[i][j];
                    // WordTable is read with the same indices, so each of its rows must be at
                    // least as long as the matching symbol row.
                    help.Word = WP7.Model.Question.WordTable[i][j];
                    items.Add(help);
                }
            }

            lbxHelp.ItemsSource = items;
        }


        public static UserControl GetInstance() {
            if (_instance == null) {
                _instance = new HelpPage();
            }

            return _instance;
        }


        private void OnBtnBackClick(object sender, RoutedEventArgs e) {
            (Application.Current.RootVisual as PageManager).ChangePage(MainMenuPage.GetInstance());
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e) {
        }
    }
}
