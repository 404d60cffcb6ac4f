/*
 * Maps NPC enum values to display text and to icon resource strings for the NPC dialog UI, and
 * fills caller lists with those same strings. Text lookups take two steps: the enum picks a string
 * table key, through CommonLogicUtil or the client config loader, and the default string table in
 * StringTableManager turns that key into text. Icon lookups return hard-coded strings, and each
 * Collect or GetAll method appends the set that its matching lookup can return, so the lists and
 * the switch statements must be kept in step. All members are static and hold no state.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Holds only static methods, so nothing here depends on an instance.
    /// </summary>
    public class NpcUIHelper
    {
        /// <summary>
        /// Returns localized prefix text for a function NPC. For example, FactionShop takes the key
        /// stored under StringTableId_FactionShopNpcPrefix, then looks that key up in the default
        /// string table.
        /// </summary>
        public static string GetFunctionNpcPrefix(NpcFunctionType type)
        {
            string resName = string.Empty;
            switch (type)
            {
                // Custom sets no key and, like any type that falls to default, still goes through
                // the lookup below with an empty key.
                case NpcFunctionType.NpcFunctionType_Custom:
                    resName = string.Empty;
                    break;
                case NpcFunctionType.NpcFunctionType_FactionShop:
                    resName = CommonLogicUtil
                        .GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_FactionShopNpcPrefix);
                    break;
                case NpcFunctionType.NpcFunctionType_SystemShop:
                    resName = CommonLogicUtil
                        .GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_SystemShopNpcPrefix);
                    break;
                case NpcFunctionType.NpcFunctionType_Auction:
                    resName = CommonLogicUtil
                          .GetStringKeyInStringTableWithId(
                          StringTableId.StringTableId_AuctionNpcPrefix);
                    break;
                case NpcFunctionType.NpcFunctionType_GuildBaseSolarSystemSet:
                    resName = CommonLogicUtil
                         .GetStringKeyInStringTableWithId(
                         StringTableId.StringTableId_GuildBaseSolarSystemSetNpcPrefix);
                    break;
                default:
                    break;
            }

            var ret = GameManager.Instance
                            .StringTableManager
                            .GetStringInDefaultStringTable(resName);
            return ret;
        }

        /// <summary>
        /// Appends the six distinct icon strings that GetNpcDialogOptionIconResPath can return and
        /// skips any already in the list, so repeated calls on one list add nothing new. A null
        /// list throws on the first Contains. Each Contains is a linear scan, so the cost grows
        /// with the length of the list.
        /// </summary>
        public static void CollectNpcDialogOptTypeIconResPath(
                                List<string> resPathList)
        {
            // Each check-then-add pair must use the exact string from the switch below; a string
            // that differs in any character is a different entry, and the icon actually requested
            // would then be missing from the list.
            if (!resPathList.Contains(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next"))
                resPathList.Add(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next");
            if (!resPathList.Contains(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Refuse.png@Icon_UI_Dialogue_Refuse"))
                resPathList.Add(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Refuse.png@Icon_UI_Dialogue_Refuse");
            if (!resPathList.Contains(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Confirm.png@Icon_UI_Dialogue_Confirm"))
                resPathList.Add(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Confirm.png@Icon_UI_Dialogue_Confirm");
            if (!resPathList.Contains(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionInProgress.png@Icon_UI_Dialogue_MissionInProgress"))
                resPathList.Add(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionInProgress.png@Icon_UI_Dialogue_MissionInProgress");
            if (!resPathList.Contains(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionUnaccepted.png@Icon_UI_Dialogue_MissionUnaccepted"))
                resPathList.Add(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionUnaccepted.png@Icon_UI_Dialogue_MissionUnaccepted");
            if (!resPathList.Contains(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop"))
                resPathList.Add(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop");
            if (!resPathList.Contains(
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next"))
                resPathList.Add(
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next");
        }

        /// <summary>
        /// Adds the four profession icon strings that GetNpcProfessionIconResPath returns. There is
        /// no duplicate check, so calling it twice on one list leaves each string in the list
        /// twice.
        /// </summary>
        public static void CollectProfessionTypeIconResPath(
                                List<string> resPathList)
        {
            resPathList.Add(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/EngineerIconImage.png@EngineerIconImage");
            resPathList.Add(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/ExplorerIconImage.png@ExplorerIconImage");
            resPathList.Add(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/ScientistIconImage.png@ScientistIconImage");
            resPathList.Add(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/SoldierIconImage.png@SoldierIconImage");
        }

        /// <summary>
        /// Reads OptType from the option info; a null dlgInfo throws NullReferenceException before
        /// the switch runs.
        /// </summary>
        public static string GetNpcDialogOptionIconResPath(
                                NpcDialogOptInfo dlgInfo)
        {
            return GetNpcDialogOptionIconResPath(dlgInfo.OptType);
        }

        /// <summary>
        /// Picks the icon for a dialog option type. Several types share one icon: every shop-like
        /// option (OpenShop, OpenAuction, OpenBlackMarket and both trade shop types) returns the
        /// OpenShop string, and GuildBaseSolarSystemSet reuses the Next string.
        /// </summary>
        public static string GetNpcDialogOptionIconResPath(
                                NpcDialogOptType optType)
        {
            switch (optType)
            {
                case NpcDialogOptType.NextDialog:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next";
                case NpcDialogOptType.Close:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Refuse.png@Icon_UI_Dialogue_Refuse";
                case NpcDialogOptType.Confirm2Server:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Confirm.png@Icon_UI_Dialogue_Confirm";
                case NpcDialogOptType.Quest2Accept:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionUnaccepted.png@Icon_UI_Dialogue_MissionUnaccepted";
                // Both quest condition options fall through to the in-progress icon, while
                // Quest2Accept and FactionCreditQuestToAccept share the unaccepted one.
                case NpcDialogOptType.QuestCondDialog:
                case NpcDialogOptType.QuestCondCommitItem:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionInProgress.png@Icon_UI_Dialogue_MissionInProgress";
                case NpcDialogOptType.OpenShop:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";
                case NpcDialogOptType.OpenAuction:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";
                case NpcDialogOptType.GuildBaseSolarSystemSet:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_Next.png@Icon_UI_Dialogue_Next";
                case NpcDialogOptType.OpenBlackMarket:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";
                case NpcDialogOptType.OpenTradeLegalNpcShop:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";
                case NpcDialogOptType.OpenTradeIllegalNpcShop:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_OpenShop.png@Icon_UI_Dialogue_OpenShop";
                case NpcDialogOptType.FactionCreditQuestToAccept:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_UI_Dialogue_MissionUnaccepted.png@Icon_UI_Dialogue_MissionUnaccepted";
                // Unlisted types get an empty string rather than a path, so callers must handle
                // that case before loading.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps each of the four profession types to its icon string. These strings are the same
        /// ones the two profession collectors add, so adding a profession means changing all three
        /// methods.
        /// </summary>
        public static string GetNpcProfessionIconResPath(
                                ProfessionType proType)
        {
            switch (proType)
            {
                case ProfessionType.ProfessionType_Engineer:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/EngineerIconImage.png@EngineerIconImage";    // 行星工程师
                case ProfessionType.ProfessionType_Explorer:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/ExplorerIconImage.png@ExplorerIconImage"; // 探险者(发现者)
                case ProfessionType.ProfessionType_Scientist:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/ScientistIconImage.png@ScientistIconImage";   // 科学家
                case ProfessionType.ProfessionType_Soldier:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/SoldierIconImage.png@SoldierIconImage"; // 士兵
                // Any other value returns an empty string.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Adds the same four strings in the same order as CollectProfessionTypeIconResPath, also
        /// without a duplicate check.
        /// </summary>
        public static void GetAllNpcProfessionIconResPath(
                                List<string> resPahts)
        {
            resPahts.Add(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/EngineerIconImage.png@EngineerIconImage");
            resPahts.Add(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/ExplorerIconImage.png@ExplorerIconImage");
            resPahts.Add(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/ScientistIconImage.png@ScientistIconImage");
            resPahts.Add(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/SoldierIconImage.png@SoldierIconImage");
        }

        /// <summary>
        /// Returns localized gender text in two steps. The gender picks a StringTableId row from
        /// the client config loader, and the row's ValueStrKey is then resolved in the default
        /// string table. For example, Female reads the StringTableId_Woman row and looks up its
        /// ValueStrKey.
        /// </summary>
        public static string GetNpcGenderNameString(GenderType genType)
        {
            string resName = string.Empty;
            // The as cast yields null when the loader is not a ClientConfigDataLoader, and each
            // case checks for that before reading a row.
            var clientConfigDataLoader = GameManager.Instance.ConfigDataLoader
                                            as ClientConfigDataLoader;
            switch (genType)
            {
                case GenderType.GenderType_Male:
                    if (clientConfigDataLoader != null)
                        resName = clientConfigDataLoader
                                    .GetConfigDataStringTable(
                                        (int)StringTableId.StringTableId_Man)
                                    .ValueStrKey;
                    break;
                case GenderType.GenderType_Female:
                    if (clientConfigDataLoader != null)
                        resName = clientConfigDataLoader
                                    .GetConfigDataStringTable(
                                        (int)StringTableId.StringTableId_Woman)
                                    .ValueStrKey;
                    break;
                case GenderType.GenderType_Unknown:
                    if (clientConfigDataLoader != null)
                        resName = clientConfigDataLoader
                                    .GetConfigDataStringTable(
                                        (int)StringTableId
                                            .StringTableId_UnknownGender)
                                    .ValueStrKey;
                    break;
            }
            // This lookup runs even when resName was never set, either because the loader was null
            // or because no case matches the gender value.
            var ret = GameManager.Instance.StringTableManager
                            .GetStringInDefaultStringTable(resName);
            return ret;
        }

        /// <summary>
        /// Passes straight through to CommonLogicUtil with the same arguments. The three sprite
        /// path methods differ only in which CommonLogicUtil method they call, so the path rules
        /// live there.
        /// </summary>
        public static string GetSquareIconSpriteResFullPath(
                                    string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetSquareIconSpriteResFullPath(
                                        resPrefix, confResPath);
        }

        public static string GetCircularIconSpriteResFullPath(
                                    string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetCircularIconSpriteResFullPath(
                                        resPrefix, confResPath);
        }

        /// <summary>
        /// The same pass-through as the two methods above, for NPC body sprites.
        /// </summary>
        public static string GetNpcBodySpriteResFullPath(
                                    string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetNpcBodySpriteResFullPath(
                                        resPrefix, confResPath);
        }
    }
}
