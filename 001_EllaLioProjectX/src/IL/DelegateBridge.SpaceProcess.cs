/*
 * Each shape here boxes its single instance argument into a one-slot array and returns the
 * replacement's value, cast to the source type the shape names.
 */
namespace IL
{
    /// <summary>
    /// The call shapes that return space process sources (see DelegateBridge.cs).
    /// </summary>
    public partial class DelegateBridge
    {
        public global::EllaLio.ProjectX.Common.ILBSpaceProcessEquipLaunchSource __Gen_Delegate_Imp2667(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.ILBSpaceProcessEquipLaunchSource>(new object[] { p0 });
        }

        /// <summary>
        /// Same one-slot layout as Imp2667 and Imp2669. Only the return type differs, and with it
        /// the cast that Convert applies.
        /// </summary>
        public global::EllaLio.ProjectX.Common.ILBSpaceProcessEquipChannelLaunchSource __Gen_Delegate_Imp2668(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.ILBSpaceProcessEquipChannelLaunchSource>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.ILBSpaceProcessEquipInvisibleLaunchSource __Gen_Delegate_Imp2669(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.ILBSpaceProcessEquipInvisibleLaunchSource>(new object[] { p0 });
        }
    }
}
