/*
 * Declares a ship's area-of-interest view: whether an object id is in server-side view, finding a
 * player ship in view by game user id, and the current sets of interesting targets and drop boxes.
 * Events announce targets and drop boxes entering and leaving view, and other targets blinking,
 * jumping, or starting and ending invisibility. Each OnOtherTarget method takes the same target
 * type as its matching event.
 */
using Dest.Math;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ILogicBlockShipCompAOI
    {
        /// <summary>
        /// 获取是否某个对象存活在AOI可视区域内（服务器端视野）
        /// </summary>
        /// <param name="objId"></param>
        /// <returns></returns>
        bool IsObjectInView(uint objId);
        ILBInSpacePlayerShip GetPlayerShipInView(string gameUserId);
        /// <summary>
        /// Both interest collections are HashSets, so a target or drop box appears at most once.
        /// </summary>
        HashSet<ILBSpaceTarget> GetCurrInterestTargetList();
        HashSet<ILBSpaceDropBox> GetCurrInterestDropBoxList();

        // A.O.I方案
        event Action<ILBSpaceTarget> EventOnTargetEnterView;
        event Action<ILBSpaceTarget> EventOnTargetLeaveView;
        event Action<ILBSpaceTarget> EventOnOtherTargetBlink;
        event Action<ILBSpaceTarget> EventOnOtherTargetJump;
        event Action<ILBSpaceTarget> EventOnOtherTargetInvisibleStart;
        event Action<ILBSpaceTarget> EventOnOtherTargetInvisibleEnd;
        /// <summary>
        /// Switches accurate AOI on or off with a single bool.
        /// </summary>
        void EnableAccurateAOI(bool enable);
        void OnOtherTargetBlink(ILBSpaceTarget target);
        void OnOtherTargetJump(ILBSpaceTarget target);
        void OnOtherTargetInvisibleStart(ILBSpaceTarget target);
        void OnOtherTargetInvisibleEnd(ILBSpaceTarget target);

        event Action<ILBSpaceDropBox> EventOnDropBoxEnterView;
        event Action<ILBSpaceDropBox> EventOnDropBoxLeaveView;
    }
}
