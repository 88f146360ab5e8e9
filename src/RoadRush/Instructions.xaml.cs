/*
 * Shows the instructions screen with one return button. Each update reports that button's target
 * screen while it is hovered and clicked, else 0.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using RoadRush;
using LanneRio.Input;
namespace RoadRush
{
    public partial class Instructions : UserControl
    {
        button returnBut;

        public Instructions()
        {
            InitializeComponent();

            returnBut = new button(2, "Images/buttons/return.png", "Images/buttons/return_2.png", new Point(141, 550));
            
            InstructionsCanvas.Children.Add(returnBut);
        }

        public void add()
        {

        }

        public short update(LanneRio.Input.MouseHandler mouseHandler)
        {
            // Hover and the click window from MouseHandler must both hold in the same update; a
            // click made off the button yields 0.
            if (returnBut.check_hover(mouseHandler, new Point(0, 0)))
            {
                if (mouseHandler.left_click())
                {
                    return returnBut.get_pointsTo();
                }
            }
            return 0;
        }
    }
}
