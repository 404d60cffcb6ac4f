/*
 * Declares the guild permission codes as a protobuf-net enum, so each permission is carried as a
 * fixed integer under a fixed proto name that repeats the member name. The codes run without gaps
 * from None at 0 to Max at 0x25 (37). Each member's implicit C# value matches the Value in its
 * attribute only because the members are listed in that same ascending order.
 */
namespace EllaLio.ConfigData
{
    using ProtoBuf;

    [ProtoContract(Name="GuildPermission")]
    public enum GuildPermission
    {
        /// <summary>
        /// None is 0, which is also default(GuildPermission), so a field or variable of this type
        /// that was never assigned reads as GuildPermission_None.
        /// </summary>
        [ProtoEnum(Name="GuildPermission_None", Value=0)]
        GuildPermission_None,
        [ProtoEnum(Name="GuildPermission_JoinApplyAudit", Value=1)]
        GuildPermission_JoinApplyAudit,
        [ProtoEnum(Name="GuildPermission_RemoveMember", Value=2)]
        GuildPermission_RemoveMember,
        [ProtoEnum(Name="GuildPermission_ChangeGuildBasicInfo", Value=3)]
        GuildPermission_ChangeGuildBasicInfo,
        [ProtoEnum(Name="GuildPermission_DismissGuild", Value=4)]
        GuildPermission_DismissGuild,
        [ProtoEnum(Name="GuildPermission_DiplomacyUpdate", Value=5)]
        GuildPermission_DiplomacyUpdate,
        [ProtoEnum(Name="GuildPermission_MailSend", Value=6)]
        GuildPermission_MailSend,
        [ProtoEnum(Name="GuildPermission_BaseSolarSystemSet", Value=7)]
        GuildPermission_BaseSolarSystemSet,
        [ProtoEnum(Name="GuildPermission_TransferGuildLeader", Value=8)]
        GuildPermission_TransferGuildLeader,
        [ProtoEnum(Name="GuildPermission_AppointManager", Value=9)]
        GuildPermission_AppointManager,
        [ProtoEnum(Name="GuildPermission_AppointHROfficer", Value=10)]
        GuildPermission_AppointHROfficer,
        [ProtoEnum(Name="GuildPermission_AppointSupportOfficer", Value=11)]
        GuildPermission_AppointSupportOfficer,
        [ProtoEnum(Name="GuildPermission_AppointDiplomatOfficer", Value=12)]
        GuildPermission_AppointDiplomatOfficer,
        [ProtoEnum(Name="GuildPermission_AppointFleetOfficer", Value=13)]
        GuildPermission_AppointFleetOfficer,
        [ProtoEnum(Name="GuildPermission_GuildMessageAdmin", Value=14)]
        GuildPermission_GuildMessageAdmin,
        [ProtoEnum(Name="GuildPermission_GuildMomentsAdmin", Value=15)]
        GuildPermission_GuildMomentsAdmin,
        /// <summary>
        /// Switching from decimal to hex literals here changes nothing: 0x10 is 16, straight after
        /// GuildMomentsAdmin at 15, so the run stays unbroken.
        /// </summary>
        [ProtoEnum(Name="GuildPermission_GuildActionAdmin", Value=0x10)]
        GuildPermission_GuildActionAdmin,
        [ProtoEnum(Name="GuildPermission_GuildProductionAdmin", Value=0x11)]
        GuildPermission_GuildProductionAdmin,
        [ProtoEnum(Name="GuildPermission_GuildBuildingAdmin", Value=0x12)]
        GuildPermission_GuildBuildingAdmin,
        [ProtoEnum(Name="GuildPermission_GuildSuppliesManager", Value=0x13)]
        GuildPermission_GuildSuppliesManager,
        /// <summary>
        /// Written in decimal between hex neighbours: 0x13 is 19, this is 20 and the next, 0x15, is
        /// 21, so the sequence is still contiguous.
        /// </summary>
        [ProtoEnum(Name="GuildPermission_GuildShipConfig", Value=20)]
        GuildPermission_GuildShipConfig,
        [ProtoEnum(Name="GuildPermission_FleetCreate", Value=0x15)]
        GuildPermission_FleetCreate,
        [ProtoEnum(Name="GuildPermission_FleetDismiss", Value=0x16)]
        GuildPermission_FleetDismiss,
        [ProtoEnum(Name="GuildPermission_FleetRename", Value=0x17)]
        GuildPermission_FleetRename,
        [ProtoEnum(Name="GuildPermission_FleetSetCommander", Value=0x18)]
        GuildPermission_FleetSetCommander,
        [ProtoEnum(Name="GuildPermission_DeclareWar", Value=0x19)]
        GuildPermission_DeclareWar,
        [ProtoEnum(Name="GuildPermission_CreateGuildConfig", Value=0x1a)]
        GuildPermission_CreateGuildConfig,
        [ProtoEnum(Name="GuildPermission_GuildPurchaseOrderManage", Value=0x1b)]
        GuildPermission_GuildPurchaseOrderManage,
        [ProtoEnum(Name="GuildPermission_GuildResourceView", Value=0x1c)]
        GuildPermission_GuildResourceView,
        [ProtoEnum(Name="GuildPermission_FleetSetInternalPosition", Value=0x1d)]
        GuildPermission_FleetSetInternalPosition,
        /// <summary>
        /// Same mix of bases as above: 0x1d is 29, this is 30 and 0x1f is 31.
        /// </summary>
        [ProtoEnum(Name="GuildPermission_GuildMiningAdmin", Value=30)]
        GuildPermission_GuildMiningAdmin,
        [ProtoEnum(Name="GuildPermission_ChangeAnnouncementManifesto", Value=0x1f)]
        GuildPermission_ChangeAnnouncementManifesto,
        [ProtoEnum(Name="GuildPermission_BattleSet", Value=0x20)]
        GuildPermission_BattleSet,
        [ProtoEnum(Name="GuildPermission_FlagShipManage", Value=0x21)]
        GuildPermission_FlagShipManage,
        [ProtoEnum(Name="GuildPermission_FlagShipDrive", Value=0x22)]
        GuildPermission_FlagShipDrive,
        [ProtoEnum(Name="GuildPermission_GuildTradeManager", Value=0x23)]
        GuildPermission_GuildTradeManager,
        /// <summary>
        /// This is the last real permission, at 0x24 (36). A member inserted above this point would
        /// shift every later implicit C# value by one while its attribute Value stayed the same, so
        /// the two numberings would no longer agree.
        /// </summary>
        [ProtoEnum(Name="GuildPermission_AntiTeleportActivate", Value=0x24)]
        GuildPermission_AntiTeleportActivate,
        /// <summary>
        /// Max is one past the last real code: 0x25 is 37, equal to the number of members declared
        /// before it (None through AntiTeleportActivate), so every declared code lies in the range
        /// 0 to Max minus 1.
        /// </summary>
        [ProtoEnum(Name="GuildPermission_Max", Value=0x25)]
        GuildPermission_Max
    }
}
