using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace LanneRio.Input
{
    public class KeyHandler
    {
        private List<Key> keysDown = new List<Key>();

        /// <summary>
        /// Listens to the page's key events, so a key counts as held from its KeyDown until its KeyUp.
        /// </summary>
        public KeyHandler(UIElement page)
        {
            page.KeyDown += new KeyEventHandler(set_keyDown);
            page.KeyUp += new KeyEventHandler(set_keyUp);
        }

        public void set_keyDown(object sender, KeyEventArgs e)
        {
            if (!keysDown.Contains(e.Key))
            {
                keysDown.Add(e.Key);
            }
        }

        public void set_keyUp(object sender, KeyEventArgs e)
        {
            keysDown.Remove(e.Key);
        }

        public bool IsKeyPressed(Key key)
        {
            return keysDown.Contains(key);
        }
    }
}
