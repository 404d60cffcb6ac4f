/*
 * Defines the integer codes that config data carries for property categories and display styles,
 * quest accept and completion conditions, description placeholders, quest flags, post-events,
 * rewards, quest types and rank tiers. Each enum has a ProtoContract name and each member a
 * ProtoEnum name and Value. For every member with that attribute, the Value equals the C# value,
 * so protobuf-net writes and reads the same numbers the code compares. Nothing here runs; the
 * numbers are the contract, so renumbering a member changes how data already serialized is read.
 */
using ProtoBuf;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// Five categories numbered 0 to 4 with no gaps. default(PropertyCategory) is 0, which is None,
    /// so a field never assigned reads as None rather than as a real category.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PropertyCategory")]
    public enum PropertyCategory
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyCategory_None", Value=0)]
        PropertyCategory_None = 0,
            
        /// <summary>
        /// Attack, Defence, Electron and Drive take 1 to 4 in that order, so a table indexed by
        /// category value needs five slots, 0 to 4, with slot 0 left for None.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyCategory_Attack", Value=1)]
        PropertyCategory_Attack = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyCategory_Defence", Value=2)]
        PropertyCategory_Defence = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyCategory_Electron", Value=3)]
        PropertyCategory_Electron = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyCategory_Drive", Value=4)]
        PropertyCategory_Drive = 4
    }

    /// <summary>
    /// Sixteen display styles numbered 0 to 15 with no gaps, and Base at 0 is what a default
    /// PropertyViewType holds. Every number is written out by hand, so adding a member never shifts
    /// the others, but giving it a number already in use would make the two names the same value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PropertyViewType")]
    public enum PropertyViewType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_Base", Value=0)]
        PropertyViewType_Base = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_Percentage", Value=1)]
        PropertyViewType_Percentage = 1,
            
        /// <summary>
        /// The two 2BehindPoint styles are not adjacent: this one is 2 and its percentage
        /// counterpart is 15 at the end of the list, so a range test over 0 to 5 catches this one
        /// but not that one.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_Remain2BehindPoint", Value=2)]
        PropertyViewType_Remain2BehindPoint = 2,
            
        /// <summary>
        /// CeilToInt, FloorToInt and RoundToInt are the consecutive values 3, 4 and 5, so a check
        /// such as value &gt;= 3 &amp;&amp; value &lt;= 5 covers exactly these three as the enum
        /// stands.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_CeilToInt", Value=3)]
        PropertyViewType_CeilToInt = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_FloorToInt", Value=4)]
        PropertyViewType_FloorToInt = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_RoundToInt", Value=5)]
        PropertyViewType_RoundToInt = 5,
            
        /// <summary>
        /// Speed, distance, volume and time each get a Float and a Round member at consecutive
        /// numbers: 6 and 7, 8 and 9, 10 and 11, 12 and 13. In each pair the Float member is even
        /// and the Round member is odd.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_SpeedFloat", Value=6)]
        PropertyViewType_SpeedFloat = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_SpeedRound", Value=7)]
        PropertyViewType_SpeedRound = 7,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_DistanceFloat", Value=8)]
        PropertyViewType_DistanceFloat = 8,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_DistanceRound", Value=9)]
        PropertyViewType_DistanceRound = 9,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_VolumeFloat", Value=10)]
        PropertyViewType_VolumeFloat = 10,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_VolumeRound", Value=11)]
        PropertyViewType_VolumeRound = 11,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_TimeFloat", Value=12)]
        PropertyViewType_TimeFloat = 12,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_TimeRound", Value=13)]
        PropertyViewType_TimeRound = 13,
            
        /// <summary>
        /// TimeFormat at 14 is a third time style after the TimeFloat and TimeRound pair, and it
        /// has no partner of its own.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_TimeFormat", Value=14)]
        PropertyViewType_TimeFormat = 14,
            
        [global::ProtoBuf.ProtoEnum(Name=@"PropertyViewType_Percentage2BehindPoint", Value=15)]
        PropertyViewType_Percentage2BehindPoint = 15
    }

    /// <summary>
    /// Accept conditions numbered 1 to 8 with no gaps and no zero member.
    /// default(QuestAcceptCondType) is therefore 0, which matches no name: Enum.IsDefined returns
    /// false for it, and a switch over these members sends it to the default branch.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestAcceptCondType")]
    public enum QuestAcceptCondType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestAcceptCondType_Level", Value=1)]
        QuestAcceptCondType_Level = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestAcceptCondType_MSLevel", Value=2)]
        QuestAcceptCondType_MSLevel = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestAcceptCondType_PreQuest", Value=3)]
        QuestAcceptCondType_PreQuest = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestAcceptCondType_FactionCredit", Value=4)]
        QuestAcceptCondType_FactionCredit = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestAcceptCondType_TimePeriodInDay", Value=5)]
        QuestAcceptCondType_TimePeriodInDay = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestAcceptCondType_Time", Value=6)]
        QuestAcceptCondType_Time = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestAcceptCondType_DrivingLicense", Value=7)]
        QuestAcceptCondType_DrivingLicense = 7,
            
        /// <summary>
        /// FactionCreditLevel (8) sits at the end rather than next to FactionCredit (4), so sorting
        /// by value does not place the two credit conditions together.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestAcceptCondType_FactionCreditLevel", Value=8)]
        QuestAcceptCondType_FactionCreditLevel = 8
    }

    /// <summary>
    /// Completion conditions run from 1 to 75 with no zero member. The sequence skips 13 and 14, so
    /// 73 names cover that range: 12 below the gap and 61 above it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestCompleteCondType")]
    public enum QuestCompleteCondType
    {
            
        /// <summary>
        /// KillMonster is 1, while the wormhole variant KillMonsterInWormhole is the separate code
        /// 60. A check for one value does not match the other.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_KillMonster", Value=1)]
        QuestCompleteCondType_KillMonster = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_CommitItem", Value=2)]
        QuestCompleteCondType_CommitItem = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_NpcDialog", Value=3)]
        QuestCompleteCondType_NpcDialog = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_SceneEvent", Value=4)]
        QuestCompleteCondType_SceneEvent = 4,
            
        /// <summary>
        /// This Level is 5 in QuestCompleteCondType, while QuestAcceptCondType_Level is 1. The two
        /// enums are numbered independently, so a stored number must be read with the enum of the
        /// field it came from.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_Level", Value=5)]
        QuestCompleteCondType_Level = 5,
            
        /// <summary>
        /// Tech-related conditions are spread out: Tech is 6, TechUpgrade 28, TechUpgradeSpeedUp 70
        /// and TechInList 75. Nothing in the numbering groups them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_Tech", Value=6)]
        QuestCompleteCondType_Tech = 6,
            
        /// <summary>
        /// ProduceItem (7), ProduceComplete (29) and ProduceItemType (54) are three distinct codes,
        /// not a range.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ProduceItem", Value=7)]
        QuestCompleteCondType_ProduceItem = 7,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_TimeOut", Value=8)]
        QuestCompleteCondType_TimeOut = 8,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_TimeDelay", Value=9)]
        QuestCompleteCondType_TimeDelay = 9,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_QuestComplete", Value=10)]
        QuestCompleteCondType_QuestComplete = 10,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ShipWeaponEquipSlotSet", Value=11)]
        QuestCompleteCondType_ShipWeaponEquipSlotSet = 11,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ShipAmmoSet", Value=12)]
        QuestCompleteCondType_ShipAmmoSet = 12,
            
        /// <summary>
        /// Numbering jumps from 12 to 15 here, so 13 and 14 belong to no member. A 13 or 14 cast to
        /// this enum is an unnamed value and Enum.IsDefined returns false for it. A new member
        /// given 13 or 14 would give any such stored number that new meaning.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_UnpackShipInHangar", Value=15)]
        QuestCompleteCondType_UnpackShipInHangar = 15,
            
        /// <summary>
        /// FreeSignalQuestComplete is 16 and its ByShip variant is 56. Likewise WormholeComplete is
        /// 34 with WormholeCompleteByShip 59, and CrackComplete is 27 with CrackCompleteSubRank 55.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_FreeSignalQuestComplete", Value=16)]
        QuestCompleteCondType_FreeSignalQuestComplete = 16,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_SkillLearn", Value=17)]
        QuestCompleteCondType_SkillLearn = 17,
            
        /// <summary>
        /// PropertiesPointAdd (18) and PropertiesPointAddCount (37) are separate codes, so data
        /// naming one is not treated as the other by an equality test.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_PropertiesPointAdd", Value=18)]
        QuestCompleteCondType_PropertiesPointAdd = 18,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_DrivingLicenseUpgrade", Value=19)]
        QuestCompleteCondType_DrivingLicenseUpgrade = 19,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_CaptainLevelup", Value=20)]
        QuestCompleteCondType_CaptainLevelup = 20,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_PossessOfCaptain", Value=21)]
        QuestCompleteCondType_PossessOfCaptain = 21,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_CaptainChallengeComplete", Value=22)]
        QuestCompleteCondType_CaptainChallengeComplete = 22,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_DelegateSignalWithCaptain", Value=23)]
        QuestCompleteCondType_DelegateSignalWithCaptain = 23,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ChipSet", Value=24)]
        QuestCompleteCondType_ChipSet = 24,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_CaptainShipUnlockShip", Value=25)]
        QuestCompleteCondType_CaptainShipUnlockShip = 25,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_NpcShopPurchase", Value=26)]
        QuestCompleteCondType_NpcShopPurchase = 26,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_CrackComplete", Value=27)]
        QuestCompleteCondType_CrackComplete = 27,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_TechUpgrade", Value=28)]
        QuestCompleteCondType_TechUpgrade = 28,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ProduceComplete", Value=29)]
        QuestCompleteCondType_ProduceComplete = 29,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_InfectQuestComplete", Value=30)]
        QuestCompleteCondType_InfectQuestComplete = 30,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_BlueprintDevelopment", Value=31)]
        QuestCompleteCondType_BlueprintDevelopment = 31,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_JoinGuild", Value=32)]
        QuestCompleteCondType_JoinGuild = 32,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_JoinUnion", Value=33)]
        QuestCompleteCondType_JoinUnion = 33,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_WormholeComplete", Value=34)]
        QuestCompleteCondType_WormholeComplete = 34,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_CaptainFeatsLearn", Value=35)]
        QuestCompleteCondType_CaptainFeatsLearn = 35,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_InvadeComplete", Value=36)]
        QuestCompleteCondType_InvadeComplete = 36,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_PropertiesPointAddCount", Value=37)]
        QuestCompleteCondType_PropertiesPointAddCount = 37,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_PuzzleGameComplete", Value=38)]
        QuestCompleteCondType_PuzzleGameComplete = 38,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ScienceExploreQuestComplete", Value=39)]
        QuestCompleteCondType_ScienceExploreQuestComplete = 39,
            
        /// <summary>
        /// The scan conditions form the unbroken block 40 to 46: three solar-system or star scans
        /// at 40 to 43 and three planet scans at 44 to 46. A range test over 40..46 covers them all
        /// as the enum stands.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_SolarSystemScanPlanetCount", Value=40)]
        QuestCompleteCondType_SolarSystemScanPlanetCount = 40,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_SolarSystemScanIsInfected", Value=41)]
        QuestCompleteCondType_SolarSystemScanIsInfected = 41,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_StarScanStarRadius", Value=42)]
        QuestCompleteCondType_StarScanStarRadius = 42,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_StarScanStarAge", Value=43)]
        QuestCompleteCondType_StarScanStarAge = 43,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_PlanetScanPlanetType", Value=44)]
        QuestCompleteCondType_PlanetScanPlanetType = 44,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_PlanetScanPlanetMass", Value=45)]
        QuestCompleteCondType_PlanetScanPlanetMass = 45,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_PlanetScanPlanetGravity", Value=46)]
        QuestCompleteCondType_PlanetScanPlanetGravity = 46,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_OwnItemCount", Value=47)]
        QuestCompleteCondType_OwnItemCount = 47,
            
        /// <summary>
        /// FactionCredit here is 48, while QuestAcceptCondType_FactionCredit is 4. The same name in
        /// two enums carries different numbers.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_FactionCredit", Value=48)]
        QuestCompleteCondType_FactionCredit = 48,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_EnterSolarSystemCount", Value=49)]
        QuestCompleteCondType_EnterSolarSystemCount = 49,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_EnterWormholeSolarSystem", Value=50)]
        QuestCompleteCondType_EnterWormholeSolarSystem = 50,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_QuestInListComplete", Value=51)]
        QuestCompleteCondType_QuestInListComplete = 51,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_EnterSpaceStation", Value=52)]
        QuestCompleteCondType_EnterSpaceStation = 52,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_QuestCompletedHistory", Value=53)]
        QuestCompleteCondType_QuestCompletedHistory = 53,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ProduceItemType", Value=54)]
        QuestCompleteCondType_ProduceItemType = 54,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_CrackCompleteSubRank", Value=55)]
        QuestCompleteCondType_CrackCompleteSubRank = 55,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_FreeSignalQuestCompleteByShip", Value=56)]
        QuestCompleteCondType_FreeSignalQuestCompleteByShip = 56,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ScienceExploreQuestCompleteLevel", Value=57)]
        QuestCompleteCondType_ScienceExploreQuestCompleteLevel = 57,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_FactionQuestComplete", Value=58)]
        QuestCompleteCondType_FactionQuestComplete = 58,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_WormholeCompleteByShip", Value=59)]
        QuestCompleteCondType_WormholeCompleteByShip = 59,
            
        /// <summary>
        /// The wormhole conditions from KillMonsterInWormhole at 60 to PickCrackBoxInWormhole at 63
        /// are consecutive. EnterWormholeSolarSystem (50) and WormholeComplete (34) lie outside
        /// that block.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_KillMonsterInWormhole", Value=60)]
        QuestCompleteCondType_KillMonsterInWormhole = 60,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_KillPlayerInWormhole", Value=61)]
        QuestCompleteCondType_KillPlayerInWormhole = 61,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_EnterWormholeDarkRoom", Value=62)]
        QuestCompleteCondType_EnterWormholeDarkRoom = 62,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_PickCrackBoxInWormhole", Value=63)]
        QuestCompleteCondType_PickCrackBoxInWormhole = 63,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_TradeNpcSalePrice", Value=64)]
        QuestCompleteCondType_TradeNpcSalePrice = 64,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_TradeNpcSale", Value=65)]
        QuestCompleteCondType_TradeNpcSale = 65,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_GuildDonate", Value=66)]
        QuestCompleteCondType_GuildDonate = 66,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_GuildMessageWrite", Value=67)]
        QuestCompleteCondType_GuildMessageWrite = 67,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_Navigation", Value=68)]
        QuestCompleteCondType_Navigation = 68,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_AuctionSale", Value=69)]
        QuestCompleteCondType_AuctionSale = 69,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_TechUpgradeSpeedUp", Value=70)]
        QuestCompleteCondType_TechUpgradeSpeedUp = 70,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_Chat", Value=71)]
        QuestCompleteCondType_Chat = 71,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_EnterDifferentSpaceStation", Value=72)]
        QuestCompleteCondType_EnterDifferentSpaceStation = 72,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_ActiveDays", Value=73)]
        QuestCompleteCondType_ActiveDays = 73,
            
        /// <summary>
        /// SceneTypeEvent at 74 is a separate code from SceneEvent at 4.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_SceneTypeEvent", Value=74)]
        QuestCompleteCondType_SceneTypeEvent = 74,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestCompleteCondType_TechInList", Value=75)]
        QuestCompleteCondType_TechInList = 75
    }

    /// <summary>
    /// Three members numbered 1 to 3 with no zero member. Max is 3, one above the largest other
    /// member, so a loop from 1 while i &lt; Max visits each of the two placeholder kinds once.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestDescReplaceParamType")]
    public enum QuestDescReplaceParamType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestDescReplaceParamType_QuestAcceptStaionName", Value=1)]
        QuestDescReplaceParamType_QuestAcceptStaionName = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestDescReplaceParamType_QuestCompleteStationName", Value=2)]
        QuestDescReplaceParamType_QuestCompleteStationName = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestDescReplaceParamType_Max", Value=3)]
        QuestDescReplaceParamType_Max = 3
    }

    /// <summary>
    /// Each member is a single bit, from 2 (bit 1) up to 65536 (bit 16), with 1 unused, so several
    /// can share one integer. For example AutoAccept, CanNotCancel and RetryOnFail together give 2
    /// + 16 + 16384 = 16402, and (value &amp; 16) != 0 tests for CanNotCancel. Such sums are not
    /// named members, so Enum.IsDefined returns false for them and ToString prints the number.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestFlag")]
    public enum QuestFlag
    {
            
        /// <summary>
        /// No member is 0, so a zero QuestFlag value means no flag bits are set. Both
        /// default(QuestFlag) and an unassigned field read that way.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_AutoAccept", Value=2)]
        QuestFlag_AutoAccept = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_SkipAcceptPanel", Value=4)]
        QuestFlag_SkipAcceptPanel = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_AcceptDialogDelay", Value=8)]
        QuestFlag_AcceptDialogDelay = 8,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_CanNotCancel", Value=16)]
        QuestFlag_CanNotCancel = 16,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_CondDialogAutoLaunch", Value=32)]
        QuestFlag_CondDialogAutoLaunch = 32,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_CancelIfLeaveScene", Value=64)]
        QuestFlag_CancelIfLeaveScene = 64,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_RecordComplete", Value=128)]
        QuestFlag_RecordComplete = 128,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_InheritBindScene", Value=256)]
        QuestFlag_InheritBindScene = 256,
            
        /// <summary>
        /// CancelIfFail (512) and RetryOnFail (16384) are different bits, so one stored value can
        /// carry both at once.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_CancelIfFail", Value=512)]
        QuestFlag_CancelIfFail = 512,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_DisableReturnStationNotice", Value=1024)]
        QuestFlag_DisableReturnStationNotice = 1024,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_NotShowQuestTargetOnUI", Value=2048)]
        QuestFlag_NotShowQuestTargetOnUI = 2048,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_ReDeployMotherShip", Value=4096)]
        QuestFlag_ReDeployMotherShip = 4096,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_NotShowQuestCompleteEffect", Value=8192)]
        QuestFlag_NotShowQuestCompleteEffect = 8192,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_RetryOnFail", Value=16384)]
        QuestFlag_RetryOnFail = 16384,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_SaveDataOnQuestComplete", Value=32768)]
        QuestFlag_SaveDataOnQuestComplete = 32768,
            
        /// <summary>
        /// HideToPlayer is the highest bit. All sixteen flags together sum to 131070 (2^17 − 2),
        /// well inside a 32-bit int.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"QuestFlag_HideToPlayer", Value=65536)]
        QuestFlag_HideToPlayer = 65536
    }

    /// <summary>
    /// Post events numbered 1 to 4 with no zero member. PushQuest (1) and PushQuestWithLevel (3)
    /// are distinct codes, so a test for one does not match the other.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestPostEventType")]
    public enum QuestPostEventType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestPostEventType_PushQuest", Value=1)]
        QuestPostEventType_PushQuest = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestPostEventType_CloseEnv", Value=2)]
        QuestPostEventType_CloseEnv = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestPostEventType_PushQuestWithLevel", Value=3)]
        QuestPostEventType_PushQuestWithLevel = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestPostEventType_SendEmail", Value=4)]
        QuestPostEventType_SendEmail = 4
    }

    /// <summary>
    /// Reward kinds numbered 1 to 15 with no gaps and no zero member. Item and BindItem are the
    /// pair 3 and 4, and GrandFactionItem and GrandFactionBindItem the pair 10 and 11. Exp (1),
    /// PlayerLevelExp (7) and BattlePassExp (15) are three unrelated codes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestRewardType")]
    public enum QuestRewardType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_Exp", Value=1)]
        QuestRewardType_Exp = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_Currency", Value=2)]
        QuestRewardType_Currency = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_Item", Value=3)]
        QuestRewardType_Item = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_BindItem", Value=4)]
        QuestRewardType_BindItem = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_FactionCredit", Value=5)]
        QuestRewardType_FactionCredit = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_Buff", Value=6)]
        QuestRewardType_Buff = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_PlayerLevelExp", Value=7)]
        QuestRewardType_PlayerLevelExp = 7,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_NpcCaptain", Value=8)]
        QuestRewardType_NpcCaptain = 8,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_ScanProbe", Value=9)]
        QuestRewardType_ScanProbe = 9,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_GrandFactionItem", Value=10)]
        QuestRewardType_GrandFactionItem = 10,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_GrandFactionBindItem", Value=11)]
        QuestRewardType_GrandFactionBindItem = 11,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_GuildTradeMoney", Value=12)]
        QuestRewardType_GuildTradeMoney = 12,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_SolarSystemFlourish", Value=13)]
        QuestRewardType_SolarSystemFlourish = 13,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_SolarSystemGuildMineral", Value=14)]
        QuestRewardType_SolarSystemGuildMineral = 14,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestRewardType_BattlePassExp", Value=15)]
        QuestRewardType_BattlePassExp = 15
    }

    /// <summary>
    /// Quest categories numbered 0 to 19 with no gaps, with None at 0 as the default. The four
    /// FreeSignal kinds fill 5 to 8, the two ScienceExplore kinds 12 and 13, and the three
    /// CelestialScan kinds 14 to 16. So value &gt;= 5 &amp;&amp; value &lt;= 8 picks out exactly
    /// the FreeSignal types, and a member inserted inside such a block would change what the range
    /// covers.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestType")]
    public enum QuestType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_None", Value=0)]
        QuestType_None = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_Story", Value=1)]
        QuestType_Story = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_Faction", Value=2)]
        QuestType_Faction = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_Captain", Value=3)]
        QuestType_Captain = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_Activity", Value=4)]
        QuestType_Activity = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_FreeSignal_Engineer", Value=5)]
        QuestType_FreeSignal_Engineer = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_FreeSignal_Scientist", Value=6)]
        QuestType_FreeSignal_Scientist = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_FreeSignal_Soldier", Value=7)]
        QuestType_FreeSignal_Soldier = 7,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_FreeSignal_Explorer", Value=8)]
        QuestType_FreeSignal_Explorer = 8,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_ChapterGoal", Value=9)]
        QuestType_ChapterGoal = 9,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_DrivingLicense", Value=10)]
        QuestType_DrivingLicense = 10,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_ChapterSubItem", Value=11)]
        QuestType_ChapterSubItem = 11,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_ScienceExplore_PuzzleGame", Value=12)]
        QuestType_ScienceExplore_PuzzleGame = 12,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_ScienceExplore", Value=13)]
        QuestType_ScienceExplore = 13,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_CelestialScan_SolarSystemScan", Value=14)]
        QuestType_CelestialScan_SolarSystemScan = 14,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_CelestialScan_StarScan", Value=15)]
        QuestType_CelestialScan_StarScan = 15,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_CelestialScan_PlanetScan", Value=16)]
        QuestType_CelestialScan_PlanetScan = 16,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_BranchStory", Value=17)]
        QuestType_BranchStory = 17,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_BattlePass", Value=18)]
        QuestType_BattlePass = 18,
            
        [global::ProtoBuf.ProtoEnum(Name=@"QuestType_RechargeTrigger", Value=19)]
        QuestType_RechargeTrigger = 19
    }

    /// <summary>
    /// Tiers numbered 0 to 3: Invalid is 0 and T1 to T3 are 1 to 3, so numeric comparison orders T1
    /// &lt; T2 &lt; T3 and puts Invalid below all of them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"RankType")]
    public enum RankType
    {     
        [global::ProtoBuf.ProtoEnum(Name=@"RankType_Invalid", Value=0)]
        RankType_Invalid = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"RankType_T1", Value=1)]
        RankType_T1 = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"RankType_T2", Value=2)]
        RankType_T2 = 2,
            
        /// <summary>
        /// The alias after T3 adds no new number; it shares 0 with Invalid, so the two names are
        /// equal values and identical on the wire. Casting 0 to RankType and calling ToString may
        /// give either name, since .NET does not promise which one it picks for a shared value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"RankType_T3", Value=3)]
        RankType_T3 = 3,

        // Other names callers use for the members above.
        RankType_None = RankType_Invalid,
    }

}
