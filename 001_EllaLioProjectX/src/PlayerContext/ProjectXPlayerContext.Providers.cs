/*
 * Holds the player context's state as fields: identity values, data sections, data containers,
 * logic blocks and a few timers. Most of that state is exposed through getters that return a field
 * under its interface or base type, so one logic block can reach another block or a container by
 * asking the context. Nearly all getters return their field as it is. GetBufFactory builds its
 * factory on first use, GetSessionId always throws, and GetInstanceIdAllocator hands out a
 * delegate over a counter held in the last field. GetLBGuild and GetLBQuest each appear twice: a
 * public form with the client type and an explicit ILBPlayerContextLBProvider form with the base
 * type, both returning the same field.
 */
using System;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The player context's data sections, data containers and logic blocks (the constructor and
    /// InitDataSections fill them), and the provider methods through which the logic blocks reach
    /// one another.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public string m_playerName;
        public string m_gameUserId;
        private string m_platformAuthId;
        private GenderType m_gender;
        private ushort m_age;
        /// <summary>
        /// GetGrandFaction returns this field, so the player's grand faction is whatever
        /// m_motherLand holds.
        /// </summary>
        public GrandFaction m_motherLand;
        public ProfessionType m_profession;
        public int m_avatarId;
        /// <summary>
        /// When the next daily and weekly refresh come, as the server gave them; the gift package
        /// screens count down to them.
        /// </summary>
        public DateTime m_nextDailyRefreshTime;
        public DateTime m_nextWeeklyRefreshTime;
        public long m_disconnectTimeoutTime;
        /// <summary>
        /// GetGDBHelper does not read this field directly; it returns the GDBHelper property
        /// instead.
        /// </summary>
        private GDBHelper m_gdbHelper;
        private bool m_isDataSectionInited;
        /// <summary>
        /// Several of these data sections are returned by the getters below as their container
        /// interfaces. The section object itself is handed out, so a change made through the
        /// interface is a change to the section.
        /// </summary>
        private DataSectionPlayerLevelMisc m_dsPlayerLevelMisc;
        private DataSectionPlayerSpaceBasic m_dsPlayerSpaceBasic;
        private DataSectionMotherShipBasic m_dsMotherShipBasic;
        private DataSectionQuestInfo m_dsQuest;
        private DataSectionSignalListInfo m_dsSignal;
        private DataSectionPlayerPropertiesBasic m_dsPlayerPropertiesBasic;
        private DataSectionPlayerSkill m_dsPlayerSkill;
        private DataSectionPlayerChip m_dsPlayerChip;
        private DataSectionUserGuideStepInfo m_dsUserGuideStepInfo;
        private DataSectionActivityInfo m_dsActivity;
        private DataSectionCrackInfo m_dsCrack;
        private DataSectionDelegateMissionInfo m_dsDelegateMission;
        private DataSectionDrivingLicense m_dsDrivingLicense;
        private DataSectionFactionInfo m_dsFaction;
        private DataSectionFunctionOpenState m_dsFunctionOpenState;
        private DataSectionNpcShopInfo m_dsNpcShop;
        private DataSectionProduceInfo m_dsProduce;
        private DataSectionShipCustomTemplateInfo m_dsShipCustomTemplate;
        private DataSectionTechInfo m_dsTech;
        private PlayerGuildDataSection m_dsPlayerGuildDS;
        private StarMapGuildOccupyDataSection m_dsStarMapGuildOccupy;
        private DataSectionFleetListInfo m_dsFleetList;
        private DataSectionPVPInfo m_dsPVP;
        private DataSectionDiplomacyInfo m_dsDiplomacy;
        private DataSectionChatInfo m_dsChat;
        private DataSectionInvadeRescue m_dsInvadeRescue;
        private DataSectionItemStoreRecommendMarkInfo m_dsItemStoreRecommendMarkInfo;
        /// <summary>
        /// These lists of sections are not returned by any getter below. Ship hangars, item store,
        /// kill record, hired captains and mail are reached through the m_dc containers instead.
        /// </summary>
        private List<DataSectionShipHangarInfo> m_dsShipHangarInfoList;
        private List<DataSectionItemStoreInfo> m_dsItemStoreInfoList;
        private List<DataSectionKillRecordInfo> m_dsKillRecordInfoList;
        private List<DataSectionHiredCaptainInfo> m_dsHiredCaptainInfoList;
        private List<DataSectionMailInfo> m_dsMailInfoList;
        private DataSectionClientCustomData m_dsClientCustomData;
        private DateTime m_dataSectionTickFlushOutTime;
        private List<ActivityInfo> m_activityList;
        private DataSectionAuction m_dsAuction;
        private DataSectionCustomizedParameter m_dsCustomizedParameter;
        private LogicBlockDevelopmentClient m_lbDevelopment;
        private LogicBlockFleetList m_lbFleet;
        private LogicBlockFunctionOpenStateClient m_lbFunctionOpenState;
        private List<GuildStoreItemListInfo> m_dsGuildItemStoreInfoList;
        /// <summary>
        /// This is a second guild store, separate from m_dsPlayerGuildDS. GetGuildDC returns this
        /// one as IGuildDataContainerClient, while GetPlayerGuildDC returns the other as
        /// IGuildDataContainerForPlayerCtx.
        /// </summary>
        private GuildDataContainer m_dsGuild;
        private HiredCaptainManagementDataContainerDefault m_dcHiredCaptainManagement;
        private DataSectionItemFreezingTime m_dsItemFreezingTime;
        private ItemStoreDataContainerDefault m_dcItemStore;
        private KillRecordDataContainerDefault m_dcKillRecord;
        private Dictionary<int, StoredMailInfo> m_mapPlayerIndexMailInfo;
        private MailDataContainerDefault m_dcMail;
        private CharacterDataContainerDefault m_dcCharacter;
        /// <summary>
        /// The four recharge sections are private nested classes that implement both a client
        /// interface and a shared container interface. The getters below expose them only through
        /// the shared interface.
        /// </summary>
        private DataSectionRechargeOrder m_dsRechargeOrder;
        private DataSectionRechargeGiftPackage m_dsRechargeGiftPackage;
        private DataSectionRechargeMonthlyCard m_dsRechargeMonthlyCard;
        private DataSectionRechargeItem m_dsRechargeItem;
        private LogicBlockSignalClient m_lbSignal;
        private DataSectionSpaceSignalInfo m_dsSpaceSignal;
        /// <summary>
        /// This container, not m_dsStarMapGuildOccupy, is what GetStartMapGuildOccupyDC returns.
        /// </summary>
        private StarMapGuildOccupyDataContainer m_dcStarMapGuildOccupy;
        private LogicBlockUserGuideClient m_lbUserGuide;
        private LogicBlockActivityClient m_lbActivity;
        private LogicBlockAuctionClient m_lbAuction;
        private DateTime m_createTime;
        private DateTime m_createTimeUtc;
        private LogicBlockBattlePassClient m_lbBattlePass;
        private LogicBlockBlackMarketBase m_lbBlackMarket;
        private LogicBlockCelestialScanBase m_lbCelestialScan;
        private LogicBlockCharacterChipClient m_lbChip;
        private LogicBlockClientCustomData m_lbCustomData;
        private LogicBlockRedPointClient m_lbRedPoint;
        private LogicBlockCrackClient m_lbCrack;
        private LogicBlockCustomizedParameterClient m_lbCustomizedParameter;
        private LogicBlockDelegateMissionClient m_lbDelegateMission;
        private LogicBlockPVPInvadeRescueBase m_lbPVPInvadeRescue;
        private LogicBlockDiplomacyClient m_lbDiplomacy;
        private LogicBlockDrivingLicenseClient m_lbDrivingLicense;
        private LogicBlockCharacterFactionClient m_lbFaction;
        private LogicBlockFactionCreditQuestClient m_lbFactionCreditQuest;
        private LogicBlockGuildClient m_lbGuild;
        private DateTime m_guildItemStoreInfoReqCoolDownTime;
        private DateTime m_guildBattleSimpleReportReqCDTime;
        private DateTime m_guildCurrencyInfoReqCdTime;
        private Dictionary<ulong, DateTime> m_guildBattleReportReqCDTimeDict;
        private LogicBlockHiredCaptainManagementClient m_lbHiredCaptainManagement;
        private LogicBlockKillRecordClient m_lbKillRecord;
        /// <summary>
        /// This is the generator GetRandom shares. GetRamdomLocationForDynamicScene does not use it
        /// and takes its generator from the caller.
        /// </summary>
        private System.Random m_random;
        private LogicBlockMailClient m_lbMail;
        private LogicBlockMotherShipClient m_lbMotherShip;
        private LogicBlockNavigationClient m_lbNavigation;
        private LogicBlockNpcShopClient m_lbNpcShop;
        private LogicBlockPlayerInfoCacheClient m_lbPlayersInfoCache;
        private LogicBlockProduceClient m_lbProduce;
        private LogicBlockCharacterBasicPropertiesBase m_lbBasicProperties;
        private List<ClientPlayerShipInfo> m_shipList;
        private LogicBlockCharacterPVPBase m_lbPVP;
        private LogicBlockQuestClient m_lbQuest;
        private LogicBlockSpaceSceneClient m_lbSpaceScene;
        private LogicBlockBranchStoryClient m_lbBranchStory;
        private LogicBlockRankingListClient m_lbRankingListClient;
        private LogicBlockRechargeGiftPackageClient m_lbRechargeGiftPackage;
        private LogicBlockRechargeItemClient m_lbRechargeItem;
        private LogicBlockRechargeMonthlyCardClient m_lbRechargeMonthlyCard;
        private LogicBlockRechargeOrderClient m_lbRechargeOrder;
        private LogicBlockSailReportClient m_lbSailReport;
        private LogicBlockSolarSystemInfoClient m_lbSolarSystemInfoClient;
        private LogicBlockClientSdkInterface m_lbSdkInterface;
        private LogicBlockShipCustomTemplateClient m_lbShipCustomTemplate;
        private ShipHangarListDataContainerDefault m_dcShipHanars;
        private LogicBlockShipHangarsClient m_lbShipHanars;
        private LogicBlockShipSalvageClient m_lbShipSalavge;
        private LogicBlockCharacterSkillClient m_lbSkill;
        private LogicBlockCompWormholeClient m_lbWormhole;
        private LogicBlockCompInfectClient m_lbInfect;
        private LogicBlockSolarSystemPoolCountInfoClient m_lbPoolInfo;
        private LogicBlockStarMapInfoClient m_lbStarMapInfo;
        private LogicBlockStarMapGuildOccupyClient m_lbStarMapGuildOccupy;
        private DateTime m_solarSystemNextOperationTime;
        private LogicBlockSpaceSignalClient m_lbSpaceSignal;
        private LogicBlockStationContextClient m_lbStationContext;
        private LogicBlockTeamClient m_lbTeam;
        private LogicBlockTechClient m_lbTech;
        private LogicBlockTradeClient m_lbTrade;
        private LogicBlockUserSettingClient m_lbUserSetting;
        /// <summary>
        /// Stays null until the first GetBufFactory call creates it.
        /// </summary>
        private LBBuffFactoryClient m_bufFactory;

        /// <summary>
        /// Returns one shared instance, so every caller that draws from it advances the same
        /// sequence.
        /// </summary>
        public Random GetRandom()
        {
            return m_random;
        }

        /// <summary>
        /// Lazy creation: the first call builds the client buff factory and every later call
        /// returns that same object as ILBBuffFactory.
        /// </summary>
        public ILBBuffFactory GetBufFactory()
        {
            if (m_bufFactory == null)
            {
                m_bufFactory = new LBBuffFactoryClient();
            }
            return m_bufFactory;
        }

        public GDBHelper GetGDBHelper()
        {
            // Goes through the GDBHelper property, so any logic in that property applies to every
            // caller here.
            return GDBHelper;
        }

        /// <summary>
        /// Ids for objects the client makes on its own: counted up from 1 for the life of this
        /// context, so two calls never give the same id.
        /// </summary>
        public Func<ulong> GetInstanceIdAllocator()
        {
            // Each call creates a new Func<ulong> bound to this context's AllocClientInstanceId.
            // Every such delegate advances the one shared counter, so ids from different delegates
            // do not repeat each other.
            return AllocClientInstanceId;
        }

        private ulong AllocClientInstanceId()
        {
            // Because the increment comes before the return, 0 is never handed out. With the seed
            // at 0, the first call returns 1 and the second returns 2.
            m_clientInstanceIdSeed++;
            return m_clientInstanceIdSeed;
        }

        public Vector3D GetRamdomLocationForDynamicScene(GDBSolarSystemInfo solarSystemInfo,
            IConfigDataLoader configDataLoader, DynamicSceneLocationType locationType, Random rand,
            DynamicSceneNearCelestialType nearCelestialType)
        {
            // A direct pass-through that adds nothing of the context's own. The caller's rand
            // decides the location, not m_random.
            return CommonLogicUtil.GetRandomLocationForDynamicScene(solarSystemInfo, configDataLoader, locationType,
                rand, nearCelestialType);
        }

        public GrandFaction GetGrandFaction()
        {
            return m_motherLand;
        }

        /// <summary>
        /// Sessions are the server's: the client holds none, as ClientOtherPlayerInfo says too.
        /// </summary>
        public ulong GetSessionId()
        {
            // Every call throws, whatever state the context is in, so no client path may ask it
            // for a session id.
            throw new NotSupportedException();
        }

        public IClientCustomDataContainer GetClientCustomDataDC()
        {
            // Returns the data section itself typed as the container interface.
            return m_dsClientCustomData;
        }

        public IActivityDataContainer GetActivityDC()
        {
            return m_dsActivity;
        }

        public IAuctionDataContainer GetAuctionDC()
        {
            return m_dsAuction;
        }

        public ICharacterChipDataContainer GetCharacterChipDC()
        {
            return m_dsPlayerChip;
        }

        public ICharacterDataContainer GetCharacterDC()
        {
            // The character container is m_dcCharacter. Properties, skill, chip, faction and PVP
            // come from separate data sections through their own getters.
            return m_dcCharacter;
        }

        public ICharacterFactionDataContainer GetCharacterFactionDC()
        {
            return m_dsFaction;
        }

        public ICharacterPVPContainer GetCharacterPVPDC()
        {
            return m_dsPVP;
        }

        public ICharacterPropertiesDataContainer GetCharacterPropertiesDC()
        {
            return m_dsPlayerPropertiesBasic;
        }

        public ICharacterSkillDataContainer GetCharacterSkillDC()
        {
            return m_dsPlayerSkill;
        }

        public IChatDataContainer GetChatDC()
        {
            return m_dsChat;
        }

        public ICrackDataContainer GetCrackDC()
        {
            return m_dsCrack;
        }

        public ICustomizedParameterDataContainer GetCustomizedParameterDC()
        {
            return m_dsCustomizedParameter;
        }

        public IDelegateMissionListDataContainer GetDelegateMissionDC()
        {
            return m_dsDelegateMission;
        }

        public IDrivingLicenseDataContainer GetDrivingLicenseDC()
        {
            return m_dsDrivingLicense;
        }

        public IFleetListDataContainer GetFleetListDC()
        {
            return m_dsFleetList;
        }

        public IFunctionOpenStateDataContainer GetFunctionOpenStateDC()
        {
            return m_dsFunctionOpenState;
        }

        public IHiredCaptainManagementDataContainer GetHiredCaptainManagementDC()
        {
            return m_dcHiredCaptainManagement;
        }

        public IInvadeRescueDataContainer GetInvadeRescueDC()
        {
            return m_dsInvadeRescue;
        }

        public IItemStoreDataContainer GetItemStoreDC()
        {
            // The item store is given out as the m_dcItemStore container, not as the
            // m_dsItemStoreInfoList sections.
            return m_dcItemStore;
        }

        public IKillRecordDataContainer GetKillRecordDC()
        {
            return m_dcKillRecord;
        }

        public IMailDataContainer GetMailDC()
        {
            return m_dcMail;
        }

        public IMotherShipBasicDataContainer GetMotherShipBasicDC()
        {
            return m_dsMotherShipBasic;
        }

        public INpcShopDataContainer GetNpcShopDC()
        {
            return m_dsNpcShop;
        }

        public IDiplomacyDataContainer GetPlayerDiplomacyDC()
        {
            return m_dsDiplomacy;
        }

        public IGuildDataContainerForPlayerCtx GetPlayerGuildDC()
        {
            // Returns the player guild section. It is a different object from the
            // GuildDataContainer that GetGuildDC returns.
            return m_dsPlayerGuildDS;
        }

        public IProduceDataContainer GetProduceDC()
        {
            return m_dsProduce;
        }

        public IQuestDataContainer GetQuestDC()
        {
            // The quest section's IsQuestCompleted reads a completion set that is null until
            // InitQuest has run. Callers that check completion before the first quest notification
            // will fail.
            return m_dsQuest;
        }

        public IRechargeGiftPackageDataContainer GetRechargeGiftPackageDC()
        {
            return m_dsRechargeGiftPackage;
        }

        public IRechargeItemDataContainer GetRechargeItemDC()
        {
            return m_dsRechargeItem;
        }

        public IRechargeMonthlyCardDataContainer GetRechargeMonthlyCardDC()
        {
            return m_dsRechargeMonthlyCard;
        }

        public IRechargeOrderDataContainer GetRechargeOrderDC()
        {
            // Returns the private DataSectionRechargeOrder. Its AddRechargeOrder ignores an order
            // whose instance id is already present.
            return m_dsRechargeOrder;
        }

        public IShipCustomTemplateDataContainer GetShipCustomTemplateDC()
        {
            return m_dsShipCustomTemplate;
        }

        public IShipHangarListDataContainer GetShipHangarListDC()
        {
            return m_dcShipHanars;
        }

        public ISignalDataContainer GetSignalDC()
        {
            return m_dsSignal;
        }

        public ISpaceSignalDataContainer GetSpaceSignalDC()
        {
            return m_dsSpaceSignal;
        }

        public IStarMapGuildOccupyDataContainer GetStartMapGuildOccupyDC()
        {
            // Returns the occupy container; m_dsStarMapGuildOccupy is not reachable through this
            // getter.
            return m_dcStarMapGuildOccupy;
        }

        public ITechDataContainer GetTechDC()
        {
            return m_dsTech;
        }

        public IUserGuideDataContainer GetUserGuideDC()
        {
            return m_dsUserGuideStepInfo;
        }

        public IGuildDataContainerClient GetGuildDC()
        {
            return m_dsGuild;
        }

        public IItemStoreRecommendMarkDataContainer GetItemStoreRecommendMarkDC()
        {
            return m_dsItemStoreRecommendMarkInfo;
        }

        public LogicBlockActivityBase GetLBActivity()
        {
            return m_lbActivity;
        }

        public LogicBlockAuctionBase GetLBAuction()
        {
            return m_lbAuction;
        }

        public LogicBlockBlackMarketBase GetLBBlackMarket()
        {
            return m_lbBlackMarket;
        }

        public LogicBlockBranchStoryBase GetLBBranchStory()
        {
            return m_lbBranchStory;
        }

        public LogicBlockCelestialScanBase GetLBCelestialScan()
        {
            return m_lbCelestialScan;
        }

        public LogicBlockCharacterBase GetLBCharacter()
        {
            return m_lbCharacter;
        }

        public LogicBlockCharacterBasicPropertiesBase GetLBCharacterBasicProperties()
        {
            return m_lbBasicProperties;
        }

        public LogicBlockCharacterChipBase GetLBCharacterChip()
        {
            return m_lbChip;
        }

        public LogicBlockCharacterFactionBase GetLBCharacterFaction()
        {
            return m_lbFaction;
        }

        public LogicBlockCharacterPVPBase GetLBCharacterPVP()
        {
            return m_lbPVP;
        }

        public LogicBlockCharacterSkillBase GetLBCharacterSkill()
        {
            return m_lbSkill;
        }

        public LogicBlockChatBase GetLBChat()
        {
            return m_lbChatClient;
        }

        public LogicBlockCrackBase GetLBCrack()
        {
            return m_lbCrack;
        }

        public LogicBlockCustomizedParameterBase GetLBCustomizedParameter()
        {
            return m_lbCustomizedParameter;
        }

        public LogicBlockDelegateMissionBase GetLBDelegateMission()
        {
            return m_lbDelegateMission;
        }

        public LogicBlockDevelopmentBase GetLBDevelopment()
        {
            return m_lbDevelopment;
        }

        public LogicBlockDiplomacyBase GetLBDiplomacy()
        {
            return m_lbDiplomacy;
        }

        public LogicBlockDrivingLicenseBase GetLBDrivingLicense()
        {
            return m_lbDrivingLicense;
        }

        public LogicBlockFactionCreditQuestBase GetLBFactionCreditQuest()
        {
            return m_lbFactionCreditQuest;
        }

        /// <summary>
        /// Returns the concrete LogicBlockFleetList type rather than a base type.
        /// </summary>
        public LogicBlockFleetList GetLBFleet()
        {
            return m_lbFleet;
        }

        public LogicBlockFunctionOpenStateBase GetLBFunctionOpenState()
        {
            return m_lbFunctionOpenState;
        }

        /// <summary>
        /// The public form gives callers the client type. The explicit interface form below returns
        /// the same m_lbGuild typed as the base.
        /// </summary>
        public LogicBlockGuildClient GetLBGuild()
        {
            return m_lbGuild;
        }

        /// <summary>
        /// Same instance as the public GetLBGuild, seen through the base type by logic blocks that
        /// hold only the provider interface.
        /// </summary>
        LogicBlockGuildBase ILBPlayerContextLBProvider.GetLBGuild()
        {
            return m_lbGuild;
        }

        public LogicBlockHiredCaptainManagementBase GetLBHiredCaptainManagement()
        {
            return m_lbHiredCaptainManagement;
        }

        public LogicBlockItemStoreBase GetLBItemStore()
        {
            return m_lbItemStore;
        }

        public LogicBlockKillRecordBase GetLBKillRecord()
        {
            return m_lbKillRecord;
        }

        public LogicBlockMailBase GetLBMail()
        {
            return m_lbMail;
        }

        public LogicBlockMotherShipBase GetLBMotherShipBasic()
        {
            return m_lbMotherShip;
        }

        public LogicBlockNavigationBase GetLBNavigation()
        {
            return m_lbNavigation;
        }

        public LogicBlockNpcShopBase GetLBNpcShop()
        {
            return m_lbNpcShop;
        }

        public LogicBlockPVPInvadeRescueBase GetLBPVPInvadeRescue()
        {
            return m_lbPVPInvadeRescue;
        }

        public LogicBlockProduceBase GetLBProduce()
        {
            // This is the same block the production ack handlers update, so its state reflects the
            // last successful server reply.
            return m_lbProduce;
        }

        /// <summary>
        /// The client quest block, whose NPC and solar system lookups the screens read; the
        /// logic blocks reach it as the base type through ILBPlayerContextLBProvider.
        /// </summary>
        public LogicBlockQuestClient GetLBQuest()
        {
            return m_lbQuest;
        }

        /// <summary>
        /// Same m_lbQuest as the public GetLBQuest, typed as the base for provider callers.
        /// </summary>
        LogicBlockQuestBase ILBPlayerContextLBProvider.GetLBQuest()
        {
            return m_lbQuest;
        }

        public LogicBlockRechargeGiftPackageBase GetLBRechargeGiftPackage()
        {
            return m_lbRechargeGiftPackage;
        }

        public LogicBlockRechargeItemBase GetLBRechargeItem()
        {
            return m_lbRechargeItem;
        }

        public LogicBlockRechargeMonthlyCardBase GetLBRechargeMonthlyCard()
        {
            return m_lbRechargeMonthlyCard;
        }

        public LogicBlockRechargeOrderBase GetLBRechargeOrder()
        {
            return m_lbRechargeOrder;
        }

        public LogicBlockShipCustomTemplateBase GetLBShipCustomTemplate()
        {
            return m_lbShipCustomTemplate;
        }

        public LogicBlockShipHangarsBase GetLBShipHangars()
        {
            return m_lbShipHanars;
        }

        public LogicBlockShipSalvageBase GetLBShipSalvage()
        {
            return m_lbShipSalavge;
        }

        public LogicBlockSignalBase GetLBSignal()
        {
            return m_lbSignal;
        }

        /// <summary>
        /// Returns the client solar system block typed as its base.
        /// </summary>
        public LogicBlockSolarSystemInfoBase GetLBSolarSystemInfoBase()
        {
            return m_lbSolarSystemInfoClient;
        }

        public LogicBlockSpaceSignalBase GetLBSpaceSignal()
        {
            return m_lbSpaceSignal;
        }

        public LogicBlockStationContextBase GetLBStationContext()
        {
            return m_lbStationContext;
        }

        public LogicBlockTeamBase GetLBTeam()
        {
            return m_lbTeam;
        }

        public LogicBlockTechBase GetLBTech()
        {
            return m_lbTech;
        }

        public LogicBlockUserGuideBase GetLBUserGuide()
        {
            return m_lbUserGuide;
        }

        /// <summary>
        /// The getters from here on return concrete client types, so their callers depend on the
        /// client classes directly.
        /// </summary>
        public LogicBlockClientCustomData GetLBClientCustomData()
        {
            return m_lbCustomData;
        }

        public LogicBlockSolarSystemPoolCountInfoClient GetLBSolarSystemPoolInfo()
        {
            return m_lbPoolInfo;
        }

        public LogicBlockSpaceSceneClient GetLBSpaceScene()
        {
            return m_lbSpaceScene;
        }

        public LogicBlockCompWormholeClient GetLBWormhole()
        {
            return m_lbWormhole;
        }

        /// <summary>
        /// The counter behind AllocClientInstanceId. Its default value of 0 is what makes 1 the
        /// first id handed out.
        /// </summary>
        private ulong m_clientInstanceIdSeed;
    }
}
