/*
 * Records the mouse position and left-button state from event handlers, and turns each button
 * release into a short click window that polling code reads through left_click.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace LanneRio.Input
{
    public class MouseHandler
    {
        private Point location = new Point(0, 0);
        private bool leftDown = false;

        private DateTime leftClickUntil;
        public void set_location(object sender, MouseEventArgs e)
        {
            location = e.GetPosition(null);
        }

        public void set_leftDown(object sender, MouseButtonEventArgs e)
        {
            leftDown = true;
        }

        public void set_leftUp(object sender, MouseButtonEventArgs e)
        {
            // A release opens a 20 ms window in which left_click returns true, so a caller that
            // polls rather than handles events can still see a click that has already ended.
            leftClickUntil = DateTime.Now.AddMilliseconds(20);
            leftDown = false;
        }

        public Point get_location()
        {
            return location;
        }

        public bool get_leftDown()
        {
            return leftDown;
        }

        /// <summary>
        /// Before the first release, leftClickUntil holds DateTime.MinValue, so this returns false.
        /// </summary>
        public bool left_click()
        {
            if (DateTime.Now < leftClickUntil)
            {
                return true;
            }
            return false;
        }
    }
}
