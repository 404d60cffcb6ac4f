using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Serializable reason for a guild leaving its alliance.
    /// </summary>
    [Serializable]
    public enum GuildAllianceLeaveReason
    {
        NotApplied,
        AllianceDismiss,
        RemovedByLeader,
        DecideToLeave,
    }

    public enum GuildBattleGroupType
    {
        Defender,
        Attacker,
        Other,
    }

    /// <summary>
    /// Battle phases in order; Declaration comes after SecondHalf.
    /// </summary>
    public enum GuildBattleStatus
    {
        Prepare,
        FirstHalf,
        Reinforcement,
        SecondHalf,
        Declaration,
        BattleEnd,

        /// <summary>
        /// The building is not open to attack: no battle is going on for it.
        /// </summary>
        NotOccupy,

        /// <summary>
        /// The battle ended with the attackers' or the defenders' win.
        /// </summary>
        GuildBattleStatus_AtkWin,
        GuildBattleStatus_DefWin,
    }

    /// <summary>
    /// Max marks the count of valid types and is not a battle type.
    /// </summary>
    public enum GuildBattleType
    {
        BuildingBattle,
        SovereignBattle,
        Max,
    }

    public enum GuildBuildingStatus
    {
        Deploying,
        Normal,
        Recycling,
        Offline,

        /// <summary>
        /// The building is working on a production order.
        /// </summary>
        Producing,

        /// <summary>
        /// No building: the status of an empty building slot.
        /// </summary>
        NULL = -1,

        /// <summary>
        /// Another name for Deploying: the building is still being built.
        /// </summary>
        Building = Deploying,
    }

    /// <summary>
    /// Bit flags, so settings combine with | and each value must stay a power of two.
    /// </summary>
    [Flags]
    public enum GuildFleetPersonalSetting
    {
        None = 0,
        RefuseJumping = 1,
        RefuseUseStargate = 2,
        RefuseFormation = 4,
    }

    /// <summary>
    /// Bit flags, so one member can hold several positions; Normal = 0 means no position.
    /// </summary>
    [Flags]
    public enum GuildFleetPosition
    {
        Normal = 0,
        Commander = 1,
        Navigator = 2,
        FireController = 4,
    }

    /// <summary>
    /// Max marks the count of valid policies.
    /// </summary>
    public enum GuildJoinPolicy
    {
        AutoJoin,
        NeedConfirm,
        Max,
    }

    [Serializable]
    public enum GuildMiningStatus
    {
        Mining,
        Balancing,
    }

    public enum GuildProductionSpeedUpLevel
    {
        LowLevel,
        MidLevel,
        HighLevel,
    }

    public enum GuildPurchaseLogType
    {
        Create,
        Match,
        Modify,
    }

    /// <summary>
    /// Invalid and Max mark the ends of the range of valid log types.
    /// </summary>
    public enum GuildStaffingLogType
    {
        Invalid,
        MemberJoinConfirm,
        MemberAutoAdd,
        JobAppoint,
        JobFire,
        MemberLeave,
        MemberKick,
        Max,
    }

    public enum GuildTradePurchaseOrderTransportLogType
    {
        TradeTransportStart,
        TradeTransportSucceed,
        TradeTransportFail,
    }

    /// <summary>
    /// Nodes of a trade transport route; None and Max are not real nodes.
    /// </summary>
    public enum GuildTradeTransportNavigationNodeType
    {
        None,
        LeaveGuildTradePort,
        EnterStarGate,
        LeaveStarGate,
        EnterGuildTradePort,
        Max,
    }
}
