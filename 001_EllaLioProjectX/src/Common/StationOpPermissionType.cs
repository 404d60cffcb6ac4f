namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 空间站操作权限
    /// </summary>
    public enum StationOpPermissionType
    {
        /// <summary>
        /// 对空间站的权限
        /// </summary>
        Enter = 0,

        /// <summary>
        /// 空间站部署MS的权限
        /// </summary>
        DeployMS,
    }
}
