/*
 * The tests start a GameServerHost on ports it picks itself and reach it through a NetWorkClient
 * whose callbacks fill an Events recorder. Each step sends a request, then Pump ticks the client
 * until the recorder holds the awaited answer, failing after five seconds. The first test takes
 * the server list over HTTP, asks the login agent for a token and spends it on the TCP auth login.
 * The second runs auth and session logins, character creation, player info init and world enter,
 * checking each answer against the earlier ones. xUnit builds a fresh instance per test, so each
 * test has its own server and client.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using GameServer;
using LitJson;
using Xunit;

namespace ProjectX.Tests.Server
{
    /// <summary>
    /// The stand-in game server on free ports, reached through the client's own classes: the
    /// server list read by ServerInfoTxtConfig, the login agent, and the TCP login through
    /// ClientFactory's client inside NetWorkClient (LibClientProtoProvider's ids).
    /// </summary>
    public class GameServerLoginTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly Events m_events = new Events();
        private readonly NetWorkClient m_client;

        /// <summary>
        /// AuthResult and SessionResult stay null until their ack arrives, so a non-null value
        /// means answered; Messages keeps every message in arrival order until Request clears it.
        /// </summary>
        private class Events : IClientEventHandler
        {
            public int? AuthResult;
            public string SessionToken;
            public int? SessionResult;
            public readonly List<object> Messages = new List<object>();

            public void OnConnected() { }
            public void OnDisconnected() { }
            public void OnError(int err, string excepionInfo = null) { }
            public void OnLoginByAuthTokenAck(int result, bool needRedirect, string sessionToken) { AuthResult = result; SessionToken = sessionToken; }
            public void OnLoginBySessionTokenAck(int result) { SessionResult = result; }
            public void OnMessage(object msg, int msgId) { Messages.Add(msg); }
        }

        public GameServerLoginTests()
        {
            // Port 0 lets the host choose free ports; HttpPort and TcpPort are read back from it
            // afterwards.
            m_server = new GameServerHost(new ServerSettings { TcpPort = 0, HttpPort = 0 }, null);
            m_server.Start();
            m_client = new NetWorkClient(ClientFactory.CreateClient(m_events, null, false));
        }

        public void Dispose()
        {
            // The client closes before the server stops.
            m_client.Close();
            m_server.Stop();
        }

        [Fact]
        public void ServerListAndLoginAgentGiveATokenTheGameLoginTakes()
        {
            using (var http = new HttpClient())
            {
                var serverInfo = http.GetStringAsync(string.Format("http://127.0.0.1:{0}/0718/serverInfo.txt", m_server.HttpPort)).Result;
                ServerInfoTxtConfig.Instance.InitServerInfoConfig(serverInfo);
                Assert.True(ServerInfoTxtConfig.Instance.IsServerNormal());
                // The list fetched from the host names a login agent on the host's own HTTP port.
                Assert.Equal(string.Format("http://127.0.0.1:{0}/LoginAgent", m_server.HttpPort), GameTXTConfig.LoginAgent);

                // The agent answers JSON with status, a userId echoing the data argument, and the
                // token the TCP login takes next.
                var agentAck = JsonMapper.ToObject(http.GetStringAsync(GameTXTConfig.LoginAgent + "?opcode=1&channelId=7&data=platform-42&deviceId=d").Result);
                Assert.Equal("ok", agentAck["status"].ToString());
                Assert.Equal("platform-42", agentAck["userId"].ToString());

                Assert.True(m_client.LoginByAuthToken("127.0.0.1", m_server.TcpPort, agentAck["token"].ToString(), "1.0.0", "device-1", "en", 7, 0, null));
                Pump(() => m_events.AuthResult != null);
                Assert.Equal(0, m_events.AuthResult);
            }
        }

        [Fact]
        public void LoginCreatesACharacterAndEntersTheStation()
        {
            // A wrong password for a known user is refused ("account name or password wrong").
            Assert.True(m_client.LoginByAuthToken("127.0.0.1", m_server.TcpPort, PlayerContextBase.CreateFakeAuthToken("pilot", "pw"), "1.0.0", "device-1", "en", 0, 0, null));
            Pump(() => m_events.AuthResult != null);
            Assert.Equal(0, m_events.AuthResult);
            // Each reset to null makes Pump wait for the next ack; without it Pump would return at
            // once on the previous result.
            m_events.AuthResult = null;
            Assert.True(m_client.LoginByAuthToken("127.0.0.1", m_server.TcpPort, PlayerContextBase.CreateFakeAuthToken("pilot", "other"), "1.0.0", "device-1", "en", 0, 0, null));
            Pump(() => m_events.AuthResult != null);
            // The first login with "pw" made the user known, so a different password for it now
            // gets -8.
            Assert.Equal(-8, m_events.AuthResult);

            m_events.AuthResult = null;
            Assert.True(m_client.LoginByAuthToken("127.0.0.1", m_server.TcpPort, PlayerContextBase.CreateFakeAuthToken("pilot", "pw"), "1.0.0", "device-1", "en", 0, 0, null));
            Pump(() => m_events.AuthResult != null);
            Assert.Equal(0, m_events.AuthResult);
            // The session login spends the token from the last successful auth ack.
            Assert.True(m_client.LoginBySessionToken(m_events.SessionToken, "1.0.0", "en", 0, 0));
            Pump(() => m_events.SessionResult != null);
            Assert.Equal(0, m_events.SessionResult);

            var ack = Request<PlayerInfoInitAck>(new PlayerInfoInitReq());
            // The account has no character yet, so the init asks for one.
            Assert.True(ack.NeedCreateCharactor);

            // A name of one space is refused; the ordinary name that follows is accepted.
            Assert.Equal(ErrorCode.ErrCodePlayerNameInvalid, Request<CreateCharactorAck>(NewCharacter(" ")).Result);
            Assert.Equal((int)CreateCharactorReq.CreateCharactorResult.OKResult, Request<CreateCharactorAck>(NewCharacter("Ada Lovelace")).Result);

            ack = Request<PlayerInfoInitAck>(new PlayerInfoInitReq());
            Assert.False(ack.NeedCreateCharactor);
            Assert.Equal("Ada Lovelace", ack.PlayerBasicStaticInfo.CharactorPlayerName);
            // Messages was cleared only before this init request, so it still holds the data
            // sections sent after the ack; waiting for the end notification makes sure the space
            // basic one has arrived.
            Pump(() => m_events.Messages.Exists(msg => msg is PlayerInfoInitEndNtf));
            var spaceBasic = (DSPlayerSpaceBasicNtf)m_events.Messages.Find(msg => msg is DSPlayerSpaceBasicNtf);
            Assert.Equal(ack.DSVersion.DSSpaceBasicVersion, spaceBasic.Version);

            var enter = Request<WorldEnterAck>(new WorldEnterReq());
            Assert.Equal(0, enter.Result);
            Pump(() => m_events.Messages.Exists(msg => msg is SpaceStationEnterNtf));
            var station = (SpaceStationEnterNtf)m_events.Messages.Find(msg => msg is SpaceStationEnterNtf);
            // World enter puts the new character in the station it is based at, which must be a
            // real, nonzero id.
            Assert.Equal(spaceBasic.BasedSpaceStationId, station.SpaceStationId);
            Assert.NotEqual(0, station.SpaceStationId);

            // What the station screen asks before it opens.
            var players = Request<SolarSystemPlayerListAck>(new SolarSystemPlayerListReq());
            Assert.Equal((int)ProErrorCode.Success, players.Result);
            Assert.Equal(0, players.SolarSystemPlayerCount);

            // What the character screen asks once the player is in (SendNecessaryReqToServer): no team yet.
            var team = Request<TeamInfoNtf>(new TeamInfoReq());
            Assert.Equal(0u, team.TeamInstanceId);
            Assert.Empty(team.Members);
        }

        private static CreateCharactorReq NewCharacter(string name)
        {
            return new CreateCharactorReq { CharactorPlayerName = name, GrandFaction = 2, Profession = 1, Gender = 1, AvatarId = 1 };
        }

        /// <summary>
        /// Clearing first keeps Find from returning an earlier answer of the same type; the first T
        /// to arrive is returned.
        /// </summary>
        private T Request<T>(object req) where T : class
        {
            m_events.Messages.Clear();
            Assert.True(m_client.SendMessage(req));
            Pump(() => m_events.Messages.Exists(msg => msg is T));
            return (T)m_events.Messages.Find(msg => msg is T);
        }

        /// <summary>
        /// Each pass ticks the client so its answers reach Events, sleeps 5 ms, and fails the test
        /// once 5000 ms have gone by without done becoming true.
        /// </summary>
        private void Pump(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.ElapsedMilliseconds < 5000, "the server did not answer");
                m_client.Tick();
                Thread.Sleep(5);
            }
        }
    }
}
