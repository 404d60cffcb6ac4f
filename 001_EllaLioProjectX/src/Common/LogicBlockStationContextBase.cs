/*
 * Keeps a player's docked-station state: the loaded station records, the NPC talkers standing in
 * the station and the NPC dialog now open. Initialize must run first, caching the character, NPC
 * shop, black market, trade and faction credit quest blocks from the player context.
 * OnEnterStation loads the station's database and config records and rebuilds the talker list
 * through the abstract CreateNpcTalker. OnLeaveStation clears the talkers and the station records.
 * When a dialog is set up, options that open a shop, black market, trade screen or faction credit
 * quest pass the current solar system, station and NPC id to the matching block.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Common
{
    public abstract class LogicBlockStationContextBase
    {
        /// <summary>
        /// Set by Initialize, and the source from which every other cached logic block is fetched.
        /// </summary>
        protected ILBPlayerContext m_lbPlayerCtx;
        protected LogicBlockCharacterBase m_lbCharacter;
        protected LogicBlockNpcShopBase m_lbNpcShop;
        protected LogicBlockFactionCreditQuestBase m_lbFactionCreditQuest;

        protected GDBSpaceStationInfo m_gdbSpaceStationInfo;
        protected ConfigDataSpaceStationResInfo m_spaceStationResInfo;
        protected ConfigDataSpaceStation3DInfo m_spaceStation3DInfo;
        
        /// <summary>
        /// Created in the constructor and afterwards only cleared or refilled, so it is never null;
        /// holds the talkers of the station currently entered.
        /// </summary>
        protected List<LBNpcTalkerBase> m_npcTalkerList;
        /// <summary>
        /// Set by SetupNpcDailogRelativeContext and read by IsQuestAcceptableByNpcDialog; clearing
        /// the talker context resets it to null.
        /// </summary>
        protected NpcDialogInfo m_currNpcDialog;
        protected LogicBlockBlackMarketBase m_lbBlackMarket;
        protected LogicBlockTradeBase m_lbTrade;

        protected LogicBlockStationContextBase()
        {
            m_npcTalkerList = new List<LBNpcTalkerBase>();
        }

        /// <summary>
        /// Always returns true. It must run before any method that touches the character or a shop
        /// block, since those read the fields cached here.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_lbCharacter = lbPlayerCtx.GetLBCharacter();
            m_lbNpcShop = lbPlayerCtx.GetLBNpcShop();
            m_lbBlackMarket = lbPlayerCtx.GetLBBlackMarket();
            m_lbTrade = lbPlayerCtx.GetLBTrade();
            m_lbFactionCreditQuest = lbPlayerCtx.GetLBFactionCreditQuest();
            return true;
        }

        /// <summary>
        /// Extension point; the base version does nothing and returns true.
        /// </summary>
        public virtual bool PostInitialize()
        {
            return true;
        }

        /// <summary>
        /// Derived only from the character's in-space flag, so it is true whenever that flag is
        /// false.
        /// </summary>
        public bool IsInSpaceStation()
        {
           return !m_lbCharacter.IsInSpace();
        }
        
        /// <summary>
        /// Marks the character as docked at stationId, then resolves the station record from the
        /// current solar system's database data. Both the resource and the 3D config are looked up
        /// by that record's ResId, so the record must exist. The talker list is rebuilt last
        /// because it reads m_gdbSpaceStationInfo.
        /// </summary>
        public virtual void OnEnterStation(int stationId)
        {
            m_lbCharacter.UpdateIsInSpace(false);
            m_lbCharacter.UpdateSpaceStationId(stationId);

            var gdbSolarSystemInfo = m_lbCharacter.GetCurrGDBSolarSystemInfo();
            m_gdbSpaceStationInfo = ConfigDataHelper.GDBDataLoader.GetGDBSpaceStationInfo(gdbSolarSystemInfo, stationId);
            Debug.Assert(m_gdbSpaceStationInfo != null, string.Format("Error OnEnterStation stationId={0}", stationId));

            m_spaceStationResInfo = ConfigDataHelper.ConfigDataLoader.
                GetConfigDataSpaceStationResInfo(m_gdbSpaceStationInfo.ResId);
            m_spaceStation3DInfo = ConfigDataHelper.ConfigDataLoader.
                GetConfigDataSpaceStation3DInfo(m_gdbSpaceStationInfo.ResId);

            InitNpcTalkerCtx();
        }

        /// <summary>
        /// Talkers and the open dialog are cleared before the station data is dropped. The in-space
        /// flag is set only when leaving to space; otherwise it is left as it was.
        /// </summary>
        public virtual void OnLeaveStation(bool isToSpace)
        {
            ClearNpcTalkerCtx();

            if (isToSpace)
            {
                m_lbCharacter.UpdateIsInSpace(true);
            }

            m_gdbSpaceStationInfo = null;
            m_spaceStationResInfo = null;
            m_spaceStation3DInfo = null;
        }

        /// <summary>
        /// Builds one talker per NpcList entry of the current station, in list order, converting
        /// each with the station's grand faction, which names non-global NPCs. Clearing first keeps
        /// re-entry from duplicating talkers and also drops the current dialog.
        /// </summary>
        protected virtual void InitNpcTalkerCtx()
        {
            ClearNpcTalkerCtx();
            foreach (var gdbNpcTalkInfo in m_gdbSpaceStationInfo.NpcList)
            {
                var npcTalkInfo = Convert2ConfigDataNpcTalkerInfo(gdbNpcTalkInfo, m_gdbSpaceStationInfo.GrandFaction);
                var lbNpcTalker = CreateNpcTalker(npcTalkInfo, gdbNpcTalkInfo.IsGlobalNpc);
                m_npcTalkerList.Add(lbNpcTalker);
            }
        }

        protected virtual void ClearNpcTalkerCtx()
        {
            m_npcTalkerList.Clear();
            m_currNpcDialog = null;
        }

        /// <summary>
        /// True as soon as one talker reports IsStatic as false; false for an empty list.
        /// </summary>
        public bool HasDynamicNpcTalker()
        {
            foreach (var lbNpcTalker in m_npcTalkerList)
            {
                var isStatic = lbNpcTalker.IsStatic();
                if (!isStatic)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Linear search that returns the first talker with a matching id, or null when none
        /// matches, for example after the list was cleared on leaving.
        /// </summary>
        public LBNpcTalkerBase GetNpcTalker(int npcId)
        {
            foreach (var lbNpcTalker in m_npcTalkerList)
            {
                if (lbNpcTalker.GetNpcTalkerId() == npcId)
                {
                    return lbNpcTalker;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends each talker configured for roomType that is also visible, without clearing
        /// result first; a null result is ignored.
        /// </summary>
        public void GetNpcTalkerInRoom(SpaceStationRoomType roomType, List<LBNpcTalkerBase> result)
        {
            if (result == null)
                return;
            foreach (var lbNpcTalker in m_npcTalkerList)
            {
                if (lbNpcTalker.GetConfInfo().RoomType == roomType && lbNpcTalker.IsVisible())
                {
                    result.Add(lbNpcTalker);
                }
            }
        }

        /// <summary>
        /// Appends all talkers without clearing result first; a null result is ignored.
        /// </summary>
        public void GetNpcTalkerList(List<LBNpcTalkerBase> result)
        {
            if (result == null)
                return;
            result.AddRange(m_npcTalkerList);
        }

        /// <summary>
        /// Stores the dialog as current, then prepares the block each option opens. Next-dialog,
        /// close, server-confirm and quest options need no setup here and fall through. Legal and
        /// illegal trade options share one trade setup.
        /// </summary>
        protected void SetupNpcDailogRelativeContext(int npcId, NpcDialogInfo npcDialog)
        {
            m_currNpcDialog = npcDialog;
            foreach (var npcOptInfo in npcDialog.OptList)
            {
                switch (npcOptInfo.OptType)
                {
                    case NpcDialogOptType.NextDialog:
                        break;
                    case NpcDialogOptType.Close:
                        break;
                    case NpcDialogOptType.Confirm2Server:
                        break;
                    case NpcDialogOptType.Quest2Accept:
                        break;
                    case NpcDialogOptType.QuestCondDialog:
                        break;
                    case NpcDialogOptType.QuestCondCommitItem:
                        break;
                    case NpcDialogOptType.OpenShop:
                        SetupNpcShopContext(npcId, npcOptInfo);
                        break;
                    case NpcDialogOptType.OpenBlackMarket:
                        SetupBlackMarketContext(npcId, npcOptInfo);
                        break;
                    case NpcDialogOptType.OpenTradeLegalNpcShop:
                    case NpcDialogOptType.OpenTradeIllegalNpcShop:
                        SetupTradeContext(npcId, npcOptInfo);
                        break;
                    case NpcDialogOptType.FactionCreditQuestToAccept:
                        SetupFactionCreditShopContext(npcId, npcOptInfo);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Offers two shop ids, from P1 and P2, with P3 passed as the initial shop good id, keyed
        /// by the character's solar system, station and this NPC.
        /// </summary>
        protected void SetupNpcShopContext(int npcId, NpcDialogOptInfo info)
        {
            var shopIdList = new List<int>();
            shopIdList.Add(info.P1);
            shopIdList.Add(info.P2);
            var initShopGoodId = info.P3;
            m_lbNpcShop.SetupNpcShopContext(new NpcDNId(m_lbCharacter.GetSolarSystemId(), m_lbCharacter.GetSpaceStationId(), npcId, false), shopIdList, initShopGoodId);
        }

        /// <summary>
        /// Only records the talking NPC on the faction credit quest block; the option's parameters
        /// are not read.
        /// </summary>
        protected void SetupFactionCreditShopContext(int npcId, NpcDialogOptInfo info)
        {
            m_lbFactionCreditQuest.SetCurrentTalkingNpcId(npcId);
        }

        /// <summary>
        /// Like the NPC shop setup, but passes three shop ids, P1 to P3, and no initial good id.
        /// </summary>
        protected void SetupBlackMarketContext(int npcId, NpcDialogOptInfo info)
        {
            var shopIdList = new List<int>();
            shopIdList.Add(info.P1);
            shopIdList.Add(info.P2);
            shopIdList.Add(info.P3);
            m_lbBlackMarket.SetupBlackMarketContext(new NpcDNId(m_lbCharacter.GetSolarSystemId(), m_lbCharacter.GetSpaceStationId(), npcId, false), shopIdList);
        }

        /// <summary>
        /// Trade takes no option parameters; only the NPC identity is passed.
        /// </summary>
        protected void SetupTradeContext(int npcId, NpcDialogOptInfo info)
        {
            
            m_lbTrade.SetupTradeContext( new NpcDNId(m_lbCharacter.GetSolarSystemId(), m_lbCharacter.GetSpaceStationId(), npcId , false));
        }

        /// <summary>
        /// True only if the current dialog has a Quest2Accept option whose P1 equals questId, and
        /// false when no dialog is open. For example, an option list holding Quest2Accept with P1=5
        /// accepts quest 5 but not quest 6.
        /// </summary>
        public bool IsQuestAcceptableByNpcDialog(int questId)
        {
            if (m_currNpcDialog == null)
                return false;
            foreach (var npcOptInfo in m_currNpcDialog.OptList)
            {
                var optType = npcOptInfo.OptType;
                if(optType != NpcDialogOptType.Quest2Accept)
                    continue;
                
                if (npcOptInfo.P1 == questId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies each quest id and hello dialog id pair into the config type, keeping their order.
        /// </summary>
        public static List<HelloDialogIdByCompletedMainQuestInfo> Convert2HelloDialogIdByCompletedMainQuestInfoList(List<HelloDialogIdToCompletedMainQuestInfo> info)
        {
            var result = new List<HelloDialogIdByCompletedMainQuestInfo>();
            foreach (var item in info)
            {
                var newItem = new HelloDialogIdByCompletedMainQuestInfo();
                newItem.QuestId = item.QuestId;
                newItem.HelloDialogId = item.HelloDialogId;
                result.Add(newItem);
            }
            return result;
        }

        /// <summary>
        /// Subclasses build the concrete talker; isGlobalNpc tells whether the info came from the
        /// shared config table or from the station's own record.
        /// </summary>
        protected abstract LBNpcTalkerBase CreateNpcTalker(ConfigDataNpcTalkerInfo npcTaklerInfo, bool isGlobalNpc);

        /// <summary>
        /// Global NPCs are filled from the shared NPC talker config by ID, with the name read from
        /// the story string table; a missing entry is logged and then raises ArgumentNullException.
        /// Other NPCs are built from the station record itself: the name comes from the first and
        /// last name ids and the faction, and integer fields are cast to their enums. SortOrder is
        /// set only in the global branch.
        /// </summary>
        public static ConfigDataNpcTalkerInfo Convert2ConfigDataNpcTalkerInfo(GDBSpaceStationNpcTalkerInfo gdbInfo, GrandFaction faction)
        {
            if (gdbInfo.IsGlobalNpc)
            {
                var globalNpcInfo = ConfigDataHelper.ConfigDataLoader.
                    GetConfigDataNpcTalkerInfo(gdbInfo.ID);
                if (globalNpcInfo == null)
                {
                    CommonLogHelper.LogImp.ErrorLog(
                        true,
                        "LogicBlockStationContextBase::Convert2ConfigDataNpcTalkerInfo, Global Npc ID={0} error",
                        gdbInfo.ID);
                    throw new ArgumentNullException(
                        string.Format(
                            "LogicBlockStationContextBase::Convert2ConfigDataNpcTalkerInfo, Global Npc ID={0} error",
                            gdbInfo.ID));
                }

                var tempInfo = new ConfigDataNpcTalkerInfo
                {
                    ID = globalNpcInfo.ID,
                    Name = ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(globalNpcInfo.NameStrKey),
                    FunctionType = globalNpcInfo.FunctionType,
                    RoomType = globalNpcInfo.RoomType,
                    Gender = globalNpcInfo.Gender,
                    PersonalityType = globalNpcInfo.PersonalityType,
                    ScriptType = globalNpcInfo.ScriptType,
                    ResId = globalNpcInfo.ResId,
                    IsStatic = globalNpcInfo.IsStatic,
                    HelloDialogId = globalNpcInfo.HelloDialogId,
                    ScriptParam = globalNpcInfo.ScriptParam,
                    SortOrder = globalNpcInfo.SortOrder
                };
                tempInfo.AcceptableQuestIdList.AddRange(globalNpcInfo.AcceptableQuestIdList);
                tempInfo.HelloDialogIdByCompletedMainQuest.AddRange(globalNpcInfo.HelloDialogIdByCompletedMainQuest);

                return tempInfo;
            }
            else
            {
                var tempInfo = new ConfigDataNpcTalkerInfo
                {
                    ID = gdbInfo.ID,
                    Name =
                        CommonLogicUtil.GetNpcNameByNameId(gdbInfo.FirstNameId, gdbInfo.LastNameId, faction),
                    FunctionType = (NpcFunctionType)gdbInfo.FunctionType,
                    RoomType = (SpaceStationRoomType)gdbInfo.RoomType,
                    Gender = (GenderType)gdbInfo.Gender,
                    PersonalityType = (NpcPersonalityType) gdbInfo.PersonalityType,
                    ScriptType = (NpcTalkerScriptType)gdbInfo.ScriptType,
                    ResId = gdbInfo.ResId,
                    IsStatic = gdbInfo.IsStatic,
                    HelloDialogId = gdbInfo.HelloDialogId,
                    ScriptParam = gdbInfo.ScriptParam
                };

                tempInfo.HelloDialogIdByCompletedMainQuest.AddRange(Convert2HelloDialogIdByCompletedMainQuestInfoList(gdbInfo.HelloDialogIdToCompletedMainQuestInfoList));
                tempInfo.AcceptableQuestIdList.AddRange(gdbInfo.AcceptableQuestIdList);

                return tempInfo;
            }
        }

    }
}
