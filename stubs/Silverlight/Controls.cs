// Stand-in for Silverlight's System.Windows.Controls: only the types and members that RoadRush and LanneRio use.
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace System.Windows.Controls
{
    public class UIElementCollection : Collection<UIElement>
    {
        readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            if (item.VisualParent != null)
                throw new InvalidOperationException("Element is already the child of another element.");
            item.VisualParent = owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].VisualParent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (UIElement item in this) item.VisualParent = null;
            base.ClearItems();
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty(0.0);
        public static readonly DependencyProperty TopProperty = new DependencyProperty(0.0);
    }

    public class UserControl : FrameworkElement
    {
        UIElement content;

        public UIElement Content
        {
            get { return content; }
            set
            {
                // Unlike Silverlight, which throws when the new content already has a parent, this
                // stub takes it without checking.
                if (content != null) content.VisualParent = null;
                content = value;
                if (content != null) content.VisualParent = this;
            }
        }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }

        /// <summary>
        /// The size comes at once from a BitmapImage's PNG header, and is 0 for other sources;
        /// Silverlight sizes an image only after decoding it.
        /// </summary>
        internal override double NaturalWidth => (Source as BitmapImage)?.PixelSize[0] ?? 0;
        internal override double NaturalHeight => (Source as BitmapImage)?.PixelSize[1] ?? 0;
    }

    public class TextBlock : FrameworkElement
    {
        string text = "";

        /// <summary>
        /// Null reads back as empty.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? ""; }
        }
    }

    public class TextBox : FrameworkElement
    {
        string text = "";

        /// <summary>
        /// Null reads back as empty.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? ""; }
        }
    }
}
