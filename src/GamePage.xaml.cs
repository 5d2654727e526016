/*
 * Runs one timed round of a letter-matching game. The player taps letter buttons in the order
 * given by the question buttons, then confirms while an animated runner overlaps a randomly placed
 * threshold bar. One shared instance is reused: GetInstance assigns the player and calls
 * InitializePage, which draws a question, places the threshold, enables letters by level, speeds
 * the animation and starts a one-second timer. The question buttons are redrawn whenever the
 * Question model raises NotifyChanged. When time runs out, the page switches to the next level's
 * page or to the results.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using PAJ.WP7.Model;

namespace PAJ.SL
{
    public partial class GamePage : UserControl
    {
        /// <summary>
        /// Holds the single page created by GetInstance, so the counter, timer and model live on
        /// between games; InitializePage resets them for each new round.
        /// </summary>
        private static UserControl _instance;
        
        private DispatcherTimer _timer;
        private Time _time;
        private Question _questionModel;
        private Button[] _questionView;
        private Button[] _arrAnswerButton;
        /// <summary>
        /// Index of the next question word to match. It equals _questionModel.Count once every word
        /// is answered, which OnBtnConfirmClicked requires before it checks timing.
        /// </summary>
        private int _counter;
        
        public Player CurrentPlayer{ get; set; }

        public GamePage()
        {
            InitializeComponent();
            imgBenar.Visibility = Visibility.Collapsed;
            imgSalah.Visibility = Visibility.Collapsed;
            
            // The order matters because DisableButton enables only the first Level*5 entries. For
            // example, level 1 unlocks indices 0 to 4 and level 4 unlocks all twenty.
            _arrAnswerButton = new Button[] { btnHa, btnNa, btnCa, btnRa, btnKa, btnDa, btnTa, btnSa, btnWa, btnLa, btnPa, btnDha,
                                                btnJa, btnYa, btnNya, btnMa, btnGa, btnBa, btnTha, btnNga };
            // These are ten display slots; OnQuestionModelNotifyChanged collapses every slot at or
            // beyond the model's Count.
            _questionView = new Button[] { btnQuestion1, btnQuestion2, btnQuestion3, btnQuestion4, btnQuestion5,
                                            btnQuestion6, btnQuestion7, btnQuestion8, btnQuestion9, btnQuestion10 };

            _questionModel = new Question();
            _questionModel.NotifyChanged += new Question.NotifyChangedEventHandler(OnQuestionModelNotifyChanged);
            _time = new Time();
            
            _timer = new DispatcherTimer();
            // Each one-second tick advances the Time model once in OnTimerTick.
            _timer.Interval = new TimeSpan(0, 0, 0, 1);
            _timer.Tick += new EventHandler(OnTimerTick);
        }

        /// <summary>
        /// The page is built only on the first call. Every call then reassigns the player and
        /// restarts the round on that same object.
        /// </summary>
        public static UserControl GetInstance(Player player)
        {
            if (_instance == null)
            {
                _instance = new GamePage();
            }
            ((GamePage)_instance).CurrentPlayer = player;
            ((GamePage)_instance).InitializePage();

            return _instance;
        }

        public void InitializePage()
        {
            // The question, threshold, letter and score setup runs only when a player is set.
            if (CurrentPlayer != null)
            {
                _questionModel.Random(CurrentPlayer.Level);
                RandomThresholdPosition();
                DisableButton(CurrentPlayer.Level);
                SetMetronomeSpeedRatio();
                tblScore.Text = CurrentPlayer.Score.ToString();
                _counter = 0;
            }

            _time.GameTime = CurrentPlayer.GameTime;
            _timer.Start();
        }

        private void SetMetronomeSpeedRatio()
        {
            // The speed grows by a tenth per level, so level 1 gives 1.1 and level 3 gives 1.3.
            StoryboardLooper.SpeedRatio = 1 + 0.1 * CurrentPlayer.Level;
        }

        private void RandomThresholdPosition()
        {
            Random rand = new Random();
            // The left margin falls between 9 and 8 + (184 - width). For example, a width of 40
            // gives Next(144), so the margin is between 9 and 152. The width must not exceed 184,
            // because Next throws on a negative bound.
            int randThreshold = 9 + rand.Next(184 - (int)rctThreshold.Width);
            rctThreshold.Margin = new Thickness(randThreshold, 0, 0, 0);
        }

        private void DisableButton(int lv)
        {
            int min = 0;
            // Buttons in the half-open range [0, lv*5) are enabled. If lv*5 is 20 or more, all
            // buttons are enabled.
            int max = lv * 5;
            for (int i = 0; i < _arrAnswerButton.Length; i++)
            {
                if (i >= min && i < max)
                {
                    _arrAnswerButton[i].IsEnabled = true;
                }
                else
                {
                    _arrAnswerButton[i].IsEnabled = false;
                }
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            _time.Update();
            tblTime.Text = _time.Second;
            if (_time.IsTimeUp)
            {
                // The timer stops before navigating so that no further ticks run against the page
                // being left.
                _timer.Stop();

                if (CurrentPlayer.IsCompleteLevel)
                {
                    // The level is advanced before the switch, so finishing level 1 reaches case
                    // 2. Any level outside 2 to 5 matches no case.
                    CurrentPlayer.NextLevel();
                    switch (CurrentPlayer.Level)
                    {
                        case 2:
                            ((PageManager)Application.Current.RootVisual).ChangePage(SecondTransitionPage.GetInstance(CurrentPlayer));
                            break;
                        case 3:
                            ((PageManager)Application.Current.RootVisual).ChangePage(ThirdTransitionPage.GetInstance(CurrentPlayer));
                            break;
                        case 4:
                            ((PageManager)Application.Current.RootVisual).ChangePage(FourthTransitionPage.GetInstance(CurrentPlayer));
                            break;
                        case 5:
                            ((PageManager)Application.Current.RootVisual).ChangePage(EndingPage.GetInstance(CurrentPlayer));
                            break;
                    }
                    
                }
                else ((PageManager)Application.Current.RootVisual).ChangePage(ResultPage.GetInstance(CurrentPlayer));
            }
        }

        private void OnLayoutRootLoaded(object sender, RoutedEventArgs e)
        {

        }

        private void OnQuestionModelNotifyChanged(object sender, NotifyChangedEventArgs args)
        {
            for (int i = 0; i < _questionView.Length; i++)
            {
                // Slots past the current word count are hidden.
                if (i >= _questionModel.Count)
                {
                    _questionView[i].Visibility = Visibility.Collapsed;
                }
                else
                {
                    _questionView[i].Visibility = Visibility.Visible;
                    _questionView[i].Content = _questionModel.GetWord(i);
                    
                    // Answered words are disabled and dimmed to half opacity; the rest are
                    // restored to full.
                    if (_questionModel.IsAnswered(i))
                    {
                        _questionView[i].IsEnabled = false;
                        _questionView[i].Opacity = 0.5;
                    }
                    else
                    {
                        _questionView[i].Opacity = 1.0;
                        _questionView[i].IsEnabled = true;
                    }
                }
            }
        }

        private void OnBtnAksaraClicked(object sender, RoutedEventArgs e)
        {
            Button aksara = sender as Button;
            if (aksara == null) return;
            // The Tag holds the letter compared with the question word at position _counter.
            string s = (string)aksara.Tag;

            bool isMatch = _questionModel.IsCorrect(_counter, s);
            if (isMatch)
            {
                _questionModel.SetAnswered(_counter);
                _counter++;
            }
            else
            {
                // A wrong letter costs SubtractionScore and clears all progress, so matching
                // restarts from the first word.
                CurrentPlayer.SubtractScore(CurrentPlayer.SubtractionScore);
                tblScore.Text = CurrentPlayer.Score.ToString();
                _questionModel.ResetAnswered();
                _counter = 0;
            }
        }

        private bool IsIntersect()
        {
            // The runner's on-screen left is its margin plus the current animated TranslateX,
            // truncated to int.
            int runnerTranslate = (int)((CompositeTransform)rctRunner.RenderTransform).TranslateX;
            int runnerLeft = (int)rctRunner.Margin.Left + runnerTranslate;
            int runnerWidth = (int)rctRunner.Width;
            int thresholdLeft = (int)rctThreshold.Margin.Left;
            int thresholdWidth = (int)rctThreshold.Width;

            // Three cases are checked: the runner crossing the threshold's left edge, lying inside
            // it, or crossing its right edge. For example, with the threshold at 50..90 and the
            // runner at 40..60, the first case returns true.
            if (runnerLeft <= thresholdLeft && runnerLeft+runnerWidth >= thresholdLeft 
                && runnerLeft+runnerWidth < thresholdLeft+thresholdWidth) return true;
            else if (runnerLeft >= thresholdLeft && runnerLeft+runnerWidth <= thresholdLeft+thresholdWidth) return true;
            else if (runnerLeft > thresholdLeft && runnerLeft+runnerWidth >= thresholdLeft+thresholdWidth 
                && runnerLeft <= thresholdLeft+thresholdWidth) return true;
            else return false;
        }

        private void OnBtnConfirmClicked(object sender, RoutedEventArgs e)
        {
            // Confirm does nothing until every word has been matched.
            if (_counter != _questionModel.Count) return;

            if (!IsIntersect())
            {
                // On a miss, the same question stays but progress is cleared.
                imgSalah.Visibility = Visibility.Visible;
                StoryboardFalse.Begin();
                _questionModel.ResetAnswered();
                _counter = 0;
            }
            else
            {
                // On a hit, a new question and threshold are drawn and AdditionalScore is added.
                imgBenar.Visibility = Visibility.Visible;
                StoryboardCorrect.Begin();
                _questionModel.Random(CurrentPlayer.Level);
                _questionModel.ResetAnswered();
                RandomThresholdPosition();
                _counter = 0;

                CurrentPlayer.AddScore(CurrentPlayer.AdditionalScore);
                tblScore.Text = CurrentPlayer.Score.ToString();
            }
        }

        private void OnStoryboardCorrectCompleted(object sender, EventArgs e)
        {
            // This hides the correct image once its animation ends, ready for the next confirm.
            this.imgBenar.Visibility = Visibility.Collapsed;
        }

        private void OnStoryboardFalseCompleted(object sender, EventArgs e)
        {
            // This hides the wrong image once its animation ends, so each miss shows it afresh.
            this.imgSalah.Visibility = Visibility.Collapsed;
        }
        
    }
}
