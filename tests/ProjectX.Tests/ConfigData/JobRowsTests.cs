using System.Collections.Generic;
using System.IO;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.ConfigData
{
    /// <summary>
    /// The shipped rows, texts and placeholders that the jobs' screens read where they were missing
    /// or wrong, read through the keys and paths the client's code forms.
    /// </summary>
    public class JobRowsTests
    {
        private static IEnumerable<StringTableManager> Languages(ClientConfigDataLoader loader)
        {
            foreach (var language in new[] { "CN", "EN", "TW" })
            {
                var strings = new StringTableManager();
                strings.Initlize(loader, language);
                yield return strings;
            }
        }

        [Fact]
        public void TheErrorCodesTheJobsMeetHaveTheirTipInEveryLanguage()
        {
            var loader = ShippedData.CommonLoader();
            // Adding oneself as a friend, a character name already taken, a quest taken again; a
            // skill or tech before the one it depends on, the chat's cool-down, a development
            // with too few items, an auction order that is gone, the trade screen's Goto to the
            // station the character is at.
            foreach (var code in new[] { ErrorCode.ErrCodePlayerDiplomacyUpdateSelfPlayerError, ErrorCode.ErrCodePlayerNameExisted, ErrorCode.ErrCodeQuestAcceptSameIdInProcessError,
                ErrorCode.ErrCodePlayerSkillLearnDependSkillListError, ErrorCode.ErrCodeTechUpgradeDependTechListError, ErrorCode.ErrCodeChatCDIsNotReadyError,
                (int)ErrorCodes.ClientParameterError, ErrorCode.ErrCodeAuctionBuyIdNotFindError, ErrorCode.ErrCodeNavigation2StationPlayerAlreadyInTargetStation }
                // A function locked until its unlock quest tips its own code (branch story, delegate mining).
                .Concat(loader.GetAllConfigDataSystemFuncTypeInfo().Values.Where(row => row.UnlockQuestId != 0).Select(row => row.ErrorCode)))
            {
                var tip = loader.GetConfigDataErrorCodeTip(code);
                Assert.True(tip != null && tip.InternalError != "1", "no tip for " + code);
                foreach (var strings in Languages(loader))
                {
                    Assert.NotEqual(tip.ValueStrKey, strings.GetStringInDefaultStringTable(tip.ValueStrKey));
                }
            }
        }

        [Fact]
        public void TheScreensTextRowsHoldTheirOwnTexts()
        {
            var loader = ShippedData.CommonLoader();
            foreach (var strings in Languages(loader))
            {
                System.Func<int, string> row = id => strings.GetStringInDefaultStringTable(loader.GetConfigDataStringTable(id).ValueStrKey);
                // The template's ammo question is not the item store's ship filter label the
                // first-commit filter reads as row 17 (battleship).
                var ammoQuestion = row((int)StringTableId.StringTableId_AmmoNotEnoughWhenApplyShipTemplate);
                Assert.NotEqual(row(17), ammoQuestion);
                Assert.NotEqual(loader.GetConfigDataStringTable((int)StringTableId.StringTableId_AmmoNotEnoughWhenApplyShipTemplate).ValueStrKey, ammoQuestion);
                // The speed-up screen's question takes the time left and the item's name.
                var speedUp = string.Format(row((int)StringTableId.StringTableId_BaseRedeploy_SpeedUpRedeployWithItem), "00:00:13", "Field Patch");
                Assert.Contains("00:00:13", speedUp);
                Assert.Contains("Field Patch", speedUp);
                // The NPC dialog's close option without a dialog reads row 0x6d (109): the close
                // label; the clear screen's item text has its own row.
                Assert.Equal(row((int)StringTableId.StringTableId_NpcDialogOptionClose), row(0x6d));
                Assert.Contains("Repair Kit", string.Format(row((int)StringTableId.StringTableId_CharacterClearItemLessThan), "Repair Kit", 0));
                // A chat item link's colour (RRGGBBAA, ChatLinkItemUIController.StringToColor) is opaque.
                Assert.Equal(0xff, int.Parse(row((int)StringTableId.StringTableId_ChatLinkColor), System.Globalization.NumberStyles.HexNumber) & 0xff);
                // The recharge's unpaid and paid tips and bonus texts; the normal bonus takes the discount.
                foreach (var id in new[] { StringTableId.StringTableId_RechargeIteBuyFailedNotifyText, StringTableId.StringTableId_RechargeItemBuySuccessNotifyText, StringTableId.StringTableId_RechargeItemFirstBonusDesc })
                {
                    Assert.NotEqual(loader.GetConfigDataStringTable((int)id).ValueStrKey, row((int)id));
                }
                Assert.Contains("15", string.Format(row((int)StringTableId.StringTableId_RechargeItemNormalBonusDesc), 15));
                // The guild store's OE flag ship label and the guild trade's texts are not the rows
                // the first-commit mail screen (416) and space notice (423-426) read by number.
                var named = new[] { StringTableId.StringTableId_GuildStoreItemListUI_Flagship_OE, StringTableId.StringTableId_GuildTradeNoGuildTradePortOffline,
                    StringTableId.StringTableId_GuildTradeOrderAmountLowerThanMin, StringTableId.StringTableId_GuildTradeOrderAmountOverThanMax, StringTableId.StringTableId_GuildTradeOrderAmountOverThanOwnMoney };
                var numbered = new[] { 416, 423, 424, 425, 426 };
                for (var i = 0; i < named.Length; i++)
                {
                    Assert.NotEqual(loader.GetConfigDataStringTable((int)named[i]).ValueStrKey, row((int)named[i]));
                    Assert.NotEqual(row(numbered[i]), row((int)named[i]));
                }
                // The row numbers first-commit code reads by number (the character screen's name
                // tips, the captain feat kinds, the sail report's events, the item store's filter
                // labels, the guild editor's tips ...) belong to no StringTableId name, and each
                // holds a text of its own.
                foreach (var id in new[] { 12, 15, 46, 74, 75, 90, 96, 97, 110, 113, 117, 123, 124, 166, 180, 191, 216, 219, 262, 264, 277, 282, 358, 359,
                    360, 361, 365, 366, 367, 368, 369, 370, 541, 542, 543, 565, 566, 567, 568, 581, 584, 640, 641, 642, 643, 682, 683, 684, 685, 686, 687 })
                {
                    Assert.False(System.Enum.IsDefined(typeof(StringTableId), id), "StringTableId name at raw row " + id);
                    Assert.NotEqual(loader.GetConfigDataStringTable(id).ValueStrKey, row(id));
                }
                // The price range's tip is shown with no values.
                Assert.Equal(row((int)StringTableId.StringTableId_GuildTradeOrderPriceWrongRange), string.Format(row((int)StringTableId.StringTableId_GuildTradeOrderPriceWrongRange)));
                // A currency reward names its currency.
                var bindMoney = strings.GetStringInDefaultStringTable(ClientStoreItemBaseHelper.GetItemNameStringKey(StoreItemType.StoreItemType_Currency, (int)CurrencyType.CurrencyType_BindMoney));
                Assert.Equal(strings.GetStringInDefaultStringTable(loader.GetConfigDataCurrencyInfo((int)CurrencyType.CurrencyType_BindMoney).NameStrKey), bindMoney);
                Assert.NotEmpty(bindMoney);
                // Each licence exam's text is its own and names the ship class it is flown in, the
                // one its check screen shows.
                var exams = loader.GetAllConfigDataQuestInfo().Values.Where(quest => quest.QuestType == QuestType.QuestType_DrivingLicense).ToList();
                Assert.Equal(exams.Count, exams.Select(quest => strings.GetStringInDefaultStringTable(quest.DescStrKey)).Distinct().Count());
                foreach (var quest in exams)
                {
                    var shipClass = strings.GetStringInDefaultStringTable(loader.GetConfigDataShipTypeInfo((int)quest.ShipTypeLimit.Single()).NameStrKey);
                    Assert.Contains(shipClass.ToLowerInvariant(), strings.GetStringInDefaultStringTable(quest.DescStrKey).ToLowerInvariant());
                }
            }
            // Docking from close by voices its start.
            Assert.NotNull(loader.GetConfigDataLogicalSoundResTable((int)LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_BegionEnterSpaceStation));
        }

        [Fact]
        public void TheArtTheJobsLoadHasItsPlaceholder()
        {
            var loader = ShippedData.CommonLoader();
            var paths = new List<string>
            {
                ResourcePathCommonDefine.GuildTacticalPointIconResPath,
                ResourcePathCommonDefine.GuildInfomationPointIconResPath,
                ResourcePathCommonDefine.QuestTypeActivityIconResPath,
                SpaceObjectUtil.ShipDefaultErrorAssetPath,
                SpaceObjectUtil.ShipLODDefaultErrorAssetPath,
                // Each space entry's tactical view.
                SolarSystemShipLayerController.TacticalViewLineMaterialResPath,
                SolarSystemShipLayerController.TacticalViewMarkNumberResPath,
            };
            paths.AddRange(SolarSystemUIHelper.GetHudResList());
            foreach (var gate in loader.GetAllConfigDataStarGateInfo().Values)
            {
                paths.Add(CommonLogicUtil.GetStarGateArtResFullPath("Assets/GameProject/RuntimeAssets/Scenes/", gate.ArtResource));
            }
            // The licence screen loads levels 1-5 of each ship type of a faction's tree.
            foreach (var licence in loader.GetAllConfigDataDrivingLicenseInfo().Values)
            {
                for (int level = 1; level < 6; level++)
                {
                    paths.Add(CommonUIUtil.GetLicenseNodeIcon(licence.GrandFaction, licence.Type, level));
                }
            }
            foreach (var path in paths)
            {
                var file = path.Split('@')[0];
                Assert.True(File.Exists(Path.Combine(ShippedData.Root(), file)), file);
            }
        }
    }
}
