/*
 * Shared UI definitions. They cover enums for entry routes, tabs, sort and filter choices, UI
 * groups and on-screen states, and flag enums for auction filters, diplomacy kinds and
 * solar-system visibility. There are also small interfaces for background managers, scroll items,
 * clickable items and popups, a store item key struct, and black-market mode strings. Plain enums
 * start at 0 unless a member is given a value, so the first member listed is also what a default
 * field holds. Where a list starts at 1 or -1, that no longer holds.
 */
using System;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public enum EnterSpaceStationType
    {
        FromLogin, // 自己进入或者重登录
        FromSpace, // 从空间正常打开空间站（主界面）
        FromSpaceDeath, // 从空间死亡回到空间站
        FromStation, // 从空间站正常打开空间站（主界面）
        FromBattle, // 从战斗中回到空间站
    }

    public enum TradeUITaskTabType
    {
        /// <summary>
        /// InValid is -1, so SellerInfo takes 0 and the rest follow as 1, 2 and 3. A default
        /// TradeUITaskTabType is therefore SellerInfo, not InValid.
        /// </summary>
        InValid = -1,
        SellerInfo,
        PurchaserInfo,
        IlLegalInfo,
        GuildTradePortInfo
    }

    public enum ActionPlanTabType
    {
        Invalid,
        Story,
        Explore,
        Quest,
        BranchStory,
        FactionCredit,
    }

    /// <summary>
    /// Twelve single-bit flags, T1 to N at bits 0 to 11, combine with |; for example, T1 | R2 is 1
    /// + 16 = 17. The two members set to -1 have every bit set, so they are equal values and
    /// contain all twelve flags.
    /// </summary>
    [Flags]
    public enum AuctionBuyItemFilterType
    {
        None = 0,
        T1 = 1 << 0,
        T2 = 1 << 1,
        T3 = 1 << 2,
        R1 = 1 << 3,
        R2 = 1 << 4,
        R3 = 1 << 5,
        R4 = 1 << 6,
        R5 = 1 << 7,
        S = 1 << 8,
        M = 1 << 9,
        L = 1 << 10,
        N = 1 << 11,
        // The hangar's default filter: every flag set (-1), read as no filter chosen; every item shows.
        PowerRatioAsc = -1,
        // The hangar's cleared filter: every flag set, as PowerRatioAsc.
        Invalid = -1,
    }
    /// <summary>
    /// Invalid is the zero member and so the default value.
    /// </summary>
    public enum ShipHangarRepeatableUserGuideType
    {
        Invalid,
        LowSlotSet,   // 低槽材料
        MiddleSlotSet,   // 中槽材料
        AmmoSet,      // 弹药
        AddShip,      // 配置
        SpaceSignalScanSet, //太空信号扫描
    }
    
    public interface IUIBackgroundManager
    {
        UIIntent GetManagerIntent();
        void OnLeaveBackground(string popUITaskName);
        void OnReEnterBackground(string popUITaskName);
    }

    [Flags]
    public enum DiplomacyItemType
    {
        None = 0,
        /// <summary>
        /// NoneType is another name for None; both are 0, and a value with no flags set equals
        /// either.
        /// </summary>
        NoneType = None,
        /// <summary>
        /// Player | Guild is 3, and HasFlag(Guild) is true for it.
        /// </summary>
        Player = 1 << 0,
        Guild = 1 << 1,
        Alliance = 1 << 2,
    }

    /// <summary>
    /// Distance 0, Price 1, Num 2 and DeltaPrice 3, in order; the leading commas do not change the
    /// values.
    /// </summary>
    public enum TradeItemSortType
    {
        Distance, //距离
        Price     //价格
        ,Num      //数量
        ,DeltaPrice
    }

    public enum GuildManagerTabType
    {
        GuildInfo = 0,
        GuildAction = 1,
        GuildBenefits = 2,
        GuildFleetManagement = 3,
        GuildWar = 4
    }

    public enum SolarSystemUIManipulationSharp
    {
        Circle,
        Rect,
    }

    public enum DataType
    {
        /// <summary>
        /// Numbered from 1, so default(DataType), which is 0, is none of the three members.
        /// </summary>
        Head = 1,
        Content = 2,
        End = 3,
    }
    
    /// <summary>
    /// A value pair; two instances with the same type and id are equal under the default
    /// ValueType.Equals.
    /// </summary>
    public struct ItemTypeId
    {
        public ConfigData.StoreItemType m_type;
        public int m_id;
    }
    
    public enum UIGroup
    {
        Entry = 0, // 故事相关ui
        Login = 1, // 登录相关ui
        Character = 2, //  新建角色相关ui
        Common = 3, // 通用ui
        GameLogicInSpace = 4, // 太空战斗场景ui
        GameLogicInStation = 5, // 空间站战斗场景ui 
        GameLogicCommon = 6, // 公用的战斗逻辑ui部分
    }
    
    public interface IScrollItem
    {
        void RegisterItemNeedFillEvent(Action<UIControllerBase> action);
        void UnregisterItemNeedFillEvent(Action<UIControllerBase> action);
        int GetItemIndex();
        void SetItemIndex(int index);
    }
    
    public interface IClickable
    {
        void RegisterItemClickEvent(Action<UIControllerBase> action);
        void UnregisterItemClickEvent(Action<UIControllerBase> action);
        void RegisterItemDoubleClickEvent(Action<UIControllerBase> action);
    }

    public enum RescueSignalType
    {
        None,
        Emergency,  // 紧急求助
        GuildRescue,  // 军团成员求助
        SelfRescue,  // 本人求助信号
    }
    
    // 用于判断Item的按钮状态
    public enum WingManItemButtonState
    {
        Empty,
        Replace,
        Remove,
    }
    
    /// <summary>
    /// Nine flags at bits 0 to 8. For example, ShowPortal | ShowCelestial is 8 + 256 = 264, and
    /// mask &amp; ~flag clears one.
    /// </summary>
    [Flags]
    public enum SolarSystemVisibleMask
    {
        None = 0,
        ShowAllianceMember = 1 << 0,
        ShowNeutralListFriend = 1 << 1,
        ShowNeutralListNeutral = 1 << 2,
        ShowPortal = 1 << 3,
        ShowNoFriendlyWingShip = 1 << 4,
        ShowFleetMember = 1 << 5,
        ShowNoFleetMember = 1 << 6,
        ShowFriendlyWingShip = 1 << 7,
        ShowCelestial = 1 << 8,
    }

    public enum RecordingStatus
    {
        None, // 未开始，或者无摄制权限
        Recording, // 正在录制中
        Casting, // 正在播放中
    }

    public static class BlackMarketMode
    {
        public const string ModeMonthCard = "MonthCard";
        public const string ModeSpecialGiftPackage = "GiftPackage";
        public const string ModeWeeklyGiftPackage = "WeeklyGiftPackage";
        public const string ModeDailyGiftPackage = "DailyGiftPackage";
        public const string ModeRecharge = "Recharge";
        public const string ModeResourceShop = "ResourceShop";
        public const string ModeIrShop = "IrShop";
    }

    /// <summary>
    /// Same Circle and Rect order as SolarSystemUIManipulationSharp, but with explicit values.
    /// </summary>
    /// <summary>
    /// How a locked game function is marked on screen. The lock layer has templates for Circle
    /// and Rect; the other kinds name the effects of the screens that use them.
    /// </summary>
    public enum GameFunctionLockEffectType
    {
        /// <summary>
        /// Circle and Rect are fixed at 0 and 1; the later members number on from there, UnLock 2
        /// through hideGameObjectTillLockEnd 8.
        /// </summary>
        Circle = 0,
        Rect = 1,
        UnLock,
        ButtonStateAndMask,
        Scan,
        Scale,
        EffectSystemButton,
        ActivateActivationChild,
        hideGameObjectTillLockEnd,
    }

    public enum VirtualBuffCategory
    {
        Military,
        Economic,
        Personal,
        SolarSystem,
    }

    public enum ProduceLineState
    {
        Normal,
        PutIn,
        Producing,
        ProduceComplete,
        Lost,
    }
    
    public interface CompetePopupWnd
    {
        void ShowPopupWnd();
        void RegisterPopupWndCloseEvent(Action onEnd);
    }

    public enum MenuItemType
    {
        CelestialPlanet,
        CelestialStar,
        DelegateSignal,
        PvpSignal,
        PvpSignalRoot,
        QuestSignal,
        Quest,
        SpaceStation,
        Stargate,
        Wormhole,
        UnknownWormhole,
        Infect, // 感染袋信号
        Rescue, // 救援袋信号
        GuildSentrySignal, // 军团哨兵信号
        SpaceSignal, // 太空信号
        None,
    }
}
