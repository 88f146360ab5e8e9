/*
 * Heads-up display control. update_elements writes the speed in mph and the score into two text
 * blocks; for example, a speed of 30 shows "Speed -> 30mph".
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RoadRush
{
    public partial class GameOverlay : UserControl
    {
        public GameOverlay()
        {
            InitializeComponent();
        }
        public void update_elements(int speed, double score)
        {
            speedText.Text = "Speed -> " + speed.ToString() + "mph";
            scoreText.Text = "Score -> " + score.ToString();
        }
    }
}
