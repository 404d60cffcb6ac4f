using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Static;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Hangar
{
    /// <summary>
    /// README's templates run: UnityHost with --input UnityHost/hangar-templates.input, frame by
    /// frame, from the login screen through the hangar into its templates (ShipCustomTemplateUITask).
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class HangarTemplatesInputTests
    {
        [Fact]
        public void TheTemplatesInputRefusesAnEmptyNameSavesTheFittingAndAppliesItOverAMiddleSlotModule()
        {
            using (var run = new StationInputRun("hangar-templates.input"))
            {
                var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                var money = run.CollectTexts("Money");
                var reloadCounts = run.CollectTexts("ProgressBar");
                // The input takes about 100 s here.
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                // The empty name was refused by the client's name check (its tip, ErrorCodeTip -1502),
                // so the server saw the one save, with the name typed after it.
                var strings = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager;
                Assert.Contains(strings.GetStringInDefaultStringTable(
                    EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataErrorCodeTip(-1502).ValueStrKey), tips);
                Assert.Contains(EllaLio.ProjectX.Runtime.UI.StringFormatUtil.GetStringInStringTableWithId(
                    EllaLio.ConfigData.StringTableId.StringTableId_ShipCustomTemplateInfoApplySuccess), tips);
                // The apply offers the rounds the railgun's clip lacks for bind money (the 3 beyond the 7 held, at 10).
                Assert.Contains("30", money);
                lock (run.ServerLog)
                {
                    Assert.Single(run.ServerLog, line => line.Contains("ShipCustomTemplateAddReq"));
                    Assert.Contains(run.ServerLog, line => line.Contains("ShipCustomTemplateAddReq \"Railgun\" ship 100101 -> 0, template 0"));
                    // The predefined template took off the shield hardener fitted in the middle slot, as the
                    // client does, and the saved one fitted it again from the store, as it names it.
                    Assert.Contains(run.ServerLog, line => line.Contains("ShipCustomTemplateApplyReq predefined template 23001 ship 1 -> 0, high slots [23001,23001,0], middle slots [0,0], 1 taken off, 0 bind money"));
                    Assert.Contains(run.ServerLog, line => line.Contains("ShipCustomTemplateApplyReq own template 0 ship 1 -> 0, high slots [23001,0,0], middle slots [0,24001], 2 taken off, 30 bind money"));
                    // The predefined template's railgun, applied with no rounds held, kept an empty
                    // clip of its default ammo, so the 7 rounds given later load into it.
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipSetAmmoReq hangar 0 [slot 0 to 7] -> 0"));
                    // The second railgun's empty clip is bought by the ammo screen's refill of all.
                    Assert.Contains(run.ServerLog, line => line.Contains("HangarShipBindMoneyBuyAmmoAndRoloadReq hangar 0 high slot 1 -> 0, 10 rounds for 100 bind money, 70 left"));
                }
                // The reload screen's row read 0/10, and 7/10 after the + and the buy panel's Cancel.
                Assert.Contains("0/10", reloadCounts);
                Assert.Contains("7/10", reloadCounts);
                // The client keeps the saved template and the ship wears its railgun and hardener again.
                var playerCtx = (ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext;
                var template = Assert.Single(playerCtx.GetLBShipCustomTemplate().GetTemplateList());
                Assert.Equal("Railgun", template.m_name);
                Assert.Equal(23001, template.m_highSlot[0].ItemId);
                var ship = playerCtx.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(0) as LBStaticPlayerShipClient;
                Assert.Equal(23001, ship.GetLBWeaponEquip().GetHighSlotGroup(0).GetItemConfId());
                Assert.Equal(10, ship.GetLBWeaponEquip().GetHighSlotGroup(1).GetAmmoCount());
                // The hardener left the store for its slot again, and the hangar's CPU counts it and both railguns.
                Assert.Equal(24001, ship.GetLBWeaponEquip().GetMiddleSlotGroup(1).GetItemConfId());
                Assert.Equal(0, playerCtx.GetLBItemStore().GetMSStoreItemCountById(EllaLio.ConfigData.StoreItemType.StoreItemType_Equip, 24001));
                Assert.Equal("70/300", UnityEngine.GameObject.Find("SceneRoot/UIRoot/ShipHangarUILayer/ShipHangarUIPrefab/ShipDetailInfoPanel/ShipRadarChart/CPUandPower/CPU/NumberText")
                    .GetComponent<UnityEngine.UI.Text>().text);
            }
        }
    }
}
