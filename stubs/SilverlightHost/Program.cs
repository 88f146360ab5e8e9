// The start, standing in for the Silverlight plug-in's host part: creates RoadRush.App, raises Startup, then
// reads the user's input as lines on standard input, and raises Exit at the end of input:
//   frames N        N frames, 60 a second
//   move X Y        the mouse moves to X,Y in the 600 by 600 plug-in area
//   click X Y       move, then the left button down and up
//   press KEY       a key of System.Windows.Input.Key goes down
//   release KEY     and up
//   type TEXT       into the text box that a click focused
//   show            one line per visible image, text block and text box, in drawing order
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Input;
using Silverlight;

var plugin = new Plugin(() => new RoadRush.App());
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    Func<int, double> number = index => double.Parse(argument.Split(' ')[index], CultureInfo.InvariantCulture);
    switch (words[0])
    {
        case "frames":
            var clock = Stopwatch.StartNew();
            for (int frame = 1; frame <= int.Parse(argument); frame++)
            {
                plugin.Frame();
                int wait = (int)(frame * 1000 / 60 - clock.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
            }
            break;
        case "move":
            plugin.Move(number(0), number(1));
            break;
        case "click":
            plugin.Click(number(0), number(1));
            break;
        case "press":
            plugin.Press(Enum.Parse<Key>(argument));
            break;
        case "release":
            plugin.Release(Enum.Parse<Key>(argument));
            break;
        case "type":
            plugin.Type(argument);
            break;
        case "show":
            plugin.Show().ForEach(Console.WriteLine);
            break;
        case "":
            break;
        default:
            Console.Error.WriteLine("Unknown command: " + line);
            break;
    }
}
plugin.Exit();
