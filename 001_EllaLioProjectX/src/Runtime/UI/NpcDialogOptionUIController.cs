/*
 * Fills one NPC dialog option row, an icon image and a text label, either from an NpcDialogOptInfo
 * or from a ready string plus option type. A non-null option info goes to UpdateDialogOptContent,
 * which takes the icon path from NpcUIHelper and then picks the label by option type, reading
 * story or default string tables through GameManager and ConfigDataHelper. A null option info
 * gives a fixed fallback row whose sprite is looked up by a hard-coded path in resDict. The string
 * overload does no config lookups and hides the icon when no path comes back. The caller supplies
 * resDict and must already have loaded every sprite the row needs into it.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.ConfigData;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.PlayerContext;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class NpcDialogOptionUIController : UIControllerBase
    {
        private NpcDialogOptInfo m_dialogOptInfo;
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image OptionIcon;
        [AutoBind("./TextGroup/OptionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text OptionText;

        /// <summary>
        /// Null optInfo is a valid input and selects the fallback row rather than failing.
        /// </summary>
        public void InitDialogOption(NpcDialogOptInfo optInfo, int idx, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (optInfo != null)
            {
                this.UpdateDialogOptContent(optInfo, idx, resDict);
            }
            else
            {
                this.OptionIcon.gameObject.SetActive(true);
                // The Dictionary indexer throws KeyNotFoundException when this key is absent, so
                // the caller must preload that asset; the `as Sprite` cast yields null if the
                // entry is not a Sprite.
                this.OptionIcon.sprite = (resDict["Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next"] as Sprite);
                StringTableManagerBase stringTableManager = GameManager.Instance.StringTableManager;
                ClientConfigDataLoader configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                // Two-step lookup: config string-table entry 0x71 supplies a key, and that key is
                // then resolved in the default string table.
                string stringInDefaultStringTable = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(0x71).ValueStrKey);
                this.OptionText.text = stringInDefaultStringTable;
            }
        }

        /// <summary>
        /// Meant for callers that already hold the final text; no config or string-table access
        /// happens here.
        /// </summary>
        public void InitDialogOption(string strContent, NpcDialogOptType optType, Dictionary<string, UnityEngine.Object> resDict)
        {
            string npcDialogOptionIconResPath = NpcUIHelper.GetNpcDialogOptionIconResPath(optType);
            // Hiding the icon when the path is null or empty keeps an icon from an earlier call on
            // this row from lingering.
            if (!string.IsNullOrEmpty(npcDialogOptionIconResPath))
            {
                this.OptionIcon.gameObject.SetActive(true);
                this.OptionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, npcDialogOptionIconResPath, true);
            }
            else
            {
                this.OptionIcon.gameObject.SetActive(false);
            }
            this.OptionText.text = strContent;
        }

        private void UpdateDialogOptContent(NpcDialogOptInfo optInfo, int idx, Dictionary<string, UnityEngine.Object> resDict)
        {
            // In this path the icon is switched on unconditionally, even if the resolved path
            // turns out to be empty.
            this.OptionIcon.gameObject.SetActive(true);
            string npcDialogOptionIconResPath = NpcUIHelper.GetNpcDialogOptionIconResPath(optInfo);
            this.OptionIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, npcDialogOptionIconResPath, true);
            StringTableManagerBase stringTableManager = GameManager.Instance.StringTableManager;
            ClientConfigDataLoader configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            // Each case reads P1/P2/P3 differently, so their meaning depends on OptType; types not
            // listed fall to default and leave the previous label untouched.
            switch (optInfo.OptType)
            {
                case NpcDialogOptType.NextDialog:
                    // P1 is a dialog id here, and the label is that dialog's next-button string
                    // from the story table.
                    this.OptionText.text = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(optInfo.P1).NextButtonStrKey);
                    break;

                case NpcDialogOptType.Close:
                    // P1 == 0 means no dialog is configured, so the label falls back to
                    // default-table text via config entry 0x6d; e.g. P1 = 0 gives the generic
                    // text, while P1 = 5 gives dialog 5's next-button string.
                    if (optInfo.P1 == 0)
                    {
                        string closeOptionText = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(0x6d).ValueStrKey);
                        this.OptionText.text = closeOptionText;
                        break;
                    }
                    this.OptionText.text = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(optInfo.P1).NextButtonStrKey);
                    break;

                case NpcDialogOptType.Confirm2Server:
                    // Same fallback pattern as Close, but with config entry 110.
                    if (optInfo.P1 == 0)
                    {
                        string confirmOptionText = stringTableManager.GetStringInDefaultStringTable(configDataLoader.GetConfigDataStringTable(110).ValueStrKey);
                        this.OptionText.text = confirmOptionText;
                        break;
                    }
                    this.OptionText.text = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(optInfo.P1).NextButtonStrKey);
                    break;

                case NpcDialogOptType.Quest2Accept:
                {
                    // P1 is a quest id, and the label comes from the quest's accept-start dialog.
                    ConfigDataQuestInfo configDataQuestInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(optInfo.P1);
                    ConfigDataDialogInfo dialogInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(configDataQuestInfo.AcceptNpcDialogStart);
                    if (dialogInfo != null)
                    {
                        string stringInStoryStringTable = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(dialogInfo.NextButtonStrKey);
                        // An empty next-button string falls back to the quest's name from the
                        // default table.
                        if (string.IsNullOrEmpty(stringInStoryStringTable))
                        {
                            this.OptionText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataQuestInfo.NameStrKey);
                        }
                        else
                        {
                            this.OptionText.text = stringInStoryStringTable;
                        }
                        break;
                    }
                    // With no accept dialog the whole row is hidden, even though its icon was
                    // already set; nothing in this class reactivates the row, so a later call
                    // alone will not show it again.
                    base.gameObject.SetActive(false);
                    break;
                }
                case NpcDialogOptType.QuestCondDialog:
                {
                    // P1 is a processing-quest instance id and P2 indexes its CompleteCondList;
                    // that condition's P1 holds the dialog id.
                    ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    LBProcessingQuestBase processingQuestByInstanceId = playerContext.GetLBQuest().GetProcessingQuestByInstanceId(optInfo.P1);
                    QuestCompleteCondInfo completeCond = processingQuestByInstanceId.GetConfInfo().CompleteCondList[optInfo.P2];
                    ConfigDataDialogInfo dialogInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(completeCond.P1);
                    this.OptionText.text = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(dialogInfo.NextButtonStrKey);
                    break;
                }
                case NpcDialogOptType.QuestCondCommitItem:
                {
                    ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    LBProcessingQuestBase processingQuestByInstanceId = playerContext.GetLBQuest().GetProcessingQuestByInstanceId(optInfo.P1);
                    QuestCompleteCondInfo completeCond = processingQuestByInstanceId.GetConfInfo().CompleteCondList[optInfo.P2];
                    // Unlike QuestCondDialog, the dialog id comes from the condition's P4.
                    ConfigDataDialogInfo dialogInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(completeCond.P4);
                    if (dialogInfo != null)
                    {
                        this.OptionText.text = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(dialogInfo.NextButtonStrKey);
                        break;
                    }
                    this.OptionText.text = "测试提交物品对话";
                    break;
                }
                case NpcDialogOptType.OpenShop:
                {
                    StringTableId id = StringTableId.StringTableId_NpcDialogOptionOpenShop;
                    // P3 is read as a bit mask, tested in the order 1, 8, 0x10, 4, 2, and the
                    // first set bit wins. For example, P3 = 0x0C (8|4) gives the Faction text
                    // because 8 is tested first, and P3 = 0 keeps the initial OpenShop id.
                    if ((optInfo.P3 & 1) > 0)
                    {
                        id = StringTableId.StringTableId_NpcDialogOptionOpenShop;
                    }
                    else if ((optInfo.P3 & 8) > 0)
                    {
                        id = StringTableId.StringTableId_NpcDialogOptionOpenShop_Faction;
                    }
                    else if ((optInfo.P3 & 0x10) > 0)
                    {
                        id = StringTableId.StringTableId_NpcDialogOptionOpenShop_GuildGala;
                    }
                    else if ((optInfo.P3 & 4) > 0)
                    {
                        id = StringTableId.StringTableId_NpcDialogOptionOpenShop_PanGala;
                    }
                    else if ((optInfo.P3 & 2) > 0)
                    {
                        id = StringTableId.StringTableId_NpcDialogOptionOpenShop_TradeBuy;
                    }
                    // The empty array means the string is fetched with no format arguments.
                    this.OptionText.text = StringFormatUtil.GetStringInStringTableWithId(id, new object[0]);
                    break;
                }
                case NpcDialogOptType.OpenTradeLegalNpcShop:
                    this.OptionText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionOpenTradeNpcShop, new object[0]);
                    break;

                case NpcDialogOptType.OpenTradeIllegalNpcShop:
                    this.OptionText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionOpenTradeIllegalNpcShop, new object[0]);
                    break;

                case NpcDialogOptType.OpenAuction:
                    this.OptionText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionOpenAuction, new object[0]);
                    break;

                case NpcDialogOptType.GuildBaseSolarSystemSet:
                    this.OptionText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionGuildBaseSolarSystemSet, new object[0]);
                    break;

                case NpcDialogOptType.OpenBlackMarket:
                    this.OptionText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionOpenBlackMarket, new object[0]);
                    break;

                case NpcDialogOptType.FactionCreditQuestToAccept:
                    this.OptionText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcDialogOptionQuestFactionAccept, new object[0]);
                    break;

                // Returning keeps whatever text the row already shows.
                default:
                    return;
            }
        }
    }
}
