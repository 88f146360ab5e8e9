using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using LanneRio;
using Silverlight;
using Xunit;

// The plug-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RoadRush.Tests
{
    /// <summary>
    /// RoadRush started through the plug-in's host part, as the start does.
    /// </summary>
    class Host
    {
        public readonly Plugin Plugin = new Plugin(() => new App());
        public readonly StringWriter Output = new StringWriter();

        /// <summary>
        /// No test reaches the address that HighscoreData names: until a test sets its own server, the game's
        /// proxy is a closed loopback port.
        /// </summary>
        static Host()
        {
            UseProxy(FreePort());
        }

        public Host()
        {
            Plugin.Output = Output;
        }

        public ScreenManager Manager => (ScreenManager)((Canvas)((UserControl)Plugin.App.RootVisual).Content).Children[0];
        public short Screen => Manager.curScreens.Last();
        public Game Game => ((Canvas)Manager.Content).Children.OfType<Game>().Single();
        public List<string> Shown => Plugin.Show();
        public int Speed => int.Parse(Regex.Match(string.Join("\n", Shown), "Speed -> (\\d+)mph").Groups[1].Value);

        public void Frames(int count)
        {
            for (int frame = 0; frame < count; frame++) Plugin.Frame();
        }

        /// <summary>
        /// Runs frames, a millisecond apart so that web replies can come in, until done holds; at most 5000.
        /// </summary>
        public void FramesUntil(Func<bool> done)
        {
            for (int frame = 0; !done(); frame++)
            {
                Assert.True(frame < 5000, "waited 5000 frames");
                Plugin.Frame();
                Thread.Sleep(1);
            }
        }

        public static Host AtMenu()
        {
            var host = new Host();
            host.Frames(201);
            Assert.Equal(2, host.Screen);
            return host;
        }

        public static Host InGame()
        {
            Host host = AtMenu();
            host.Plugin.Click(200, 260);
            host.Frames(1);
            return host;
        }

        /// <summary>
        /// Holds Up and Left until the run ends.
        /// </summary>
        public void Crash()
        {
            Plugin.Press(Key.Up);
            Plugin.Press(Key.Left);
            FramesUntil(() => Screen == 4);
            Plugin.Release(Key.Up);
            Plugin.Release(Key.Left);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The game reaches its score server through the proxy setting, as with http_proxy.
        /// </summary>
        public static void UseProxy(int port)
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }
    }

    /// <summary>
    /// stubs/score_server.py on a free loopback port, which the game reaches as its proxy.
    /// </summary>
    sealed class ScoreServer : IDisposable
    {
        readonly Process process;
        readonly string address;

        public ScoreServer()
        {
            string folder = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "stubs", "score_server.py"))) folder = Path.GetDirectoryName(folder);
            int port = Host.FreePort();
            process = Process.Start("python3", new[] { Path.Combine(folder, "stubs", "score_server.py"), port.ToString() });
            address = "http://127.0.0.1:" + port;
            Host.UseProxy(port);
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) break;
                }
                catch (SocketException) when (attempt < 100)
                {
                    Thread.Sleep(50);
                }
            }
        }

        public string Get(string pathAndQuery)
        {
            using var client = new HttpClient(new HttpClientHandler { UseProxy = false });
            return client.GetStringAsync(address + pathAndQuery).Result;
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    /// <summary>
    /// The test's own loopback listener, reached as the game's proxy: answers one request with the body given.
    /// </summary>
    sealed class OneReply : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public OneReply(string body)
        {
            listener.Start();
            Host.UseProxy(((IPEndPoint)listener.LocalEndpoint).Port);
            Task.Run(() =>
            {
                using TcpClient client = listener.AcceptTcpClient();
                NetworkStream stream = client.GetStream();
                var request = new StreamReader(stream);
                while (request.ReadLine() is string line && line != "") { }
                stream.Write(System.Text.Encoding.UTF8.GetBytes(
                    "HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body));
            });
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
