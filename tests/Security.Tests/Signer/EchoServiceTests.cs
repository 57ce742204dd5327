/*
 * Starts a WebSocketSharp server with the Echo service at /Echo on a free loopback port for each
 * test. It checks that a client from the allowed origin gets answers to plain and JSON-quoted
 * commands and to the version query, and that other origins cannot open a connection. The
 * constructor picks the port by binding a TcpListener to port 0 and then releasing it; Dispose
 * stops the server.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Daltetec.ElRecept.Signer.Initialization;
using Daltetec.ElRecept.Signer.Server;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xunit;

namespace Security.Tests.Signer
{
    public class EchoServiceTests : IDisposable
    {
        private const string AllowedOrigin = "https://erp.sellanor.cz";
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private readonly WebSocketServer server;
        private readonly int port;

        public EchoServiceTests()
        {
            // Only the constructor's effects matter here; the instance itself is thrown away.
            new WpfClientInitializer();

            // Port 0 lets the OS choose a free port. The listener is stopped right away so the
            // WebSocket server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            server = new WebSocketServer(IPAddress.Loopback, port);
            // An empty output delegate silences the server log.
            server.Log.Output = (data, file) => { };
            server.AddWebSocketService<Echo>("/Echo");
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }

        [Theory]
        [InlineData("hello", "OK")]
        [InlineData("\"hello\"", "{\"hello\":\"OK\"}")]
        [InlineData("unknown", "{\"error\":\"Unknown request command: unknown\"}")]
        public void Echo_AnswersMessage(string message, string expected)
        {
            Assert.Equal(expected, Exchange(AllowedOrigin, message));
        }

        [Fact]
        public void Echo_Version_AnswersAssemblyVersion()
        {
            // ToString(3) keeps major.minor.build, matching the version the service reports.
            string version = typeof(Echo).Assembly.GetName().Version.ToString(3);

            Assert.Equal("{\"version\":\"" + version + "\"}", Exchange(AllowedOrigin, "\"version\""));
        }

        [Theory]
        [InlineData("https://sellanor.cz.attacker.example")]
        [InlineData("http://erp.sellanor.cz")]
        public void Echo_ForeignOrigin_IsRefused(string origin)
        {
            using (var client = new WebSocket("ws://127.0.0.1:" + port + "/Echo") { Origin = origin })
            {
                client.Log.Output = (data, file) => { };
                client.Connect();

                Assert.NotEqual(WebSocketState.Open, client.ReadyState);
            }
        }

        /// <summary>
        /// Sends one message and waits for one answer. OnMessage is wired before Connect so no
        /// early message is lost. It feeds a BlockingCollection from the socket's receive side, and
        /// TryTake waits at most 10 seconds, so a silent server fails the test with a message
        /// instead of hanging it.
        /// </summary>
        private string Exchange(string origin, string message)
        {
            var answers = new BlockingCollection<string>();

            using (var client = new WebSocket("ws://127.0.0.1:" + port + "/Echo") { Origin = origin })
            {
                client.Log.Output = (data, file) => { };
                client.OnMessage += (sender, e) => answers.Add(e.Data);
                client.Connect();
                Assert.Equal(WebSocketState.Open, client.ReadyState);

                client.Send(message);

                Assert.True(answers.TryTake(out string answer, Wait), "no answer within " + Wait);
                return answer;
            }
        }
    }
}
