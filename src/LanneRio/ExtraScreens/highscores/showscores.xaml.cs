/*
 * Highscore screen with a return button and twenty text blocks for ten names and ten scores. add()
 * starts a download for game 5 and blanks the blocks. update() is polled each frame: it returns
 * the button's target when the button is clicked, and otherwise shows a loading text while the
 * download runs. Once the download is done, update() copies the HighscoreData arrays into the
 * blocks, and it returns 0 when no click happened.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using LanneRio.Input;

namespace LanneRio.ExtraScreens.highscores
{
    public partial class ShowScores : UserControl
    {
        button returnBut;
        /// <summary>
        /// One instance is kept for the life of the screen, so its arrays hold earlier results
        /// until a new reply overwrites them.
        /// </summary>
        HighscoreData levelBased = new HighscoreData();

        public ShowScores()
        {
            InitializeComponent();

            //Create Buttons.
            returnBut = new button(2, "Images/buttons/return.png", "Images/buttons/return_2.png", new Point(141, 550));
            //Add Buttons.
            ScoresCanvas.Children.Add(returnBut);
        }
        /// <summary>
        /// The blocks are blanked here, but array slots that a new reply doesn't cover still show
        /// their earlier values once loading ends.
        /// </summary>
        public void add()
        {
            //Set name and score
            levelBased.get_highscores(5);
            levelScoresName1.Text = "";
            levelScoresName2.Text = "";
            levelScoresName3.Text = "";
            levelScoresName4.Text = "";
            levelScoresName5.Text = "";
            levelScoresName6.Text = "";
            levelScoresName7.Text = "";
            levelScoresName8.Text = "";
            levelScoresName9.Text = "";
            levelScoresName10.Text = "";
            levelScoresScore1.Text = "";
            levelScoresScore2.Text = "";
            levelScoresScore3.Text = "";
            levelScoresScore4.Text = "";
            levelScoresScore5.Text = "";
            levelScoresScore6.Text = "";
            levelScoresScore7.Text = "";
            levelScoresScore8.Text = "";
            levelScoresScore9.Text = "";
            levelScoresScore10.Text = "";
        }
        public short update(MouseHandler mouseHandler)
        {
            //Check if buttons have been clicked.
            if (returnBut.check_hover(mouseHandler, new Point(0, 0)))
            {
                // The button's target value is returned only for a left click while the pointer
                // hovers over it. Otherwise the score refresh below runs.
                if (mouseHandler.left_click())
                    return returnBut.get_pointsTo();
            }
            //Check if there are new scores
            if (levelBased.gettingHighscores)
            {
                // get_highscores sets this flag synchronously in add(), so the first update after
                // add() already shows the loading text.
                levelLoadingText.Opacity = 1;
            }
            else
            {
                levelLoadingText.Opacity = 0;
                // Copied again every frame after loading ends. Slots that no reply has filled are
                // still null on the first visit.
                levelScoresName1.Text = levelBased.Names[0];
                levelScoresName2.Text = levelBased.Names[1];
                levelScoresName3.Text = levelBased.Names[2];
                levelScoresName4.Text = levelBased.Names[3];
                levelScoresName5.Text = levelBased.Names[4];
                levelScoresName6.Text = levelBased.Names[5];
                levelScoresName7.Text = levelBased.Names[6];
                levelScoresName8.Text = levelBased.Names[7];
                levelScoresName9.Text = levelBased.Names[8];
                levelScoresName10.Text = levelBased.Names[9];
                levelScoresScore1.Text = levelBased.Score[0];
                levelScoresScore2.Text = levelBased.Score[1];
                levelScoresScore3.Text = levelBased.Score[2];
                levelScoresScore4.Text = levelBased.Score[3];
                levelScoresScore5.Text = levelBased.Score[4];
                levelScoresScore6.Text = levelBased.Score[5];
                levelScoresScore7.Text = levelBased.Score[6];
                levelScoresScore8.Text = levelBased.Score[7];
                levelScoresScore9.Text = levelBased.Score[8];
                levelScoresScore10.Text = levelBased.Score[9];
            }
            return 0;
        }
    }
}
