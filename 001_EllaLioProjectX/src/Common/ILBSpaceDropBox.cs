/*
 * Describes a drop box in space. It belongs to a space context, has an object id and location,
 * answers per game user id whether it is available and which items it drops, and can remove itself
 * at tick end.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ILBSpaceDropBox
    {
        ILBSpaceContext GetSpaceCtx();
        uint GetObjId();
        bool IsAvailable4Player(string playerGameUserId);
        List<ItemInfo> GetDropItemList4Player(string playerGameUserId);
        Dest.Math.Vector3D GetLocation();
        void RemoveSelfOnTickEnd();
        LogicBlockObjCompDropBoxBase GetLBDropBox();
    }
}
