using System;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// Bits of a stored item's flag word. The low bits are the item's suspend reasons
    /// (ItemSuspendReason); the freezing bit is the same bit as ItemSuspendReason.Freezing.
    /// </summary>
    [Flags]
    public enum StoreItemFlag : uint
    {
        StoreItemFlag_FreezingItem = 0x10,
    }
}
