/*
 * Pause screen that watches the P and M keys. update() polls a KeyHandler each frame and sets a
 * flag when a key is seen down, and add() clears both flags.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using LanneRio.Input;

namespace LanneRio.ExtraScreens
{
    public partial class Pause : UserControl
    {
        bool pkeydown = false;
        bool mkeydown = false;
        public Pause()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clears both flags when the screen is shown, so a press from an earlier showing isn't
        /// carried over.
        /// </summary>
        public void add()
        {
            //Reset the keydown bools.
            pkeydown = false;
            mkeydown = false;
        }
        public short update(KeyHandler keyHandler)
        {
            // A key seen down sets its flag. The else-if is reached only when the key was down
            // earlier and is now up, which is a release.
            if (keyHandler.IsKeyPressed(Key.P))
                pkeydown = true;
            else if (!keyHandler.IsKeyPressed(Key.P) && pkeydown)
                return 0;

            if (keyHandler.IsKeyPressed(Key.M))
                mkeydown = true;
            else if (!keyHandler.IsKeyPressed(Key.M) && mkeydown)
                return 0;
            return 0;
        }
    }
}
