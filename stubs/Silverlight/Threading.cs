// Stand-in for Silverlight's UI thread (System.Windows.Threading): one dispatcher whose clock moves
// only when the host says so, its timers, and a SynchronizationContext that brings web replies back.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Media.Animation;

namespace System.Windows.Threading
{
    /// <summary>
    /// Something that runs on the dispatcher's clock: it is due at a time and then fired.
    /// </summary>
    internal interface IClock
    {
        double Due { get; }
        void Fire();
    }

    public class Dispatcher
    {
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly List<IClock> _clocks = new List<IClock>();
        private int _pending;

        public Dispatcher()
        {
            Context = new DispatcherContext(this);
        }

        /// <summary>
        /// Seconds on the clock since the plug-in started.
        /// </summary>
        internal double Now { get; private set; }

        internal SynchronizationContext Context { get; }

        public void BeginInvoke(Action action)
        {
            lock (_queue)
            {
                _queue.Enqueue(action);
                Monitor.PulseAll(_queue);
            }
        }

        internal void Add(IClock clock)
        {
            if (!_clocks.Contains(clock)) _clocks.Add(clock);
        }

        internal void Remove(IClock clock)
        {
            _clocks.Remove(clock);
        }

        /// <summary>
        /// Runs what is queued, waiting out the web requests outstanding, then moves the clock on to
        /// the given time, firing each timer tick and storyboard end on the way in time order.
        /// </summary>
        internal void Run(double until)
        {
            while (true)
            {
                Drain();
                IClock next = null;
                foreach (IClock clock in _clocks)
                    if (clock.Due <= until && (next == null || clock.Due < next.Due)) next = clock;
                if (next == null) break;
                MoveTo(next.Due);
                Application.Guard(next.Fire);
            }
            MoveTo(until);
        }

        private void MoveTo(double time)
        {
            Now = time;
            foreach (Storyboard storyboard in _clocks.OfType<Storyboard>().ToList()) storyboard.Apply();
        }

        private void Drain()
        {
            while (true)
            {
                Action action;
                lock (_queue)
                {
                    while (_queue.Count == 0)
                    {
                        if (_pending == 0) return;
                        Monitor.Wait(_queue);
                    }
                    action = _queue.Dequeue();
                }
                Application.Guard(action);
            }
        }

        /// <summary>
        /// Posts to the dispatcher's queue and counts the asynchronous operations (web requests) begun
        /// on it that have not yet posted their end.
        /// </summary>
        private class DispatcherContext : SynchronizationContext
        {
            private readonly Dispatcher _dispatcher;

            public DispatcherContext(Dispatcher dispatcher)
            {
                _dispatcher = dispatcher;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _dispatcher.BeginInvoke(() => d(state));
            }

            public override void OperationStarted()
            {
                lock (_dispatcher._queue) _dispatcher._pending++;
            }

            public override void OperationCompleted()
            {
                lock (_dispatcher._queue)
                {
                    _dispatcher._pending--;
                    Monitor.PulseAll(_dispatcher._queue);
                }
            }
        }
    }

    public class DispatcherTimer : IClock
    {
        private Dispatcher _dispatcher;
        private double _due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        double IClock.Due
        {
            get { return _due; }
        }

        public void Start()
        {
            _dispatcher = Deployment.Current.Dispatcher;
            _due = _dispatcher.Now + Interval.TotalSeconds;
            _dispatcher.Add(this);
        }

        public void Stop()
        {
            _dispatcher?.Remove(this);
        }

        void IClock.Fire()
        {
            _due += Interval.TotalSeconds;
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
