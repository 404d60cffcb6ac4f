/*
 * Places points on a sphere stretched along y, pushes each point outward by a fixed offset, and
 * hands them out in fixed order instead of at random. The six axis points come first, followed by
 * pairs of opposite points. Free indices are kept in an ascending linked list whose head is always
 * the next one used, so freed low indices are reused before higher ones. Initialize sets the y
 * scale and offset before calling the base Initialize, because that call builds the point list
 * through the overridden CalcPosByAngleInfo.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;
    using Dest.Math;

    [Serializable]
    public class LBFormationControllerEllipsoid : LBFormationControllerDefault
    {
        /// <summary>
        /// Free indices in ascending order; this class hands out indices from here, not from the
        /// base m_unusedFormationPosIndexList.
        /// </summary>
        protected LinkedList<int> m_freeFormationPosIndexList;
        protected double m_formationSphereScaleY;
        protected double m_distanceFixOffset;

        public LBFormationControllerEllipsoid()
        {
            this.m_freeFormationPosIndexList = new LinkedList<int>();
            // A scale of 1 keeps the sphere round until Initialize reads the configured value.
            this.m_formationSphereScaleY = 1.0;
        }

        public override void Initialize(ILBInSpaceShip leader, FormationCreatingInfo formationInfo)
        {
            ConfigDataSpaceShip3DInfo configDataSpaceShip3DInfo;
            // These must be set before base.Initialize, which builds the point list through
            // InitialzeFormationPosList and CalcPosByAngleInfo using these values.
            this.m_formationSphereScaleY = formationInfo.m_formationSphereScaleY;
            this.m_distanceFixOffset = formationInfo.m_distanceFixOffset;
            base.Initialize(leader, formationInfo);
            configDataSpaceShip3DInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShip3DInfo(leader.GetShipConfInfo().ID);
            // Uses the same formula as the base class; the point list was already built with the
            // radius the base computed.
            this.m_formationSphereRadius = (configDataSpaceShip3DInfo.Collision.RadiusMax * this.m_ratioFromSphereRadiusToLeaderShipSize) + formationInfo.m_distanceFixOffset;
        }

        /// <summary>
        /// Altitudes 0 and 90 are left out of the loop; the axis entries supply the four equator
        /// directions and the two poles. Example: a 30 degree step gives 12 azimuths (0 to 330) and
        /// the altitudes 30 and 60, so 12 × 2 × 2 = 48 mirrored points plus the 6 axis points, 54
        /// in all. The step must be positive for the loops to end.
        /// </summary>
        protected override void InitialzeFormationPosList(bool isFormationFlipped)
        {
            List<Vector3D> axisPosList;
            double azimuth;
            double altitude;
            Vector3D pos;
            Vector3D mirroredPos;
            int posIndex;
            // Order matters here: these take indices 0 to 5, so the first six members to join fill
            // +x, +z, -x, -z, +y and -y in that order.
            axisPosList = new List<Vector3D> { 
                this.CalcPosByAngleInfo(0.0, 0.0), this.CalcPosByAngleInfo(90.0, 0.0), this.CalcPosByAngleInfo(180.0, 0.0), this.CalcPosByAngleInfo(270.0, 0.0), this.CalcPosByAngleInfo(0.0, 90.0), this.CalcPosByAngleInfo(0.0, -90.0)
             };
            this.m_formationPosList.AddRange(axisPosList);
            azimuth = 0.0;
            while (azimuth < 360.0)
            {
                altitude = this.m_formationPosSeparatingAngle;
                while (altitude < 90.0)
                {
                    pos = this.CalcPosByAngleInfo(azimuth, altitude);
                    // Negating all three coordinates gives the point opposite it through the
                    // leader, so each point and its mirror sit at adjacent indices.
                    mirroredPos = new Vector3D(-pos.x, -pos.y, -pos.z);
                    this.m_formationPosList.Add(pos);
                    this.m_formationPosList.Add(mirroredPos);
                    altitude += this.m_formationPosSeparatingAngle;
                }
                azimuth += this.m_formationPosSeparatingAngle;
            }
            posIndex = 0;
            while (posIndex < this.m_formationPosList.Count)
            {
                this.m_freeFormationPosIndexList.AddLast(posIndex);
                posIndex++;
            }
        }

        protected override void OnFormationPosChangedByJoinMember(IFormationMember member)
        {
            LinkedListNode<IFormationMember> last;
            int posIndex;
            if (this.m_freeFormationPosIndexList.Count == 0)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "LBFormationControllerSphere.ResetFormation failed, not enough formation position!", new object[0]);
                return;
            }
            // The base class appended the joining member before calling this hook, so the list's
            // last node is that member.
            last = this.m_formationMemberList.Last;
            // Takes the lowest free index, which keeps allocation in index order.
            posIndex = this.m_freeFormationPosIndexList.First.Value;
            this.m_freeFormationPosIndexList.RemoveFirst();
            Vector3D item = this.m_formationPosList[posIndex];
            this.m_formationMemberId2LocalPosDict.Add(last.Value.GetMemberObjId(), item);
            this.m_usedFormationPosIndexDic.Add(member.GetMemberObjId(), posIndex);
        }

        protected override void OnFormationPosChangedByLeaveMember(IFormationMember member)
        {
            int posIndex;
            if (this.m_usedFormationPosIndexDic.TryGetValue(member.GetMemberObjId(), out posIndex))
            {
                this.m_usedFormationPosIndexDic.Remove(member.GetMemberObjId());
                this.AddUnuseIndex2List(this.m_freeFormationPosIndexList, posIndex);
                this.m_formationMemberId2LocalPosDict.Remove(member.GetMemberObjId());
            }
        }

        /// <summary>
        /// Computes the same sphere point as the base class, then scales y and moves the point
        /// outward along its own direction by m_distanceFixOffset. Example: radius 10, scale 0.5,
        /// offset 2 and altitude 90 give (0, 10, 0), then (0, 5, 0), then (0, 7, 0).
        /// </summary>
        protected override Vector3D CalcPosByAngleInfo(double azimuth, double altitude)
        {
            double azimuthRad;
            double altitudeRad;
            Vector3D pos;
            azimuthRad = azimuth * 0.017453292519943295;
            altitudeRad = altitude * 0.017453292519943295;
            pos = new Vector3D(((this.m_formationSphereRadius * System.Math.Cos(altitudeRad)) * System.Math.Cos(azimuthRad)), (this.m_formationSphereRadius * System.Math.Sin(altitudeRad)), ((this.m_formationSphereRadius * System.Math.Cos(altitudeRad)) * System.Math.Sin(azimuthRad)));
            pos.y *= this.m_formationSphereScaleY;
            pos += pos.normalized * this.m_distanceFixOffset;
            return pos;
        }

        /// <summary>
        /// Inserts freeIndex so that the list stays ascending, checking both ends first to avoid a
        /// walk. Example: inserting 7 into [2, 5, 9] walks to 9, the first larger value, and gives
        /// [2, 5, 7, 9].
        /// </summary>
        protected void AddUnuseIndex2List(LinkedList<int> unusedIndexList, int freeIndex)
        {
            LinkedListNode<int> first;
            if (unusedIndexList.Count == 0)
            {
                unusedIndexList.AddLast(freeIndex);
            }
            else if (unusedIndexList.First.Value > freeIndex)
            {
                unusedIndexList.AddFirst(freeIndex);
            }
            else if (unusedIndexList.Last.Value < freeIndex)
            {
                unusedIndexList.AddLast(freeIndex);
            }
            else
            {
                first = unusedIndexList.First;
                while (first != null)
                {
                    if (first.Value > freeIndex)
                    {
                        unusedIndexList.AddBefore(first, freeIndex);
                        break;
                    }
                    first = first.Next;
                }
            }
        }
    }
}
