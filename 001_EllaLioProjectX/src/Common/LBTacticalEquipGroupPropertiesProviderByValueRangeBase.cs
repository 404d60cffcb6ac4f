using System;
using Dest.Math;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tactical equip whose global properties grow or shrink with one measured value (speed,
    /// energy, shield, target distance ...). The equip config parameters give the range, in the
    /// same order as the local-target-count provider: 0 value at the low end, 1 factor there,
    /// 2 value at the high end, 3 factor there, 4 factor below the range, 5 factor above it.
    /// Inside the range the factor is interpolated: low 100 (factor 1) and high 300 (factor 2)
    /// give 1.5 at 200.
    /// </summary>
    [Serializable]
    public abstract class LBTacticalEquipGroupPropertiesProviderByValueRangeBase : LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase
    {
        protected float m_valueMin;
        protected float m_factor4ValueMin;
        protected float m_valueMax;
        protected float m_factor4ValueMax;
        protected float m_factor4LessThanMin;
        protected float m_factor4MoreThanMax;

        protected LBTacticalEquipGroupPropertiesProviderByValueRangeBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            if (m_confInfo.Params.Count >= 6)
            {
                m_valueMin = m_confInfo.Params[0].Value;
                m_factor4ValueMin = m_confInfo.Params[1].Value;
                m_valueMax = m_confInfo.Params[2].Value;
                m_factor4ValueMax = m_confInfo.Params[3].Value;
                m_factor4LessThanMin = m_confInfo.Params[4].Value;
                m_factor4MoreThanMax = m_confInfo.Params[5].Value;
            }
            else
            {
                CommonLogHelper.LogImp.ErrorLog(false, "{0}.PostInitialize failed, m_confInfo.Params.Count < 6", GetType().Name);
            }
        }

        /// <summary>
        /// The value the factor follows; target is the ship's current target, if the value needs
        /// one. Returns false when there is nothing to measure (no target, for example).
        /// </summary>
        protected abstract bool TryGetMeasuredValue(ILBSpaceTarget target, out float value);

        public override float GetModifyFactor(ILBSpaceTarget target = null)
        {
            float value;
            if (!TryGetMeasuredValue(target, out value) || value < m_valueMin)
            {
                return m_factor4LessThanMin;
            }
            if (value > m_valueMax)
            {
                return m_factor4MoreThanMax;
            }
            if (m_valueMax <= m_valueMin)
            {
                return m_factor4ValueMax;
            }
            double amount = (value - m_valueMin) / (double)(m_valueMax - m_valueMin);
            return (float)Mathex.LerpUnclamped(m_factor4ValueMin, m_factor4ValueMax, amount);
        }

        /// <summary>
        /// Every global property of the equip is scaled by the current factor; a negative factor
        /// counts as 0, so a property is reduced to nothing at most, never turned around.
        /// </summary>
        protected override bool GetPropertiesByIdAdd_(PropertiesId propertiesId, out float result, object ctx)
        {
            if (!m_globalPropertiesInfoDict.TryGetValue((int)propertiesId, out result))
            {
                return false;
            }
            result *= Math.Max(0f, GetModifyFactor(ctx as ILBSpaceTarget));
            return true;
        }

        protected float GetOwnerSpeed()
        {
            return GetSpeed(m_ownerShip);
        }

        protected static float GetSpeed(ILBSpaceTarget target)
        {
            ILBInSpaceShip ship = target as ILBInSpaceShip;
            if (ship == null)
            {
                return 0f;
            }
            Vector3D location;
            Quaternion rotation;
            Vector4D velocity;
            ship.GetLBSpaceObject().GetPose(out location, out rotation, out velocity);
            return (float)((Vector3D)velocity).magnitude;
        }
    }
}
