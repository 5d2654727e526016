/*
 * Checks the app's start-up sequence, and checks that an exception thrown in a page handler is
 * written to the error stream while the app keeps running.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Silverlight;
using Xunit;

namespace PAJ.SL.Tests
{
    public class HostTests
    {
        [Fact]
        public void StartShowsMainPageWhoseIntroEndsInTheMenuWithItsMusic()
        {
            Host.Start();
            Assert.Equal("MainPage", Host.Page);
            Plugin.Wait(10);
            Assert.Equal("MainMenuPage", Host.Page);
            Assert.Contains("music: /Sounds/gundhul.mp3 (playing)", Plugin.Screen());
        }

        [Fact]
        public void AnErrorInAHandlerIsReportedToThePageAndTheAppGoesOn()
        {
            // The highscore list comes back as a body that is not XML, so the page's handler throws.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Task.Run(() =>
            {
                using (TcpClient client = server.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                {
                    // Reads the request up to the blank line that ends its headers before
                    // replying; the Content-Length of 7 matches the seven body bytes.
                    while (reader.ReadLine() != "") { }
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 7\r\nConnection: close\r\n\r\nnot xml");
                    client.GetStream().Write(reply, 0, reply.Length);
                }
            });
            TextWriter error = Console.Error;
            StringWriter page = new StringWriter();
            // The error report goes to Console.Error, so it is captured here. The finally block
            // restores the stream and stops the listener even when a click assertion fails.
            Console.SetError(page);
            try
            {
                // The proxy routes each web request the app makes to this listener.
                Host.ToMenu("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
                Host.Click("Highscore");
            }
            finally
            {
                Console.SetError(error);
                server.Stop();
            }
            Assert.Contains("Unhandled Error in Silverlight Application", page.ToString());
            // The page still responds after the error.
            Host.Click("btnBack");
            Assert.Equal("MainMenuPage", Host.Page);
        }
    }
}
