/*
 * Runs one frame of the driving game: the user reads the keys, the map scrolls by a velocity built
 * from the user's speed and direction, and the score grows by that speed. The frame returns 1 when
 * the user's hitbox meets a map obstacle, else 0. add restores the user, the map and the score for
 * a new run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using LanneRio.Input;

namespace RoadRush
{
    public partial class Game : UserControl
    {
        User user;
        Map map;
        GameOverlay gameOverlay; 

        /// <summary>
        /// Raw total of per-frame speeds; it is shown and returned divided by 100, so 2550 becomes
        /// 25.
        /// </summary>
        long score = 0;

        public Game()
        {
            InitializeComponent();
            user = new User(new Point(300, 450)); 
            map = new Map();
            gameOverlay = new GameOverlay();

            GameCanvas.Children.Add(map);
            GameCanvas.Children.Add(user);
            GameCanvas.Children.Add(gameOverlay);
        }

        public void add()
        {
            user.reset();
            map.reset();
            score = 0;
        }

        public short update(KeyHandler keyHandler)
        {
            user.update(keyHandler);

            // Y is always the speed. Direction 0 adds the speed to X and direction 2 subtracts it,
            // and any other direction leaves X at zero.
            Point _speed = new Point(0, user.getSpeed());
            if (user.getDirection() == 0) _speed.X += user.getSpeed();
            if (user.getDirection() == 2) _speed.X -= user.getSpeed();

            map.update(_speed);
            score += user.getSpeed();

            gameOverlay.update_elements(user.getSpeed(), score/100);

            if (map.check_collision(user.getHitBox()))
                return 1;
            else
                return 0;
        }

        public long getScore()
        {
            return score/100;
        }
    }
}
