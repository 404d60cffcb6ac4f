/*
 * Declares the callbacks a buff owner receives when a buff attaches from a source or detaches,
 * each with an optional param.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    // 增益Buf附着者
    public interface ILBBufOwner
    {
        void OnAttachBuf(LBBufBase buf, ILBBufSource source, object param = null);
        // isLifeEnd - Buf生命周期结束
        void OnDetachBuf(LBBufBase buf, bool isLifeEnd, object param = null);
    }
}
