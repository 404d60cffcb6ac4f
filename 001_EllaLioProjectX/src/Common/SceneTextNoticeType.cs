/*
 * Scene text notice styles: shown briefly or kept on screen, each either normal or urgent, plus a
 * tips window.
 */
namespace EllaLio.ProjectX.Common
{
    public enum SceneTextNoticeType
    {
        AutoOut_Normal = 0,             // 自动消失的普通提示
        AutoOut_Urgent = 1,             // 自动消失的紧急通知
        KeepOnScreen_Normal = 2,        // 屏幕上保持的普通通知
        KeepOnScreen_Urgent = 3,        // 屏幕上保持的紧急通知
        TipsWindowEx = 4,               // 弹tips窗口
    }
}
