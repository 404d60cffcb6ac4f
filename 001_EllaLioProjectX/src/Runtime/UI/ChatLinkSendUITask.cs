/*
 * Builds chat-link messages and opens a dialog where the player picks the chat channels to post
 * them to. The link kinds are items, kill records, ship templates, delegated missions, guilds,
 * players, sail reports, team invites and guild battle reports. Each static Send* entry point
 * builds a ChatInfo subtype, most through a Create* helper that stamps sender data via
 * SetChatInfoBasicData. StartChatLinkSendUITask then stores it in the intent under LinkChatInfoKey
 * and starts the task. Controller events are wired when controllers are initialized; toggle
 * handlers check channel eligibility and untick a failing toggle, and Issue reads the ChatInfo
 * back from the current intent and starts one network request per ticked channel. The whisper
 * recipient is read from the chat logic block in UpdateView and is used by both the whisper toggle
 * check and the whisper send.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Debug = UnityEngine.Debug;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task with one layer and one controller, whose static factory methods are the only shown
    /// way a link message gets into its intent.
    /// </summary>
    public class ChatLinkSendUITask : UITaskBase
    {
        /// <summary>
        /// The recipient starts empty, so the whisper toggle is rejected until UpdateView reads a
        /// recipient from the chat logic block.
        /// </summary>
        public ChatLinkSendUITask(string name)
            : base(name)
        {
            m_reciveGameUserId = string.Empty;
        }

        //用于Task间传递数据
        public const string LinkChatInfoKey = "ChatInfo";
        /// <summary>
        /// Recipient id for the Wisper channel. UpdateView fills it from the chat block's
        /// m_wisperPlayerGameUserId and ClearContext empties it; while it is null or empty, the
        /// whisper toggle shows an error and SendWisperChatMsgReq sends nothing.
        /// </summary>
        private string m_reciveGameUserId;

        /// <summary>
        /// Taken from the first created controller in InitAllUIControllers. UpdateView and every
        /// handler dereference it without a null check, so they depend on that lookup having
        /// succeeded.
        /// </summary>
        public ChatLinkSendController m_mainCtrl;
        /// <summary>
        /// Name given to both kinds of intent built in StartChatLinkSendUITask.
        /// </summary>
        public const string TaskName = "ChatLinkSendUITask";

        /// <summary>
        /// A single UI layer loaded from the prefab path; its m_layerName must equal the
        /// m_attachLayerName in the controller description below, or the controller has no layer to
        /// attach to.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "IssueChannelUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/IssueChannelUIPrefab.prefab",
                m_isUILayer = true,
            },           
        };

        /// <summary>
        /// The only controller description, so InitAllUIControllers can take index 0 of the
        /// controller array as the ChatLinkSendController; the type is resolved from the
        /// assembly-qualified TypeDNName string.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "IssueChannelUILayer",
                m_attachPath = "IssueChannelUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ChatLinkSendController"), 
                m_ctrlName = "ChatLinkSendController",
            },          
        };

        /// <summary>
        /// Links an item by store type and config id. A null returnToUIIntent opens the task with a
        /// plain intent, so closing it only pauses it and does not return to a previous task.
        /// </summary>
        public static ChatLinkSendUITask SendItemChatLink(
            StoreItemType itemType, int confId, UIIntent returnToUIIntent = null)
        {
            ChatContentItem chatContentItem = CreateChatContentItem(itemType, confId);
            return StartChatLinkSendUITask(returnToUIIntent, chatContentItem);
        }

        /// <summary>
        /// Unlike most entry points, the return intent has no default here and must be passed
        /// explicitly, though null is still handled.
        /// </summary>
        public static ChatLinkSendUITask SendKillRecordChatLink(KillRecordInfo recordInfo, UIIntent returnToUIIntent)
        {
            ChatContentKillRecord chatcontentkillrecord = CreateChatContentKillRecord(recordInfo);
            return StartChatLinkSendUITask(returnToUIIntent, chatcontentkillrecord);
        }

        /// <summary>
        /// Links a ship fit built from a custom template; see
        /// CreateChatContentShipCustomTemplateInfo for how the slots are copied.
        /// </summary>
        public static ChatLinkSendUITask SendShipCustomTemplateInfoChatLink(
            ShipCustomTemplateInfo templateInfo, UIIntent returnToUIIntent = null)
        {
            ChatContentShip chatContentShip = CreateChatContentShipCustomTemplateInfo(templateInfo);
            return StartChatLinkSendUITask(returnToUIIntent, chatContentShip);
        }

        /// <summary>
        /// Links a delegated mission; the mission info object is attached as-is to the content.
        /// </summary>
        public static ChatLinkSendUITask SendDelegateMissionItemChatLink(
            DelegateMissionInfo missionInfo, UIIntent returnToUIIntent = null)
        {
            ChatContentDelegateMission chatContentDelegateMission =
                CreateChatContentDelegateMissionInfo(missionInfo);
            return StartChatLinkSendUITask(returnToUIIntent, chatContentDelegateMission);
        }

        /// <summary>
        /// Links a guild using its id, name and code name.
        /// </summary>
        public static ChatLinkSendUITask SendChatContentGuildChatLink(GuildBasicInfo guildInfo,
            UIIntent returnToUIIntent = null)
        {
            var chatContentGuild = CreateChatContentGuild(guildInfo);
            return StartChatLinkSendUITask(returnToUIIntent, chatContentGuild);
        }

        /// <summary>
        /// anotherName and anotherGameUserId describe the player being linked, while the sender
        /// fields come from the current player context.
        /// </summary>
        public static ChatLinkSendUITask SendChatContentPlayerChatLink(string anotherName, string anotherGameUserId,
            UIIntent returnToUIItent = null)
        {
            var chatContentPlayer = CreateChatContentPlayer(anotherName, anotherGameUserId);
            return StartChatLinkSendUITask(returnToUIItent, chatContentPlayer);
        }

        /// <summary>
        /// Takes no data of its own: every statistic is read from the current player's sail report
        /// block when the link is built.
        /// </summary>
        public static ChatLinkSendUITask SendChatContentSailReport(UIIntent returnToUIIntent = null)
        {
            var chatContentSailReport = CreateChatContentSailReport();
            return StartChatLinkSendUITask(returnToUIIntent, chatContentSailReport);
        }

        /// <summary>
        /// Team invites are built inline without SetChatInfoBasicData: m_playerInfo comes from
        /// GetPlayerSimplestInfo, and m_srcType and m_isRead are not set here. The player context
        /// is dereferenced without a null check.
        /// </summary>
        public static ChatLinkSendUITask SendChatContentTeamInvite(UIIntent returnToUIItent)
        {
            var teamInviteChat = new ChatContentTeamInvite();
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            teamInviteChat.m_playerInfo = playerContext.GetPlayerSimplestInfo();
            teamInviteChat.m_contentType = ChatContentType.TeamInvite;
            teamInviteChat.m_solarSystemId = playerContext.CurrSolarSystemId;
            teamInviteChat.m_playerName = playerContext.m_playerName;
            teamInviteChat.m_playerGameUserId = playerContext.m_gameUserId;
            var lbTeam = playerContext.GetLBTeamClient();
            // With no team logic block, only an error is logged and the task still opens, with
            // m_teamInstanceId left at its default.
            if (lbTeam != null)
            {
                teamInviteChat.m_teamInstanceId = lbTeam.GetTeamInstanceId();
            }
            else
            {
                Debug.LogError("Player Dont Have Team LogicBlock!");
            }
            return StartChatLinkSendUITask(returnToUIItent, teamInviteChat);
        }

        /// <summary>
        /// Links a guild battle report by id, together with the solar system, battle type and
        /// related building type it concerns.
        /// </summary>
        public static ChatLinkSendUITask SendChatContentGuildBattleReportLink(ulong reportId, int solarSystemId,
            GuildBattleType battleType,
            GuildBuildingType buildingType, UIIntent returnToUIItent)
        {
            var chatReport = CreateChatGuildBattleReport(reportId, solarSystemId, battleType, buildingType);
            return StartChatLinkSendUITask(returnToUIItent, chatReport);
        }

        /// <summary>
        /// SetChatInfoBasicData writes only m_playerInfo, m_srcType, m_isRead and m_contentType, so
        /// calling it after or before the content fields gives the same result in each Create*
        /// helper.
        /// </summary>
        protected static ChatContentItem CreateChatContentItem(StoreItemType itemType, int confId)
        {
            var chatContentItem = new ChatContentItem();
            chatContentItem.m_configId = confId;
            chatContentItem.m_type = itemType;
            SetChatInfoBasicData(chatContentItem, ChatContentType.Item);
            return chatContentItem;
        }

        /// <summary>
        /// The kill record info object is attached directly as the content payload.
        /// </summary>
        protected static ChatContentKillRecord CreateChatContentKillRecord(KillRecordInfo killRecordInfo)
        {
            var chatContentKillRecord = new ChatContentKillRecord();
            SetChatInfoBasicData(chatContentKillRecord, ChatContentType.KillRecord);
            chatContentKillRecord.m_killRecordInfo = killRecordInfo;
            return chatContentKillRecord;
        }

        protected static ChatContentDelegateMission CreateChatContentDelegateMissionInfo(
            DelegateMissionInfo missionInfo)
        {
            var chatContentDelegateMission = new ChatContentDelegateMission();
            chatContentDelegateMission.m_delegateMissionInfo = missionInfo;
            SetChatInfoBasicData(chatContentDelegateMission, ChatContentType.DelegateMission);
            return chatContentDelegateMission;
        }

        /// <summary>
        /// Converts a template into the slot layout of a ship link. High slots go into fixed-length
        /// arrays, while middle and low slots are appended to lists. Every slot uses store index -1
        /// with bind and freeze flags false.
        /// </summary>
        protected static ChatContentShip CreateChatContentShipCustomTemplateInfo(
            ShipCustomTemplateInfo templateInfo)
        {
            var chatContentShip = new ChatContentShip();
            chatContentShip.m_shipConfId = templateInfo.m_shipConfId;
            chatContentShip.m_shipName = CommonUIUtil.GetTemplateName(templateInfo);
            // The bound is the length of m_highSlotList, not of the template. For example, with 8
            // entries the template's m_highSlot and m_highSlotAmmoList must both accept indexes 0
            // to 7, or the indexers throw.
            for (int i = 0; i < chatContentShip.m_highSlotList.Length; i++)
            {
                chatContentShip.m_highSlotList[i] = new ShipSlotGroupInfo
                {
                    m_configId = templateInfo.m_highSlot[i].ItemId,
                    m_itemType = templateInfo.m_highSlot[i].ItemType,
                    m_storeIndex = -1,
                    m_itemIsBind = false,
                    m_itemIsFreezing = false,
                };
                // Ammo for the high slot at the same index i, so the two arrays stay aligned slot
                // by slot.
                chatContentShip.m_highSlotAmmoList[i] = new AmmoInfo
                {
                    m_ammoConfigId = templateInfo.m_highSlot[i].AmmoItemId,
                    m_ammoCount = templateInfo.m_highSlot[i].AmmoCount,
                    m_ammoType = templateInfo.m_highSlot[i].AmmoItemType,
                };
            }
            // Middle slots arrive as bare config ids, so the item type is fixed to equipment here;
            // the low slots below are handled the same way.
            foreach (int middleSlotItemConfId in templateInfo.m_middleSlot)
            {
                chatContentShip.m_middleSlotList.Add(new ShipSlotGroupInfo
                {
                    m_itemType = StoreItemType.StoreItemType_Equip,
                    m_configId = middleSlotItemConfId,
                    m_itemIsBind = false,
                    m_itemIsFreezing = false,
                    m_storeIndex = -1,
                });
            }
            foreach (int lowSlotItemConfId in templateInfo.m_lowSlot)
            {
                chatContentShip.m_lowSlotList.Add(new ShipSlotGroupInfo
                {
                    m_itemType = StoreItemType.StoreItemType_Equip,
                    m_configId = lowSlotItemConfId,
                    m_itemIsBind = false,
                    m_itemIsFreezing = false,
                    m_storeIndex = -1,
                });
            }
            // The content type is set to Ship last, together with the sender data.
            SetChatInfoBasicData(chatContentShip, ChatContentType.Ship);
            return chatContentShip;
        }

        /// <summary>
        /// Only id, name and code name are taken from the guild info.
        /// </summary>
        protected static ChatContentGuild CreateChatContentGuild(GuildBasicInfo guildBasicInfo)
        {
            var chatContent = new ChatContentGuild();
            chatContent.m_guildId = guildBasicInfo.m_guildId;
            chatContent.m_guildName = guildBasicInfo.m_name;
            chatContent.m_guildCodeName = guildBasicInfo.m_codeName;
            SetChatInfoBasicData(chatContent, ChatContentType.Guild);
            return chatContent;
        }

        /// <summary>
        /// Fills the same sender fields as SetChatInfoBasicData, written inline. With no ProjectX
        /// player context, m_playerInfo is left unfilled while the link fields are still set.
        /// </summary>
        protected static ChatContentPlayer CreateChatContentPlayer(string anotherName, string anotherGameUserId)
        {
            var currentPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var chatPlayLink = new ChatContentPlayer();
            if (currentPlayerContext != null)
            {
                chatPlayLink.m_playerInfo.m_name = currentPlayerContext.m_playerName;
                chatPlayLink.m_playerInfo.m_gameUserId = currentPlayerContext.m_gameUserId;
                // The character and guild blocks are dereferenced without null checks, so a
                // context without them throws here.
                chatPlayLink.m_playerInfo.m_level = currentPlayerContext.GetLBCharacter().GetLevel();
                chatPlayLink.m_playerInfo.m_guildCodeName = currentPlayerContext.GetLBGuild().GetGuildCodeName();
                chatPlayLink.m_playerInfo.m_guildId = currentPlayerContext.GetLBGuild().GetGuildId();
                chatPlayLink.m_playerInfo.m_avatarId = currentPlayerContext.m_avatarId;
                chatPlayLink.m_playerInfo.m_profession = currentPlayerContext.m_profession;
            } 
            // The source type, read flag and content type are set after the player fields,
            // matching what SetChatInfoBasicData would set.
            chatPlayLink.m_srcType = ChatSrcType.Player;
            chatPlayLink.m_playerName = anotherName;
            chatPlayLink.m_playerGameUserId = anotherGameUserId;                           
            chatPlayLink.m_isRead = false;
            chatPlayLink.m_contentType = ChatContentType.Player;
            return chatPlayLink;
        }
        //回报，统计数据
        protected static ChatContentSailReport CreateChatContentSailReport()
        {
            // With no ProjectX player context, the report carries only the basic data with every
            // statistic at its default.
            var chatContentSailReport = new ChatContentSailReport();
            SetChatInfoBasicData(chatContentSailReport, ChatContentType.SailReport);
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                // Each statistic is read at build time through a fresh GetLBSailReport call, so
                // the link reflects the report as it stands when the link is built.
                chatContentSailReport.m_totalCauseDamage = playerContext.GetLBSailReport().GetTotalCauseDamage();
                chatContentSailReport.m_totalSufferDamage = playerContext.GetLBSailReport().GetTotalSufferDamage();
                chatContentSailReport.m_totalFlyDistance = playerContext.GetLBSailReport().GetTotalFlyDistance();
                chatContentSailReport.m_totalJumpCount = playerContext.GetLBSailReport().GetTotalJumpCount();
                chatContentSailReport.m_destroyShipCount = playerContext.GetLBSailReport().GetDestroyShipCount();
                chatContentSailReport.m_totalEnterFightCount = playerContext.GetLBSailReport().GetTotalEnterFightCount();
                chatContentSailReport.m_sailStartTime = playerContext.GetLBSailReport().GetSailStartTime();
                chatContentSailReport.m_sailDurationTime = playerContext.GetLBSailReport().GetSailDurationTime();
                chatContentSailReport.m_sailGatherExp = playerContext.GetLBSailReport().GetSailGatherExp();
                chatContentSailReport.m_sailGatherCredit = playerContext.GetLBSailReport().GetSailGatherCredit();
                chatContentSailReport.m_sailGatherMoney = playerContext.GetLBSailReport().GetSailGatherMoney();
                chatContentSailReport.m_sailGatherItems = playerContext.GetLBSailReport().GetSailGatherItemsSimple();
                // Solar-system details are stored as one byte array per entry through
                // ReportInfo2ByteArray; ByteArray2ReportInfo reverses this on the reading side.
                chatContentSailReport.m_sailReportSolarSystemInfos = ReportInfo2ByteArray(playerContext.GetLBSailReport().GetSailReportSolarSystemInfos());
                // The shown name is the player name combined with the guild code name by
                // CharacterUIHelper.
                chatContentSailReport.m_playerName =
                    CharacterUIHelper.GetPlayerFullName(playerContext.m_playerName,
                        playerContext.GetLBGuild().GetGuildCodeName());
            }
            return chatContentSailReport;
        }

        //Guild Battle Report
        protected static ChatContentGuildBattleReport CreateChatGuildBattleReport(ulong reportId,
            int solarSystemId, GuildBattleType battleType, GuildBuildingType buildingType)
        {
            // The sender data is stamped first; the report id, solar system, battle type and
            // building type follow.
            var chatGuildBattleReport = new ChatContentGuildBattleReport();
            SetChatInfoBasicData(chatGuildBattleReport, ChatContentType.GuildBattleReport);
            chatGuildBattleReport.m_reportId = reportId;
            chatGuildBattleReport.m_solarSystemId = solarSystemId;
            chatGuildBattleReport.m_battleType = battleType;
            chatGuildBattleReport.m_relativeBuildingType = buildingType;
            return chatGuildBattleReport;
        }

        /// <summary>
        /// Null input gives an empty list. Otherwise each info is written through the shared
        /// formatter into its own MemoryStream, giving exactly one byte array per entry in the same
        /// order; three infos give three arrays.
        /// </summary>
        public static List<byte[]> ReportInfo2ByteArray(List<SailReportSolarSystemInfo> reportInfos)
        {
            //已知count
            if (reportInfos == null){
                return new List<byte[]>(0);
            }
            var result = new List<byte[]>(reportInfos.Count);
            foreach (var info in reportInfos)
            {
                MemoryStream memoryStream = new MemoryStream();
                // The binder on m_formatter takes part only when reading back through BindToType,
                // so writing is not limited to its type list.
                m_formatter.Serialize(memoryStream, info);
                result.Add(memoryStream.ToArray());
            }
            return result;
        }

        /// <summary>
        /// Null input gives an empty list. Each array is read with the shared formatter, and
        /// entries that are not SailReportSolarSystemInfo are dropped, so the result can be shorter
        /// than the input.
        /// </summary>
        public static List<SailReportSolarSystemInfo> ByteArray2ReportInfo(List<byte[]> byteArrayList)
        {
            if (byteArrayList == null)
            {
                return new List<SailReportSolarSystemInfo>(0);
            }
            var result = new List<SailReportSolarSystemInfo>(byteArrayList.Count);
            foreach (var byteArray in byteArrayList)
            {
                MemoryStream memoryStream = new MemoryStream(byteArray);
                // A type outside SailReportBinder's list makes the binder throw
                // SerializationException. Nothing here catches it, so the whole call fails rather
                // than skipping that entry.
                var solarSystemInfo = m_formatter.Deserialize(memoryStream) as SailReportSolarSystemInfo;
                if (solarSystemInfo != null)
                {
                    result.Add(solarSystemInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Without a return intent a plain UIIntentCustom is built; with one, a UIIntentReturnable
        /// wraps it so closing can go back to that task. Both carry TaskName.
        /// </summary>
        protected static ChatLinkSendUITask StartChatLinkSendUITask(UIIntent returnToUIIntent, ChatInfo chatInfo)
        {
            UIIntent intent;
            if (returnToUIIntent == null)
            {
                intent = new UIIntentCustom(TaskName);
            }
            else
            {
                intent = new UIIntentReturnable(returnToUIIntent, TaskName);
            }
            // The direct cast covers both branches, so it succeeds only when UIIntentReturnable is
            // a UIIntentCustom. OnIssueButtonClick relies on the same fact when it reads the
            // parameter back.
            var intentDes = (UIIntentCustom) intent;
            // This is the parameter OnIssueButtonClick reads back with TryGetParam using the same
            // key.
            intentDes.SetParam(LinkChatInfoKey, chatInfo);
            return UIManager.Instance.StartUITask(intent) as ChatLinkSendUITask;
        }

        /// <summary>
        /// Stamps the current player as sender when a ProjectX context exists. The source type
        /// Player, the unread flag and the given content type are set even when it does not exist.
        /// </summary>
        protected static void SetChatInfoBasicData(ChatInfo chatInfo, ChatContentType chatContentType)
        {
            var currentPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (currentPlayerContext != null)
            {
                chatInfo.m_playerInfo.m_name = currentPlayerContext.m_playerName;
                chatInfo.m_playerInfo.m_gameUserId = currentPlayerContext.m_gameUserId;
                chatInfo.m_playerInfo.m_level = currentPlayerContext.GetLBCharacter().GetLevel();
                chatInfo.m_playerInfo.m_guildCodeName = currentPlayerContext.GetLBGuild().GetGuildCodeName();
                chatInfo.m_playerInfo.m_guildId = currentPlayerContext.GetLBGuild().GetGuildId();
                chatInfo.m_playerInfo.m_avatarId = currentPlayerContext.m_avatarId;
                chatInfo.m_playerInfo.m_profession = currentPlayerContext.m_profession;
            }           
            chatInfo.m_srcType = ChatSrcType.Player;
            chatInfo.m_isRead = false;
            chatInfo.m_contentType = chatContentType;           
        }

        /// <summary>
        /// The main layer is pushed onto the scene stack only when it is not already in it, so a
        /// resume while it is stacked does not push it again.
        /// </summary>
        protected override bool OnResume(UIIntent intent, System.Action<bool> onPipelineEnd)
        {      
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// After base initialization, the first controller is taken as the main controller, and the
        /// cancel, issue and seven channel-toggle events are routed to this task's handlers.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray != null)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ChatLinkSendController;
                // If the cast fails, no events are wired and m_mainCtrl stays null.
                if (m_mainCtrl)
                {
                    m_mainCtrl.EventOnCancelButtonClick += OnCancelButtonClick;
                    m_mainCtrl.EventOnIssueButtonClick += OnIssueButtonClick;
                    m_mainCtrl.EventOnAllianceToggleChanged += OnAllianceToggleSelected;
                    m_mainCtrl.EventOnStarFieldToggleChanged += OnStarFieldToggleSelected;
                    m_mainCtrl.EventOnSolarSystemToggleChanged += OnSolarSystemToggleSelected;
                    m_mainCtrl.EventOnLocalToggleChanged += OnLocalToggleSelected;
                    m_mainCtrl.EventOnGuildToggleChanged += OnGuildToggleSelected;
                    m_mainCtrl.EventOnWisperToggleChanged += OnWisperToggleSelected;
                    m_mainCtrl.EventOnTeamToggleChanged += OnTeamToggleSelected;
                }
            }
        }

        /// <summary>
        /// Every view refresh clears all channel toggles, so each showing starts with no channel
        /// ticked and Issue shows the no-channel tip until one is chosen.
        /// </summary>
        protected override void UpdateView()
        {
            this.m_mainCtrl.ClearToggleSelectedState();

            //目前简单实现，有无不影响
            PlayUIProcess(this.m_mainCtrl.GetChatLinkSendShowOrHideProcess(true), true);

            // The whisper recipient is refreshed on each view update. The casts are direct, so a
            // context or chat block of another type throws here.
            this.m_reciveGameUserId = ((LogicBlockChatClient)((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBChat()).m_wisperPlayerGameUserId;
        }

        /// <summary>
        /// Resets the whisper recipient and drops the current intent, after which
        /// OnIssueButtonClick would find no intent and log an error.
        /// </summary>
        void ClearContext()
        {
            m_reciveGameUserId = string.Empty;
            this.m_currIntent = null;
        }

        /// <summary>
        /// Clicks are ignored while UI input is disabled, which each send request does until its
        /// network task stops.
        /// </summary>
        void OnIssueButtonClick()
        {
            Debug.Log("ChatLinkSendUITask::OnIssueButtonClick");

            if (!this.IsUIInputEnable)
            {
                return;
            }
            
            //获取UIIntent传递的聊天信息
            var intent = this.m_currIntent as UIIntentCustom;
            // Each failed lookup logs an error and returns with the dialog still open.
            if (intent == null)
            {
                Debug.LogError("ChatLinkSendUITask::OnIssueButtonClick::UIIntentCustom null");
                return;
            }

            object objValue;
            if (!intent.TryGetParam(LinkChatInfoKey, out objValue))
            {
                Debug.LogError("ChatLinkSendUITask::OnIssueButtonClick::null Object");
                return;
            }

            var chatInfo = objValue as ChatInfo;
            if (chatInfo == null)
            {
                Debug.LogError("ChatLinkSendUITask::OnIssueButtonClick::null ChatInfo");
                return;
            }

            // True when at least one channel toggle is ticked, whether or not the requests later
            // succeed.
            var isSend = SendChatMsgByToggle(chatInfo);

            if (isSend)
            {
                //执行操作后关闭UITask
                Pause();
                // The task is paused once the requests are started, not when they finish; their
                // stop callbacks still show result tips later. Without a returnable intent the
                // task only pauses.
                var returnIntent = m_currIntent as UIIntentReturnable;
                if (returnIntent != null)
                {
                    UIManager.Instance.ReturnUITask(returnIntent.PrevTaskIntent);
                }
            }
            else
            {
                // No channel was ticked, so nothing was sent and the dialog stays open.
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_NotSelectAnyChannelWhenSendLink);
            }
        }

        /// <summary>
        /// Unlike Issue, Cancel first plays the hide process; input is re-enabled, the task paused
        /// and the previous task resumed only in the completion callback.
        /// </summary>
        void OnCancelButtonClick()
        {
            Debug.Log("ChatLinkSendUITask::OnCancelButtonClick");

            if (!this.IsUIInputEnable)
            {
                return;
            }

            this.PlayUIProcess(m_mainCtrl.GetChatLinkSendShowOrHideProcess(false), true,
                (process, result) =>
                {
                    this.EnableUIInput(true);

                    //执行操作后关闭UITask
                    Pause();
                    var intent = m_currIntent as UIIntentReturnable;
                    if (intent != null)
                    {
                        UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
                    }
                });
        }

        /// <summary>
        /// Each of the seven channels is checked on its own, in the order Alliance, Guild,
        /// StarField, SolarSystem, Local, Team, Wisper. A link can go to several channels at once,
        /// each as a separate network task; for example, Guild and Local ticked gives two requests
        /// and true.
        /// </summary>
        bool SendChatMsgByToggle(ChatInfo sendChatInfo)
        {
            var result = false;

            if (this.m_mainCtrl.IsAllianceChannelCheck())
            {
                SendChatMsgReqByChannel(ChatChannel.Alliance, sendChatInfo);
                result = true;
            }

            if (this.m_mainCtrl.IsGuildChannelCheck())
            {
                SendChatMsgReqByChannel(ChatChannel.Guild, sendChatInfo);
                result = true;
            }

            if (this.m_mainCtrl.IsStarFieldChannelCheck())
            {
                SendChatMsgReqByChannel(ChatChannel.StarField, sendChatInfo);
                result = true;
            }

            if (this.m_mainCtrl.IsSolarSystemChannelCheck())
            {
                SendChatMsgReqByChannel(ChatChannel.SolarSystem, sendChatInfo);
                result = true;
            }

            if (this.m_mainCtrl.IsLocalChannelCheck())
            {
                SendChatMsgReqByChannel(ChatChannel.Local, sendChatInfo);
                result = true;
            }

            if (this.m_mainCtrl.IsTeamChannelCheck())
            {
                SendChatMsgReqByChannel(ChatChannel.Team, sendChatInfo);
                result = true;
            }

            if (this.m_mainCtrl.IsWisperChannelCheck())
            {
                SendChatMsgReqByChannel(ChatChannel.Wisper, sendChatInfo);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// The player must have a team before the chat block's team-channel check is asked; either
        /// failure shows the error and unticks the toggle. The player context is dereferenced
        /// without a null check.
        /// </summary>
        void OnTeamToggleSelected()
        {
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (!playerContext.GetLBTeamClient().HasTeam())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int) ErrorCodes.TeamNotHasTeamErrorID);
                this.m_mainCtrl.SetTeamToggleState(false);
                return;
            }

            int errorCode;
            this.m_lbChat.CheckChatInTeamChannel(out errorCode);

            if (errorCode != (int) ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                this.m_mainCtrl.SetTeamToggleState(false);
            }
        }

        /// <summary>
        /// A recipient must have been read in UpdateView before the chat block's whisper check
        /// runs; either failure unticks the toggle.
        /// </summary>
        void OnWisperToggleSelected()
        {
            if (string.IsNullOrEmpty(m_reciveGameUserId))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int) ErrorCodes.ChatReciverNumberNotExist);
                this.m_mainCtrl.SetWisperToggleState(false);
                return;
            }

            int errorCode;
            this.m_lbChat.CheckChatInWisperChannel(out errorCode);

            if (errorCode != (int) ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                this.m_mainCtrl.SetWisperToggleState(false);
            }
        }

        /// <summary>
        /// Only alliance membership is checked here. CheckChatMsgIsCanSend also returns OK for
        /// Alliance, so no chat-block check applies to this channel.
        /// </summary>
        void OnAllianceToggleSelected()
        {
            if (AllianceHelper.NotInAnyAlliance())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_NotJoinAllianceTip));
                this.m_mainCtrl.SetAllianceToggleState(false);
                return;
            }
        }

        /// <summary>
        /// Eligibility comes from the chat block via CheckChatMsgIsCanSend. Any code other than OK
        /// is shown and the toggle is unticked; the StarField, Local and Guild handlers below work
        /// the same way.
        /// </summary>
        void OnSolarSystemToggleSelected()
        {
            var errorCode = CheckChatMsgIsCanSend(ChatChannel.SolarSystem);

            if (errorCode != (int) ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                this.m_mainCtrl.SetSolarSystemToggleState(false);
            }
        }

        void OnStarFieldToggleSelected()
        {
            var errorCode = CheckChatMsgIsCanSend(ChatChannel.StarField);

            if (errorCode != (int) ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                this.m_mainCtrl.SetStarFieldToggleState(false);
            }
        }

        void OnLocalToggleSelected()
        {
            var errorCode = CheckChatMsgIsCanSend(ChatChannel.Local);

            if (errorCode != (int) ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                this.m_mainCtrl.SetLocalToggleState(false);
            }
        }

        void OnGuildToggleSelected()
        {
            var errorCode = CheckChatMsgIsCanSend(ChatChannel.Guild);

            if (errorCode != (int) ErrorCodes.OK)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                this.m_mainCtrl.SetGuildToggleState(false);
            }
        }

        /// <summary>
        /// Input is disabled while the request runs and re-enabled when it stops. A network error
        /// returns with no tip, a non-OK result shows that error, and OK shows the send-success
        /// tip. The other channel senders below share this shape and differ only in the request
        /// class.
        /// </summary>
        void SendStarFieldChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("ChatUITask::SendStarFieldChatMsgReq");

            this.EnableUIInput(false);

            var task = new StarFieldChatReqNetTask(chatInfo);
            // The handler reads the captured task rather than its taskLocal argument.
            task.EventOnStop += (Task taskLocal) =>
            {
                this.EnableUIInput(true);

                if (task.IsNetworkError)
                {
                    return;
                }

                int errorCode = task.Result;
                if (errorCode != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    Debug.Log("ChatUITask::SendStarFieldChatMsgReq Fail !");
                    return;
                }
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_SendSuccess));
            };
            task.Start();
        }

        void SendSolarSystemChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("ChatUITask::SendSolarSystemChatMsgReq");

            this.EnableUIInput(false);

            var task = new SolarSystemChatReqNetTask(chatInfo);
            task.EventOnStop += (Task taskLocal) =>
            {
                this.EnableUIInput(true);

                if (task.IsNetworkError)
                {
                    return;
                }

                int errorCode = task.Result;
                if (errorCode != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    Debug.Log("ChatUITask::SendSolarSystemChatMsgReq Fail !");
                    return;
                }
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_SendSuccess));
            };
            task.Start();
        }

        void SendTeamChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("ChatUITask::SendTeamChatMsgReq");

            this.EnableUIInput(false);

            var task = new TeamChatReqNetTask(chatInfo);
            task.EventOnStop += (Task taskLocal) =>
            {
                this.EnableUIInput(true);

                if (task.IsNetworkError)
                {
                    return;
                }

                int errorCode = task.Result;
                if (errorCode != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    Debug.Log("ChatUITask::SendTeamChatMsgReq Fail !");
                    return;
                }
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_SendSuccess));
            };

            task.Start();
        }

        void SendLocalChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("ChatUITask::SendLocalChatMsgReq");

            this.EnableUIInput(false);

            var task = new LocalChatReqNetTask(chatInfo);
            task.EventOnStop += (Task taskLocal) =>
            {
                this.EnableUIInput(true);

                if (task.IsNetworkError)
                {
                    return;
                }

                int errorCode = task.Result;
                if (errorCode != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    Debug.Log("ChatUITask::SendLocalChatMsgReq Fail !");
                    return;
                }
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_SendSuccess));
            };
            task.Start();
        }

        /// <summary>
        /// An empty recipient returns before input is disabled, so no request is made and no tip is
        /// shown.
        /// </summary>
        void SendWisperChatMsgReq(ChatInfo chatInfo, string reciveGameUserId)
        {
            Debug.Log("ChatUITask::SendWisperChatMsgReq");

            if (string.IsNullOrEmpty(reciveGameUserId))
            {
                return;
            }

            this.EnableUIInput(false);

            // Only this request carries a recipient id next to the chat info.
            var task = new WisperChatReqNetTask(reciveGameUserId, chatInfo);
            task.EventOnStop += (Task taskLocal) =>
            {
                this.EnableUIInput(true);

                if (task.IsNetworkError)
                {
                    return;
                }

                int errorCode = task.Result;
                if (errorCode != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    Debug.Log("ChatUITask::SendWisperChatMsgReq Fail !");
                    return;
                }
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_SendSuccess));
            };
            task.Start();
        }

        void SendAllianceChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("ChatUITask::SendAllianceChatMsgReq");

            this.EnableUIInput(false);

            var task = new AllianceChatReqNetTask(chatInfo);
            task.EventOnStop += (Task taskLocal) =>
            {
                this.EnableUIInput(true);

                if (task.IsNetworkError)
                {
                    return;
                }

                int errorCode = task.Result;
                if (errorCode != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    Debug.Log("ChatUITask::SendAllianceChatMsgReq Fail !");
                    return;
                }
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_SendSuccess));
            };
            task.Start();
        }

        void SendGuildChatMsgReq(ChatInfo chatInfo)
        {
            Debug.Log("ChatUITask::SendGuildChatMsgReq");

            this.EnableUIInput(false);

            var task = new GuildChatReqNetTask(chatInfo);
            task.EventOnStop += (Task taskLocal) =>
            {
                this.EnableUIInput(true);

                if (task.IsNetworkError)
                {
                    return;
                }

                int errorCode = task.Result;
                if (errorCode != (int) ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                    Debug.Log("ChatUITask::SendGuildChatMsgReq Fail !");
                    return;
                }
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_SendSuccess));
            };
            task.Start();
        }

        /// <summary>
        /// Maps a channel to its sender; a channel with no case here sends nothing.
        /// </summary>
        void SendChatMsgReqByChannel(ChatChannel channel, ChatInfo chatInfo)
        {
            switch (channel)
            {
                case ChatChannel.Team:
                    SendTeamChatMsgReq(chatInfo);
                    break;
                case ChatChannel.Wisper:
                    SendWisperChatMsgReq(chatInfo, m_reciveGameUserId);
                    break;
                case ChatChannel.Local:
                    SendLocalChatMsgReq(chatInfo);
                    break;
                case ChatChannel.SolarSystem:
                    SendSolarSystemChatMsgReq(chatInfo);
                    break;
                case ChatChannel.StarField:
                    SendStarFieldChatMsgReq(chatInfo);
                    break;
                case ChatChannel.Alliance:
                    SendAllianceChatMsgReq(chatInfo);
                    break;
                case ChatChannel.Guild:
                    SendGuildChatMsgReq(chatInfo);
                    break;
            }
        }

        /// <summary>
        /// Starts at OK and lets the chat block overwrite it through the out parameter. Team also
        /// requires a team first, while Alliance and unlisted channels stay OK.
        /// </summary>
        int CheckChatMsgIsCanSend(ChatChannel channel)
        {
            var result = (int) ErrorCodes.OK;
            switch (channel)
            {
                case ChatChannel.Team:
                    if (!m_playerContext.GetLBTeamClient().HasTeam())
                    {
                        result = (int) ErrorCodes.TeamNotHasTeamErrorID;
                    }
                    else
                    {
                        this.m_lbChat.CheckChatInTeamChannel(out result);
                    }
                    break;
                case ChatChannel.Wisper:
                    this.m_lbChat.CheckChatInWisperChannel(out result);
                    break;
                case ChatChannel.Local:
                    this.m_lbChat.CheckChatInLocalChannel(out result);
                    break;
                case ChatChannel.SolarSystem:
                    this.m_lbChat.CheckChatInSolarSystemChannel(out result);
                    break;
                case ChatChannel.StarField:
                    this.m_lbChat.CheckChatInStarFieldChannel(out result);
                    break;
                case ChatChannel.Alliance:
                    break;
                case ChatChannel.Guild:
                    this.m_lbChat.CheckChatInGuildChannel(out result);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Resolved anew on each access from the current player context; the as-cast gives null if
        /// the chat block is another type.
        /// </summary>
        LogicBlockChatClient m_lbChat
        {
            get { return (this.m_playerContext.GetLBChat() as LogicBlockChatClient); }
        }

        /// <summary>
        /// Read from GameManager on every access instead of being cached, so it follows the current
        /// player context.
        /// </summary>
        ProjectXPlayerContext m_playerContext
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        /// <summary>
        /// Read by the base task to build its layers; it returns the single description above.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        /// <summary>
        /// Read by the base task to create its controllers; it returns the single description
        /// above.
        /// </summary>
        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// One static formatter is shared by every serialize and deserialize call in this class,
        /// and its binder limits the types that reading can produce.
        /// </summary>
        private static readonly BinaryFormatter m_formatter = new BinaryFormatter { Binder = new SailReportBinder() };

        // Reads back only the types ReportInfo2ByteArray writes; bytes that name any other type
        // fail to read.
        private sealed class SailReportBinder : SerializationBinder
        {
            /// <summary>
            /// Matching is by full type name only; the assemblyName argument is ignored, so a name
            /// in this list resolves to these types whatever assembly the bytes name.
            /// </summary>
            private static readonly System.Type[] m_allowedTypes =
            {
                typeof(SailReportSolarSystemInfo), typeof(List<SailReportSolarSystemInfo.SailReportEvent>),
                typeof(SailReportSolarSystemInfo.SailReportEvent), typeof(SailReportEventType)
            };

            /// <summary>
            /// Returns the first allowed type whose FullName equals typeName. Any other name
            /// throws, and the exception carries the rejected name.
            /// </summary>
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                foreach (var type in m_allowedTypes)
                {
                    if (type.FullName == typeName)
                    {
                        return type;
                    }
                }
                throw new SerializationException(string.Format("Type not allowed: {0}", typeName));
            }
        }
    }
}
