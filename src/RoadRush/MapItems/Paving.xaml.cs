/*
 * A single paving tile that keeps its own copy of its location, mirrors it onto Canvas.Left and
 * Canvas.Top, and can be rotated 180 degrees.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace RoadRush.MapItems
{
    public partial class Paving : UserControl
    {
        Point location = new Point(0, 0);
        public Paving(bool flip, Point newLocation)
        {
            InitializeComponent();
            set_flip(flip);
            set_location(newLocation);
        }

        public Point getLocation()
        {
            return location;
        }

        public double getSize()
        {
            // Returns the rendered height, which stays 0 until the control has been laid out; Map
            // uses it as the wrap spacing.
            return paving.ActualHeight;
        }

        public void set_flip(bool flip)
        {
            if (flip)
                Rotation.Angle = 180;
            else
                Rotation.Angle = 0;
        }

        public void set_location(Point newLocation)
        {
            location = newLocation;

            this.SetValue(Canvas.LeftProperty, location.X);
            this.SetValue(Canvas.TopProperty, location.Y);
        }
    }
}
