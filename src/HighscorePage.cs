/*
 * Shows a high-score list fetched over HTTP. Each time the page loads, it clears the list, shows a
 * loading animation and starts an asynchronous download. The completion handler then either shows
 * a connection message or binds the parsed XML scores to the list box, and the back button returns
 * to the main menu page.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace PAJ.SL
{
    public partial class HighscorePage : UserControl
    {
        private static UserControl _instance;

        public HighscorePage()
        {
            InitializeComponent();
        }

        public static UserControl GetInstance()
        {
            if (_instance == null)
            {
                _instance = new HighscorePage();
            }
            return _instance;
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            // Clearing the old results first means a reload never shows stale scores while the new
            // download runs.
            lbxHighscore.ItemsSource = null;
            splLoader.Visibility = Visibility.Visible;
            StoryboardLoader.Begin();
            txbConnection.Visibility = Visibility.Collapsed;

            // A fresh GUID as the query string makes each request URL distinct, so every visit
            // asks the server again.
            var source = "http://highscore.example/getHighscore.php?" + Guid.NewGuid().ToString();
            WebClient webClient = new WebClient();
            webClient.DownloadStringCompleted += OnFeederDownloadStringCompleted;
            webClient.DownloadStringAsync(new Uri(source));
        }

        private void OnFeederDownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            splLoader.Visibility = Visibility.Collapsed;
            StoryboardLoader.Stop();
            // Any download failure only shows the connection message, and the list stays empty.
            if (e.Error != null)
                txbConnection.Visibility = Visibility.Visible;
            else
            {
                XElement feed = XElement.Parse(e.Result);
                // Each score element maps to one ScoreData, and the rank gets a trailing period,
                // so a peringkat of 3 shows as "3.". The query is lazy, so each entry is built
                // only when the list box enumerates it.
                IEnumerable<ScoreData> scores = from ScoreFeed in feed.Descendants("score")
                            select new ScoreData
                            {
                                Rank = ScoreFeed.Element("peringkat").Value + ".",
                                Name = ScoreFeed.Element("nama").Value,
                                Time = ScoreFeed.Element("waktu").Value,
                                Score = int.Parse(ScoreFeed.Element("skor").Value)
                            };
                lbxHighscore.ItemsSource = scores;
            }
        }

        private void OnBtnBackClick(object sender, RoutedEventArgs e)
        {
            (Application.Current.RootVisual as PageManager).ChangePage(MainMenuPage.GetInstance());
        }
    }
}
