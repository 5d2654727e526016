/*
 * Shows a finished player's score and can upload the name and score to a highscore server over
 * HTTP. GetInstance stores the player on the cached page before calling InitializePage, because
 * InitializePage reads CurrentPlayer.Score. An upload runs asynchronously. While it is pending, a
 * loader storyboard plays and both buttons are disabled. The completion handler then hides the
 * loader, re-enables the buttons and writes a status text chosen by whether the request reported
 * an error.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class ResultPage : UserControl
    {

        private static UserControl _instance;
        private Player _currentPlayer;

        #region Initialize Page
        private ResultPage()
        {
            InitializeComponent();
        }

        public static UserControl GetInstance(Player player) {
            if (_instance == null)
                _instance = new ResultPage();

            ((ResultPage)_instance).CurrentPlayer = player;
            ((ResultPage)_instance).InitializePage();
            
            return _instance;
        }
        public Player CurrentPlayer
        {
            get { return _currentPlayer; }
            set { _currentPlayer = value; }
        }

        public void InitializePage() {
            splLoader.Visibility = Visibility.Collapsed;
            txbConnection.Text = string.Empty;
            tblScore.Text = CurrentPlayer.Score.ToString();
        }
        #endregion

        #region Control Event
        private void OnBtnUploadClick(object sender, RoutedEventArgs e)
        {
            txbConnection.Text = string.Empty;

            splLoader.Visibility = Visibility.Visible;
            StoryboardLoader.Begin();
            // Disabling both buttons before the request starts stops a second upload or a page
            // change from starting while one is pending.
            btnUpload.IsEnabled = false;
            btnOk.IsEnabled = false;


            // The name is escaped as URI data, and a null name becomes empty, so spaces or
            // ampersands in a name cannot break the query string.
            string uploadURL = string.Format("{0}?name={1}&score={2}",
                                              "http://highscore.example/uploadHighscore.php",
                                              Uri.EscapeDataString(CurrentPlayer.Name ?? string.Empty),
                                              CurrentPlayer.Score);

            WebClient feederDownloader = new WebClient();
            feederDownloader.DownloadStringCompleted += OnFeederDownloadStringCompleted;
            feederDownloader.DownloadStringAsync(new Uri(uploadURL));
        }

        private void OnFeederDownloadStringCompleted(Object sender, DownloadStringCompletedEventArgs e)
        {
            splLoader.Visibility = Visibility.Collapsed;
            StoryboardLoader.Stop();
            btnUpload.IsEnabled = true;
            btnOk.IsEnabled = true;
            // Any error that WebClient reports, such as a failed connection, takes the first
            // branch. The response body is never read.
            if (e.Error != null)
            {
                txbConnection.Text = "Koneksi ke Server Gagal";
            }
            else
                txbConnection.Text = "Skor Telah Terupload";
        }
        #endregion

        private void OnBtnOkClick(object sender, RoutedEventArgs e)
        {
            ((PageManager)Application.Current.RootVisual).ChangePage(MainMenuPage.GetInstance());
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {
            splLoader.Visibility = Visibility.Collapsed;
        }    
    }
}
