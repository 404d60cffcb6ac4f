namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Each operation has a fixed number from 0 to 9. Keep these numbers and add new operations
    /// after MembersUseStargate.
    /// </summary>
    public enum GuildFleetOperationType
    {
        /// <summary> 设置阵形 </summary>
        SetFormationType            = 0,

        /// <summary> 设置阵形是否启动 </summary>
        SetFormationActive          = 1,

        /// <summary> 允许加入舰队 </summary>
        SetAllowToJoinFleetManual   = 2,

        /// <summary> 踢出舰队 </summary>
        KickOut                     = 3,

        /// <summary> 设置舰队队长 </summary>
        SetCommander                = 4,

        /// <summary> 任命舰队职务 </summary>
        SetInternalPosition         = 5,

        /// <summary> 退役 </summary>
        Retire                      = 6,

        /// <summary> 任命旗舰级内部职务 </summary>
        TransferPosition            = 7,

        /// <summary> 成员们进行跳跃 </summary>
        MembersJumping              = 8,

        /// <summary> 成员们通过星门 </summary>
        MembersUseStargate          = 9,
    }
}
