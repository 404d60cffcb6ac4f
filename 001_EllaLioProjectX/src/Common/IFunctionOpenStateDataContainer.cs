/*
 * Per-function state keyed by SystemFuncType: an open flag and a separate flag for whether the
 * opening animation has been shown.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IFunctionOpenStateDataContainer
    {
        // 获取指定的功能是否开启
        bool IsFunctionOpen(SystemFuncType systemFuncType);
        // 设置功能开启状态
        void SetFunctionOpenState(SystemFuncType systemFuncType, bool isOpen);

        // 判断是否已经播放过功能开启动画
        bool IsFunctionOpenAnimationShow(SystemFuncType systemFuncType);
        // 设置功能开启动画播放状态
        void SetFunctionOpenAnimationEnd(SystemFuncType systemFuncType, bool isEndAnimation);
    }
}
