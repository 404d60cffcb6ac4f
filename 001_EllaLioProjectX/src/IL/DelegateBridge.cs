using System.Reflection;
using System.Runtime.ExceptionServices;
using ILRuntime.CLR.Utils;

namespace IL
{
    /// <summary>
    /// The hotfix of one game method. The hotfix runtime (wxb.hotMgr) makes one from the replacing
    /// method of the hotfix assembly and puts it in the game class's static __Hotfix_ field; with
    /// no hotfix loaded that field stays null and the method runs its own body.
    /// Each __Gen_Delegate_ImpN is one call shape (the instance first, then the method's arguments)
    /// that calls the replacement and returns its result as the game method's type.
    /// </summary>
    public class DelegateBridge
    {
        private readonly MethodInfo m_method;

        public DelegateBridge(MethodInfo method)
        {
            m_method = method;
        }

        /// <summary>The replacing method from the hotfix assembly.</summary>
        public MethodInfo Method
        {
            get { return m_method; }
        }

        private object Invoke(object[] args)
        {
            try
            {
                return m_method.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                // The replacement's own exception reaches the game code, as a direct call would.
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                throw;
            }
        }

        private T Invoke<T>(object[] args)
        {
            return Convert<T>(Invoke(args));
        }

        /// <summary>The value a ref or out parameter has after the replacement ran.</summary>
        private static T Arg<T>(object[] args, int index)
        {
            return Convert<T>(args[index]);
        }

        private static T Convert<T>(object value)
        {
            value = typeof(T).CheckCLRTypes(value);
            return value == null ? default(T) : (T)value;
        }

        public void __Gen_Delegate_Imp1(object p0)
        {
            Invoke(new object[] { p0 });
        }

        public global::UnityEngine.Camera __Gen_Delegate_Imp2(object p0)
        {
            return Invoke<global::UnityEngine.Camera>(new object[] { p0 });
        }

        public float __Gen_Delegate_Imp3(object p0)
        {
            return Invoke<float>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp5(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public float __Gen_Delegate_Imp7(object p0, object p1)
        {
            return Invoke<float>(new object[] { p0, p1 });
        }

        public bool __Gen_Delegate_Imp9(object p0)
        {
            return Invoke<bool>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp12(object p0, object p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp15(object p0, string p1, float p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public bool __Gen_Delegate_Imp16(object p0, object p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp18(object p0, bool p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp26(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp29(object p0, float p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp31(object p0, int p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public string __Gen_Delegate_Imp33(object p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp37(object p0, object p1, object p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public bool __Gen_Delegate_Imp43(object p0, global::EllaLio.ZendaNex.Runtime.UI.UIIntent p1, global::System.Action<bool> p2)
        {
            return Invoke<bool>(new object[] { p0, p1, p2 });
        }

        public string __Gen_Delegate_Imp44(object p0, string p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.List<string> __Gen_Delegate_Imp58(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<string>>(new object[] { p0 });
        }

        public int __Gen_Delegate_Imp69(object p0)
        {
            return Invoke<int>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp73(object p0, bool p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp74(object p0, bool p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public string __Gen_Delegate_Imp91()
        {
            return Invoke<string>(new object[0]);
        }

        public void __Gen_Delegate_Imp94(object p0, global::System.DateTime p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public global::System.DateTime __Gen_Delegate_Imp95(object p0)
        {
            return Invoke<global::System.DateTime>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp99(object p0, int p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp101(object p0, object p1, int p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp102(object p0, ushort p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public ushort __Gen_Delegate_Imp103(object p0)
        {
            return Invoke<ushort>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp104(object p0, global::System.Runtime.Serialization.StreamingContext p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public int __Gen_Delegate_Imp120(object p0, object p1)
        {
            return Invoke<int>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp125(object p0, object p1, object p2, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p3, bool p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public bool __Gen_Delegate_Imp158(object p0, int p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp164(object p0, object p1, ulong p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp185(object p0, uint p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp186(object p0, uint p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp207(object p0, global::System.Action p1, bool p2, bool p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp209(object p0, double p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp210(object p0, int p1, int p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public double __Gen_Delegate_Imp217(object p0)
        {
            return Invoke<double>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp238(object p0, int p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp239(object p0, global::UnityEngine.Vector2 p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp247(object p0, int p1, object p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp253(object p0, global::UnityEngine.RectTransform p1, global::UnityEngine.Vector2 p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public global::UnityEngine.RectTransform __Gen_Delegate_Imp257(object p0)
        {
            return Invoke<global::UnityEngine.RectTransform>(new object[] { p0 });
        }

        public bool __Gen_Delegate_Imp262()
        {
            return Invoke<bool>(new object[0]);
        }

        public void __Gen_Delegate_Imp264(object p0, object p1, long p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp273(object p0, object p1, global::System.DateTime p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp289(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp304(object p0, object p1, int p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp311(object p0, ulong p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp312(object p0, int[] p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public global::System.Collections.IEnumerable __Gen_Delegate_Imp346(object p0)
        {
            return Invoke<global::System.Collections.IEnumerable>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.RankType __Gen_Delegate_Imp972(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.RankType>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.SubRankType __Gen_Delegate_Imp974(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.SubRankType>(new object[] { p0 });
        }

        public global::System.Collections.Generic.List<int> __Gen_Delegate_Imp983(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<int>>(new object[] { p0 });
        }

        public uint __Gen_Delegate_Imp1000(object p0)
        {
            return Invoke<uint>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.GrandFaction __Gen_Delegate_Imp1012(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.GrandFaction>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp1013(object p0, global::EllaLio.ConfigData.GrandFaction p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp1171(object p0, global::EllaLio.ConfigData.QuestType p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public global::EllaLio.ConfigData.EquipType __Gen_Delegate_Imp1187(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.EquipType>(new object[] { p0 });
        }

        public ulong __Gen_Delegate_Imp1235(object p0)
        {
            return Invoke<ulong>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp1293(int p0)
        {
            Invoke(new object[] { p0 });
        }

        public uint __Gen_Delegate_Imp1317(object p0, object p1)
        {
            return Invoke<uint>(new object[] { p0, p1 });
        }

        public object __Gen_Delegate_Imp1322(object p0, global::EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo p1)
        {
            return Invoke<object>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp1347(object p0, uint p1, string p2, global::EllaLio.ProjectX.Common.AllianceLogoInfo p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp1362(object p0, uint p1, int p2, string p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public object __Gen_Delegate_Imp1403(object p0)
        {
            return Invoke<object>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp1412(object p0, int p1, ulong p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public bool __Gen_Delegate_Imp1414(object p0, ulong p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public bool __Gen_Delegate_Imp1444(object p0, uint p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp1448(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp1449(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp1450(object p0, uint p1, ulong p2, float p3, global::EllaLio.ConfigData.BufType p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp1451(object p0, global::EllaLio.ProjectX.Common.TargetNoticeType p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp1452(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp1453(object p0, object p1, global::Dest.Math.Vector3D p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp1454(object p0, double p1, uint p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp1455(object p0, global::EllaLio.ProjectX.Common.NpcShipAnimEffectType p1, uint p2, uint p3, int p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp1458(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp1459(object p0, bool p1, float p2, int p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp1460(object p0, int p1, int p2, bool p3, uint p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp1461(object p0, float p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp1465(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp1466(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public global::Dest.Math.Vector3D __Gen_Delegate_Imp1484(double p0, global::Dest.Math.Vector3D p1)
        {
            return Invoke<global::Dest.Math.Vector3D>(new object[] { p0, p1 });
        }

        public global::Dest.Math.Vector3D __Gen_Delegate_Imp1485(double p0, object p1)
        {
            return Invoke<global::Dest.Math.Vector3D>(new object[] { p0, p1 });
        }

        public string __Gen_Delegate_Imp1486(int p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IDFRFilterResultItem> __Gen_Delegate_Imp1487(object p0, global::EllaLio.ProjectX.Common.IDFRDataFilter p1, global::System.Collections.Generic.IComparer<global::EllaLio.ProjectX.Common.IDFRFilterResultItem> p2, int p3, int p4)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IDFRFilterResultItem>>(new object[] { p0, p1, p2, p3, p4 });
        }

        public global::EllaLio.ProjectX.Common.IDFRDataItem __Gen_Delegate_Imp1488(object p0, ulong p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IDFRDataItem>(new object[] { p0, p1 });
        }

        public bool __Gen_Delegate_Imp1494(object p0, global::System.DateTime p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public string __Gen_Delegate_Imp1518(global::EllaLio.ConfigData.GrandFaction p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        public string __Gen_Delegate_Imp1519(global::EllaLio.ConfigData.WeaponCategory p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        public string __Gen_Delegate_Imp1520(object p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProSignalInfo __Gen_Delegate_Imp1522(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProSignalInfo>(new object[] { p0 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.PlayerSimpleInfo> __Gen_Delegate_Imp1523(global::System.Collections.Generic.List<global::EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo> p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.PlayerSimpleInfo>>(new object[] { p0 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo> __Gen_Delegate_Imp1524(global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.PlayerSimpleInfo> p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.PlayerSimpleInfo __Gen_Delegate_Imp1525(global::EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.PlayerSimpleInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo __Gen_Delegate_Imp1526(global::EllaLio.ProjectX.Common.PlayerSimpleInfo p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProPVPSignalInfo __Gen_Delegate_Imp1527(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProPVPSignalInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeInfo __Gen_Delegate_Imp1530(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo __Gen_Delegate_Imp1532(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo>(new object[] { p0 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo> __Gen_Delegate_Imp1534(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProDelegateMissionInfo __Gen_Delegate_Imp1536(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProIdLevelInfo __Gen_Delegate_Imp1537(global::EllaLio.ProjectX.Common.IdLevelInfo p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProIdLevelInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.IdLevelInfo __Gen_Delegate_Imp1538(global::EllaLio.ProjectX.Protocol.ProIdLevelInfo p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IdLevelInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProHiredCaptainSimpleDynamicInfo __Gen_Delegate_Imp1540(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProHiredCaptainSimpleDynamicInfo>(new object[] { p0 });
        }

        public string __Gen_Delegate_Imp1643(object p0, int p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        public global::EllaLio.ProjectX.Common.PlayerSimplestInfo __Gen_Delegate_Imp1668(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.PlayerSimplestInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.GuildFlagShipHangarBasicInfo __Gen_Delegate_Imp1699(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.GuildFlagShipHangarBasicInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.GuildStaticFlagShipInstanceInfo __Gen_Delegate_Imp1701(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.GuildStaticFlagShipInstanceInfo>(new object[] { p0 });
        }

        public int __Gen_Delegate_Imp1716(int p0)
        {
            return Invoke<int>(new object[] { p0 });
        }

        public int __Gen_Delegate_Imp1816(object p0, object p1, object p2)
        {
            return Invoke<int>(new object[] { p0, p1, p2 });
        }

        public global::System.Collections.Generic.List<uint> __Gen_Delegate_Imp1912(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<uint>>(new object[] { p0 });
        }

        public bool __Gen_Delegate_Imp2216(object p0, object p1, out float p2)
        {
            object[] args = new object[] { p0, p1, null };
            bool result = Invoke<bool>(args);
            p2 = Arg<float>(args, 2);
            return result;
        }

        public bool __Gen_Delegate_Imp2218(object p0, out int p1)
        {
            object[] args = new object[] { p0, null };
            bool result = Invoke<bool>(args);
            p1 = Arg<int>(args, 1);
            return result;
        }

        public void __Gen_Delegate_Imp2227(object p0, global::System.DateTime p1, string p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public bool __Gen_Delegate_Imp2236(object p0, ulong p1, out int p2)
        {
            object[] args = new object[] { p0, p1, null };
            bool result = Invoke<bool>(args);
            p2 = Arg<int>(args, 2);
            return result;
        }

        public void __Gen_Delegate_Imp2237(object p0, ulong p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp2254(object p0, object p1, object p2, object p3, object p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public bool __Gen_Delegate_Imp2277(object p0, global::EllaLio.ConfigData.SystemFuncType p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp2278(object p0, global::EllaLio.ConfigData.SystemFuncType p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public bool __Gen_Delegate_Imp2294(object p0, string p1, ulong p2, out int p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<int>(args, 3);
            return result;
        }

        public void __Gen_Delegate_Imp2299(object p0, global::EllaLio.ConfigData.GuildAllianceLanguageType p1, global::EllaLio.ProjectX.Common.GuildJoinPolicy p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp2371(object p0, ulong p1, int p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public float __Gen_Delegate_Imp2468(int p0)
        {
            return Invoke<float>(new object[] { p0 });
        }

        public bool __Gen_Delegate_Imp2481(object p0, ulong p1, int p2, out int p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<int>(args, 3);
            return result;
        }

        public bool __Gen_Delegate_Imp2489(object p0, object p1, int p2, bool p3, bool p4)
        {
            return Invoke<bool>(new object[] { p0, p1, p2, p3, p4 });
        }

        public global::EllaLio.ProjectX.Common.ItemSuspendReason __Gen_Delegate_Imp2490(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.ItemSuspendReason>(new object[] { p0 });
        }

        public ulong __Gen_Delegate_Imp2491(object p0, int p1)
        {
            return Invoke<ulong>(new object[] { p0, p1 });
        }

        public object __Gen_Delegate_Imp2492(int p0, object p1)
        {
            return Invoke<object>(new object[] { p0, p1 });
        }

        public ulong __Gen_Delegate_Imp2493(object p0, long p1)
        {
            return Invoke<ulong>(new object[] { p0, p1 });
        }

        public ulong __Gen_Delegate_Imp2494(object p0, int p1, int p2)
        {
            return Invoke<ulong>(new object[] { p0, p1, p2 });
        }

        public float __Gen_Delegate_Imp2495(int p0, object p1, int p2)
        {
            return Invoke<float>(new object[] { p0, p1, p2 });
        }

        public bool __Gen_Delegate_Imp2496(int p0, object p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp2613(object p0, global::EllaLio.ProjectX.Common.ShipDestroyState p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public int __Gen_Delegate_Imp2643(object p0, object p1, bool p2, bool p3)
        {
            return Invoke<int>(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp2665(object p0, uint p1, uint p2, object p3, object p4, object p5, int p6, global::EllaLio.ConfigData.EquipType p7, object p8)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8 });
        }

        public void __Gen_Delegate_Imp2666(object p0, uint p1, uint p2, object p3, object p4, int p5, object p6)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6 });
        }

        public void __Gen_Delegate_Imp2670(object p0, uint p1, uint p2, global::EllaLio.ProjectX.Common.LBSpaceProcessType p3, object p4, object p5, object p6, int p7, global::EllaLio.ConfigData.EquipType p8, object p9)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 });
        }

        public void __Gen_Delegate_Imp2683(object p0, uint p1, uint p2, uint p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp2686(object p0, uint p1, uint p2, global::EllaLio.ProjectX.Common.GuildFleetInfo p3, global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo> p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public float __Gen_Delegate_Imp2724(object p0, float p1, float p2)
        {
            return Invoke<float>(new object[] { p0, p1, p2 });
        }

        public float __Gen_Delegate_Imp2725(object p0, float? p1, float p2)
        {
            return Invoke<float>(new object[] { p0, p1, p2 });
        }

        public bool __Gen_Delegate_Imp2726(object p0, object p1, object p2, out float p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<float>(args, 3);
            return result;
        }

        public bool __Gen_Delegate_Imp2727(global::EllaLio.ConfigData.EquipType p0, object p1, out float p2, float p3, float p4, float p5, float p6, float p7, float p8, float p9)
        {
            object[] args = new object[] { p0, p1, null, p3, p4, p5, p6, p7, p8, p9 };
            bool result = Invoke<bool>(args);
            p2 = Arg<float>(args, 2);
            return result;
        }

        public bool __Gen_Delegate_Imp2728(object p0, object p1, object p2, object p3, out float p4)
        {
            object[] args = new object[] { p0, p1, p2, p3, null };
            bool result = Invoke<bool>(args);
            p4 = Arg<float>(args, 4);
            return result;
        }

        public bool __Gen_Delegate_Imp2759(object p0, object p1, out float p2, object p3)
        {
            object[] args = new object[] { p0, p1, null, p3 };
            bool result = Invoke<bool>(args);
            p2 = Arg<float>(args, 2);
            return result;
        }

        public bool __Gen_Delegate_Imp2760(object p0, object p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp2761(object p0, ref float p1)
        {
            object[] args = new object[] { p0, p1 };
            Invoke(args);
            p1 = Arg<float>(args, 1);
        }

        public float __Gen_Delegate_Imp2846(object p0, global::EllaLio.ConfigData.WeaponCategory p1, int p2, int p3)
        {
            return Invoke<float>(new object[] { p0, p1, p2, p3 });
        }

        public float __Gen_Delegate_Imp2847(object p0, global::EllaLio.ConfigData.WeaponCategory p1, int p2)
        {
            return Invoke<float>(new object[] { p0, p1, p2 });
        }

        public float __Gen_Delegate_Imp2848(object p0, global::EllaLio.ConfigData.WeaponCategory p1)
        {
            return Invoke<float>(new object[] { p0, p1 });
        }

        public ushort __Gen_Delegate_Imp2849(int p0)
        {
            return Invoke<ushort>(new object[] { p0 });
        }

        public uint __Gen_Delegate_Imp2850(object p0, global::EllaLio.ConfigData.WeaponCategory p1)
        {
            return Invoke<uint>(new object[] { p0, p1 });
        }

        public global::EllaLio.ProjectX.Common.ScanProbeType __Gen_Delegate_Imp2851(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.ScanProbeType>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp2886(object p0, int p1, int p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp2932(string p0, global::EllaLio.ProjectX.Common.ChatChannel p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp2942(object p0, ulong p1, string p2, global::System.Collections.Generic.List<uint> p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp3043(object p0, ulong p1, out uint p2, out uint p3)
        {
            object[] args = new object[] { p0, p1, null, null };
            Invoke(args);
            p2 = Arg<uint>(args, 2);
            p3 = Arg<uint>(args, 3);
        }

        public global::EllaLio.ProjectX.Common.GuildFleetInfo __Gen_Delegate_Imp3044(object p0, ulong p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.GuildFleetInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo> __Gen_Delegate_Imp3045(object p0, ulong p1)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo>>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp3046(object p0, ulong p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp3047(object p0, ulong p1, string p2, global::EllaLio.ConfigData.FleetPosition p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public bool __Gen_Delegate_Imp3048(object p0, ulong p1, bool p2, out int p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<int>(args, 3);
            return result;
        }

        public bool __Gen_Delegate_Imp3049(object p0, ulong p1, object p2, out int p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<int>(args, 3);
            return result;
        }

        public bool __Gen_Delegate_Imp3050(object p0, ulong p1, string p2, global::System.Collections.Generic.List<uint> p3, out int p4)
        {
            object[] args = new object[] { p0, p1, p2, p3, null };
            bool result = Invoke<bool>(args);
            p4 = Arg<int>(args, 4);
            return result;
        }

        public bool __Gen_Delegate_Imp3051(object p0, ulong p1, string p2, global::EllaLio.ConfigData.FleetPosition p3, out int p4)
        {
            object[] args = new object[] { p0, p1, p2, p3, null };
            bool result = Invoke<bool>(args);
            p4 = Arg<int>(args, 4);
            return result;
        }

        public uint __Gen_Delegate_Imp3073(object p0, int p1, out bool p2)
        {
            object[] args = new object[] { p0, p1, null };
            uint result = Invoke<uint>(args);
            p2 = Arg<bool>(args, 2);
            return result;
        }

        public global::EllaLio.ProjectX.Protocol.PlayerInfoInitReq __Gen_Delegate_Imp3307(object p0, bool p1)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.PlayerInfoInitReq>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp3349(object p0, global::EllaLio.ConfigData.GuildAllianceLanguageType p1, global::EllaLio.ProjectX.Common.GuildJoinPolicy p2, string p3, string p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public object __Gen_Delegate_Imp3473(object p0, object p1, uint p2)
        {
            return Invoke<object>(new object[] { p0, p1, p2 });
        }

        public object __Gen_Delegate_Imp3474(object p0, object p1, uint p2, global::EllaLio.ProjectX.Protocol.ProVectorDouble p3, global::EllaLio.ProjectX.Protocol.ProVectorDouble p4, object p5, global::EllaLio.ProjectX.Common.IPlayerInfoProvider p6, global::EllaLio.ProjectX.Common.ShipGuildInfo p7)
        {
            return Invoke<object>(new object[] { p0, p1, p2, p3, p4, p5, p6, p7 });
        }

        public object __Gen_Delegate_Imp3475(object p0, object p1, uint p2, global::EllaLio.ProjectX.Protocol.ProVectorDouble p3, global::EllaLio.ProjectX.Protocol.ProVectorDouble p4, object p5, global::EllaLio.ProjectX.Common.IPlayerInfoProvider p6, global::EllaLio.ProjectX.Common.ShipGuildInfo p7)
        {
            return Invoke<object>(new object[] { p0, p1, p2, p3, p4, p5, p6, p7 });
        }

        public object __Gen_Delegate_Imp3476(object p0, global::EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo p1, uint p2)
        {
            return Invoke<object>(new object[] { p0, p1, p2 });
        }

        public object __Gen_Delegate_Imp3477(object p0, global::EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo p1)
        {
            return Invoke<object>(new object[] { p0, p1 });
        }

        public object __Gen_Delegate_Imp3478(object p0, global::EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo p1)
        {
            return Invoke<object>(new object[] { p0, p1 });
        }

        public object __Gen_Delegate_Imp3479(object p0, global::EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo p1, uint p2)
        {
            return Invoke<object>(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp3518(object p0, object p1, global::EllaLio.ConfigData.GuildJobType p2, bool p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp3519(object p0, object p1, long p2, long p3, long p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp3589(object p0, global::EllaLio.ProjectX.Common.ScanProbeType p1, int p2, global::System.DateTime p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp3592(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp3593(object p0, int p1, object p2, ulong p3, int p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp3616(object p0, global::UnityEngine.Vector3 p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public global::Dest.Math.Vector3D __Gen_Delegate_Imp3643(object p0, global::Dest.Math.Vector3D p1, int p2)
        {
            return Invoke<global::Dest.Math.Vector3D>(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp3686(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp3910(object p0, int p1, uint p2, int p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public bool __Gen_Delegate_Imp3933(object p0, object p1, global::EllaLio.ProjectX.Common.TargetListViewState p2, object p3)
        {
            return Invoke<bool>(new object[] { p0, p1, p2, p3 });
        }

        public bool __Gen_Delegate_Imp3934(object p0, object p1, uint p2)
        {
            return Invoke<bool>(new object[] { p0, p1, p2 });
        }

        public bool __Gen_Delegate_Imp3935(object p0, object p1, object p2)
        {
            return Invoke<bool>(new object[] { p0, p1, p2 });
        }

        public global::EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo __Gen_Delegate_Imp4005(object p0, string p1)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp4006(object p0, float p1, string p2, bool p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp4014(object p0, object p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp4104(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp4105(object p0, object p1, int p2, global::UnityEngine.Vector3 p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public bool __Gen_Delegate_Imp4107(object p0, object p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public int __Gen_Delegate_Imp4108(object p0, object p1, object p2)
        {
            return Invoke<int>(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp4109(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp4110(object p0, object p1, global::UnityEngine.Vector3 p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp4111(object p0, object p1, int p2, bool p3, object p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp4155(object p0, int p1, object p2, float p3, int p4, long p5, string p6, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p7)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7 });
        }

        public void __Gen_Delegate_Imp4156(object p0, bool p1, bool p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp4171(object p0, global::System.Collections.Generic.List<global::EllaLio.ProjectX.Protocol.ProGuildSimplestInfo> p1, global::System.Collections.Generic.List<uint> p2, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p3, int p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp4173(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp4175(object p0, int p1, int p2, string p3, string p4, bool p5, bool p6, bool p7, bool p8, bool p9)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 });
        }

        public void __Gen_Delegate_Imp4176(object p0, object p1, int p2, string p3, string p4, bool p5, bool p6, bool p7, bool p8, bool p9)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 });
        }

        public void __Gen_Delegate_Imp4191(int p0, string p1, global::System.Action<bool> p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp4204(object p0, object p1, int p2, object p3, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public global::EllaLio.ZendaNex.Runtime.UI.UIProcess __Gen_Delegate_Imp4209(object p0, bool p1, bool p2, bool p3)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UIProcess>(new object[] { p0, p1, p2, p3 });
        }

        public global::EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo __Gen_Delegate_Imp4220(object p0, bool p1)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo>(new object[] { p0, p1 });
        }

        public string __Gen_Delegate_Imp4222(object p0, global::System.TimeSpan p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        public bool __Gen_Delegate_Imp4301(int p0, object p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public global::EllaLio.ZendaNex.Runtime.UI.UIProcess __Gen_Delegate_Imp4302(object p0, bool p1, bool p2, bool p3, global::EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode p4)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UIProcess>(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp4303(object p0, object p1, ulong p2, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public string __Gen_Delegate_Imp4398(int p0, string p1, object p2)
        {
            return Invoke<string>(new object[] { p0, p1, p2 });
        }

        public string __Gen_Delegate_Imp4399(int p0, object p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        public string __Gen_Delegate_Imp4400(global::EllaLio.ProjectX.Common.ChatChannel p0, string p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp4516(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp4517(object p0, object p1, int p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp4734(bool p0, global::System.Action<bool> p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp4753(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp4878(bool p0, bool p1, global::System.Action<bool> p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildBuildingInfo> __Gen_Delegate_Imp4879(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildBuildingInfo>>(new object[] { p0 });
        }

        public void __Gen_Delegate_Imp4890(object p0, string p1, string p2, string p3, bool p4, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p5, bool p6, bool p7, bool p8, bool p9, string p10, float p11)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11 });
        }

        public void __Gen_Delegate_Imp4891(object p0, global::UnityEngine.Sprite p1, string p2, string p3, bool p4, bool p5, string p6, float p7, bool p8, bool p9)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 });
        }

        public void __Gen_Delegate_Imp4892(object p0, global::EllaLio.ConfigData.CurrencyType p1, ulong p2, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp4977(object p0, global::UnityEngine.Vector2 p1, global::UnityEngine.Vector2 p2, global::UnityEngine.Camera p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp5028(object p0, ulong p1, int p2, ulong p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public void __Gen_Delegate_Imp5222(object p0, string p1, global::System.DateTime? p2, bool p3, global::System.DateTime? p4, global::System.DateTime? p5, bool p6, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p7)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7 });
        }

        public void __Gen_Delegate_Imp5311(global::EllaLio.ConfigData.SystemFuncDescType p0, global::System.Collections.Generic.List<string> p1, global::System.Action p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }
    }
}
