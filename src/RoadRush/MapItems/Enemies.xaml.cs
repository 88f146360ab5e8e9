/*
 * A traffic car placed on a Canvas. The constructor stores the speed and boundary ranges and rolls
 * a car through rand_car. The caller moves the car with setLocation and reads its collision
 * rectangle through get_hitbox. The position is kept in a field and mirrored to Canvas.Top and
 * Canvas.Left, so getLocation returns the field rather than reading layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace RoadRush.MapItems
{
    public partial class Enemies : UserControl
    {
        public Enemies(System.Windows.Point newBoundarySpeed, System.Windows.Point newBoundary)
        {
            InitializeComponent();

            boundarySpeed = newBoundarySpeed;
            boundaries = newBoundary;

            rand_car();
        }
        public System.Windows.Point getLocation()
        {//returns location of the car
            return location;
        }
        public void setLocation(System.Windows.Point newLocation)
        {//sets a new location of the car
            location = newLocation;

            SetValue(Canvas.TopProperty, location.Y);
            SetValue(Canvas.LeftProperty, location.X);
        }

        public Rect get_hitbox()
        {//returns the hitbox of the car based on what type of car it
            // The rectangle depends on type. rand_car sets type 3, so a car built through the
            // constructor reports a 25 by 40 box inset 4 pixels from its position.
            switch (type)
            {
                case 0:
                    return new Rect(location.X, location.Y, 120, 263);
                case 1:
                    return new Rect(location.X, location.Y, 147, 379);
                case 2:
                    return new Rect(location.X, location.Y, 145, 720);
                case 3:
                    return new Rect(location.X + 4, location.Y + 4, 25, 40);
              default:
                    return new Rect(0, 0, 0, 0);

            }
        }

        public void rand_car()
        {//generates a car mainly used for traffic
            // Random.Next excludes the upper value: boundarySpeed (2, 6) gives speeds 2 to 5 and a
            // 180 degree turn. Negative speeds face 0 degrees, and a speed of 0 keeps the previous
            // angle.
            speed = rand.Next((int)boundarySpeed.X, (int)boundarySpeed.Y);
            
            type = 3;

            if (speed < 0) Rotation.Angle = 0;
            else if (speed > 0) Rotation.Angle = 180;

        }

        static System.Random rand = new Random();
        System.Windows.Point location = new System.Windows.Point(0, 0);
        int type = 0;
        public int speed = -1;
        public System.Windows.Point boundarySpeed = new System.Windows.Point(-1, -3);
        public System.Windows.Point boundaries = new System.Windows.Point(1000, 15000);
    }
}
