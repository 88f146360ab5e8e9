/*
 * Lets the player submit a finished score under a name. add loads the score and resets the form.
 * update is polled every frame to show a sending indicator and to notice Escape. The submit click
 * checks the name before handing the name and score to a HighscoreData instance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using LanneRio.Input;

namespace LanneRio.ExtraScreens.highscores
{
    public partial class addScore : UserControl
    {
        public addScore()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Called on each reset; clears the Escape latch so a key still held from the game doesn't
        /// count as a press, and shows the name box and button again so every run's score can be
        /// submitted.
        /// </summary>
        public void add(string nscore)
        {
            score = nscore;
            scoreText.Text = score;
            espkeydown = false;
            textboxName.Visibility = Visibility.Visible;
            submitHighscore.Visibility = Visibility.Visible;
            errorText.Visibility = Visibility.Collapsed;
        }
        string score;

        bool espkeydown = false;
        public short update(KeyHandler keyHandler)
        {
            if (hsd.sending)
            {
                sendingtext.Opacity = 1;
            }
            else
            {
                sendingtext.Opacity = 0;
            }

            // Returns 1 only on the first poll where Escape is up after having been seen down, so
            // leaving needs a full press and release; while the key is held, the latch just stays
            // set.
            if (keyHandler.IsKeyPressed(Key.Escape)) espkeydown = true;
            else if (!keyHandler.IsKeyPressed(Key.Escape) && espkeydown) return 1;
            return 0;
        }
        private void Submit_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Regex RegEx;
            RegEx = new Regex("^[a-zA-Z0-9]{1,20}?$");
            // Accepts 1 to 20 ASCII letters or digits only. On success the form is hidden, so the
            // same score cannot be sent again until add runs.
            if (RegEx.IsMatch(textboxName.Text) && textboxName.Text.Length <= 20 && textboxName.Text.Length >= 1)
            {
                errorText.Visibility = Visibility.Collapsed;
                textboxName.Visibility = Visibility.Collapsed;
                submitHighscore.Visibility = Visibility.Collapsed;
                hsd.send_data(5, textboxName.Text, score);
            }
            else
            {
                errorText.Visibility = Visibility.Visible;
            }
        }
         HighscoreData hsd = new HighscoreData();
    }
}
