// Stand-in for the Silverlight controls, shapes and transforms that PAJ.SL's pages use
// (System.Windows.Controls, .Shapes and .Media). Nothing is drawn and no sound is decoded.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Markup;

namespace System.Windows.Controls
{
    public class UIElementCollection : Collection<FrameworkElement>
    {
        private readonly FrameworkElement _owner;

        internal UIElementCollection(FrameworkElement owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, FrameworkElement item)
        {
            base.InsertItem(index, item);
            _owner.Adopt(item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    [ContentProperty("Children")]
    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }

        internal override IEnumerable<FrameworkElement> VisualChildren
        {
            get { return Children; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        private FrameworkElement _content;

        public FrameworkElement Content
        {
            get { return _content; }
            set
            {
                _content = value;
                Adopt(value);
            }
        }

        internal override IEnumerable<FrameworkElement> VisualChildren
        {
            get { return _content == null ? Enumerable.Empty<FrameworkElement>() : new[] { _content }; }
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = string.Empty;
    }

    public class Image : FrameworkElement
    {
    }

    public class ListBox : Control
    {
        private IEnumerable _itemsSource;

        internal List<object> Items { get; private set; } = new List<object>();

        /// <summary>
        /// The items are taken from the source when it is set.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                _itemsSource = value;
                // Later changes to the source collection are not seen here, while Silverlight's
                // ListBox follows a source that raises collection-changed notifications.
                Items = value == null ? new List<object>() : value.Cast<object>().ToList();
            }
        }
    }

    public class MediaElement : FrameworkElement
    {
        internal bool IsPlaying { get; private set; }

        /// <summary>
        /// Setting Source leaves IsPlaying as it was, whereas Silverlight's MediaElement has
        /// AutoPlay on by default and starts a newly opened source by itself.
        /// </summary>
        public Uri Source { get; set; }

        /// <summary>
        /// Never raised: no sound is decoded, so no track ends.
        /// </summary>
        public event RoutedEventHandler MediaEnded { add { } remove { } }

        public void Play()
        {
            IsPlaying = true;
        }

        public void Stop()
        {
            IsPlaying = false;
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
    }
}

namespace System.Windows.Media
{
    public class Transform
    {
    }

    public class CompositeTransform : Transform
    {
        public double TranslateX { get; set; }
    }
}
