// Stand-in for what the Silverlight browser plug-in does for the user, which these machines can't
// have: it starts an Application, clicks a button as a person could, lets the clock run, and shows
// the current page as text. The host example and the tests drive the app through it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Silverlight
{
    public static class Plugin
    {
        private static Application _application;

        /// <summary>
        /// Creates the application on a new clock and raises its Startup.
        /// </summary>
        public static void Start(Func<Application> create)
        {
            Deployment.Current = new Deployment();
            _application = create();
            OnUiThread(0, _application.RaiseStartup);
        }

        /// <summary>
        /// Clicks the visible, enabled button of that x:Name or Content; false when there is none.
        /// </summary>
        public static bool Click(string nameOrContent)
        {
            Button button = Visible(Application.Current.RootVisual).OfType<Button>()
                .FirstOrDefault(b => b.IsEnabled && (b.Name == nameOrContent || Convert.ToString(b.Content) == nameOrContent));
            if (button == null) return false;
            OnUiThread(0, button.OnClick);
            return true;
        }

        public static void Wait(double seconds)
        {
            OnUiThread(seconds, () => { });
        }

        public static void Exit()
        {
            OnUiThread(0, _application.RaiseExit);
        }

        /// <summary>
        /// The current page as text: its type, then a line for each visible thing a person can read, and
        /// last the music.
        /// </summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            string music = "";
            foreach (FrameworkElement element in Visible(Application.Current.RootVisual))
            {
                if (element is UserControl && element != Application.Current.RootVisual)
                    screen.AppendLine("[" + element.GetType().Name + "]");
                else if (element is TextBlock text)
                    screen.AppendLine("text: " + text.Text);
                else if (element is Button button)
                    screen.AppendLine("button " + button.Name + ": " + button.Content + (button.IsEnabled ? "" : " (disabled)"));
                else if (element is ListBox list)
                    foreach (object item in list.Items)
                        screen.AppendLine("item: " + string.Join(" | ", item.GetType().GetProperties().Select(p => p.GetValue(item))));
                else if (element is Rectangle && element.Name != null)
                    screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "rect {0}: left {1:0.##}, width {2}", element.Name,
                        element.Margin.Left + ((element.RenderTransform as CompositeTransform)?.TranslateX ?? 0), element.Width));
                else if (element is Image && element.Name != null)
                    screen.AppendLine("image " + element.Name);
                else if (element is MediaElement media)
                    music = "music: " + media.Source + (media.IsPlaying ? " (playing)" : " (stopped)") + Environment.NewLine;
            }
            return screen.Append(music).ToString();
        }

        private static IEnumerable<FrameworkElement> Visible(FrameworkElement element)
        {
            if (element == null || element.Visibility == Visibility.Collapsed) return Enumerable.Empty<FrameworkElement>();
            return new[] { element }.Concat(element.VisualChildren.SelectMany(Visible));
        }

        /// <summary>
        /// Runs the app's action as the UI thread, its errors going to UnhandledException, then lets
        /// the clock run on for the given seconds.
        /// </summary>
        private static void OnUiThread(double seconds, Action action)
        {
            Dispatcher dispatcher = Deployment.Current.Dispatcher;
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(dispatcher.Context);
            try
            {
                Application.Guard(action);
                dispatcher.Run(dispatcher.Now + seconds);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }
    }
}
