using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using EllaLio.LibClient;
using EllaLio.LibClient.Protocol;
using EllaLio.ProjectX.Protocol;
using Xunit;

namespace ProjectX.Tests.Protocol
{
    public class LoopbackFrameTests
    {
        // The ids of LibClientProtoProvider's MsgId_LoginByAuthTokenAck/Req.
        private class LoginIds : IProtoProvider
        {
            public Type GetTypeById(int vId)
            {
                return vId == 1 ? typeof(LoginByAuthTokenAck) : vId == 2 ? typeof(LoginByAuthTokenReq) : null;
            }

            public int GetIdByType(Type vType)
            {
                return vType == typeof(LoginByAuthTokenAck) ? 1 : vType == typeof(LoginByAuthTokenReq) ? 2 : 0;
            }
        }

        [Fact]
        public void RequestSentByTheClientIsReadBackWholeOnTheOtherSide()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var connection = new Connection(new LoginIds(), null, false);
            try
            {
                Assert.True(connection.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
                using (var server = listener.AcceptTcpClient())
                {
                    Assert.Equal((int)LocalMsgId.CCMSGConnectionReady, Next(connection).MsgId);
                    Assert.Equal(ConnectionState.Established, connection.State);

                    // A token past ZipBufferMinLength, so the body goes compressed.
                    var req = new LoginByAuthTokenReq
                    {
                        AuthToken = "player01:" + new string('x', 600),
                        ClientVersion = "1.0.3",
                        Localization = "en",
                        LoginChannelId = 7,
                        BornChannelId = -2,
                    };
                    Assert.True(connection.SendMessage(req));

                    int msgId;
                    var body = ProtoFrame.Read(server.GetStream(), out msgId);
                    Assert.Equal(2, msgId);
                    var back = (LoginByAuthTokenReq)ProtoFrame.Deserialize(body, typeof(LoginByAuthTokenReq));
                    Assert.Equal(req.AuthToken, back.AuthToken);
                    Assert.Equal("1.0.3", back.ClientVersion);
                    Assert.Equal("en", back.Localization);
                    Assert.Equal(7, back.LoginChannelId);
                    Assert.Equal(-2, back.BornChannelId);
                    Assert.Null(back.ServerDomain);

                    ProtoFrame.Write(server.GetStream(), 1, ProtoFrame.Serialize(new LoginByAuthTokenAck { SessionToken = "s-1" }));
                    var ack = Next(connection);
                    Assert.Equal(1, ack.MsgId);
                    Assert.Equal("s-1", ((LoginByAuthTokenAck)ack.Msg).SessionToken);
                }
                // The server side hung up.
                Assert.Equal((int)LocalMsgId.CCMSGConnectionBreak, Next(connection).MsgId);
                Assert.Equal(ConnectionState.Closed, connection.State);
            }
            finally
            {
                connection.Close();
                listener.Stop();
            }
        }

        private static ReceivedPackage Next(Connection connection)
        {
            var clock = Stopwatch.StartNew();
            ReceivedPackage package;
            while (!connection.TryDequeue(out package))
            {
                Assert.True(clock.ElapsedMilliseconds < 5000, "nothing arrived");
                System.Threading.Thread.Sleep(5);
            }
            return package;
        }
    }
}
