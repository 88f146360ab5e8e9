/*
 * Road marking control on a Canvas. The constructor sets the image height, and set_location stores
 * the point and writes it to Canvas.Top and Canvas.Left, so the line moves whenever a caller
 * shifts it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RoadRush.MapItems
{
    public partial class RoadLine : UserControl
    {
        Point location = new Point(0, 0);
        
        public RoadLine(int Size, Point newLocation)
        {
            InitializeComponent();
            roadLineImage.Height = Size;
            set_location(newLocation);
        }
        public Point getLocation()
        {
            return location;
        }
        
        public double getSize()
        {
            // This is the laid-out height rather than the Size passed in, so it can read 0 before
            // the control has been measured.
            return roadLineImage.ActualHeight;
        }

        public void set_location(Point newLocation)
        {
            location = newLocation;
            this.SetValue(Canvas.TopProperty, location.Y);
            this.SetValue(Canvas.LeftProperty, (location.X));
        }
    }
}
