// Stand-in for the Silverlight plug-in's host part: the frame loop, the user's input and the page around the
// plug-in. It renders nothing; Show tells as text what the plug-in area would show.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Silverlight;
using static System.FormattableString;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        /// <summary>
        /// Runs the work at the start of the next frame.
        /// </summary>
        public void BeginInvoke(Action work)
        {
            Plugin.Current.Queue.Post(state => work(), null);
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public sealed class HtmlWindow
    {
        /// <summary>
        /// There is no page to run the script in: it is written to the host's output.
        /// </summary>
        public object Eval(string code)
        {
            Plugin.Current.Output.WriteLine(code);
            return null;
        }
    }
}

namespace Silverlight
{
    /// <summary>
    /// Work posted to the plug-in's thread (web completions, Dispatcher.BeginInvoke), run at the start of a frame.
    /// </summary>
    class FrameQueue : SynchronizationContext
    {
        readonly ConcurrentQueue<Action> work = new ConcurrentQueue<Action>();

        public override void Post(SendOrPostCallback callback, object state)
        {
            work.Enqueue(() => callback(state));
        }

        /// <summary>
        /// Runs the work queued before this call; work that it queues waits for the next frame.
        /// </summary>
        internal void RunQueued(Action<Action> run)
        {
            for (int count = work.Count; count > 0 && work.TryDequeue(out Action next); count--) run(next);
        }
    }

    /// <summary>
    /// Hosts one application in a 600 by 600 plug-in area: frames run when called, without waiting.
    /// </summary>
    public class Plugin
    {
        const double AreaSize = 600;

        internal static Plugin Current;
        internal readonly FrameQueue Queue = new FrameQueue();

        public readonly Application App;
        public TextWriter Output = Console.Out;

        Point mouse;
        TextBox focused;

        /// <summary>
        /// Starts from a clean CompositionTarget and Application.Current, creates the application and raises Startup.
        /// </summary>
        public Plugin(Func<Application> createApp)
        {
            CompositionTarget.Reset();
            Application.Current = null;
            Current = this;
            SynchronizationContext.SetSynchronizationContext(Queue);
            App = createApp();
            Run(App.OnStartup);
        }

        public void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(Queue);
            Queue.RunQueued(Run);
            Run(CompositionTarget.OnRendering);
        }

        public void Move(double x, double y)
        {
            mouse = new Point(x, y);
            Bubble(HitTest(), element => element.RaiseMouseMove(new MouseEventArgs(mouse)));
        }

        /// <summary>
        /// Moves there, then presses and releases the left button; a text box that is clicked gets the focus.
        /// </summary>
        public void Click(double x, double y)
        {
            Move(x, y);
            UIElement hit = HitTest();
            focused = hit as TextBox;
            Bubble(hit, element => element.RaiseMouseLeftButtonDown(new MouseButtonEventArgs(mouse)));
            Bubble(hit, element => element.RaiseMouseLeftButtonUp(new MouseButtonEventArgs(mouse)));
        }

        public void Press(Key key)
        {
            Run(() => App.RootVisual.RaiseKeyDown(new KeyEventArgs(key)));
        }

        public void Release(Key key)
        {
            Run(() => App.RootVisual.RaiseKeyUp(new KeyEventArgs(key)));
        }

        public void Type(string text)
        {
            if (focused != null) focused.Text += text;
        }

        public void Exit()
        {
            Run(App.OnExit);
        }

        /// <summary>
        /// One line per visible image, text block and text box inside the plug-in area, in drawing order.
        /// </summary>
        public List<string> Show()
        {
            var lines = new List<string>();
            foreach ((FrameworkElement element, Rect box, double opacity) in Shown(App.RootVisual, 0, 0, 1))
            {
                string line = element switch
                {
                    Image image => Invariant($"Image {((BitmapImage)image.Source).UriSource} {box.X},{box.Y} {box.Width}x{box.Height}"),
                    TextBlock block => Invariant($"TextBlock {box.X},{box.Y} \"{block.Text.Replace("\n", "\\n")}\""),
                    _ => Invariant($"TextBox {box.X},{box.Y} {box.Width}x{box.Height} \"{((TextBox)element).Text}\"")
                };
                lines.Add(opacity < 1 ? line + Invariant($" opacity {Math.Round(opacity, 3)}") : line);
            }
            return lines;
        }

        /// <summary>
        /// Visible means Visibility.Visible with opacity above 0, for the element and each element that holds it.
        /// The box is the sum of the Canvas.Left and Canvas.Top of the element and its parents, with its actual size.
        /// </summary>
        static IEnumerable<(FrameworkElement, Rect, double)> Shown(UIElement element, double x, double y, double opacity)
        {
            if (element == null || element.Visibility != Visibility.Visible || element.Opacity <= 0) yield break;
            x += (double)element.GetValue(Canvas.LeftProperty);
            y += (double)element.GetValue(Canvas.TopProperty);
            opacity *= element.Opacity;
            if (element is Image || element is TextBlock || element is TextBox)
            {
                var shown = (FrameworkElement)element;
                var box = new Rect(x, y, shown.ActualWidth, shown.ActualHeight);
                // The game's files turn images by 0 or 180 degrees, about their top left corner.
                if (element.RenderTransform is RotateTransform rotation && rotation.Angle == 180)
                {
                    box.X -= box.Width;
                    box.Y -= box.Height;
                }
                bool drawn = element is Image ? box.Width > 0 && box.Height > 0 : element is TextBox || ((TextBlock)element).Text != "";
                if (drawn && box.X < AreaSize && box.Y < AreaSize && box.X + box.Width >= 0 && box.Y + box.Height >= 0)
                    yield return (shown, box, opacity);
            }
            IEnumerable<UIElement> children = element is Panel panel ? panel.Children : new[] { (element as UserControl)?.Content };
            foreach (UIElement child in children)
                foreach ((FrameworkElement, Rect, double) found in Shown(child, x, y, opacity))
                    yield return found;
        }

        /// <summary>
        /// The topmost shown element whose box holds the mouse, or null.
        /// </summary>
        UIElement HitTest()
        {
            UIElement hit = null;
            foreach ((FrameworkElement element, Rect box, double opacity) in Shown(App.RootVisual, 0, 0, 1))
                if (box.Contains(mouse)) hit = element;
            return hit;
        }

        /// <summary>
        /// Raises the event on the element and each element that holds it, up to the page; on the page alone where
        /// nothing is hit.
        /// </summary>
        void Bubble(UIElement hit, Action<UIElement> raise)
        {
            Run(() =>
            {
                for (UIElement element = hit ?? App.RootVisual; element != null; element = element.VisualParent) raise(element);
            });
        }

        /// <summary>
        /// An exception goes to Application.UnhandledException; one that no handler marks handled stops the app.
        /// </summary>
        void Run(Action work)
        {
            try
            {
                work();
            }
            catch (Exception ex)
            {
                if (!App.OnUnhandledException(ex)) throw;
            }
        }
    }
}
