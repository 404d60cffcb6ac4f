namespace EllaLio.ProjectX.Common
{
    /// <summary> 交互类型 </summary>
    public enum SceneInteractionType
    {
        /// <summary>
        /// Each type has an explicit number, so keep the numbers fixed when adding types. Zero
        /// means no interaction.
        /// </summary>
        None = 0,

        /// <summary> NPC对话 </summary>
        NpcTalk = 1,

        /// <summary> 调查 </summary>
        Inverstigate = 2,

        /// <summary> 跳转 </summary>
        Jump = 3,

        /// <summary> 本地传送 </summary>
        Teleport = 4,

        /// <summary> 调查之前有对话 </summary>
        InverstigateTalk = 5,

        /// <summary> 传送至传送隧道 </summary>
        UseTeleportTunnel = 6,

        /// <summary> 使用旗舰的传送隧道 </summary>
        UseFlagShipTeleportTunnel = 7,
    }
}
