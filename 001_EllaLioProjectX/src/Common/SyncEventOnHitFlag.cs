/*
 * Byte-sized hit flags with one bit each, so they can be combined; for example, isHit | isCritical
 * is 0x03.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Flags]
    public enum SyncEventOnHitFlag : byte
    {
        isHit = 0x01,
        isCritical = 0x02,
        isOnShield = 0x04,
        isOnArmor = 0x08,
        isOnShieldEx = 0x10,
        isOnArmorEx = 0x20,
    }
}
