using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

namespace ProjectX.Tests.StarMap
{
    /// <summary>
    /// README's star map run: UnityHost with --input UnityHost/starmap.input, frame by frame, from
    /// the login screen through the menu's star map button into the maps.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class StarMapInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();
        private readonly List<string> m_logs = new List<string>();

        public StarMapInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
            Debug.LogWritten += OnLogWritten;
        }

        private void OnLogWritten(LogType type, string text)
        {
            lock (m_logs)
            {
                m_logs.Add(text);
            }
        }

        public void Dispose()
        {
            Debug.LogWritten -= OnLogWritten;
            TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        private static int MapSolarSystemId(UITaskBase task)
        {
            var intent = task == null ? null : task.CurrentIntent as UIIntentCustom;
            return intent == null ? 0 : intent.GetStructParam<int>("SolarSystemId");
        }

        // How near the own ship came to a star gate (its galaxy location) in the solar system,
        // once the client is there; double.MaxValue before.
        private static double NearestTo(double nearest, int solarSystemId, double x, double z)
        {
            var ctx = EllaLio.ZendaNex.Runtime.GameManager.Instance?.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
            var ship = ctx != null && ctx.CurrSolarSystemId == solarSystemId ? ctx.SelfShip : null;
            return ship == null ? nearest : Math.Min(nearest, Dest.Math.Vector3D.Distance(ship.GetLocation(), new Dest.Math.Vector3D(x, 0, z)));
        }

        [Fact]
        public void TheStarMapInputOpensTheMapsAndFollowsARouteToAFarSolarSystem()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "starmap.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "starmap.input"));
            UnityHost.Program.OpenGameScene();

            var mapsSeen = new List<int>();
            var tips = new HashSet<string>();
            UITaskBase starfieldMap = null;
            UITaskBase strike = null;
            string deltaJumps = null;
            var strikeOpenings = 0;
            var strikeWasRunning = false;
            var betaMapBackAfterCancel = false;
            double gammaGate = double.MaxValue, betaGate = double.MaxValue;
            // The search's rows and the map's centre once a row's
            // tap closed the list.
            var searchRows = new HashSet<string>();
            Vector2? centreAfterSearch = null;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < FullStartCaps.StarMap && betaGate > 10000)
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                var solarSystemMap = UIManager.Instance?.FindUITaskWithName(StarMapForSolarSystemUITask.TaskName);
                if (solarSystemMap != null && solarSystemMap.State == Task.TaskState.Running && !mapsSeen.Contains(MapSolarSystemId(solarSystemMap)))
                {
                    mapsSeen.Add(MapSolarSystemId(solarSystemMap));
                }
                starfieldMap = UIManager.Instance?.FindUITaskWithName(StarMapForStarfieldUITask.TaskName) ?? starfieldMap;
                strike = UIManager.Instance?.FindUITaskWithName("ShipStrikeUITask") ?? strike;
                if (strike != null && (strike.State == Task.TaskState.Running) != strikeWasRunning)
                {
                    strikeWasRunning = !strikeWasRunning;
                    strikeOpenings += strikeWasRunning ? 1 : 0;
                }
                // The first strike screen's Cancel: Beta's map under it runs again.
                betaMapBackAfterCancel |= strikeOpenings == 1 && !strikeWasRunning && solarSystemMap != null
                    && solarSystemMap.State == Task.TaskState.Running && MapSolarSystemId(solarSystemMap) == 1002;
                foreach (var row in Object.FindObjectsOfType<StarMapSearchItemUIController>())
                {
                    if (row.NameText.text.Length > 0)
                    {
                        searchRows.Add(row.NameText.text + " " + row.DistanceText.text);
                    }
                }
                var search = Object.FindObjectOfType<StarMapForStarfieldSearchUIController>();
                if (searchRows.Count > 0 && centreAfterSearch == null && search != null && !search.IsOpened())
                {
                    centreAfterSearch = Object.FindObjectOfType<StarMapForStarfieldUIController>().GetCurrStarMapCenterPos();
                }
                var popup = Object.FindObjectOfType<SSNodePopMenuUIController>();
                if (popup != null && popup.GetSolarSystemId() == 25002 && !ServerLogged("docked at station 21001"))
                {
                    deltaJumps = popup.m_SolarJumpDisText.text;
                }
                // The ship at Gamma's gate 25012 after the strike's route; at Beta's gate 10025 after
                // the row's Jump in space (it came into Beta first by that gate).
                gammaGate = ServerLogged("route: to star gate 25012 of solar system 25001 -> taken") ? NearestTo(gammaGate, 25001, 200000000, -5000000) : gammaGate;
                betaGate = ServerLogged("route: to star gate 10025 of solar system 1002 -> taken") ? NearestTo(betaGate, 1002, 200000000, 0) : betaGate;
                foreach (var text in Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            // The menu's star map opened on the current solar system (Alpha, station 1's);
            // its back button went up to the starfield map, whose point for Delta (in the other
            // starfield) opened Delta's solar system map; then Beta's, for its station, and Gamma's.
            Assert.Equal(new[] { 1001, 25002, 1002, 25001 }, mapsSeen);
            Assert.IsType<StarMapForStarfieldUITask>(starfieldMap);
            // Its search found Beta, whose row's tap centred the map on it.
            Assert.Contains("贝塔 1跳", searchRows);
            var beta = EllaLio.ProjectX.Common.ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(1002);
            Assert.Equal(new Vector2(beta.GLocationX * 0.1f, beta.GLocationZ * 0.1f), centreAfterSearch);
            // The starfield map's point and line materials were found.
            lock (m_logs)
            {
                Assert.DoesNotContain(m_logs, line => line.Contains("can not find asset") && line.Contains("Material_ABS/Starfield"));
            }
            // Delta's pop-up shows the jumps of the route Dijkstra finds over the gates
            // (Alpha-Beta-Gamma-Delta); Epsilon, which no gate reaches, and Alpha, the current
            // solar system, were refused with their tips. Beta's station row's Jump opened the
            // strike screen, whose Cancel brought Beta's map back, and the row's Jump opened it
            // again; its Strike left Alpha for that station: the route led into Beta and
            // docked the ship there. From there (away from the base, no strike screen) Gamma's star
            // gate row's Jump left for that gate: the server's auto navigation took the ship along
            // the route into Gamma and jumped it to the gate. There, in space,
            // Beta's star gate row's Jump took it back into Beta and to that gate.
            Assert.Equal("3", deltaJumps);
            Assert.Contains("目标星系无法到达", tips);
            Assert.Contains("你就在这个星系", tips);
            Assert.IsType<ShipStrikeUITask>(strike);
            Assert.True(betaMapBackAfterCancel);
            Assert.True(strikeOpenings >= 2, "strike screen opened " + strikeOpenings + " times");
            lock (m_serverLog)
            {
                Assert.Contains(m_serverLog, line => line.Contains("StarMapGuildOccupyInfoReq starfield 25001 -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("route 1001 -> 1002"));
                Assert.Contains(m_serverLog, line => line.Contains("route: to station 21001 of solar system 1002 -> taken"));
                Assert.Contains(m_serverLog, line => line.Contains("docked at station 21001 in solar system 1002"));
                Assert.Contains(m_serverLog, line => line.Contains("route 1002 -> 25001"));
                Assert.Contains(m_serverLog, line => line.EndsWith("ShipNavigationCmdReq StarGate solar system 1002 id 10025 -> 0"));
                Assert.Contains(m_serverLog, line => line.Contains("route 25001 -> 1002"));
                Assert.Contains(m_serverLog, line => line.Contains("through the star gate from solar system 1001 to 1002"));
                Assert.Contains(m_serverLog, line => line.Contains("through the star gate from solar system 1002 to 25001"));
                Assert.Contains(m_serverLog, line => line.Contains("through the star gate from solar system 25001 to 1002"));
            }
            Assert.True(gammaGate < 10000, "nearest to Gamma's gate 25012: " + gammaGate);
            Assert.True(betaGate < 10000, "nearest to Beta's gate 10025: " + betaGate);
            // Each route ended in its last solar system, and the navigation panel with it.
            var navigation = GameObject.Find("SceneRoot/UIRoot/SolarSystemNoticeUILayer/SolarSystemPlayerNoticUIPrefab/NavigationUIPanel");
            Assert.False(navigation.activeSelf);
        }

        [Fact]
        public void AReusedJumpRowSelectedAgainReportsItsNewRoute()
        {
            // A row of the solar system pop-up's jump list, as SetJumpTarget reuses it: shown
            // selected, then not, then selected for another route.
            var root = new GameObject("JumpTargetItem");
            root.AddComponent<ToggleEx>();
            foreach (var name in new[] { "StarText", "NameText" })
            {
                var child = new GameObject(name);
                child.transform.SetParent(root.transform, false);
                child.AddComponent<Text>();
            }
            var typeIcon = new GameObject("TargetType");
            typeIcon.transform.SetParent(root.transform, false);
            typeIcon.AddComponent<CommonUIStateController>().UIStateDescList.Add(new UIStateDesc { StateName = "FlagShip" });
            var row = PrefabControllerBase.AddControllerToGameObject(root, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapJumpTargetUIController"), "StarMapJumpTargetUIController") as StarMapJumpTargetUIController;
            row.BindFields();
            var selected = new List<ulong>();
            row.EventOnSelected += id => selected.Add(id);
            Func<ulong, GuildTeleportTunnelEffectInfoClient> tunnel = id => new GuildTeleportTunnelEffectInfoClient
            {
                m_instanceId = id,
                m_isCreatedByFlagShip = true,
                m_flagShipExtraInfo = new GuildFlagShipTeleportEffectExtraInfo { m_flagShipGuildCodeName = "ABC", m_flagShipDriverName = "Pilot" }
            };
            row.SetInfo(tunnel(11), true);
            row.SetInfo(tunnel(12), false);
            row.SetInfo(tunnel(13), true);
            Assert.Equal(new ulong[] { 13 }, selected);
        }

        private bool ServerLogged(string text)
        {
            lock (m_serverLog)
            {
                return m_serverLog.Exists(line => line.Contains(text));
            }
        }
    }
}
