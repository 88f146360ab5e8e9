/*
 * Player car control driven by a KeyHandler each frame. update() chooses left, center or right
 * from the arrow keys and swaps the image to match. It changes speed through a counter that makes
 * acceleration slower as speed rises. The location is a center point: set_location offsets it by
 * the image's laid-out size, and getHitBox builds a 25x40 box around it. reset() restores the
 * starting point, center direction and zero speed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using LanneRio.Input;

namespace RoadRush
{
    public partial class User : UserControl
    {
        Point location = new Point(0, 0);
        Point originalLocation = new Point(0, 0);
        Point hitBoxSize = new Point(25, 40);
        bool alive = true;

        short direction = 1; //0 = left, 1 = Center, 2 = Right.

        short speed = 0;
        /// <summary>
        /// Frame counter for speed changes. It counts up by one while accelerating and down by 20
        /// while braking, and is compared against speed.
        /// </summary>
        short speedIncrease = 0;

        public User(Point newLocation)
        {
            InitializeComponent();
            originalLocation = newLocation;
            set_location(newLocation);
        }

        public void update(KeyHandler keyHandler)
        {
            //Change direction of the user
            if (keyHandler.IsKeyPressed(Key.Left) && !keyHandler.IsKeyPressed(Key.Right))
            {
                update_direction(0);
            }
            else if (!keyHandler.IsKeyPressed(Key.Left) && keyHandler.IsKeyPressed(Key.Right))
            {
                update_direction(2);
            }
            else
            {
                // Pressing both arrows or neither one falls through to center.
                update_direction(1);
            }
            short speedCheck = speed;
            //Change the speed of the user
            if (keyHandler.IsKeyPressed(Key.Up) && !keyHandler.IsKeyPressed(Key.Down))
            {
                // Speed rises by one only after the counter passes the current speed. At speed 10
                // it takes 11 frames of holding Up to reach 11, so higher speeds accelerate more
                // slowly.
                speedIncrease++;
                if (speedIncrease > speed)
                {
                    speedCheck++;
                    set_speed(speedCheck);
                    speedIncrease = 0;
                }
            }
            else if (keyHandler.IsKeyPressed(Key.Down) && !keyHandler.IsKeyPressed(Key.Up))
            {
                // After each drop the counter restarts at the new speed. At speed 30 the counter
                // goes 30, 10, -10, so each mph takes two frames; below 20 speed drops every
                // frame.
                speedIncrease -= 20;
                if (speedIncrease <= 0)
                {
                    speedCheck--;
                    set_speed(speedCheck);
                    speedIncrease = speed;
                }
            }
            
        }

        //Reset the user back to its original position.
        public void reset()
        {
            update_direction(1);
            set_location(originalLocation);
            speed = 0;
            speedIncrease = 0;
        }
        public short getDirection()
        {
            return direction;
        }
        public short getSpeed()
        {
            return speed;
        }

        //Get the hitbox of the user.
        public Rect getHitBox()
        {
            // For example, a center of (100,300) gives a box with its top-left at (87.5,280) and a
            // size of 25x40.
            return new Rect(location.X - (hitBoxSize.X/2), location.Y - (hitBoxSize.Y / 2), hitBoxSize.X, hitBoxSize.Y);
        }
        //Method is to update the user speed.
        public void set_speed(short newSpeed)
        {
            // Clamps speed to 0..60, so braking at 0 or accelerating at 60 leaves it unchanged
            // while the counter keeps cycling.
            speed = newSpeed;
            //Check speed dosen't go below 0 and above 60
            if (speed < 0)
                speed = 0;
            else if (speed > 60)
                speed = 60;
        }
        //Update user location.
        public void set_location(Point newLocation)
        {
            location = newLocation;
            // ActualHeight and ActualWidth are 0 until the image is laid out, so the placement
            // made in the constructor isn't centered until set_location runs again.
            this.SetValue(Canvas.TopProperty, location.Y - (userImage.ActualHeight / 2));
            this.SetValue(Canvas.LeftProperty, location.X - (userImage.ActualWidth / 2));
        }

        //Change direction image and numbers
        void update_direction(short newDirection)
        {
            //Check if it is not already the requested direction.
            if (direction != newDirection)
            {
                //Set the new direction.
                direction = newDirection;
                // Reached only when the direction changes, so the bitmap isn't rebuilt every frame
                // while a key is held.
                switch (direction)
                {
                    case 0:
                        userImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Content/Users/1_left.png", UriKind.Relative));
                        break;
                    case 1:
                        userImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Content/Users/1.png", UriKind.Relative));
                        break;
                    case 2:
                        userImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("Content/Users/1_right.png", UriKind.Relative));
                        break;
                }

            }
        }

    }
}
