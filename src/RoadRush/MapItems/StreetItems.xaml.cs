/*
 * Roadside obstacle control that picks one of two images and a random horizontal offset.
 * set_location places the control on a Canvas with that offset added. get_hitbox reports a 40x40
 * box inset 5 pixels from the shifted position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RoadRush.MapItems
{
    public partial class StreetItems : UserControl
    {
        /// <summary>
        /// A single static Random is shared by all items, so items created in quick succession draw
        /// from one sequence.
        /// </summary>
        static Random rand = new Random();
        Point location = new Point(0, 0);
        double offSetX = 0;

        public StreetItems(Point newLocation)
        {
            InitializeComponent();
            set_location(newLocation);
            rand_item(); //Set a random item.
        }

        public Point getLocation()
        {
            return location;
        }
        //Method is to get the StreetItems hitbox.
        public Rect get_hitbox()
        {
            // For example, location (100,200) with offSetX 20 gives a box running from (125,205)
            // to (165,245).
            return new Rect(location.X+ offSetX+5, location.Y+5, 40, 40);
        }

        public void set_location(Point newLocation)
        {
            //Set the location.
            location = newLocation;
            this.SetValue(Canvas.TopProperty, location.Y);
            this.SetValue(Canvas.LeftProperty, (location.X + offSetX));
        }
        
        public void rand_item()
        {
            // The upper bound of Next is exclusive, so the offset is 0 to 49, and rand.Next(1,3)
            // below yields only 1 or 2, one value per image.
            offSetX = rand.Next(0, 50);
            // Re-applied so the new offset moves the control on screen.
            set_location(location);
            switch (rand.Next(1, 3))
            {
                case 1:
                    image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/bin.png", UriKind.Relative));
                    break;
                case 2:
                    image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/paper.png", UriKind.Relative));
                    break;
            }
        }
    }
}
