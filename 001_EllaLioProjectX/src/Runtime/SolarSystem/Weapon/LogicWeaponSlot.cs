using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem.Weapon
{
    /// <summary>
    /// One weapon slot of the ship's logic and the real mounts that show it (a slot may be shown
    /// by several mounts, e.g. one on each side).
    /// </summary>
    public class LogicWeaponSlot
    {
        public int LogicWeaponSlotIndex;
        public List<RealWeaponSlot> RealWeaponSlotList = new List<RealWeaponSlot>();

        /// <summary>
        /// The launch point of the shootIndex-th unit fired from this slot, taken from the mount
        /// facing the target best (its root nearest the target); null when the slot has no mount
        /// with launch points.
        /// </summary>
        public Transform GetLaunchLocationGameObject(int shootIndex, Vector3 targetPosition)
        {
            RealWeaponSlot bestSlot = null;
            float bestDistance = float.MaxValue;
            foreach (RealWeaponSlot realSlot in RealWeaponSlotList)
            {
                if (realSlot == null || realSlot.Root == null || realSlot.ShootPointList == null || realSlot.ShootPointList.Count == 0)
                {
                    continue;
                }
                float distance = (realSlot.Root.transform.position - targetPosition).sqrMagnitude;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    bestSlot = realSlot;
                }
            }
            if (bestSlot == null)
            {
                return null;
            }
            // The mount turns to the target; each shot starts the turn again from its pose.
            bestSlot.m_targetPosition = targetPosition;
            GameObject shootPoint = bestSlot.ShootPointList[Mathf.Abs(shootIndex) % bestSlot.ShootPointList.Count];
            return shootPoint != null ? shootPoint.transform : bestSlot.Root.transform;
        }
    }
}
