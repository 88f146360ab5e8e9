// Stand-in for Silverlight's System.Windows.Input: only the types and members that RoadRush and LanneRio use.
namespace System.Windows.Input
{
    public enum Key
    {
        Escape,
        Left,
        Up,
        Right,
        Down,
        M,
        P
    }

    public class KeyEventArgs : EventArgs
    {
        internal KeyEventArgs(Key key)
        {
            Key = key;
        }

        public Key Key { get; }
    }

    public class MouseEventArgs : EventArgs
    {
        readonly Point position;

        internal MouseEventArgs(Point position)
        {
            this.position = position;
        }

        /// <summary>
        /// The position relative to the element, or to the plug-in area for null.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            Point relative = position;
            for (UIElement element = relativeTo; element != null; element = element.VisualParent)
            {
                relative.X -= (double)element.GetValue(Controls.Canvas.LeftProperty);
                relative.Y -= (double)element.GetValue(Controls.Canvas.TopProperty);
            }
            return relative;
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point position) : base(position)
        {
        }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}
