/*
 * Runs the upload and highscore pages against a separate highscore server process, reached through
 * the app's proxy setting, and against a closed port. xUnit makes a new instance per test, so
 * Dispose kills that test's server when the test ends. ToResult and PlayToResult bring a player
 * named A to the result page with a score of 0 by letting the level's minute run out.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Silverlight;
using Xunit;

namespace PAJ.SL.Tests
{
    /// <summary>
    /// Upload and Highscore, through the highscore server stand-in started here, or with none.
    /// </summary>
    public class ServerTests : IDisposable
    {
        private Process _server;

        /// <summary>
        /// Starts the highscore server stand-in on a free local port and gives its proxy address.
        /// </summary>
        private string StartServer()
        {
            int port = Host.FreePort();
            _server = Process.Start(new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "HighscoreServer.dll"), port.ToString() })
                { RedirectStandardOutput = true });
            // Output is read asynchronously so that the child's redirected stdout is drained.
            _server.BeginOutputReadLine();
            // Polls for the listener every 100 ms. After 300 failed attempts, about thirty
            // seconds, the filter lets the SocketException escape and fail the test.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Dispose();
                    return "http://127.0.0.1:" + port;
                }
                catch (SocketException) when (attempt < 300)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            _server?.Kill();
            _server?.Dispose();
        }

        private static void ToResult(string proxy)
        {
            Host.ToMenu(proxy);
            PlayToResult();
        }

        private static void PlayToResult()
        {
            Host.NewGame();
            Plugin.Wait(60);
            Assert.Equal("ResultPage", Host.Page);
        }

        [Fact]
        public void UploadSendsTheNameAndScoreAndOkReturnsToTheMenu()
        {
            ToResult(StartServer());
            Host.Click("Upload");
            Assert.Contains("text: Skor Telah Terupload\n", Plugin.Screen());
            Host.Click("OK");
            Assert.Equal("MainMenuPage", Host.Page);
            // WebClient uses the default proxy set in Host.Start, so this request reaches the
            // local server whatever host it names.
            string list = new WebClient().DownloadString("http://highscore.example/getHighscore.php");
            Assert.Contains("<nama>A</nama>", list);
            Assert.Contains("<skor>0</skor>", list);
            PlayToResult();
            // A new result page does not keep the previous upload message.
            Assert.DoesNotContain("text: Skor Telah Terupload\n", Plugin.Screen());
        }

        [Fact]
        public void HighscoreListsTheUploadedScoresRankedByScore()
        {
            Host.ToMenu(StartServer());
            foreach (string upload in new[] { "name=Sri&score=10", "name=Budi%20S&score=45", "name=Ani&score=-5" })
                new WebClient().DownloadString("http://highscore.example/uploadHighscore.php?" + upload);
            Host.Click("Highscore");
            // Scores run highest first, %20 arrives as a space in Budi S, and the date and time
            // column is matched only loosely.
            Assert.Matches(@"item: 1\. \| Budi S \| [\d-]+ [\d:]+ \| 45\nitem: 2\. \| Sri \| .+ \| 10\nitem: 3\. \| Ani \| .+ \| -5\n", Plugin.Screen());
        }

        [Fact]
        public void WithNoServerUploadAndHighscoreShowTheConnectionMessage()
        {
            ToResult(null);
            Host.Click("Upload");
            Assert.Contains("text: Koneksi ke Server Gagal\n", Plugin.Screen());
            Host.Click("OK", "Highscore");
            Assert.Contains("text: Koneksi ke Server Gagal\n", Plugin.Screen());
            Assert.DoesNotContain("item:", Plugin.Screen());
        }
    }
}
