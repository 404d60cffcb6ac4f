namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// 假的表现Buf的生命周期
    /// </summary>
    public enum FakeViewBufLifeType
    {
        /// <summary>
        /// 永久
        /// </summary>
        Forever = 0,

        /// <summary>
        /// 离开空间后失效
        /// </summary>
        LeaveInvisible,

        /// <summary>
        /// 无效类型
        /// </summary>
        Invalid,
    }
}
