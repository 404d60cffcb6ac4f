/*
 * Models a star as a space object fixed at the origin, carrying its configuration record and
 * config id. Only the id is serialized, since the GDBStarInfo reference is skipped, and the
 * deserialization hook does nothing unless a hotfix bridge is set. Each member first checks its
 * static DelegateBridge field and, when one is set, returns the bridge's result instead of running
 * its default body. Jump destinations are worked out from the star's location through
 * SimSolarSystem, and the maximum radius comes from the config.
 */
namespace EllaLio.ProjectX.SimSolarSystemNs
{
    using System;
    using System.Runtime.Serialization;
    using EllaLio.ProjectX.Common;
    using Dest.Math;
    using IL;

    [Serializable]
    public class SimStar : SimSpaceObject
    {
        private int m_confId;
        [NonSerialized]
        private GDBStarInfo m_info;
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_OnDeserialized;
        private static DelegateBridge __Hotfix_CalcJumpDestLocation;
        private static DelegateBridge __Hotfix_GetSpaceObjectRadiusMax;
        private static DelegateBridge __Hotfix_get_ConfId;
        private static DelegateBridge __Hotfix_get_ConfInfo;

        /// <summary>
        /// info must not be null, because its Id is read at once; unlike the other members, the
        /// hotfix bridge here runs after the default body instead of replacing it.
        /// </summary>
        public SimStar(uint objId, GDBStarInfo info) : base(objId)
        {
            this.m_info = info;
            this.m_confId = this.m_info.Id;
            base.SetLocation(new Vector3D(0.0, 0.0, 0.0));
            // Copied after SetLocation so that the smoothed location starts at the same origin
            // point.
            base.m_smoothLocation = base.Location;
            DelegateBridge bridge = _c__Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp185(this, objId, info);
            }
        }

        [OnDeserialized]
        public void OnDeserialized(StreamingContext context)
        {
            DelegateBridge bridge = __Hotfix_OnDeserialized;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp104(this, context);
                return;
            }
        }

        public Vector3D CalcJumpDestLocation(Vector3D currLocation, int targetKeepDistance)
        {
            DelegateBridge bridge = __Hotfix_CalcJumpDestLocation;
            // The star's own location is the jump target, and currLocation and targetKeepDistance
            // are passed on unchanged.
            return ((bridge == null) ? SimSolarSystem.CalcJumpTargetPos(base.Location, currLocation, targetKeepDistance) : bridge.__Gen_Delegate_Imp3643(this, currLocation, targetKeepDistance));
        }

        public override float GetSpaceObjectRadiusMax()
        {
            DelegateBridge bridge = __Hotfix_GetSpaceObjectRadiusMax;
            return ((bridge == null) ? ((float) this.ConfInfo.Radius) : bridge.__Gen_Delegate_Imp3(this));
        }

        public int ConfId
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_ConfId;
                return ((bridge == null) ? this.m_confId : bridge.__Gen_Delegate_Imp69(this));
            }
        }

        public GDBStarInfo ConfInfo
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_ConfInfo;
                return ((bridge == null) ? this.m_info : bridge.__Gen_Delegate_Imp1259(this));
            }
        }
    }
}
