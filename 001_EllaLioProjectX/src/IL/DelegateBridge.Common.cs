/*
 * Each shape here puts its arguments into a new object array, with the instance first where there
 * is one, and returns the replacement's value converted by Invoke<T>.
 */
namespace IL
{
    /// <summary>
    /// The call shapes that return common logic types (see DelegateBridge.cs).
    /// </summary>
    public partial class DelegateBridge
    {
        /// <summary>
        /// Neither argument is an instance object. The double and the Vector3D are boxed into slots
        /// 0 and 1, the same inputs Imp1484 takes to return a Vector3D.
        /// </summary>
        public global::EllaLio.ProjectX.Common.SpaceGrideIndex __Gen_Delegate_Imp1483(double p0, global::Dest.Math.Vector3D p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.SpaceGrideIndex>(new object[] { p0, p1 });
        }

        public global::EllaLio.ProjectX.Common.DelegateMissionInvadeInfo __Gen_Delegate_Imp1529(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.DelegateMissionInvadeInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.DelegateMissionInvadeEventInfo __Gen_Delegate_Imp1531(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.DelegateMissionInvadeEventInfo>(new object[] { p0 });
        }

        /// <summary>
        /// A null from the replacement reaches the caller as null, not as an empty list.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.DelegateMissionInvadeEventInfo> __Gen_Delegate_Imp1533(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.DelegateMissionInvadeEventInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.DelegateMissionInfo __Gen_Delegate_Imp1535(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.DelegateMissionInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.NpcCaptainSimpleDynamicInfo __Gen_Delegate_Imp1539(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.NpcCaptainSimpleDynamicInfo>(new object[] { p0 });
        }
    }
}
