/*
 * Main menu whose buttons each carry the screen code they lead to. update is polled every frame by
 * ScreenManager; it checks hover on each button and returns the code of a clicked one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using LanneRio.Input;
using System.Linq;

namespace RoadRush
{//This is the main menu of the game it is simple and has 3 different buttons
    public partial class Menu : UserControl
    {
        public Menu()
        {
            InitializeComponent();
            add_button(new button(3, "Images/buttons/play.png", "Images/buttons/play_2.png", new System.Windows.Point(127, 250)));
            add_button(new button(5, "Images/buttons/instructions.png", "Images/buttons/instructions_2.png", new System.Windows.Point(100, 300)));
            add_button(new button(6, "Images/buttons/highscores.png", "Images/buttons/highscores_2.png", new System.Windows.Point(100, 350)));
        }

        public void add_button(button toAdd)
        {
            buttons.Add(toAdd);
            MenuCanvas.Children.Add(toAdd);
        }

        /// <summary>
        /// Does nothing, so button hover state carries over between visits to the menu.
        /// </summary>
        public void add()
        {
            
        }
        public Int16 update(MouseHandler mouseHandler)
        {
            for (int i = 0; i < buttons.Count(); i++)
            {
                if (buttons[i].check_hover(mouseHandler, new System.Windows.Point(0,0)))
                {
                    // A click counts only over a hovered button, and the first hit returns at
                    // once, so later buttons skip their hover check that frame; 0 means no choice.
                    if (mouseHandler.left_click())
                    {
                        return buttons[i].get_pointsTo();
                    }
                }
            }
            return 0;
        }

        private List<button> buttons = new List<button>();
    }
}
