// Stand-in for Silverlight's element base (System.Windows.FrameworkElement with UIElement's members),
// its value types and its Loaded trigger. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public class FrameworkElement
    {
        internal Dictionary<string, object> NameScope;

        public string Name { get; set; }
        public FrameworkElement Parent { get; internal set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public Thickness Margin { get; set; }
        public double Opacity { get; set; } = 1;
        public Visibility Visibility { get; set; }
        public object Tag { get; set; }
        public Transform RenderTransform { get; set; }
        public List<object> Resources { get; } = new List<object>();
        public List<EventTrigger> Triggers { get; } = new List<EventTrigger>();

        public event RoutedEventHandler Loaded;

        public object FindName(string name)
        {
            object found = null;
            // Only the scope that LoadComponent gave this very element is searched, so a child
            // element finds nothing here; in Silverlight any element of the loaded tree finds the
            // names of its XAML name scope.
            NameScope?.TryGetValue(name, out found);
            return found;
        }

        internal virtual IEnumerable<FrameworkElement> VisualChildren
        {
            get { return Enumerable.Empty<FrameworkElement>(); }
        }

        /// <summary>
        /// Makes this the child's parent; a child that so enters the tree under RootVisual is Loaded.
        /// </summary>
        internal void Adopt(FrameworkElement child)
        {
            child.Parent = this;
            FrameworkElement top = this;
            while (top.Parent != null) top = top.Parent;
            if (top == Application.Current?.RootVisual) child.RaiseLoaded();
        }

        internal void RaiseLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (EventTrigger trigger in Triggers)
                foreach (BeginStoryboard action in trigger.Actions) action.Storyboard.Begin();
            foreach (FrameworkElement child in VisualChildren.ToList()) child.RaiseLoaded();
        }
    }

    /// <summary>
    /// Begins its storyboards when its element is Loaded, the one event Silverlight's triggers take.
    /// </summary>
    [ContentProperty("Actions")]
    public class EventTrigger
    {
        public string RoutedEvent { get; set; }
        public List<BeginStoryboard> Actions { get; } = new List<BeginStoryboard>();
    }
}
