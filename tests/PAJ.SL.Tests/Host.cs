using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using PAJ.SL;
using Silverlight;
using Xunit;

// The pages are singletons shared by the whole run, as in the plug-in: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PAJ.SL.Tests
{
    /// <summary>
    /// Drives the app through the plug-in stand-in as a person would, reading its screen text.
    /// </summary>
    internal static class Host
    {
        /// <summary>
        /// Starts the app with its web requests sent to the given proxy, by default a closed local
        /// port, so that no server answers.
        /// </summary>
        public static void Start(string proxy = null)
        {
            WebRequest.DefaultWebProxy = new WebProxy(proxy ?? "http://127.0.0.1:" + FreePort());
            Plugin.Start(() => new App());
        }

        public static int FreePort()
        {
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            return port;
        }

        public static void ToMenu(string proxy = null)
        {
            Start(proxy);
            Plugin.Wait(10);
            Assert.Equal("MainMenuPage", Page);
        }

        public static void Click(params string[] buttons)
        {
            foreach (string button in buttons) Assert.True(Plugin.Click(button), button + " is not on\n" + Plugin.Screen());
        }

        public static string Page
        {
            get { return Regex.Match(Plugin.Screen(), @"\[(\w+)\]").Groups[1].Value; }
        }

        public static string Text(string pattern)
        {
            return Regex.Match(Plugin.Screen(), pattern).Groups[1].Value;
        }

        public static double Left(string rectangle)
        {
            return double.Parse(Text("rect " + rectangle + @": left ([\d.]+)"), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static int Score
        {
            get { return int.Parse(Text(@"text: Time\ntext: (-?\d+)")); }
        }

        public static int Seconds
        {
            get { return int.Parse(Text(@"text: Time\ntext: -?\d+\ntext: (\d+)")); }
        }

        /// <summary>
        /// The question's syllables in Latin, read off its aksara.
        /// </summary>
        public static string[] Question
        {
            get
            {
                string[] latin = WP7.Model.Question.WordTable.SelectMany(row => row).ToArray();
                string[] aksara = WP7.Model.Question.WordToAksaraTable.SelectMany(row => row).ToArray();
                return Regex.Matches(Plugin.Screen(), @"button btnQuestion\d+: (\S+)")
                    .Select(m => latin[System.Array.IndexOf(aksara, m.Groups[1].Value)]).ToArray();
            }
        }

        /// <summary>
        /// From the menu: a new player named A, past the intro, on the game page.
        /// </summary>
        public static void NewGame()
        {
            Click("New", "A", "OK", "Skip");
            Assert.Equal("GamePage", Page);
        }

        /// <summary>
        /// Lets the clock run until the runner lies inside the green zone, or wholly away from it as
        /// the game sees it: the game drops the fraction of the runner's left edge, and the screen
        /// rounds it to hundredths.
        /// </summary>
        public static void WaitForRunner(bool inside)
        {
            for (int step = 0; step < 200; step++)
            {
                double runner = Left("rctRunner"), zone = Left("rctThreshold");
                bool within = runner >= zone && runner + 6 <= zone + 30;
                bool away = runner + 6 < zone || runner > zone + 31;
                if (inside ? within : away) return;
                Plugin.Wait(0.02);
            }
            Assert.Fail("the runner never got there");
        }

        /// <summary>
        /// Taps the whole question and presses OK with the runner over the zone.
        /// </summary>
        public static void Hit()
        {
            Click(Question);
            WaitForRunner(true);
            Click("OK");
        }
    }
}
