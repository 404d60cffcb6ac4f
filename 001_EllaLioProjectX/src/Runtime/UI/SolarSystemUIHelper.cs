/*
 * Static helpers that turn config records, player-context state and space targets into the strings
 * the solar-system HUD needs: asset paths, display names and state keys. Most methods read tables
 * through ConfigDataHelper.ConfigDataLoader or read the player context through PlayerCtx, and the
 * class keeps no state of its own. The keys from GetHudResKey all appear in GetHudResList, so a
 * resource dictionary preloaded from that list can serve GetHudSprite. ConfirmLeaveScene gates a
 * leave action behind a prompt only when leaving would cancel the scene's quest. The trailing
 * methods forward to CommonLogicUtil.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ToolUtil;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public static class SolarSystemUIHelper
    {
        /// <summary>
        /// Re-reads GameManager on every access and yields null when the current player context is
        /// not a ProjectXPlayerContext. GetPVPFlagStateName and GetSmuggleStateName test it for
        /// null, while GetTargetNoticeStateName and IsMyHiredCaptain dereference it directly.
        /// </summary>
        static ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        /// <summary>
        /// Prefers the scene's own icon and falls back to the icon of its scene type; both are
        /// prefixed with the battle UI image folder. Null comes back only when the scene has no
        /// icon and its scene type has no config entry; a type entry with an empty icon still
        /// yields the bare folder prefix.
        /// </summary>
        public static string GetTargetListItemIconBySceneConf(ConfigDataSceneInfo sceneInfo)
        {
            if (!string.IsNullOrEmpty(sceneInfo.IconResPath))
            {
                return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/" + sceneInfo.IconResPath;
            }
            else
            {
                // The SceneType enum value, cast to int, is the key into the scene-type table.
                ConfigDataSceneTypeInfo typeConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneTypeInfo((int)sceneInfo.SceneType);
                if (typeConf != null)
                {
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/" + typeConf.IconResPath;
                }
            }
            return null;
        }

        /// <summary>
        /// The effect type, cast to int, selects the config row, and its ResPath is slotted into
        /// the prefab path. Null when the type has no row.
        /// </summary>
        public static string GetSceneScreenEffectResPathByType(SceneScreenEffectType effectType)
        {
            var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneScreenEffectInfo((int)effectType);
            if (configInfo != null)
            {
                return string.Format("Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/SceneScreenEffect/{0}.prefab", configInfo.ResPath);
            }

            return null;
        }

        /// <summary>
        /// A nonzero wormhole destination marks the scene as a tunnel, which is named after the
        /// stargate to that solar system; the scene config is then not consulted at all.
        /// </summary>
        public static string GetGlobalSceneName(Common.GlobalSceneInfo sceneInfo)
        {
            //如果是虫洞
            if (sceneInfo.m_wormholeTunnelDestSolarSystemId != 0)
            {
                return EllaLio.ProjectX.Common.CommonLogicUtil.GetStargateName(sceneInfo.m_wormholeTunnelDestSolarSystemId);
            }

            // Precondition: configInfo is dereferenced without a check, so m_sceneId must have a
            // scene config entry.
            ConfigDataSceneInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(sceneInfo.m_sceneId);
            //默认名称
            string name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configInfo.NameStrKey);
            //随机替换名称
            name = (configInfo.ShowRandomName && !string.IsNullOrEmpty(sceneInfo.m_sceneReplaceName)) ? sceneInfo.m_sceneReplaceName : name;

            return name;
        }

        /// <summary>
        /// Produces rich text in which the name is wrapped in a color tag using the item's sub-rank
        /// color hex, followed by the count. For example, a count of 3 gives
        /// "&lt;color=#…&gt;name&lt;/color&gt; x3".
        /// </summary>
        public static string GetDropBoxItemDescStr(StoreItemType itemType, int itemConfigId, int count)
        {
            var configData = ClientStoreItemBaseHelper.GetItemConfigData(itemType, itemConfigId);
            var itemSubRankLevelColorStr = ClientStoreItemBaseHelper.GetItemSubRankLevelColorStr(configData);
            var itemNameStr = ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, configData);
            var itemName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(itemNameStr);
            return string.Format("<color=#{0}>{1}</color> x{2}", itemSubRankLevelColorStr, itemName, count);
        }

        /// <summary>
        /// Maps a target to a UICrimeStateDefine key. A null target and a plain NPC ship are
        /// Normal. A hired captain takes its master ship's state through the same rules. Any other
        /// target is judged by its PVP component.
        /// </summary>
        public static string GetCrimeStateName(EllaLio.ProjectX.Common.ILBSpaceTarget target)
        {
            string hudCrimeState = UICrimeStateDefine.Normal;
            if (target == null)
            {
                hudCrimeState = UICrimeStateDefine.Normal;
                return hudCrimeState;
            }
            if (target.IsNpcShip() && !target.IsHiredCaptainShip())
            {
                hudCrimeState = UICrimeStateDefine.Normal;
                return hudCrimeState;
            }
            if (target.IsHiredCaptainShip())
            {
                // IsHiredCaptainShip is relied on to guarantee that this cast succeeds. A captain
                // with no wing controller or no master skips the if and reaches the final return,
                // which still holds Normal.
                var hiredCaptainShip = (ILBInSpaceNpcShip)target;
                var wingShipCtrl = hiredCaptainShip.GetLBWingShipCtrlStub();
                if (wingShipCtrl != null && wingShipCtrl.GetMasterShip() != null)
                {
                    hudCrimeState = SolarSystemUIHelper.GetCrimeStateName(wingShipCtrl.GetMasterShip());
                    return hudCrimeState;
                }
            }
            else
            {
                // With no PVP component the target counts as Normal.
                if (target.GetLBPVP() == null)
                {
                    hudCrimeState = UICrimeStateDefine.Normal;
                }
                else if (target.GetLBPVP().IsJustCriminal())
                {
                    hudCrimeState = UICrimeStateDefine.JustCrime;
                }
                else if (target.GetLBPVP().IsCriminalHunter())
                {
                    hudCrimeState = UICrimeStateDefine.CriminalHunter;
                }
                else
                {
                    // Level bands: below 1 is Normal, from 1 up to below 5 is Suspect, and 5 or
                    // more is Crime. For example, 4.9 gives Suspect and 5.0 gives Crime.
                    float level = target.GetLBPVP().GetCriminalLevel();
                    if (level < 1f)
                    {
                        hudCrimeState = UICrimeStateDefine.Normal;
                    }
                    else if (level < 5f)
                    {
                        hudCrimeState = UICrimeStateDefine.Suspect;
                    }
                    else
                    {
                        hudCrimeState = UICrimeStateDefine.Crime;
                    }
                }
            }
            return hudCrimeState;
        }
        /// <summary>
        /// Only the player's own ship, matched by object id, can get CannotUseStarGate. Every other
        /// target, as well as a missing context, ship or solar system, gives Normal.
        /// </summary>
        public static string GetPVPFlagStateName(EllaLio.ProjectX.Common.ILBSpaceTarget target)
        {
            if (target != null)
            {
                if (PlayerCtx != null && PlayerCtx.SelfShip != null && target.GetObjectId() == PlayerCtx.SelfShip.GetObjectId())
                {
                    if (PlayerCtx.CurrClientSolarSystem != null)
                    {
                        // The solar system is cast to ILBSpaceContext to read its clock. The ship
                        // stays blocked while the PVP limit-leave end time is strictly later than
                        // that time; once the two are equal it returns to Normal.
                        var currTime = ((ILBSpaceContext)PlayerCtx.CurrClientSolarSystem).GetCurrTime();
                        var lbpvp = PlayerCtx.SelfShip.GetLBPVP();
                        var endTime = lbpvp.GetEndTimeForLimitLeaveSolarSystem();
                        if (endTime > currTime)
                        {
                            return UIPvpStateDefine.CannotUseStarGate;
                        }
                    }
                }
            }

            return UIPvpStateDefine.Normal;
        }

        /// <summary>
        /// Returns "Show" only when the player's own ship's item store reports contraband. It
        /// returns "Close" in every other case, including when there is no context, ship or store.
        /// </summary>
        public static string GetSmuggleStateName()
        {
            string hudSmuggleState = "Close";
            if (PlayerCtx != null && PlayerCtx.SelfShip != null)
            {
                var itemStore = PlayerCtx.SelfShip.GetLBShipItemStore();
                if (itemStore != null && itemStore.HasContraband())
                {
                    hudSmuggleState = "Show";
                }
            }

            return hudSmuggleState;
        }

        public static string GetTargetNoticeStateName(ILBSpaceTarget target)
        {
            if (target == null)
                return "None";

            var lbGuild = PlayerCtx.GetLBGuild();
            // Fleet marks apply only when the player has a guild id and a fleet id above zero, and
            // they override the ship's own flag. Fire focus is checked first, so a target marked
            // both ways reads EnemyNormal.
            if (lbGuild.GetGuildId() > 0 && lbGuild.GetGuildFleetId() > 0)
            {
                if (lbGuild.GetFleetFireFocusTargetId() == target.GetObjectId())
                {
                    return "EnemyNormal";
                }
                if (lbGuild.GetFleetProtectTargetId() == target.GetObjectId())
                {
                    return "FriendlyNormal";
                }
            }

            // Targets that are not ships get no per-ship notice, even when the fleet checks above
            // did not match.
            if (!(target is ILBInSpaceShip))
                return "None";

            // TargetNoticeType.None and any value not listed fall through to "None".
            switch (((ILBInSpaceShip)target).GetLBSpaceTarget().TargetNoticeFlag)
            {
                case TargetNoticeType.Dialog: return "TalkTarget";
                case TargetNoticeType.Interaction: return "InvestigateTarget";
                case TargetNoticeType.EnemyNormal: return "EnemyNormal";
                case TargetNoticeType.FriendlyNormal: return "FriendlyNormal";
                case TargetNoticeType.None:
                default: break;
            }

            return "None";
        }

        /// <summary>
        /// The solar system's signal difficulty is normalized into an integer, with 20 as the
        /// second argument, and that integer is used directly as the infect config id.
        /// </summary>
        public static ConfigDataInfectInfo GetInfectInfoBySolarSystemInfo(GDBSolarSystemInfo info)
        {
            int infectInfoId = Utility.Math.NormalizeFloat2IntSpace(info.EditorChannelInfo.SignalDifficult, 20);
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataInfectInfo(infectInfoId);
        }

        /// <summary>
        /// Resolves a star group name through a chain: the first frigate entry solar system, its
        /// normalized signal difficulty, the stargate scene config, its entry scene, and finally
        /// the localized name key. Any missing link returns an empty string rather than null.
        /// </summary>
        public static string GetWormholeStargroupName(ConfigDataWormholeStarGroupInfo info)
        {
            // Guards the [0] index below, so an empty entry list cannot throw.
            if (info.EntrySolarSystemIdListForFrigate.Count == 0)
            {
                return string.Empty;
            }

            var gdbSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(info.EntrySolarSystemIdListForFrigate[0]);
            if (gdbSolarSystemInfo == null || gdbSolarSystemInfo.EditorChannelInfo == null)
            {
                return string.Empty;
            }

            var difficulty = Utility.Math.NormalizeFloat2IntSpace(gdbSolarSystemInfo.EditorChannelInfo.SignalDifficult, 20);
            // Stargate scene ids are offset by one from the normalized difficulty. For example,
            // difficulty 0 reads config id 1 and difficulty 3 reads id 4.
            ConfigDataWormholeStarGateSceneInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWormholeStarGateSceneInfo(difficulty + 1);
            if (configInfo == null)
            {
                return string.Empty;
            }

            var sceneConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(configInfo.EntrySceneID);
            if (sceneConfInfo == null)
            {
                return string.Empty;
            }
            var textId = sceneConfInfo.NameStrKey;
            if (!string.IsNullOrEmpty(textId))
                return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(textId);
            return string.Empty;
        }

        /// <summary>
        /// Yields "assetPath@spriteName" keys for the player and NPC ship HUD icons. These are the
        /// same string literals that GetHudResKey returns, so a cache filled from this list is
        /// keyed the way GetHudSprite looks them up.
        /// </summary>
        public static IEnumerable<string> GetHudResList()
        {
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_FF.png@" + "Icon_UI_Battle_Ship_FF";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_FF.png@" + "Icon_UI_Battle_Ship_FF";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_DD.png@" + "Icon_UI_Battle_Ship_DD";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_CA.png@" + "Icon_UI_Battle_Ship_CA";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_BC.png@" + "Icon_UI_Battle_Ship_BC";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_BB.png@" + "Icon_UI_Battle_Ship_BB";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_IN.png@" + "Icon_UI_Battle_Ship_IN";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_DN.png@" + "Icon_UI_Battle_Ship_DN";

            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_FF.png@" + "Icon_UI_Battle_NpcShip_FF";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_DD.png@" + "Icon_UI_Battle_NpcShip_DD";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_CA.png@" + "Icon_UI_Battle_NpcShip_CA";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_BC.png@" + "Icon_UI_Battle_NpcShip_BC";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_BB.png@" + "Icon_UI_Battle_NpcShip_BB";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_IN.png@" + "Icon_UI_Battle_NpcShip_IN";
            yield return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_DN.png@" + "Icon_UI_Battle_NpcShip_DN";
        }

        /// <summary>
        /// Industry and Carrier share the IN icon. Building always gets the player frigate icon,
        /// whatever the value of isNpc. Any type not listed returns an empty string, which then
        /// finds nothing in GetHudSprite.
        /// </summary>
        public static string GetHudResKey(ShipType shipType, bool isNpc = false)
        {
            switch (shipType)
            {
                case ShipType.ShipType_Frigate:
                    return isNpc ? "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_FF.png@" + "Icon_UI_Battle_NpcShip_FF" : "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_FF.png@" + "Icon_UI_Battle_Ship_FF";

                case ShipType.ShipType_Destroyer:
                    return isNpc ? "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_DD.png@" + "Icon_UI_Battle_NpcShip_DD" : "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_DD.png@" + "Icon_UI_Battle_Ship_DD";

                case ShipType.ShipType_Cruiser:
                    return isNpc ? "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_CA.png@" + "Icon_UI_Battle_NpcShip_CA" : "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_CA.png@" + "Icon_UI_Battle_Ship_CA";

                case ShipType.ShipType_BattleCruiser:
                    return isNpc ? "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_BC.png@" + "Icon_UI_Battle_NpcShip_BC" : "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_BC.png@" + "Icon_UI_Battle_Ship_BC";

                case ShipType.ShipType_BattleShip:
                    return isNpc ? "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_BB.png@" + "Icon_UI_Battle_NpcShip_BB" : "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_BB.png@" + "Icon_UI_Battle_Ship_BB";

                case ShipType.ShipType_Industry:
                case ShipType.ShipType_Carrier:
                    return isNpc ? "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_IN.png@" + "Icon_UI_Battle_NpcShip_IN" : "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_IN.png@" + "Icon_UI_Battle_Ship_IN";

                case ShipType.ShipType_Flagship:
                    return isNpc ? "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_NpcShip_DN.png@" + "Icon_UI_Battle_NpcShip_DN" : "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_DN.png@" + "Icon_UI_Battle_Ship_DN";

                case ShipType.ShipType_Building:
                    return "Assets/GameProject/RuntimeAssets/UI/UIImages/ItemStore/Group01_ABS/Icon_UI_Battle_Ship_FF.png@" + "Icon_UI_Battle_Ship_FF";
            }

            return string.Empty;
        }

        /// <summary>
        /// Looks up the icon key in a caller-owned cache of dynamic resources. The result is null
        /// when the key is not cached, and also when the cached object is not a Sprite, because the
        /// as cast returns null in that case.
        /// </summary>
        public static Sprite GetHudSprite(ShipType shipType, Dictionary<string, MapSceneTaskBase.DynamicResCacheItem> resDic, bool isNpc = false)
        {
            var resKey = GetHudResKey(shipType, isNpc);

            MapSceneTaskBase.DynamicResCacheItem res;
            if (resDic.TryGetValue(resKey, out res))
            {
                return res.m_res as Sprite;
            }
            return null;
        }

        /// <summary>
        /// Writes two UI state keys: a subscript badge and a color. isGuildMember does not enter
        /// the decision.
        /// </summary>
        public static void GetHudTargetIconUIState(Common.ILBSpaceTarget spaceShip, SpaceObjectType targetObjType, Common.TargetListViewState viewState, bool isTeamMember, bool isHiredCaptain,
                                               bool isGuildMember, out string hudSubscriptState, out string hudColorState)
        {
            // The Max value stands in for "not an NPC", so non-NPC targets never match the hidden
            // building types below.
            NpcShipFunctionType npcShipFunctionType = NpcShipFunctionType.NpcShipFunctionType_Max;
            if (spaceShip != null && spaceShip.IsNpcShip())
            {
                // NPC targets must be ClientNpcSpaceShip instances for this cast, and they must
                // have a monster config.
                npcShipFunctionType = ((ClientNpcSpaceShip)spaceShip).GetNpcMonsterConfInfo().NpcShipFunctionType;
            }
            bool hideStateIcon = (npcShipFunctionType == NpcShipFunctionType.NpcShipFunctionType_FakeBuilding ||
                                  npcShipFunctionType == NpcShipFunctionType.NpcShipFunctionType_GuildBuilding ||
                                  npcShipFunctionType == NpcShipFunctionType.NpcShipFunctionType_Declaringfacility ||
                                  npcShipFunctionType == NpcShipFunctionType.NpcShipFunctionType_ShieldStabiliser);
            // Targets that are not NPC, hired-captain or player ships, and the four building-like
            // NPC function types, get the "Empty" badge and the "Nomal" color key.
            if ((targetObjType != SpaceObjectType.SpaceObjectType_NpcShip
                && targetObjType != SpaceObjectType.SpaceObjectType_HiredCaptainShip
                && targetObjType != SpaceObjectType.SpaceObjectType_PlayerShip) || hideStateIcon)
            {
                hudSubscriptState = "Empty";
                hudColorState = "Nomal";
            }
            else
            {
                // The team badge is shown for team members unless they are hired captains. The
                // color is Neutral unless the view state is Friend, DiplomacyFriendly or Enemy.
                hudSubscriptState = (isTeamMember && !isHiredCaptain) ? "Team" : "Empty";
                hudColorState = "Neutral";
                switch (viewState)
                {
                    case Common.TargetListViewState.Friend: hudColorState = "Friend"; break;
                    case Common.TargetListViewState.DiplomacyFriendly: hudColorState = "NeutralFriend"; break;
                    case Common.TargetListViewState.Enemy: hudColorState = "Enemy"; break;
                }
            }
        }

        /// <summary>
        /// True only for a hired-captain ship whose wing controller has a master ship with the same
        /// object id as the player's own ship. Any missing link gives false.
        /// </summary>
        public static bool IsMyHiredCaptain(Common.ILBSpaceTarget ship)
        {
            if (ship == null)
                return false;
            if (!ship.IsHiredCaptainShip())
                return false;
            var captain = ship as ILBInSpaceNpcShip;
            return captain != null && captain.GetLBWingShipCtrlStub() != null && captain.GetLBWingShipCtrlStub().GetMasterShip() != null &&
                captain.GetLBWingShipCtrlStub().GetMasterShip().GetObjectId() == PlayerCtx.SelfShip.ObjId;
        }

        /// <summary>
        /// Appends the prefixed icon path of every scene type that has a non-empty icon. Paths
        /// already in the caller's list are skipped, so existing entries are kept and no path is
        /// added twice. Contains makes each check linear in the list size.
        /// </summary>
        public static void CollectSceneTypeIconResPathInSpace(List<string> resPathList)
        {
            IEnumerable<KeyValuePair<int, ConfigDataSceneTypeInfo>> allSceneTypeConfInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataSceneTypeInfo();
            foreach (var item in allSceneTypeConfInfo)
            {
                string iconResPath = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/" + item.Value.IconResPath;
                if (!string.IsNullOrEmpty(item.Value.IconResPath) && !resPathList.Contains(iconResPath))
                {
                    resPathList.Add(iconResPath);
                }
            }
        }

        /// <summary>
        /// If the current scene has a related quest whose instance differs from questInstanceId and
        /// whose config carries the cancel-if-leave flag, a message box is shown and the decision
        /// is left to it. In every other case onConfirm runs immediately and onCancel is never
        /// called. Passing the quest's own instance id skips the prompt; the default of -1 checks
        /// any related quest.
        /// </summary>
        public static void ConfirmLeaveScene(Action onConfirm, Action onCancel = null, int questInstanceId = -1)
        {
            var playertx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            if (playertx != null)
            {
                LBProcessingQuestBase relQuest = playertx.GetLBSpaceScene().GetRelativeQuest();
                if (relQuest != null && questInstanceId != relQuest.GetInstanceId())
                {
                    ConfigDataQuestInfo configData = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(relQuest.GetQuestId());
                    if (LBProcessingQuestBase.CheckQuestFlag(configData, QuestFlag.QuestFlag_CancelIfLeaveScene))
                    {

                        string promptString = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Quest_LeaveSceneWillCancelQuest);
                        // The callbacks are handed to the message box, and the early return keeps
                        // onConfirm from also running immediately.
                        MsgBoxUITask.ShowMsgBox(promptString, onConfirm, onCancel);
                        return;
                    }
                }
            }

            // Precondition: onConfirm must be non-null, because it is invoked here without a
            // check.
            onConfirm();
        }
        /// <summary>
        /// This and the wrappers that follow add no logic; each one forwards its arguments
        /// unchanged to the CommonLogicUtil method of the same name.
        /// </summary>
        public static string GetStarGateArtResFullPath(string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetStarGateArtResFullPath(resPrefix, confResPath);
        }

        public static string GetSimpleObjectArtResFullPath(string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetSimpleObjectArtResFullPath(resPrefix, confResPath);
        }

        public static string GetPlanetArtResFullPath(string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetPlanetArtResFullPath(resPrefix, confResPath);
        }

        public static string GetOtherArtResFullPath(string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetOtherArtResFullPath(resPrefix, confResPath);
        }

        public static string GetSceneAnimationResFullPath(string resPath)
        {
            return CommonLogicUtil.GetSceneAnimationResFullPath(resPath);
        }

        /// <summary>
        /// This is the same CommonLogicUtil call that GetGlobalSceneName uses to name wormhole
        /// tunnels.
        /// </summary>
        public static string  GetStargateName(int destSolarSystemId)
        {
            return CommonLogicUtil.GetStargateName(destSolarSystemId);
        }
    }
}
