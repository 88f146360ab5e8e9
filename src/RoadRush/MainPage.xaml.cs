/*
 * Hosts a 600 by 600 screen manager and drives it once per rendered frame, passing it a keyboard
 * handler and a mouse handler whose state this page's mouse events feed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using LanneRio;

using LanneRio.Input;
namespace RoadRush
{
    public partial class MainPage : UserControl
    {
		ScreenManager screenManager;

		LanneRio.Input.KeyHandler keyHandler;
		LanneRio.Input.MouseHandler mouseHandler = new LanneRio.Input.MouseHandler();

        public MainPage()
        {
            InitializeComponent();
			screenManager = new ScreenManager(new Point(600,600));
			LayoutRoot.Children.Add(screenManager);

			// Rendering fires before each frame is drawn, so game logic runs at the display's
			// frame rate rather than at a fixed time step.
			CompositionTarget.Rendering += gameLoop;

			keyHandler = new KeyHandler(this);

			this.MouseMove += new MouseEventHandler(mouseHandler.set_location);
            this.MouseLeftButtonUp += new MouseButtonEventHandler(mouseHandler.set_leftUp);
            this.MouseLeftButtonDown += new MouseButtonEventHandler(mouseHandler.set_leftDown);
		}

		private void gameLoop(object sender, EventArgs e)
		{
			screenManager.update(keyHandler, mouseHandler);
		}
    }
}
