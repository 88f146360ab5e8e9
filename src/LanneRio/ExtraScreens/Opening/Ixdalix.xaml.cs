/*
 * Fades a logo in over a canvas sized to the screen: add resizes the canvas, centres the logo and
 * sets it to zero opacity, then each update call raises the opacity until it reports that the fade
 * is complete.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace LanneRio.ExtraScreens.Opening
{
    public partial class Ixdalix : UserControl
    {
        public Ixdalix()
        {
            InitializeComponent();
        }

        public void add(Point screenSize)
        {
            IxdalixCanvas.Width = screenSize.X;
            IxdalixCanvas.Height = screenSize.Y;

            if (Logo.Width > IxdalixCanvas.Width) Logo.Width = IxdalixCanvas.Width;

            Logo.SetValue(Canvas.LeftProperty,(screenSize.X  - Logo.Width) / 2);
            Logo.SetValue(Canvas.TopProperty, (screenSize.Y  - Logo.Height) / 2);
            
            Logo.Opacity = 0;

        }

        public int update()
        {
            // Each call adds 0.005, so reaching full opacity takes roughly 200 calls; a return of
            // 1 tells the caller the fade is done.
            Logo.Opacity += 0.005;
            if (Logo.Opacity >= 1)
            {
                return 1;
            }
            return 0;

        }

    }
}
