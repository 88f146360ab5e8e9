/*
 * A clickable image button placed on a Canvas. The constructor stores its target code, its image
 * paths and its position. check_hover is polled by the owning screen; it compares the mouse with
 * the button's bounds and swaps between the normal and hover images through onHover and onLeave.
 * The target code is read back through get_pointsTo, so the owner decides what a click leads to.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
namespace LanneRio.Input
{
    public partial class button : UserControl
    {
        public button(short sendTo,string image, string hoverImage, System.Windows.Point newLocation)
        {
            InitializeComponent();
            set_pointsTo(sendTo);
            imageLocation = image;
            hoverImageLocation = hoverImage;
            location = newLocation;
            hover = false;

            updateImage();

            set_location(location);
        }
        private void updateImage()
        {
            if (hover && is_hoverImage())
            {
                Image.Source = new BitmapImage(new Uri(hoverImageLocation, UriKind.Relative));
            }
            else
            {
                Image.Source = new BitmapImage(new Uri(imageLocation, UriKind.Relative));
            }
        }
        public void onHover()
        {
            // The state guard reloads the bitmap only when hover actually changes, so repeated
            // per-frame calls while the pointer stays inside do not rebuild the image.
            if (is_hoverImage() && !hover) 
            {
                hover = true;
                updateImage();
            }
        }

        public void onLeave()
        {
            if (is_hoverImage() && hover)
            {
                hover = false;
                updateImage();
            }
        }

        public bool check_hover(MouseHandler mouseHandler, System.Windows.Point offset)
        {
            // Strict comparisons make a pointer exactly on an edge count as outside. offset adds
            // the parent's position: offset (0,0), Left 127 and width 100 give a hit range of X
            // 128 to 226. Width and height come from ActualWidth and ActualHeight, which stay 0
            // until layout, so no hover registers before the image has been measured.
            if (mouseHandler.get_location().X > offset.X + get_locationX() && mouseHandler.get_location().X < offset.X + get_locationX() + get_width() && mouseHandler.get_location().Y > offset.Y + get_locationY() && mouseHandler.get_location().Y < offset.Y + get_locationY() + get_height())
            {
                onHover();
                return true;
            }
            else
            {
                onLeave();
                return false;
            }
        }
        public System.Windows.Point location;
        
        
        public Int16 get_pointsTo()
        {
            return pointsTo;
        }

        private void set_pointsTo(Int16 sendTo)
        {
            pointsTo = sendTo;
        }
        public double get_width()
        {
            return Image.ActualWidth;
        }
        public double get_height()
        {
            return Image.ActualHeight;
        }

        public double get_locationX() //get the button X coord
        {
            return (double)GetValue(Canvas.LeftProperty);
        }

        public double get_locationY() //get the buttons Y coord
        {
            return (double)GetValue(Canvas.TopProperty);
        }

        public void set_location(System.Windows.Point location)
        {
            SetValue(Canvas.LeftProperty, location.X);
            SetValue(Canvas.TopProperty, location.Y);
        }
        
        public bool is_hoverImage()
        {
            // A null or empty hover path means no hover image, and onHover and onLeave then never
            // change the hover flag.
            if (hoverImageLocation == null || hoverImageLocation == "")
            {
                return false;
            }
            else
                return true;
        }

        Int16 pointsTo = 0;

        String imageLocation = "";
        string hoverImageLocation = "";
        public Boolean hover = false;
    }
}
