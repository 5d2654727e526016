// Stand-in for Silverlight's System.Windows.Application and Deployment: the application object that
// the plug-in starts, its events and the loading of its .xaml. Nothing is drawn.
using System.Runtime.ExceptionServices;
using System.Windows.Markup;
using System.Windows.Threading;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        private FrameworkElement _rootVisual;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        /// <summary>
        /// Setting it puts the tree in place, so each of its elements is Loaded.
        /// </summary>
        public FrameworkElement RootVisual
        {
            get { return _rootVisual; }
            set
            {
                _rootVisual = value;
                value.RaiseLoaded();
            }
        }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void RaiseStartup()
        {
            Startup?.Invoke(this, new StartupEventArgs());
        }

        internal void RaiseExit()
        {
            Exit?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Runs a piece of the app's code as the plug-in does: an exception goes to
        /// UnhandledException and, left unhandled there, ends the run.
        /// </summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(ex, false);
                Current?.UnhandledException?.Invoke(Current, args);
                if (!args.Handled) ExceptionDispatchInfo.Capture(ex).Throw();
            }
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; internal set; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}
