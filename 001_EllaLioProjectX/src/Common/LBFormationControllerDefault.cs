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
        protected Dictionary<uint, int> m_usedFormationPosIndexDic;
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
            // Example: RadiusMax 50, ratio 2 and offset 10 give a radius of 110.
            this.m_formationSphereRadius = (configDataSpaceShip3DInfo.Collision.RadiusMax * this.m_ratioFromSphereRadiusToLeaderShipSize) + formationInfo.m_distanceFixOffset;
            this.InitialzeFormationPosList(formationInfo.m_isFormationFlipped);
        }

        protected override void OnFormationPosChangedByJoinMember(IFormationMember member)
        {
            System.Random random;
            int index;
            int num2;
            if (this.m_unusedFormationPosIndexList.Count == 0)
            {
                // The member stays in the member list but gets no position, and the resets still
                // go ahead.
                CommonLogHelper.LogImp.ErrorLog(false, "LBFormationControllerDefault.ResetFormation failed, not enough formation position!", new object[0]);
            }
            else
            {
                random = this.m_formationLeader.GetSpaceCtx().GetRandom();
                // A random free slot is chosen from the space context's random source.
                index = random.Next(this.m_unusedFormationPosIndexList.Count);
                num2 = this.m_unusedFormationPosIndexList[index];
                this.m_formationMemberId2LocalPosDict.Add(member.GetMemberObjId(), this.m_formationPosList[num2]);
                this.m_usedFormationPosIndexDic.Add(member.GetMemberObjId(), num2);
                // Removing by list position, not by value, keeps the chosen slot index out of the
                // free pool.
                this.m_unusedFormationPosIndexList.RemoveAt(index);
            }
        }

        protected override void OnFormationPosChangedByLeaveMember(IFormationMember member)
        {
            int num;
            if (this.m_usedFormationPosIndexDic.TryGetValue(member.GetMemberObjId(), out num))
            {
                this.m_usedFormationPosIndexDic.Remove(member.GetMemberObjId());
                this.m_unusedFormationPosIndexList.Add(num);
                this.m_formationMemberId2LocalPosDict.Remove(member.GetMemberObjId());
            }
        }

        protected virtual void InitialzeFormationPosList(bool isFormationFlipped)
        {
            double startAzimuth;
            double endAzimuth;
            double azimuth;
            double altitude;
            int num2;
            // Example: with an angle of 45 and no flip, azimuth runs -180, -135, -90, -45, 0 and
            // altitude runs -90 through 90 in five steps, giving 25 points. Every azimuth repeats
            // the same two pole points.
            startAzimuth = isFormationFlipped ? ((double) 0) : ((double) (-180));
            endAzimuth = isFormationFlipped ? ((double) 180) : ((double) 0);
            azimuth = startAzimuth;
            while (azimuth <= endAzimuth)
            {
                altitude = -90.0;
                // The separating angle must be above zero, or neither loop ever ends.
                while (altitude <= 90.0)
                {
                    this.m_formationPosList.Add(this.CalcPosByAngleInfo(azimuth, altitude));
                    altitude += this.m_formationPosSeparatingAngle;
                }
                azimuth += this.m_formationPosSeparatingAngle;
            }
            num2 = 0;
            while (num2 < this.m_formationPosList.Count)
            {
                this.m_unusedFormationPosIndexList.Add(num2);
                num2++;
            }
        }

        protected virtual Vector3D CalcPosByAngleInfo(double azimuth, double altitude)
        {
            double num;
            double num2;
            // Degrees are turned into radians. Altitude is measured from the x-z plane and y
            // points up.
            num = azimuth * 0.017453292519943295;
            num2 = altitude * 0.017453292519943295;
            return new Vector3D(((this.m_formationSphereRadius * System.Math.Cos(num2)) * System.Math.Cos(num)), (this.m_formationSphereRadius * System.Math.Sin(num2)), ((this.m_formationSphereRadius * System.Math.Cos(num2)) * System.Math.Sin(num)));
        }
    }
}
