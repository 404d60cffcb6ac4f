/*
 * Formation member: exposes its object id and receives reset and dismiss callbacks.
 */
using System;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 编队成员
    /// </summary>
    public interface IFormationMember
    {
        UInt32 GetMemberObjId();
        void OnFormationReset();
        void OnFormationDismiss();
    }
}
