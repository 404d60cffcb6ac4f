/*
 * Packs a launch's destination target as its object ID, or 0 when there is none, together with its
 * charge time.
 */
namespace EllaLio.ProjectX.Common
{
    public struct StructProcessEquipLaunchBase
    {
        private uint m_destTarget;
        private ushort m_chargeTime;

        public StructProcessEquipLaunchBase(ILBSpaceTarget target, ushort chargeTime)
        {
            if (target != null)
            {
                this.m_destTarget = target.GetObjectId();
            }
            else
            {
                this.m_destTarget = 0;
            }

            this.m_chargeTime = chargeTime;
        }

        public uint GetDestTarget()
        {
            return this.m_destTarget;
        }

        public ushort GetChargeTime()
        {
            return this.m_chargeTime;
        }
    }
}
