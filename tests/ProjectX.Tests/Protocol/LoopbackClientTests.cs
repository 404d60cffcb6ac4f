/*
 * Drives the game client's auth-token login over a real loopback TCP socket, with a local listener
 * standing in for the server. The request the client sends is read back as one frame, and each of
 * its fields is checked. An ack is then written back, and it must reach the client's event
 * handler. The client does its work only inside Tick, so Pump calls Tick repeatedly under a time
 * limit.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EllaLio.LibClient;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;
using Xunit;

namespace ProjectX.Tests.Protocol
{
    public class LoopbackClientTests
    {
        /// <summary>
        /// Records only the connection and the session token from the login ack; the other
        /// callbacks do nothing.
        /// </summary>
        private class Events : IClientEventHandler
        {
            public bool Connected;
            public string SessionToken;

            public void OnConnected() { Connected = true; }
            public void OnDisconnected() { }
            public void OnError(int err, string excepionInfo = null) { }
            public void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken) { SessionToken = sessionToken; }
            public void OnLoginBySessionTokenAck(int result) { }
            public void OnMessage(object msg, int msgId) { }
        }

        [Fact]
        public void LoginRequestSentByTheClientIsReadBackWholeOnTheOtherSide()
        {
            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint
            // for the login call.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var events = new Events();
            var client = ClientFactory.CreateClient(events, null, false);
            try
            {
                // A token past ProtoConst.ZipBufferMinLength, so the body goes compressed.
                var token = "player01:" + new string('x', 600);
                Assert.True(client.LoginByAuthToken("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, token,
                    "1.0.3", "device-1", "en", 7, -2, null));
                // Blocks until the client's connection arrives on the listener.
                using (var server = listener.AcceptTcpClient())
                {
                    // The request goes out on the Tick that reports the connection.
                    Pump(client, () => events.Connected);

                    int msgId;
                    // The message id comes back through the out parameter, so a wrong id fails
                    // before the cast below.
                    var body = ProtoFrame.Read(server.GetStream(), out msgId);
                    Assert.Equal(LibClientProtoProvider.MsgId_LoginByAuthTokenReq, msgId);
                    // The body is deserialized as whatever type the provider maps to that id.
                    var req = (LoginByAuthTokenReq)ProtoFrame.Deserialize(body, new LibClientProtoProvider().GetTypeById(msgId));
                    Assert.Equal(token, req.AuthToken);
                    Assert.Equal("1.0.3", req.ClientVersion);
                    Assert.Equal("device-1", req.ClientDeviceId);
                    Assert.Equal("en", req.Localization);
                    Assert.Equal(7, req.LoginChannelId);
                    Assert.Equal(-2, req.BornChannelId);

                    var ack = new LoginByAuthTokenAck { SessionToken = "s-1" };
                    ProtoFrame.Write(server.GetStream(), LibClientProtoProvider.MsgId_LoginByAuthTokenAck, ProtoFrame.Serialize(ack));
                    // The ack reaches the handler only when Tick reads it, so the client is pumped
                    // again.
                    Pump(client, () => events.SessionToken != null);
                    Assert.Equal("s-1", events.SessionToken);
                }
            }
            finally
            {
                // This sits in finally so the client and listener are closed even when an
                // assertion fails.
                client.Close();
                listener.Stop();
            }
        }

        /// <summary>
        /// Calls Tick every 5 ms until done() holds; after 5000 ms the assertion fails with
        /// "nothing arrived" instead of looping forever.
        /// </summary>
        private static void Pump(IClient client, System.Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 5000, "nothing arrived");
                client.Tick();
                Thread.Sleep(5);
            }
        }
    }
}
