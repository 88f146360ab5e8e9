/*
 * Holds one instance of every screen and switches between them on a single Canvas. curScreens
 * records the shown screens in the order they were added. update polls only the last of them, and
 * that screen's return code decides which screen add_screen brings up next. Screens normally
 * replace everything, but the score entry is layered over the game, so the finished game stays
 * visible beneath it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Linq;
using LanneRio.Input;
using LanneRio.ExtraScreens;

namespace LanneRio
{
    public partial class ScreenManager : UserControl
    {
        public ScreenManager(Point nScreenSize)
        {     
            InitializeComponent();

            screenSize = nScreenSize;

            Screen.Width = screenSize.X;
            Screen.Height = screenSize.Y;

            ixdalix = new LanneRio.ExtraScreens.Opening.Ixdalix();
            menu = new RoadRush.Menu();
            game = new RoadRush.Game();
            addscore = new LanneRio.ExtraScreens.highscores.addScore();
            instructions = new RoadRush.Instructions();
            showScores = new LanneRio.ExtraScreens.highscores.ShowScores();

            // Starts on screen 1, the logo fade, with a reset so the logo begins at zero opacity.
            add_screen(1,false, true);
        }

        public void add_screen(short screen, bool impose, bool reset)
        { //controls the screen that is added to the canvas scrren
            // Without impose, the canvas and the screen list are emptied, so the new screen is the
            // only one shown; with impose, the existing screens stay underneath.
            if (!impose)
            {
                Screen.Children.Clear();

                curScreens.Clear();
            }
            switch (screen)
            {
                case 1:
                    // Removing before adding avoids giving an element a second parent, and it
                    // moves a re-added screen to the end of Children so it draws on top.
                    if (Screen.Children.Contains(ixdalix)) Screen.Children.Remove(ixdalix);
                    if(reset)  ixdalix.add(screenSize);
                    Screen.Children.Add(ixdalix);
                    break;
                case 2:
                    if (Screen.Children.Contains(menu)) Screen.Children.Remove(menu);
                    if (reset) menu.add();
                    Screen.Children.Add(menu);
                    break;
                case 3:
                    if (Screen.Children.Contains(game)) Screen.Children.Remove(game);
                    if (reset) game.add();
                    Screen.Children.Add(game);
                    break;
                case 4:
                    if (Screen.Children.Contains(addscore)) Screen.Children.Remove(addscore);
                    // The score shown is whatever the game instance holds at this moment.
                    if (reset) addscore.add(game.getScore().ToString());
                    Screen.Children.Add(addscore);
                    break;
                case 5:
                    if (Screen.Children.Contains(instructions)) Screen.Children.Remove(instructions);
                    if (reset) instructions.add();
                    Screen.Children.Add(instructions);
                    break;
                case 6:
                    if (Screen.Children.Contains(showScores)) Screen.Children.Remove(showScores);
                    if (reset) showScores.add();
                    Screen.Children.Add(showScores);
                    break;
            }

            // Moving an existing code to the end keeps each screen listed once and makes it the
            // one update polls.
            if (curScreens.Contains(screen))
            {
                curScreens.Remove(screen);
            } 
            curScreens.Add(screen);

        }
        public void update(KeyHandler keyHandler, MouseHandler mouseHandler)
        {//updates the components of the canvas

            //gets the current screen
            if (curScreens.Count() > 0) 
            {
                // Only the top screen is updated. While the score entry is layered over the game
                // (curScreens [3, 4]), the game gets no updates and stays frozen.
                short screen = curScreens.Last();
                switch (screen)
                {
                    case 1:         //ixdalix add step to step 2
                        if (ixdalix.update() == 1) add_screen(2, false, true);
                        break;
                    case 2:         //menu
                        // The menu returns the target code of the clicked button or 0; codes 3, 5
                        // and 6 are used directly as screen numbers.
                        screen = menu.update(mouseHandler);
                        switch (screen)
                        {
                            case 3:
                                add_screen(3, false, true);
                                break;
                            case 5:
                                add_screen(5, false, true);
                                break;
                            case 6:
                                add_screen(6, false, true);
                                break;
                        }
                        break;
                    case 3:         //game
                        screen = game.update(keyHandler);
                        // Game code 1 overlays the score entry with impose true; when the score
                        // entry later returns 1, both are cleared and the menu is shown.
                        if (screen == 1) add_screen(4, true, true);
                        break;
                    case 4:         //add high score
                        screen = addscore.update(keyHandler);
                        if (screen == 1) add_screen(2,false,true);
                        break;
                    case 5:         //instructions
                        screen = instructions.update(mouseHandler);
                        if (screen == 2) add_screen(2,false,true);
                        break;
                    case 6: //high score viewer      
                        screen = showScores.update(mouseHandler);
                        if (screen == 2) add_screen(2,false,true);
                        break;
                }
            }

        }
     

        public List<short> curScreens = new List<short>();

        private LanneRio.ExtraScreens.Opening.Ixdalix ixdalix;
        private RoadRush.Menu menu;
        private RoadRush.Game game;
        private LanneRio.ExtraScreens.highscores.addScore addscore;
        private RoadRush.Instructions instructions;
        private LanneRio.ExtraScreens.highscores.ShowScores showScores;
        public Point screenSize;

    }
}
