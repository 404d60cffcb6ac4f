using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Static;
using GameServer;
using ProjectX.Tests.Start;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Hangar
{
    /// <summary>
    /// README's templates run: UnityHost with --input UnityHost/hangar-templates.input, frame by
    /// frame, from the login screen through the hangar into its templates (ShipCustomTemplateUITask).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class HangarTemplatesInputTests : IDisposable
    {
        private readonly GameServerHost m_server;
        private readonly List<string> m_serverLog = new List<string>();

        public HangarTemplatesInputTests()
        {
            EllaLio.ZendaNex.Runtime.GameManager.Instance?.OnApplicationQuit();
            m_server = new GameServerHost(new ServerSettings(), line => { lock (m_serverLog) { m_serverLog.Add(line); } });
            m_server.Start();
        }

        public void Dispose()
        {
            EllaLio.ZendaNex.Runtime.TaskNs.TaskManager.Instance.StopAllTasks();
            EngineLoop.Broadcast("OnApplicationQuit");
            m_server.Stop();
        }

        private bool ServerLogHas(string text)
        {
            lock (m_serverLog)
            {
                return m_serverLog.Exists(line => line.Contains(text));
            }
        }

        [Fact]
        public void TheTemplatesInputRefusesAnEmptyNameSavesTheFittingAndAppliesItToTheEmptiedShip()
        {
            var dir = new System.IO.DirectoryInfo(AppContext.BaseDirectory);
            while (!System.IO.File.Exists(System.IO.Path.Combine(dir.FullName, "UnityHost", "hangar-templates.input")))
            {
                dir = dir.Parent;
            }
            var input = UnityHost.InputScript.Load(System.IO.Path.Combine(dir.FullName, "UnityHost", "hangar-templates.input"));
            var launcher = new GameObject("ProjectXGameLauncher");
            launcher.AddComponent(typeof(ProjectXGameLauncher));

            var tips = new HashSet<string>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The input takes about 72 s here (2.5 times that on a slower machine).
            while (clock.Elapsed.TotalSeconds < 180 && !(input.Done && ServerLogHas("ShipCustomTemplateApplyReq")))
            {
                input.Step();
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(16);
                foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    if (text.transform.parent != null && text.transform.parent.name == "TipWindowTextItem(Clone)")
                    {
                        tips.Add(text.text);
                    }
                }
            }

            Assert.True(input.Done, input.Pending);
            // The empty name was refused by the client's name check (its tip, ErrorCodeTip -1502),
            // so the server saw the one save, with the name typed after it.
            var strings = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager;
            Assert.Contains(strings.GetStringInDefaultStringTable(
                EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataErrorCodeTip(-1502).ValueStrKey), tips);
            Assert.Contains(EllaLio.ProjectX.Runtime.UI.StringFormatUtil.GetStringInStringTableWithId(
                EllaLio.ConfigData.StringTableId.StringTableId_ShipCustomTemplateInfoApplySuccess), tips);
            lock (m_serverLog)
            {
                Assert.Single(m_serverLog, line => line.Contains("ShipCustomTemplateAddReq"));
                Assert.Contains(m_serverLog, line => line.Contains("ShipCustomTemplateAddReq \"Railgun\" ship 100101 -> 0, template 0"));
                Assert.Contains(m_serverLog, line => line.Contains("ShipCustomTemplateApplyReq own template 0 ship 1 -> 0, high slots [23001,0,0]"));
            }
            // The client keeps the saved template and the ship wears its railgun again.
            var playerCtx = (ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
            var template = Assert.Single(playerCtx.GetLBShipCustomTemplate().GetTemplateList());
            Assert.Equal("Railgun", template.m_name);
            Assert.Equal(23001, template.m_highSlot[0].ItemId);
            var ship = playerCtx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0) as LBStaticPlayerShipClient;
            Assert.Equal(23001, ship.GetLBWeaponEquip().GetHighSlotGroup(0).GetItemConfId());
            Assert.True(ship.GetLBWeaponEquip().GetHighSlotGroup(1).IsGroupEmpty());
        }
    }
}
