/*
 * The root container holds one page at a time and plays background music. ChangePage swaps the
 * displayed page and then picks a looping track by page type, restarting playback only when the
 * track changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace PAJ.SL
{
    public partial class PageManager : UserControl
    {
        private UserControl _currentPage = null;
        private int _lastSong;
        private Uri _lastUri;

        public PageManager()
        {
            InitializeComponent();
        }

        public void ChangePage(UserControl newPage)
        {
            // A null page is ignored, and the current page stays shown.
            if (newPage == null) return;
            if (_currentPage != null) LayoutRoot.Children.Remove(_currentPage);
            // The manager takes the new page's size, so the root visual matches it.
            this.Height = newPage.Height;
            this.Width = newPage.Width;

            LayoutRoot.Children.Add(newPage);
            _currentPage = newPage;

            PlayBGM(newPage);
        }

        private void PlayBGM(UserControl newPage)
        {
            // _lastSong records the playing track: 1 for GamePage and 2 otherwise. It starts at 0,
            // so the first page always starts music. For example, going from the main menu to high
            // scores keeps 2 and the song continues, while moving to GamePage switches to 1 and
            // changes the source.
            if (newPage is GamePage)
            {
                if (_lastSong != 1)
                {
                    _lastUri = new Uri("/Sounds/pdgbulan.mp3", UriKind.Relative);
                    meBgm.Source = _lastUri;
                    meBgm.Play();
                }
                _lastSong = 1;
            }
            else
            {
                if (_lastSong != 2)
                {
                    _lastUri = new Uri("/Sounds/gundhul.mp3", UriKind.Relative);
                    meBgm.Source = _lastUri;
                    meBgm.Play();
                }
                _lastSong = 2;
            }
        }

        private void OnMediaEnded(object sender, RoutedEventArgs e)
        {
            // Stop then Play rewinds to the start, looping the current track.
            meBgm.Stop();
            meBgm.Play();
        }
    }
}
