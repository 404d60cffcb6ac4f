namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 跳转被禁用后在客户端显示的提示
    /// </summary>
    public enum SceneJumpForbiddenType
    {
        /// <summary>
        /// None is zero, so an unset field reads as None.
        /// </summary>
        None,

        /// <summary>
        /// 跳转到任务空间
        /// </summary>
        Quest,

        /// <summary>
        /// 跳转到中立空间
        /// </summary>
        Nature,
    }
}
