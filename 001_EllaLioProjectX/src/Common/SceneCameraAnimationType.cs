namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 镜头动画，演出用动画资源;
    /// 相机自定义程序动画
    /// </summary>
    public enum SceneCameraAnimationType
    {
        /// <summary>
        /// 自定义相机程序动画, 内部定义的动画类型, 程序是需要参数配置的
        /// </summary>
        SimpleProgramCamera = 0,

        /// <summary>
        /// 客户端程序动画，即SimpleProgramCamera
        /// </summary>
        Client = SimpleProgramCamera,

        /// <summary>
        /// 外景剧情动画
        /// </summary>
        OutSceneClip,

        /// <summary>
        /// 内部剧情动画
        /// </summary>
        InSceneClip,

        /// <summary>
        /// 播放视频动画
        /// </summary>
        Video,

        /// <summary>
        /// 使用unity timeline播放的cg动画
        /// </summary>
        Timeline,

        /// <summary>
        /// 无效值
        /// </summary>
        Max
    }
}
