// Stand-in for Silverlight's storyboards (System.Windows.Media.Animation): they run on the stand-in's
// clock, which moves only when the host says so, and set their targets' properties as they go.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Threading;

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// Only Forever is modelled: Silverlight's RepeatBehavior can also give a count or a duration,
    /// while the default here plays just one pass.
    /// </summary>
    public struct RepeatBehavior
    {
        internal bool IsForever;

        public static RepeatBehavior Forever
        {
            get { return new RepeatBehavior { IsForever = true }; }
        }
    }

    public abstract class Timeline
    {
        internal string TargetName;
        internal string TargetProperty;

        public TimeSpan? Duration { get; set; }
        public bool AutoReverse { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; }
        public double SpeedRatio { get; set; } = 1;

        public event EventHandler Completed;

        /// <summary>
        /// The length of one pass in seconds: Duration where it is set, else an animation's own.
        /// </summary>
        internal virtual double NaturalDuration
        {
            get { return Duration.HasValue ? Duration.Value.TotalSeconds : 1; }
        }

        internal virtual double ValueAt(double seconds)
        {
            return 0;
        }

        internal void RaiseCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DoubleAnimation : Timeline
    {
        /// <summary>
        /// An unset From is 0 here; in Silverlight From is nullable and, left unset, the animation
        /// starts from the target property's current value.
        /// </summary>
        public double From { get; set; }
        public double To { get; set; }

        internal override double ValueAt(double seconds)
        {
            return NaturalDuration == 0 ? To : From + (To - From) * seconds / NaturalDuration;
        }
    }

    [ContentProperty("KeyFrames")]
    public class DoubleAnimationUsingKeyFrames : Timeline
    {
        public List<DoubleKeyFrame> KeyFrames { get; } = new List<DoubleKeyFrame>();

        internal override double NaturalDuration
        {
            get { return Duration.HasValue ? Duration.Value.TotalSeconds : KeyFrames.Max(k => k.KeyTime.TotalSeconds); }
        }

        /// <summary>
        /// The last frame reached holds; towards the next one a linear frame moves, a discrete one jumps.
        /// </summary>
        internal override double ValueAt(double seconds)
        {
            // Before the first key frame is reached the value moves from 0, where Silverlight
            // moves from the target property's value before the animation.
            double value = 0, reached = 0;
            foreach (DoubleKeyFrame frame in KeyFrames.OrderBy(k => k.KeyTime))
            {
                double time = frame.KeyTime.TotalSeconds;
                if (seconds >= time)
                {
                    value = frame.Value;
                    reached = time;
                    continue;
                }
                if (frame is LinearDoubleKeyFrame) value += (frame.Value - value) * (seconds - reached) / (time - reached);
                break;
            }
            return value;
        }
    }

    public abstract class DoubleKeyFrame
    {
        public TimeSpan KeyTime { get; set; }
        public double Value { get; set; }
    }

    public class LinearDoubleKeyFrame : DoubleKeyFrame
    {
    }

    public class DiscreteDoubleKeyFrame : DoubleKeyFrame
    {
    }

    [ContentProperty("Storyboard")]
    public class BeginStoryboard
    {
        public Storyboard Storyboard { get; set; }
    }

    [ContentProperty("Children")]
    public class Storyboard : Timeline, IClock
    {
        internal Dictionary<string, object> NameScope;
        private Dispatcher _dispatcher;
        private double _begun;

        public List<Timeline> Children { get; } = new List<Timeline>();

        public static void SetTargetName(Timeline element, string name)
        {
            element.TargetName = name;
        }

        public static void SetTargetProperty(Timeline element, string path)
        {
            element.TargetProperty = path;
        }

        internal override double NaturalDuration
        {
            get { return Duration.HasValue ? Duration.Value.TotalSeconds : Children.Select(c => c.NaturalDuration).DefaultIfEmpty(0).Max(); }
        }

        private double Span
        {
            get { return NaturalDuration * (AutoReverse ? 2 : 1); }
        }

        double IClock.Due
        {
            get { return RepeatBehavior.IsForever ? double.PositiveInfinity : _begun + Span / SpeedRatio; }
        }

        /// <summary>
        /// Restarts it from the beginning on the clock's present time.
        /// </summary>
        public void Begin()
        {
            _dispatcher = Deployment.Current.Dispatcher;
            _begun = _dispatcher.Now;
            _dispatcher.Add(this);
            Apply();
        }

        /// <summary>
        /// Halts it where it is; Completed is not raised.
        /// </summary>
        public void Stop()
        {
            // Silverlight's Stop also puts the animated properties back to their values from
            // before Begin; this one leaves the last applied values in place.
            _dispatcher?.Remove(this);
        }

        void IClock.Fire()
        {
            _dispatcher.Remove(this);
            Apply();
            RaiseCompleted();
        }

        /// <summary>
        /// Sets each animation's target to its value at the clock's present time.
        /// </summary>
        internal void Apply()
        {
            double elapsed = (_dispatcher.Now - _begun) * SpeedRatio;
            double at = Span == 0 ? 0 : RepeatBehavior.IsForever ? elapsed % Span : Math.Min(elapsed, Span);
            if (at > NaturalDuration) at = Span - at;
            foreach (Timeline child in Children)
            {
                object target = NameScope[child.TargetName];
                string[] path = child.TargetProperty.Split(").(");
                for (int i = 0; i < path.Length; i++)
                {
                    string step = path[i].Trim('(', ')');
                    PropertyInfo property = target.GetType().GetProperty(step.Substring(step.LastIndexOf('.') + 1));
                    if (i < path.Length - 1) target = property.GetValue(target);
                    else property.SetValue(target, child.ValueAt(Math.Min(at, child.NaturalDuration)));
                }
            }
        }
    }
}
