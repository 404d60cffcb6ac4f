/*
 * Lays out candidate formation points on a sphere around the leader, sized from the leader's
 * collision radius, and hands them to joining members at random. Initialize computes the radius,
 * then fills the point list and a list of free indices. A join takes a random free index and
 * records it under the member's id, and a leave returns that index to the free pool. The point
 * list is built only once, so the radius must be set before InitialzeFormationPosList runs.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;
    using Dest.Math;

    [Serializable]
    public class LBFormationControllerDefault : LBFormationControllerBase
    {
        protected double m_formationSphereRadius;
        protected List<Vector3D> m_formationPosList;
        /// <summary>
        /// Maps a member object id to the index of its point in m_formationPosList, so a leave can
        /// return that exact index.
        /// </summary>
        protected Dictionary<uint, int> m_usedFormationPosIndexDic;
        /// <summary>
        /// Free point indices in no fixed order. A join moves an index out of this list into
        /// m_usedFormationPosIndexDic, and a leave moves it back.
        /// </summary>
        protected List<int> m_unusedFormationPosIndexList;
        protected double m_ratioFromSphereRadiusToLeaderShipSize;
        protected double m_formationPosSeparatingAngle;

        public LBFormationControllerDefault()
        {
            this.m_formationPosList = new List<Vector3D>();
            this.m_usedFormationPosIndexDic = new Dictionary<uint, int>();
            this.m_unusedFormationPosIndexList = new List<int>();
        }

        public override void Initialize(ILBInSpaceShip leader, FormationCreatingInfo formationInfo)
        {
            ConfigDataSpaceShip3DInfo configDataSpaceShip3DInfo;
            base.Initialize(leader, formationInfo);
            this.m_ratioFromSphereRadiusToLeaderShipSize = formationInfo.m_ratioFromSphereRadiusToLeaderShipSize;
            this.m_formationPosSeparatingAngle = formationInfo.m_formationPosSeparatingAngle;
            configDataSpaceShip3DInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShip3DInfo(leader.GetShipConfInfo().ID);
            // Example: a collision RadiusMax of 20, a ratio of 1.5 and an offset of 5 give a
            // radius of 35.
            this.m_formationSphereRadius = (configDataSpaceShip3DInfo.Collision.RadiusMax * this.m_ratioFromSphereRadiusToLeaderShipSize) + formationInfo.m_distanceFixOffset;
            this.InitialzeFormationPosList(formationInfo.m_isFormationFlipped);
        }

        protected override void OnFormationPosChangedByJoinMember(IFormationMember member)
        {
            System.Random random;
            int freeListIndex;
            int posIndex;
            // With no free point the member gets no position: it stays in the base member list,
            // but GetFormationPosForMember reports false for it.
            if (this.m_unusedFormationPosIndexList.Count == 0)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "LBFormationControllerDefault.ResetFormation failed, not enough formation position!", new object[0]);
            }
            else
            {
                // The random source comes from the leader's space context, so the leader must
                // already be set.
                random = this.m_formationLeader.GetSpaceCtx().GetRandom();
                freeListIndex = random.Next(this.m_unusedFormationPosIndexList.Count);
                posIndex = this.m_unusedFormationPosIndexList[freeListIndex];
                this.m_formationMemberId2LocalPosDict.Add(member.GetMemberObjId(), this.m_formationPosList[posIndex]);
                this.m_usedFormationPosIndexDic.Add(member.GetMemberObjId(), posIndex);
                // Removes by list slot rather than by value, after the index has been read from
                // that slot.
                this.m_unusedFormationPosIndexList.RemoveAt(freeListIndex);
            }
        }

        protected override void OnFormationPosChangedByLeaveMember(IFormationMember member)
        {
            int posIndex;
            if (this.m_usedFormationPosIndexDic.TryGetValue(member.GetMemberObjId(), out posIndex))
            {
                this.m_usedFormationPosIndexDic.Remove(member.GetMemberObjId());
                this.m_unusedFormationPosIndexList.Add(posIndex);
                this.m_formationMemberId2LocalPosDict.Remove(member.GetMemberObjId());
            }
        }

        /// <summary>
        /// Walks azimuth over a half circle and altitude from -90 to 90 in steps of the separating
        /// angle, which must be positive for the loops to end. Example: an unflipped 30 degree step
        /// gives seven azimuths from -180 to 0 and seven altitudes, so 49 points. At altitude -90
        /// or 90, every azimuth yields the same pole point.
        /// </summary>
        protected virtual void InitialzeFormationPosList(bool isFormationFlipped)
        {
            double startAzimuth;
            double endAzimuth;
            double azimuth;
            double altitude;
            int posIndex;
            // Unflipped azimuths give sin(azimuth) of zero or below, so z is never positive;
            // flipping to 0..180 puts the points on the side where z is zero or above.
            startAzimuth = isFormationFlipped ? 0 : -180;
            endAzimuth = isFormationFlipped ? 180 : 0;
            azimuth = startAzimuth;
            while (azimuth <= endAzimuth)
            {
                altitude = -90.0;
                while (altitude <= 90.0)
                {
                    this.m_formationPosList.Add(this.CalcPosByAngleInfo(azimuth, altitude));
                    altitude += this.m_formationPosSeparatingAngle;
                }
                azimuth += this.m_formationPosSeparatingAngle;
            }
            // Every point starts out free.
            posIndex = 0;
            while (posIndex < this.m_formationPosList.Count)
            {
                this.m_unusedFormationPosIndexList.Add(posIndex);
                posIndex++;
            }
        }

        /// <summary>
        /// Converts degrees to radians; y comes from the altitude, and x and z come from the
        /// azimuth scaled by cos(altitude). Example: with radius 10, azimuth 90 and altitude 0 give
        /// about (0, 0, 10), and altitude 90 gives about (0, 10, 0).
        /// </summary>
        protected virtual Vector3D CalcPosByAngleInfo(double azimuth, double altitude)
        {
            double azimuthRad;
            double altitudeRad;
            azimuthRad = azimuth * 0.017453292519943295;
            altitudeRad = altitude * 0.017453292519943295;
            return new Vector3D(((this.m_formationSphereRadius * System.Math.Cos(altitudeRad)) * System.Math.Cos(azimuthRad)), (this.m_formationSphereRadius * System.Math.Sin(altitudeRad)), ((this.m_formationSphereRadius * System.Math.Cos(altitudeRad)) * System.Math.Sin(azimuthRad)));
        }
    }
}
