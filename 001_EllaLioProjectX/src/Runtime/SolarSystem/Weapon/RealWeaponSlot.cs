/*
 * Holds one physical weapon mount: its root object, the launch points its units fire from, and
 * optional yaw and pitch bones with their angle limits. One of the three initializers must run
 * first, and each fills ShootPointList with at least unitCount entries, padding with the last
 * configured launch point or repeating the root when nothing matches. TraceTarget is then called
 * with the elapsed time and turns the yaw bone and then the pitch bone toward m_targetPosition, by
 * at most speed times time per call, so the mount converges over several calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem.Weapon
{
    public class RealWeaponSlot
    {
        protected GameObject m_root;
        protected List<GameObject> m_shootPointList;
        protected GameObject m_rotationRoot;   // 旋转根节点
        protected GameObject m_pitchRoot;          // 俯仰根节点

        /// <summary>
        /// Pitch limits in degrees, positive meaning above the horizontal plane of the yaw bone's
        /// parent; TraceTarget clamps the target elevation to them.
        /// </summary>
        protected float m_pitchMaxDegree;      // 俯仰角度最大值
        protected float m_pitchMinDegree;      // 俯仰角度最小值
        protected float m_rotationMaxDegree;   // 转向角度最大值
        protected float m_rotationMinDegree;   // 转向角度最小值

        public float m_rotationSpeed;  // 旋转的速度
        public float m_pitchSpeed;     // 俯仰的速度
        /// <summary>
        /// World-space point that TraceTarget aims at; nothing in this class writes it.
        /// </summary>
        public Vector3 m_targetPosition;

        public RealWeaponSlot()
        {
            // Both speeds are degrees per unit of the delayTime passed to TraceTarget, so a delay
            // of 0.1 allows a 36 degree step.
            m_rotationSpeed = 360;
            m_pitchSpeed = 360;
        }

        public void Initial(GameObject root, int unitCount, PrefabWeaponDesc weaponDesc = null)
        {
            m_root = root;

            // With no descriptor, every unit fires from the root itself.
            if (weaponDesc == null)
            {
                CreateFakeShootPointList(m_root, unitCount);
            }
            else
            {
                m_rotationRoot = weaponDesc.RotationRoot;
                m_pitchRoot = weaponDesc.PitchRoot;
                m_pitchMinDegree = weaponDesc.PitchMinDegree;
                m_pitchMaxDegree = weaponDesc.PitchMaxDegree;
                m_rotationMaxDegree = weaponDesc.RotationMaxDegree;
                m_rotationMinDegree = weaponDesc.RotationMinDegree;

                if (weaponDesc.LaunchPointList != null && weaponDesc.LaunchPointList.Count > 0)
                {
                    // With enough points, the descriptor's list is assigned directly rather than
                    // copied, and any points beyond unitCount simply go unused.
                    if (unitCount <= weaponDesc.LaunchPointList.Count)
                    {
                        ShootPointList = weaponDesc.LaunchPointList;
                    }
                    else
                    {
                        // With too few points, the list is copied and padded with the last point,
                        // e.g. points [A, B] and a unitCount of 4 give [A, B, B, B].
                        ShootPointList = new List<GameObject>();
                        ShootPointList.AddRange(weaponDesc.LaunchPointList);

                        for (var i = 0; i < unitCount - weaponDesc.LaunchPointList.Count; i++)
                        {
                            ShootPointList.Add(weaponDesc.LaunchPointList[weaponDesc.LaunchPointList.Count - 1]);
                        }
                    }
                }
                else
                {
                    CreateFakeShootPointList(m_root, unitCount);
                }
            }
        }

        /// <summary>
        /// Unlike the other initializers, this one never sets the yaw or pitch bones, so
        /// TraceTarget leaves the slot unturned unless those bones were set earlier.
        /// </summary>
        public void InitialSuperWeaponSlot(GameObject root, int unitCount, PrefabSuperWeaponDesc superWeaponDesc)
        {
            m_root = root;
            if (superWeaponDesc != null && superWeaponDesc.RealSlotList != null && superWeaponDesc.RealSlotList.Count > 0)
            {
                foreach (var realSlot in superWeaponDesc.RealSlotList)
                {
                    // Entries are matched to this root by reference; the first match wins and ends
                    // the method, and when nothing matches the method falls through to the fake
                    // list.
                    if (root == realSlot.realSlotPoint)
                    {
                        if (unitCount <= realSlot.LaunchPointList.Count)
                        {
                            ShootPointList = realSlot.LaunchPointList;
                        }
                        else
                        {
                            ShootPointList = new List<GameObject>();
                            ShootPointList.AddRange(realSlot.LaunchPointList);

                            for (var i = 0; i < unitCount - realSlot.LaunchPointList.Count; i++)
                            {
                                ShootPointList.Add(realSlot.LaunchPointList[realSlot.LaunchPointList.Count - 1]);
                            }
                        }
                        return;
                    }
                }
            }

            CreateFakeShootPointList(m_root, unitCount);
        }

        public void InitialNormalWeaponSlot(GameObject root, int unitCount, PrefabNormalWeaponDesc normalWeaponDesc)
        {
            m_root = root;
            if (normalWeaponDesc != null && normalWeaponDesc.RealSlotList != null && normalWeaponDesc.RealSlotList.Count > 0)
            {
                foreach (var realSlot in normalWeaponDesc.RealSlotList)
                {
                    // Matches on WeaponRootBone; the matching entry also supplies this slot's yaw
                    // and pitch bones and their limits.
                    if (root == realSlot.WeaponRootBone)
                    {
                        m_pitchRoot = realSlot.PitchRoot;
                        m_rotationRoot = realSlot.RotationRoot;
                        m_pitchMinDegree = realSlot.PitchMinDegree;
                        m_pitchMaxDegree = realSlot.PitchMaxDegree;
                        m_rotationMinDegree = realSlot.RotationMinDegree;
                        m_rotationMaxDegree = realSlot.RotationMaxDegree;
                        if (unitCount <= realSlot.LaunchPointList.Count)
                        {
                            ShootPointList = realSlot.LaunchPointList;
                        }
                        else
                        {
                            ShootPointList = new List<GameObject>();
                            ShootPointList.AddRange(realSlot.LaunchPointList);

                            for (var i = 0; i < unitCount - realSlot.LaunchPointList.Count; i++)
                            {
                                ShootPointList.Add(realSlot.LaunchPointList[realSlot.LaunchPointList.Count - 1]);
                            }
                        }
                        return;
                    }
                }
            }

            // Reached when the descriptor is missing or empty, or when no entry matches the root.
            CreateFakeShootPointList(m_root, unitCount);
        }

        public void TraceTarget(float delayTime)
        {
            // A slot without a yaw bone does not aim at all, and its pitch bone is then ignored
            // too.
            if (m_rotationRoot == null)
            {
                return;
            }

            // Works in the yaw bone's parent space so that yaw becomes a rotation about that
            // space's up axis; the yaw bone must have a parent.
            var worldToLocalMatrix = m_rotationRoot.transform.parent.worldToLocalMatrix;
            var localTargetPosition = worldToLocalMatrix.MultiplyPoint(m_targetPosition); // 目标在枪支坐标下的位置
            // Dropping y leaves only the horizontal heading to the target, which is used for the
            // yaw step.
            var localDirTarget = new Vector3(localTargetPosition.x, 0, localTargetPosition.z);

            var curDirLocalRotation = m_rotationRoot.transform.localRotation;

            var curDir = curDirLocalRotation * Vector3.forward;
            var rotationOffset = Quaternion.FromToRotation(curDir, localDirTarget);
            rotationOffset.ToAngleAxis(out var rotationOffsetAngle, out var rotationOffsetAxis);
            // 将角度转换到-180到180之间
            if (rotationOffsetAngle > 180)
            {
                rotationOffsetAngle -= 360;
            }

            // 计算转向角度，假设在delayTime内，转向增加了m_rotationSpeed * delayTime
            var rotationAngle = delayTime * m_rotationSpeed;

            // 如果转过去会超过真实转过去的角度，则直接转到正对的角度
            if (rotationAngle > Math.Abs(rotationOffsetAngle))
            {
                rotationAngle = Math.Abs(rotationOffsetAngle);
            }

            // 根据叉乘的结果，添加旋转方向，限制旋转角度
            rotationAngle *= Math.Sign(rotationOffsetAxis.y) * Math.Sign(rotationOffsetAngle);
            // Pre-multiplying applies the step about the parent's up axis rather than the bone's
            // own; e.g. a speed of 360 and a delay of 0.02 allow 7.2 degrees, or less if the
            // remaining offset is smaller.
            m_rotationRoot.transform.localRotation = Quaternion.AngleAxis(rotationAngle, Vector3.up) * curDirLocalRotation;

            // 更新完转向角度之后，开始更新炮管的俯仰角度
            if (m_pitchRoot == null)
            {
                return;
            }

            // The angle between the horizontal heading and the full target direction is the
            // elevation; it comes out unsigned, so the target's height supplies the sign, positive
            // above.
            var pitchRotationOffset = Quaternion.FromToRotation(localDirTarget, localTargetPosition);
            pitchRotationOffset.ToAngleAxis(out var pitchRotationAngle, out var pitchRotationAxis);
            pitchRotationAngle *= Math.Sign(localTargetPosition.y);

            // 炮管目标俯仰角度
            if (pitchRotationAngle > m_pitchMaxDegree)
            {
                pitchRotationAngle = m_pitchMaxDegree;
            }
            if (pitchRotationAngle < m_pitchMinDegree)
            {
                pitchRotationAngle = m_pitchMinDegree;
            }

            var curPitchLocalRotation = m_pitchRoot.transform.localRotation;
            // Unity reports eulerAngles.x in 0 to 360 with positive values tilting the barrel
            // down; ConvertDegree turns it into the same up-positive scale as the target angle.
            var curAngle = curPitchLocalRotation.eulerAngles;
            var x = curAngle.x;
            x = ConvertDegree(x);
            var targetPitchAngle = pitchRotationAngle;
            var pitchspeedangle = delayTime * m_pitchSpeed;
            // This is the current elevation minus the target, e.g. current 10 up and target 30 up
            // give -20, and rotating by a negative angle about the local right axis raises the
            // barrel.
            var minAngle = x - targetPitchAngle;

            if (pitchspeedangle > Math.Abs(minAngle))
            {
                pitchspeedangle = Math.Abs(minAngle);
            }
            // Rotate works in the bone's local space, and the step is capped at the remaining
            // difference so it never passes the target.
            m_pitchRoot.transform.Rotate(Vector3.right, pitchspeedangle * Math.Sign(minAngle));
        }

        // 通过范围-180到180的角度偏移
        private float ConvertDegree(float degree)
        {
            // For example, 330 becomes 30 and 30 becomes -30, so Unity's down-positive x angle
            // becomes up-positive within -180 to 180.
            if (degree > 180 && degree < 360)
            {
                return (360 - degree);
            }
            else
            {
                degree = -degree;
                return degree;
            }
        }

        private void CreateFakeShootPointList(GameObject shootPoint, int unitCount)
        {
            // Repeats the given object unitCount times so every unit fires from it; a count of
            // zero or less yields an empty list.
            ShootPointList = new List<GameObject>();
            for (var i = 0; i < unitCount; i++)
            {
                ShootPointList.Add(shootPoint);
            }
        }

        public GameObject Root => m_root;

        /// <summary>
        /// Some initializers assign a descriptor's own list here, so changing it through this
        /// property can change the descriptor's list as well.
        /// </summary>
        public List<GameObject> ShootPointList
        {
            get => m_shootPointList;
            set => m_shootPointList = value;
        }
    }
}
