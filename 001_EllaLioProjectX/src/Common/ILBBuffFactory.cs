/*
 * Declares buff creation by id, with either an instance id allocator callback or a fixed instance
 * id that defaults to zero.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    // 增益Buf工厂
    public interface ILBBuffFactory
    {
        LBBufBase CreateBuf(int bufId, Func<uint> instanceIdAllocater);
        LBBufBase CreateBuf(int bufId, uint instanceId = 0);
    }
}
