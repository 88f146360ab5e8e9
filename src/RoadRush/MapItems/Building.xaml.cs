using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace RoadRush.MapItems
{
    public partial class Building : UserControl
    {
        /// <summary>
        /// The order matters only in that the flip is set before the image is picked; the hitbox
        /// depends on the flip angle.
        /// </summary>
        public Building(bool flip, System.Windows.Point newLocation)
        {
            InitializeComponent();

            set_flip(flip);
            
            set_location(newLocation);

            rand_image();
        }
        public System.Windows.Point getLocation()
        {//returns the building's current location
            return location;
        }
        public double getSize()
        {//returns the buildings size
            // ActualHeight is zero until the image has loaded and been laid out.
            return building.ActualHeight;
        }

        public void set_flip(bool flip)
        {//flips the building image when needed for the road markers
            if (flip) Rotation.Angle = 180;
            else Rotation.Angle = 0;
        } 

        public void rand_image()
        {//sets a random image
            // Random.Next excludes its upper bound, so this picks building1 to building5.
            building.Source = new BitmapImage(new Uri("Images/building" + random.Next(1,6) + ".png", UriKind.Relative));
        }

        public void set_location(System.Windows.Point newLocation)
        {//set the current location.. stupid I know
            location = newLocation;

            SetValue(Canvas.TopProperty, location.Y);
            SetValue(Canvas.LeftProperty, location.X);
        }

        /// <summary>
        /// The hitbox is a fixed 600 by 600; when rotated 180 degrees it is shifted right by 76.
        /// </summary>
        public Rect get_hitbox()
        {//returns the hitbox of the building
            if (Rotation.Angle == 0) return new Rect(location.X, location.Y, 600, 600);
            else if (Rotation.Angle == 180) return new Rect(location.X + 76, location.Y, 600, 600);
            // Any angle other than 0 or 180 yields an empty rect that intersects nothing.
            return new Rect(0, 0, 0, 0);
        }
        
        

        System.Windows.Point location = new System.Windows.Point(0,0); //locations current
        static Random random = new Random();// random for random image

    }
}
