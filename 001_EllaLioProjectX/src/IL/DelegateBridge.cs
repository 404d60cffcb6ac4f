/*
 * Lets a game method run a hotfix replacement in its place through reflection. A numbered shape
 * packs its arguments into an object array, the private Invoke calls the static replacing method
 * with that array, and Convert turns the boxed result into the shape's return type. Out and ref
 * parameters use the same array: the shape puts null, or the current value, in their slot and
 * reads the slot back with Arg after the call, because reflection writes those values into the
 * array. Exceptions thrown inside the replacement are rethrown unwrapped. The shapes keep no state
 * between calls; only the session calls keep arguments, on a stack.
 */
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
    public partial class DelegateBridge
    {
        /// <summary>
        /// The replacing method. It is set in the constructor and never reassigned, so every shape
        /// of one bridge calls the same replacement.
        /// </summary>
        private readonly MethodInfo m_method;

        /// <summary>
        /// The MethodInfo is stored as given. A null one only fails when a shape runs: Invoke then
        /// throws a NullReferenceException, which the catch below does not handle.
        /// </summary>
        public DelegateBridge(MethodInfo method)
        {
            m_method = method;
        }

        /// <summary>The replacing method from the hotfix assembly.</summary>
        public MethodInfo Method
        {
            get { return m_method; }
        }

        /// <summary>
        /// Passes null as the target, so only a static replacing method can be called. The game
        /// method's instance reaches it as the first element of args. The array itself is handed to
        /// reflection, which is why the out and ref shapes can read their slots from it afterwards.
        /// </summary>
        private object Invoke(object[] args)
        {
            // Only TargetInvocationException is handled here. A wrong argument count
            // (TargetParameterCountException) or wrong argument types (ArgumentException) reach
            // the caller unchanged. A wrapper with no inner exception is rethrown itself.
            try
            {
                // A void replacement yields null here. The void shapes drop that value, and
                // Convert would turn it into default(T).
                return m_method.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                // The replacement's own exception reaches the game code, as a direct call would.
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                // Never runs, because Throw always throws. It lets the compiler see that this path
                // ends without falling off the end of the method.
                throw;
            }
        }

        /// <summary>
        /// Used by every shape that has a result. The out shapes call it first and read their slots
        /// afterwards, so the result is taken before the out values.
        /// </summary>
        private T Invoke<T>(object[] args)
        {
            return Convert<T>(Invoke(args));
        }

        /// <summary>The value a ref or out parameter has after the replacement ran.</summary>
        private static T Arg<T>(object[] args, int index)
        {
            // The index counts the instance as slot 0, so p2 in Imp2216 is read from index 2. A
            // slot that is still null after the call comes back as default(T), for example 0 for
            // an int.
            return Convert<T>(args[index]);
        }

        /// <summary>
        /// Shared by results, out values and InvokeSessionEndWithResult, so all three get the same
        /// null handling and the same cast.
        /// </summary>
        private static T Convert<T>(object value)
        {
            // ILRuntime's CheckCLRTypes is applied for type T first. The cast below therefore
            // works on the value it returns, not on the raw value from the replacement.
            value = typeof(T).CheckCLRTypes(value);
            // A null becomes default(T): null for a class, 0 for a number, false for a bool, and
            // the zero value for an enum or struct. A non-null value that is still not a T after
            // the check makes the cast throw InvalidCastException.
            return value == null ? default(T) : (T)value;
        }

        /// <summary>
        /// The simplest shape: only the instance goes in, and whatever the replacement returns is
        /// dropped.
        /// </summary>
        public void __Gen_Delegate_Imp1(object p0)
        {
            Invoke(new object[] { p0 });
        }

        /// <summary>
        /// A Camera result. A null from the replacement reaches the game method as null.
        /// </summary>
        public global::UnityEngine.Camera __Gen_Delegate_Imp2(object p0)
        {
            return Invoke<global::UnityEngine.Camera>(new object[] { p0 });
        }

        /// <summary>
        /// A float result. A null from the replacement, such as the null a void replacement yields,
        /// comes back as 0f through default(float) instead of throwing.
        /// </summary>
        public float __Gen_Delegate_Imp3(object p0)
        {
            return Invoke<float>(new object[] { p0 });
        }

        /// <summary>
        /// Slot 0 is the instance and slot 1 the argument. The replacement must declare two
        /// parameters of fitting types, or reflection rejects the call. Imp1449, Imp1452, Imp3686,
        /// Imp4173 and Imp4753 have this same parameter list under other numbers.
        /// </summary>
        public void __Gen_Delegate_Imp5(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// Imp5's two-object layout with a float result, which is converted the same way as Imp3's.
        /// </summary>
        public float __Gen_Delegate_Imp7(object p0, object p1)
        {
            return Invoke<float>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A bool result. Null maps to false, so a replacement that returns no value reads as false
        /// to the game method.
        /// </summary>
        public bool __Gen_Delegate_Imp9(object p0)
        {
            return Invoke<bool>(new object[] { p0 });
        }

        /// <summary>
        /// The bool p2 is boxed into slot 2, after the two objects.
        /// </summary>
        public void __Gen_Delegate_Imp12(object p0, object p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A null string stays null in slot 1, while the float is boxed into slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp15(object p0, string p1, float p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Two objects in, a bool out. The result gets the same null-to-false mapping as Imp9.
        /// </summary>
        public bool __Gen_Delegate_Imp16(object p0, object p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        /// <summary>
        /// The bool p1 is boxed into slot 1, right after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp18(object p0, bool p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// Three objects in slots 0 to 2, nothing returned. Imp289, Imp1458, Imp1465 and Imp1466
        /// take the same parameter list under other numbers.
        /// </summary>
        public void __Gen_Delegate_Imp26(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// The float p1 is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp29(object p0, float p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// The int p1 is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp31(object p0, int p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// A string result. A null stays null, since default(string) is null.
        /// </summary>
        public string __Gen_Delegate_Imp33(object p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        /// <summary>
        /// Four objects in slots 0 to 3, nothing returned.
        /// </summary>
        public void __Gen_Delegate_Imp37(object p0, object p1, object p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// The UIIntent and the Action&lt;bool&gt; go into the array as they are, so the
        /// replacement receives the caller's own callback delegate. The bool result maps null to
        /// false.
        /// </summary>
        public bool __Gen_Delegate_Imp43(object p0, global::EllaLio.ZendaNex.Runtime.UI.UIIntent p1, global::System.Action<bool> p2)
        {
            return Invoke<bool>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Takes a string after the instance and returns a string. Either one may be null without
        /// affecting the conversion.
        /// </summary>
        public string __Gen_Delegate_Imp44(object p0, string p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A List&lt;string&gt; result. A null from the replacement reaches the caller as null, not
        /// as an empty list.
        /// </summary>
        public global::System.Collections.Generic.List<string> __Gen_Delegate_Imp58(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<string>>(new object[] { p0 });
        }

        /// <summary>
        /// An int result. A null becomes 0.
        /// </summary>
        public int __Gen_Delegate_Imp69(object p0)
        {
            return Invoke<int>(new object[] { p0 });
        }

        /// <summary>
        /// The bool sits between the instance and the second object, in slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp73(object p0, bool p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Two bools, boxed into slots 1 and 2.
        /// </summary>
        public void __Gen_Delegate_Imp74(object p0, bool p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// An empty array is passed, so the replacement takes no parameters and gets no instance.
        /// Only its string result crosses back.
        /// </summary>
        public string __Gen_Delegate_Imp91()
        {
            return Invoke<string>(new object[0]);
        }

        /// <summary>
        /// The DateTime struct is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp94(object p0, global::System.DateTime p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// A null from the replacement becomes default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public global::System.DateTime __Gen_Delegate_Imp95(object p0)
        {
            return Invoke<global::System.DateTime>(new object[] { p0 });
        }

        /// <summary>
        /// The int is boxed into slot 1, and the object follows in slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp99(object p0, int p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Like Imp99 with the int and the object swapped: the object is in slot 1 and the int in
        /// slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp101(object p0, object p1, int p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// The ushort p1 is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp102(object p0, ushort p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// A ushort result. A null becomes 0.
        /// </summary>
        public ushort __Gen_Delegate_Imp103(object p0)
        {
            return Invoke<ushort>(new object[] { p0 });
        }

        /// <summary>
        /// The StreamingContext struct is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp104(object p0, global::System.Runtime.Serialization.StreamingContext p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// Two objects in, an int out. A null becomes 0.
        /// </summary>
        public int __Gen_Delegate_Imp120(object p0, object p1)
        {
            return Invoke<int>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Five slots, in this order: the instance, the two ShipCustomTemplateInfo values, the
        /// dictionary and the bool.
        /// </summary>
        public void __Gen_Delegate_Imp125(object p0, global::EllaLio.ProjectX.Common.ShipCustomTemplateInfo p1, global::EllaLio.ProjectX.Common.ShipCustomTemplateInfo p2, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p3, bool p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// An int argument and a bool result. A null maps to false.
        /// </summary>
        public bool __Gen_Delegate_Imp158(object p0, int p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        /// <summary>
        /// The GuildMemberInfo goes in slot 1 and the ulong is boxed into slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp164(object p0, global::EllaLio.ProjectX.Common.GuildMemberInfo p1, ulong p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// The uint is boxed into slot 1, and the object follows in slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp185(object p0, uint p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// The uint p1 is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp186(object p0, uint p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// An Action and two bools after the instance. The Action is passed on as the caller's own
        /// delegate.
        /// </summary>
        public void __Gen_Delegate_Imp207(object p0, global::System.Action p1, bool p2, bool p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// The double p1 is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp209(object p0, double p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// Two ints, boxed into slots 1 and 2.
        /// </summary>
        public void __Gen_Delegate_Imp210(object p0, int p1, int p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A double result. A null becomes 0.0.
        /// </summary>
        public double __Gen_Delegate_Imp217(object p0)
        {
            return Invoke<double>(new object[] { p0 });
        }

        /// <summary>
        /// An int in slot 1 and a bool in slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp238(object p0, int p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Slot 0 is typed RepeatableUserGuideUIController instead of object, so callers must
        /// already hold that type. The Vector2 struct is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp239(global::EllaLio.ProjectX.Runtime.UI.RepeatableUserGuideUIController p0, global::UnityEngine.Vector2 p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// Four slots: the instance, an int, a template, and a dictionary of template lists keyed
        /// by int.
        /// </summary>
        public void __Gen_Delegate_Imp247(object p0, int p1, global::EllaLio.ProjectX.Common.ShipCustomTemplateInfo p2, global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ShipCustomTemplateInfo>> p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// The same typed first parameter as Imp239, followed by a RectTransform and a boxed
        /// Vector2.
        /// </summary>
        public void __Gen_Delegate_Imp253(global::EllaLio.ProjectX.Runtime.UI.RepeatableUserGuideUIController p0, global::UnityEngine.RectTransform p1, global::UnityEngine.Vector2 p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A RectTransform result. A null stays null.
        /// </summary>
        public global::UnityEngine.RectTransform __Gen_Delegate_Imp257(object p0)
        {
            return Invoke<global::UnityEngine.RectTransform>(new object[] { p0 });
        }

        /// <summary>
        /// No arguments and a bool result, so a null from the replacement returns false.
        /// </summary>
        public bool __Gen_Delegate_Imp262()
        {
            return Invoke<bool>(new object[0]);
        }

        /// <summary>
        /// Differs from Imp164 only in that its third argument is a long instead of a ulong.
        /// </summary>
        public void __Gen_Delegate_Imp264(object p0, global::EllaLio.ProjectX.Common.GuildMemberInfo p1, long p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Two objects, then a boxed DateTime in slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp273(object p0, object p1, global::System.DateTime p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp289(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A List&lt;UITaskBase.LayerDesc&gt; result. A null stays null.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ZendaNex.Runtime.UI.UITaskBase.LayerDesc> __Gen_Delegate_Imp303(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ZendaNex.Runtime.UI.UITaskBase.LayerDesc>>(new object[] { p0 });
        }

        /// <summary>
        /// The int sits in slot 2, between the second and third objects.
        /// </summary>
        public void __Gen_Delegate_Imp304(object p0, object p1, int p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A LayerDesc[] result, the same type UITaskBase.LayerDescArray returns. A null stays
        /// null, which matches that property's default.
        /// </summary>
        public global::EllaLio.ZendaNex.Runtime.UI.UITaskBase.LayerDesc[] __Gen_Delegate_Imp309(object p0)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UITaskBase.LayerDesc[]>(new object[] { p0 });
        }

        /// <summary>
        /// A UIControllerDesc[] result, the same type UITaskBase.UICtrlDescArray returns. A null
        /// stays null.
        /// </summary>
        public global::EllaLio.ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[] __Gen_Delegate_Imp310(object p0)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UITaskBase.UIControllerDesc[]>(new object[] { p0 });
        }

        /// <summary>
        /// The ulong p1 is boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp311(object p0, ulong p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// The int[] takes a single slot as a whole. It is not spread into separate arguments,
        /// because an int[] is not an object[].
        /// </summary>
        public void __Gen_Delegate_Imp312(object p0, int[] p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// A non-generic IEnumerable result. A null stays null.
        /// </summary>
        public global::System.Collections.IEnumerable __Gen_Delegate_Imp346(object p0)
        {
            return Invoke<global::System.Collections.IEnumerable>(new object[] { p0 });
        }

        /// <summary>
        /// Returns a single ConfigDataGESolarSystemBGMusicInfo for an int argument, while Imp520
        /// returns a Dictionary&lt;int, ...&gt; of the same type. This single/dictionary pairing
        /// repeats for each config type through Imp654, again from Imp791 to Imp834, and in Imp957
        /// and Imp958. Imp790 has only the dictionary half.
        /// </summary>
        public global::EllaLio.ConfigData.ConfigDataGESolarSystemBGMusicInfo __Gen_Delegate_Imp519(object p0, int p1)
        {
            // The int is boxed into slot 1, after the instance.
            return Invoke<global::EllaLio.ConfigData.ConfigDataGESolarSystemBGMusicInfo>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Only the instance goes in. A null dictionary from the replacement stays null.
        /// </summary>
        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESolarSystemBGMusicInfo> __Gen_Delegate_Imp520(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESolarSystemBGMusicInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGESolarSystemNameInfo __Gen_Delegate_Imp521(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGESolarSystemNameInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESolarSystemNameInfo> __Gen_Delegate_Imp522(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESolarSystemNameInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGESolarSystemStarGateCountWeight __Gen_Delegate_Imp523(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGESolarSystemStarGateCountWeight>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESolarSystemStarGateCountWeight> __Gen_Delegate_Imp524(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESolarSystemStarGateCountWeight>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGESolarSystemTemplateInfo __Gen_Delegate_Imp525(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGESolarSystemTemplateInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESolarSystemTemplateInfo> __Gen_Delegate_Imp526(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESolarSystemTemplateInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGESpectrumDataInfo __Gen_Delegate_Imp527(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGESpectrumDataInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESpectrumDataInfo> __Gen_Delegate_Imp528(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESpectrumDataInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGEStarfieldColorBlockTemplateInfo __Gen_Delegate_Imp529(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGEStarfieldColorBlockTemplateInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGEStarfieldColorBlockTemplateInfo> __Gen_Delegate_Imp530(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGEStarfieldColorBlockTemplateInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGEStarGroupNameInfo __Gen_Delegate_Imp531(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGEStarGroupNameInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGEStarGroupNameInfo> __Gen_Delegate_Imp532(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGEStarGroupNameInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGEStarResInfo __Gen_Delegate_Imp533(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGEStarResInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGEStarResInfo> __Gen_Delegate_Imp534(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGEStarResInfo>>(new object[] { p0 });
        }

        /// <summary>
        /// The same int-in, single-result layout as Imp519, here for ConfigDataGEStringTable.
        /// Imp536 is its dictionary half.
        /// </summary>
        public global::EllaLio.ConfigData.ConfigDataGEStringTable __Gen_Delegate_Imp535(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGEStringTable>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGEStringTable> __Gen_Delegate_Imp536(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGEStringTable>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGESubSpectrumDataInfo __Gen_Delegate_Imp537(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGESubSpectrumDataInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESubSpectrumDataInfo> __Gen_Delegate_Imp538(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGESubSpectrumDataInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGiftCDKeyInfo __Gen_Delegate_Imp539(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGiftCDKeyInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGiftCDKeyInfo> __Gen_Delegate_Imp540(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGiftCDKeyInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGiftPackageFeatureInfo __Gen_Delegate_Imp541(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGiftPackageFeatureInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGiftPackageFeatureInfo> __Gen_Delegate_Imp542(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGiftPackageFeatureInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGiftPackageInfo __Gen_Delegate_Imp543(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGiftPackageInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGiftPackageInfo> __Gen_Delegate_Imp544(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGiftPackageInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGiftPackageTriggerInfo __Gen_Delegate_Imp545(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGiftPackageTriggerInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGiftPackageTriggerInfo> __Gen_Delegate_Imp546(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGiftPackageTriggerInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGMInfoList __Gen_Delegate_Imp547(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGMInfoList>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGMInfoList> __Gen_Delegate_Imp548(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGMInfoList>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGrandFactionFeatsPoolInfo __Gen_Delegate_Imp549(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGrandFactionFeatsPoolInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGrandFactionFeatsPoolInfo> __Gen_Delegate_Imp550(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGrandFactionFeatsPoolInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGrandFactionInfo __Gen_Delegate_Imp551(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGrandFactionInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGrandFactionInfo> __Gen_Delegate_Imp552(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGrandFactionInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildActionAdditionRewardInfo __Gen_Delegate_Imp553(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildActionAdditionRewardInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildActionAdditionRewardInfo> __Gen_Delegate_Imp554(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildActionAdditionRewardInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildActionAdditionRewardListInfo __Gen_Delegate_Imp555(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildActionAdditionRewardListInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildActionAdditionRewardListInfo> __Gen_Delegate_Imp556(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildActionAdditionRewardListInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildActionInfo __Gen_Delegate_Imp557(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildActionInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildActionInfo> __Gen_Delegate_Imp558(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildActionInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildAllianceLanguageTypeInfo __Gen_Delegate_Imp559(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildAllianceLanguageTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildAllianceLanguageTypeInfo> __Gen_Delegate_Imp560(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildAllianceLanguageTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildBenefitsConfigInfo __Gen_Delegate_Imp561(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildBenefitsConfigInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildBenefitsConfigInfo> __Gen_Delegate_Imp562(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildBenefitsConfigInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildBuildingInfo __Gen_Delegate_Imp563(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildBuildingInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildBuildingInfo> __Gen_Delegate_Imp564(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildBuildingInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildBuildingLevelDetailInfo __Gen_Delegate_Imp565(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildBuildingLevelDetailInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildBuildingLevelDetailInfo> __Gen_Delegate_Imp566(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildBuildingLevelDetailInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildCurrencyLogTypeInfo __Gen_Delegate_Imp567(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildCurrencyLogTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildCurrencyLogTypeInfo> __Gen_Delegate_Imp568(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildCurrencyLogTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildEvaluateScoreInfo __Gen_Delegate_Imp569(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildEvaluateScoreInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildEvaluateScoreInfo> __Gen_Delegate_Imp570(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildEvaluateScoreInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildFlagShipOptLogInfo __Gen_Delegate_Imp571(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildFlagShipOptLogInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildFlagShipOptLogInfo> __Gen_Delegate_Imp572(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildFlagShipOptLogInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildIconBGColorList __Gen_Delegate_Imp573(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildIconBGColorList>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildIconBGColorList> __Gen_Delegate_Imp574(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildIconBGColorList>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildIconBGList __Gen_Delegate_Imp575(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildIconBGList>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildIconBGList> __Gen_Delegate_Imp576(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildIconBGList>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildIconPaintingColorList __Gen_Delegate_Imp577(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildIconPaintingColorList>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildIconPaintingColorList> __Gen_Delegate_Imp578(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildIconPaintingColorList>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildIconPaintingList __Gen_Delegate_Imp579(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildIconPaintingList>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildIconPaintingList> __Gen_Delegate_Imp580(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildIconPaintingList>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildJobInfo __Gen_Delegate_Imp581(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildJobInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildJobInfo> __Gen_Delegate_Imp582(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildJobInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildMineralExtraInfo __Gen_Delegate_Imp583(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildMineralExtraInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildMineralExtraInfo> __Gen_Delegate_Imp584(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildMineralExtraInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildMiningAreaLevelDetailInfo __Gen_Delegate_Imp585(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildMiningAreaLevelDetailInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildMiningAreaLevelDetailInfo> __Gen_Delegate_Imp586(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildMiningAreaLevelDetailInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildMomentsSubType __Gen_Delegate_Imp587(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildMomentsSubType>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildMomentsSubType> __Gen_Delegate_Imp588(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildMomentsSubType>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildMomentsTypeInfo __Gen_Delegate_Imp589(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildMomentsTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildMomentsTypeInfo> __Gen_Delegate_Imp590(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildMomentsTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildPermissionInfo __Gen_Delegate_Imp591(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildPermissionInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildPermissionInfo> __Gen_Delegate_Imp592(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildPermissionInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildProduceCategoryInfo __Gen_Delegate_Imp593(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildProduceCategoryInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildProduceCategoryInfo> __Gen_Delegate_Imp594(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildProduceCategoryInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildProduceTempleteInfo __Gen_Delegate_Imp595(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildProduceTempleteInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildProduceTempleteInfo> __Gen_Delegate_Imp596(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildProduceTempleteInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildProduceTypeInfo __Gen_Delegate_Imp597(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildProduceTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildProduceTypeInfo> __Gen_Delegate_Imp598(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildProduceTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildPropertiesInfo __Gen_Delegate_Imp599(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildPropertiesInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildPropertiesInfo> __Gen_Delegate_Imp600(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildPropertiesInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildSentryTargetTrackingLevelInfo __Gen_Delegate_Imp601(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildSentryTargetTrackingLevelInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildSentryTargetTrackingLevelInfo> __Gen_Delegate_Imp602(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildSentryTargetTrackingLevelInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildSentryTrackingSceneQuantity __Gen_Delegate_Imp603(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildSentryTrackingSceneQuantity>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildSentryTrackingSceneQuantity> __Gen_Delegate_Imp604(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildSentryTrackingSceneQuantity>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildTradeItemInfo __Gen_Delegate_Imp605(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildTradeItemInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildTradeItemInfo> __Gen_Delegate_Imp606(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildTradeItemInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataGuildTradePortLevelDetailInfo __Gen_Delegate_Imp607(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGuildTradePortLevelDetailInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildTradePortLevelDetailInfo> __Gen_Delegate_Imp608(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGuildTradePortLevelDetailInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataHangerUnlockInfo __Gen_Delegate_Imp609(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataHangerUnlockInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHangerUnlockInfo> __Gen_Delegate_Imp610(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHangerUnlockInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataHelloDailog4FuncNpc __Gen_Delegate_Imp611(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataHelloDailog4FuncNpc>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHelloDailog4FuncNpc> __Gen_Delegate_Imp612(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHelloDailog4FuncNpc>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataHelloDailog4Npc __Gen_Delegate_Imp613(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataHelloDailog4Npc>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHelloDailog4Npc> __Gen_Delegate_Imp614(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHelloDailog4Npc>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataHireCaptainHelloDailog __Gen_Delegate_Imp615(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataHireCaptainHelloDailog>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHireCaptainHelloDailog> __Gen_Delegate_Imp616(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHireCaptainHelloDailog>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataHiredCaptainSubRankInfo __Gen_Delegate_Imp617(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataHiredCaptainSubRankInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHiredCaptainSubRankInfo> __Gen_Delegate_Imp618(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataHiredCaptainSubRankInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataIncCriminalLevelInfo __Gen_Delegate_Imp619(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataIncCriminalLevelInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataIncCriminalLevelInfo> __Gen_Delegate_Imp620(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataIncCriminalLevelInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataInfectInfo __Gen_Delegate_Imp621(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataInfectInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataInfectInfo> __Gen_Delegate_Imp622(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataInfectInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataInputTypeInfo __Gen_Delegate_Imp623(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataInputTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataInputTypeInfo> __Gen_Delegate_Imp624(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataInputTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataIslandStarGroupInfo __Gen_Delegate_Imp625(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataIslandStarGroupInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataIslandStarGroupInfo> __Gen_Delegate_Imp626(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataIslandStarGroupInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataIslandTypeInfo __Gen_Delegate_Imp627(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataIslandTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataIslandTypeInfo> __Gen_Delegate_Imp628(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataIslandTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataItemDropInfo __Gen_Delegate_Imp629(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataItemDropInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataItemDropInfo> __Gen_Delegate_Imp630(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataItemDropInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataItemObtainSourceTypeInfo __Gen_Delegate_Imp631(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataItemObtainSourceTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataItemObtainSourceTypeInfo> __Gen_Delegate_Imp632(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataItemObtainSourceTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataLanguageInfo __Gen_Delegate_Imp633(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataLanguageInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataLanguageInfo> __Gen_Delegate_Imp634(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataLanguageInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataLaserDamageInfo __Gen_Delegate_Imp635(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataLaserDamageInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataLaserDamageInfo> __Gen_Delegate_Imp636(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataLaserDamageInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataLastNameFeatsPoolInfo __Gen_Delegate_Imp637(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataLastNameFeatsPoolInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataLastNameFeatsPoolInfo> __Gen_Delegate_Imp638(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataLastNameFeatsPoolInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataLogicalSoundResTable __Gen_Delegate_Imp639(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataLogicalSoundResTable>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataLogicalSoundResTable> __Gen_Delegate_Imp640(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataLogicalSoundResTable>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataMineralTypeInfo __Gen_Delegate_Imp641(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataMineralTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataMineralTypeInfo> __Gen_Delegate_Imp642(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataMineralTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataMissileInfo __Gen_Delegate_Imp643(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataMissileInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataMissileInfo> __Gen_Delegate_Imp644(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataMissileInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataMonthlyCardInfo __Gen_Delegate_Imp645(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataMonthlyCardInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataMonthlyCardInfo> __Gen_Delegate_Imp646(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataMonthlyCardInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo __Gen_Delegate_Imp647(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo> __Gen_Delegate_Imp648(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataMonthlyCardPriviledgeTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataNormalItemInfo __Gen_Delegate_Imp649(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataNormalItemInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataNormalItemInfo> __Gen_Delegate_Imp650(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataNormalItemInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo __Gen_Delegate_Imp651(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo> __Gen_Delegate_Imp652(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsBookInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo __Gen_Delegate_Imp653(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo> __Gen_Delegate_Imp654(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataNpcCaptainFeatsInfo>>(new object[] { p0 });
        }

        /// <summary>
        /// Only the dictionary half, for ConfigDataResourceShopItemCategoryInfo. No single-entry
        /// shape for that type sits beside it.
        /// </summary>
        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataResourceShopItemCategoryInfo> __Gen_Delegate_Imp790(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataResourceShopItemCategoryInfo>>(new object[] { p0 });
        }

        /// <summary>
        /// The single/dictionary pairing resumes here with ConfigDataSailReportEventSetting and
        /// runs through Imp834.
        /// </summary>
        public global::EllaLio.ConfigData.ConfigDataSailReportEventSetting __Gen_Delegate_Imp791(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSailReportEventSetting>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSailReportEventSetting> __Gen_Delegate_Imp792(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSailReportEventSetting>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSceneCameraAnimationClipInfo __Gen_Delegate_Imp793(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSceneCameraAnimationClipInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneCameraAnimationClipInfo> __Gen_Delegate_Imp794(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneCameraAnimationClipInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSceneDropGroupInfo __Gen_Delegate_Imp795(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSceneDropGroupInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneDropGroupInfo> __Gen_Delegate_Imp796(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneDropGroupInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSceneInfo __Gen_Delegate_Imp797(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSceneInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneInfo> __Gen_Delegate_Imp798(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSceneResInfo __Gen_Delegate_Imp799(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSceneResInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneResInfo> __Gen_Delegate_Imp800(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneResInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSceneScreenEffectInfo __Gen_Delegate_Imp801(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSceneScreenEffectInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneScreenEffectInfo> __Gen_Delegate_Imp802(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneScreenEffectInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSceneScriptParamInfo __Gen_Delegate_Imp803(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSceneScriptParamInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneScriptParamInfo> __Gen_Delegate_Imp804(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneScriptParamInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSceneTypeInfo __Gen_Delegate_Imp805(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSceneTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneTypeInfo> __Gen_Delegate_Imp806(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSceneWeaponAmmoReloadInfo __Gen_Delegate_Imp807(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSceneWeaponAmmoReloadInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneWeaponAmmoReloadInfo> __Gen_Delegate_Imp808(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSceneWeaponAmmoReloadInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSecurityLevelInfo __Gen_Delegate_Imp809(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSecurityLevelInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSecurityLevelInfo> __Gen_Delegate_Imp810(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSecurityLevelInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSensitiveWords __Gen_Delegate_Imp811(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSensitiveWords>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSensitiveWords> __Gen_Delegate_Imp812(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSensitiveWords>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataSheetToFilePathMapTable __Gen_Delegate_Imp813(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataSheetToFilePathMapTable>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSheetToFilePathMapTable> __Gen_Delegate_Imp814(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataSheetToFilePathMapTable>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipAbilityLevelInfo __Gen_Delegate_Imp815(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipAbilityLevelInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipAbilityLevelInfo> __Gen_Delegate_Imp816(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipAbilityLevelInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipAssemblyOptimizingInfo __Gen_Delegate_Imp817(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipAssemblyOptimizingInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipAssemblyOptimizingInfo> __Gen_Delegate_Imp818(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipAssemblyOptimizingInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipEnergyRecoveryInfo __Gen_Delegate_Imp819(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipEnergyRecoveryInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipEnergyRecoveryInfo> __Gen_Delegate_Imp820(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipEnergyRecoveryInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipEquipInfo __Gen_Delegate_Imp821(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipEquipInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipEquipInfo> __Gen_Delegate_Imp822(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipEquipInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipGrowthLineFeatsPoolInfo __Gen_Delegate_Imp823(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipGrowthLineFeatsPoolInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipGrowthLineFeatsPoolInfo> __Gen_Delegate_Imp824(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipGrowthLineFeatsPoolInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipNamedEffectTypeInfo __Gen_Delegate_Imp825(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipNamedEffectTypeInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipNamedEffectTypeInfo> __Gen_Delegate_Imp826(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipNamedEffectTypeInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipPreCustomTemplateInfo __Gen_Delegate_Imp827(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipPreCustomTemplateInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipPreCustomTemplateInfo> __Gen_Delegate_Imp828(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipPreCustomTemplateInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipSuperEquipInfo __Gen_Delegate_Imp829(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipSuperEquipInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipSuperEquipInfo> __Gen_Delegate_Imp830(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipSuperEquipInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipSuperEquipRunningInfo __Gen_Delegate_Imp831(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipSuperEquipRunningInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipSuperEquipRunningInfo> __Gen_Delegate_Imp832(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipSuperEquipRunningInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo __Gen_Delegate_Imp833(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo> __Gen_Delegate_Imp834(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo>>(new object[] { p0 });
        }

        /// <summary>
        /// The last single/dictionary pair, for ConfigDataGDBST_TW, with the same int argument and
        /// int-keyed dictionary as the others.
        /// </summary>
        public global::EllaLio.ConfigData.ConfigDataGDBST_TW __Gen_Delegate_Imp957(object p0, int p1)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataGDBST_TW>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGDBST_TW> __Gen_Delegate_Imp958(object p0)
        {
            return Invoke<global::System.Collections.Generic.Dictionary<int, global::EllaLio.ConfigData.ConfigDataGDBST_TW>>(new object[] { p0 });
        }

        /// <summary>
        /// A RankType result. CheckCLRTypes runs on the value for RankType before the unboxing
        /// cast, and a null gives the zero value.
        /// </summary>
        public global::EllaLio.ConfigData.RankType __Gen_Delegate_Imp972(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.RankType>(new object[] { p0 });
        }

        /// <summary>
        /// A SubRankType result, converted the same way as Imp972's.
        /// </summary>
        public global::EllaLio.ConfigData.SubRankType __Gen_Delegate_Imp974(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.SubRankType>(new object[] { p0 });
        }

        /// <summary>
        /// A StoreItemType result, converted as in Imp972.
        /// </summary>
        public global::EllaLio.ConfigData.StoreItemType __Gen_Delegate_Imp981(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.StoreItemType>(new object[] { p0 });
        }

        /// <summary>
        /// A List&lt;int&gt; result. A null stays null.
        /// </summary>
        public global::System.Collections.Generic.List<int> __Gen_Delegate_Imp983(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<int>>(new object[] { p0 });
        }

        /// <summary>
        /// A uint result. A null becomes 0.
        /// </summary>
        public uint __Gen_Delegate_Imp1000(object p0)
        {
            return Invoke<uint>(new object[] { p0 });
        }

        /// <summary>
        /// Returns a GrandFaction through the instance alone. Imp1013 passes one in instead.
        /// </summary>
        public global::EllaLio.ConfigData.GrandFaction __Gen_Delegate_Imp1012(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.GrandFaction>(new object[] { p0 });
        }

        /// <summary>
        /// The GrandFaction value is boxed into slot 1, and nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp1013(object p0, global::EllaLio.ConfigData.GrandFaction p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// A ShipEquipSlotType result. A null gives its zero value.
        /// </summary>
        public global::EllaLio.ConfigData.ShipEquipSlotType __Gen_Delegate_Imp1050(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.ShipEquipSlotType>(new object[] { p0 });
        }

        /// <summary>
        /// The QuestType value is boxed into slot 1, and nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp1171(object p0, global::EllaLio.ConfigData.QuestType p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// An EquipType result, converted like the other enum results.
        /// </summary>
        public global::EllaLio.ConfigData.EquipType __Gen_Delegate_Imp1187(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.EquipType>(new object[] { p0 });
        }

        /// <summary>
        /// A ulong result. A null becomes 0.
        /// </summary>
        public ulong __Gen_Delegate_Imp1235(object p0)
        {
            return Invoke<ulong>(new object[] { p0 });
        }

        /// <summary>
        /// A GDBStarInfo result, from the instance alone.
        /// </summary>
        public global::EllaLio.ProjectX.Common.GDBStarInfo __Gen_Delegate_Imp1259(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.GDBStarInfo>(new object[] { p0 });
        }

        /// <summary>
        /// A lone int with no instance, and nothing returned.
        /// </summary>
        public void __Gen_Delegate_Imp1293(int p0)
        {
            Invoke(new object[] { p0 });
        }

        /// <summary>
        /// The ILBItem goes in slot 1. The uint result maps null to 0.
        /// </summary>
        public uint __Gen_Delegate_Imp1317(object p0, global::EllaLio.ProjectX.Common.Client.ILBItem p1)
        {
            return Invoke<uint>(new object[] { p0, p1 });
        }

        /// <summary>
        /// With object as the result type, Convert only applies CheckCLRTypes and the cast cannot
        /// fail. A null stays null.
        /// </summary>
        public object __Gen_Delegate_Imp1322(object p0, global::EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo p1)
        {
            return Invoke<object>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Four slots: the instance, a boxed uint, a string and an AllianceLogoInfo.
        /// </summary>
        public void __Gen_Delegate_Imp1347(object p0, uint p1, string p2, global::EllaLio.ProjectX.Common.AllianceLogoInfo p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A uint, an int and a string after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp1362(object p0, uint p1, int p2, string p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// An object result from the instance alone. Convert&lt;object&gt; only applies
        /// CheckCLRTypes.
        /// </summary>
        public object __Gen_Delegate_Imp1403(object p0)
        {
            return Invoke<object>(new object[] { p0 });
        }

        /// <summary>
        /// The int and the ulong go into slots 1 and 2.
        /// </summary>
        public void __Gen_Delegate_Imp1412(object p0, int p1, ulong p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A ulong argument and a bool result. Imp1444 is the uint counterpart.
        /// </summary>
        public bool __Gen_Delegate_Imp1414(object p0, ulong p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public bool __Gen_Delegate_Imp1444(object p0, uint p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        /// <summary>
        /// The IFFState value is boxed into slot 2, after two objects.
        /// </summary>
        public void __Gen_Delegate_Imp1448(object p0, object p1, global::EllaLio.ProjectX.Common.IFFState p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp1449(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// Five slots: the instance, a uint, a ulong, a float and a BufType, with each value-type
        /// argument boxed.
        /// </summary>
        public void __Gen_Delegate_Imp1450(object p0, uint p1, ulong p2, float p3, global::EllaLio.ConfigData.BufType p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// A TargetNoticeType value, boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp1451(object p0, global::EllaLio.ProjectX.Common.TargetNoticeType p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp1452(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// The Vector3D struct is boxed into slot 2, after two objects.
        /// </summary>
        public void __Gen_Delegate_Imp1453(object p0, object p1, global::Dest.Math.Vector3D p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A double, then a uint, boxed into slots 1 and 2.
        /// </summary>
        public void __Gen_Delegate_Imp1454(object p0, double p1, uint p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Five slots: the NpcShipAnimEffectType, two uints and an int after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp1455(object p0, global::EllaLio.ProjectX.Common.NpcShipAnimEffectType p1, uint p2, uint p3, int p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp1458(object p0, object p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A bool, a float and an int, boxed into slots 1 to 3.
        /// </summary>
        public void __Gen_Delegate_Imp1459(object p0, bool p1, float p2, int p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// Two ints, a bool and a uint in slots 1 to 4.
        /// </summary>
        public void __Gen_Delegate_Imp1460(object p0, int p1, int p2, bool p3, uint p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// A float in slot 1, then an object in slot 2.
        /// </summary>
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

        /// <summary>
        /// No instance: a double and a Vector3D in slots 0 and 1, the same inputs Imp1483 takes,
        /// but returning a Vector3D here. A null becomes default(Vector3D).
        /// </summary>
        public global::Dest.Math.Vector3D __Gen_Delegate_Imp1484(double p0, global::Dest.Math.Vector3D p1)
        {
            return Invoke<global::Dest.Math.Vector3D>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Like Imp1484, but the second argument is an object.
        /// </summary>
        public global::Dest.Math.Vector3D __Gen_Delegate_Imp1485(double p0, object p1)
        {
            return Invoke<global::Dest.Math.Vector3D>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A lone int with no instance, and a string result.
        /// </summary>
        public string __Gen_Delegate_Imp1486(int p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        /// <summary>
        /// Five slots: the instance, a filter, a comparer and two ints. The comparer is passed on
        /// as the caller's own object.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IDFRFilterResultItem> __Gen_Delegate_Imp1487(object p0, global::EllaLio.ProjectX.Common.IDFRDataFilter p1, global::System.Collections.Generic.IComparer<global::EllaLio.ProjectX.Common.IDFRFilterResultItem> p2, int p3, int p4)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IDFRFilterResultItem>>(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// Slot 0 is typed DataFilterResultManagerWithCache rather than object, and a ulong follows
        /// it.
        /// </summary>
        public global::EllaLio.ProjectX.Common.IDFRDataItem __Gen_Delegate_Imp1488(global::EllaLio.ProjectX.Common.DataFilterResultManagerWithCache p0, ulong p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IDFRDataItem>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Slot 0 is typed LBScanProbe and a DateTime follows it. The result is a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp1494(global::EllaLio.ProjectX.Common.LBScanProbe p0, global::System.DateTime p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        /// <summary>
        /// No instance: a GrandFaction value goes in alone and a string comes out. Imp1519 and
        /// Imp1520 do the same for WeaponCategory and StringTableId.
        /// </summary>
        public string __Gen_Delegate_Imp1518(global::EllaLio.ConfigData.GrandFaction p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        public string __Gen_Delegate_Imp1519(global::EllaLio.ConfigData.WeaponCategory p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        public string __Gen_Delegate_Imp1520(global::EllaLio.ConfigData.StringTableId p0)
        {
            return Invoke<string>(new object[] { p0 });
        }

        /// <summary>
        /// Imp1521 and Imp1522 go in opposite directions between ProSignalInfo and SignalInfo. Each
        /// puts its one argument in slot 0, with no instance. Imp1523/1524, Imp1525/1526,
        /// Imp1527/1528 and Imp1537/1538 are pairs of the same kind.
        /// </summary>
        public global::EllaLio.ProjectX.Common.SignalInfo __Gen_Delegate_Imp1521(global::EllaLio.ProjectX.Protocol.ProSignalInfo p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.SignalInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProSignalInfo __Gen_Delegate_Imp1522(global::EllaLio.ProjectX.Common.SignalInfo p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProSignalInfo>(new object[] { p0 });
        }

        /// <summary>
        /// A list goes in as one slot, and a list of the other element type comes back. A null
        /// stays null.
        /// </summary>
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

        public global::EllaLio.ProjectX.Protocol.ProPVPSignalInfo __Gen_Delegate_Imp1527(global::EllaLio.ProjectX.Common.PVPSignalInfo p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProPVPSignalInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.PVPSignalInfo __Gen_Delegate_Imp1528(global::EllaLio.ProjectX.Protocol.ProPVPSignalInfo p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.PVPSignalInfo>(new object[] { p0 });
        }

        /// <summary>
        /// A ProDelegateMissionInvadeInfo from the instance alone. Imp1529 returns the common
        /// DelegateMissionInvadeInfo the same way.
        /// </summary>
        public global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeInfo __Gen_Delegate_Imp1530(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo __Gen_Delegate_Imp1532(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo>(new object[] { p0 });
        }

        /// <summary>
        /// A list result. A null stays null, not an empty list.
        /// </summary>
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

        /// <summary>
        /// An ItemInfo result, from the instance alone.
        /// </summary>
        public global::EllaLio.ProjectX.Common.ItemInfo __Gen_Delegate_Imp1547(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.ItemInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.StoreItemInfo __Gen_Delegate_Imp1553(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.StoreItemInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.NpcDialogInfo __Gen_Delegate_Imp1620(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.NpcDialogInfo>(new object[] { p0 });
        }

        /// <summary>
        /// An int after the instance, and a string result.
        /// </summary>
        public string __Gen_Delegate_Imp1643(object p0, int p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        public global::EllaLio.ProjectX.Common.GuildBasicInfo __Gen_Delegate_Imp1645(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.GuildBasicInfo>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.GuildMemberListInfo __Gen_Delegate_Imp1651(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.GuildMemberListInfo>(new object[] { p0 });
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

        /// <summary>
        /// An int in with no instance, and an int out. A null becomes 0.
        /// </summary>
        public int __Gen_Delegate_Imp1716(int p0)
        {
            return Invoke<int>(new object[] { p0 });
        }

        /// <summary>
        /// Two GuildProductionLineInfo values after the instance, and an int result. A null becomes
        /// 0.
        /// </summary>
        public int __Gen_Delegate_Imp1816(object p0, global::EllaLio.ProjectX.Common.GuildProductionLineInfo p1, global::EllaLio.ProjectX.Common.GuildProductionLineInfo p2)
        {
            return Invoke<int>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A List&lt;uint&gt; result. A null stays null.
        /// </summary>
        public global::System.Collections.Generic.List<uint> __Gen_Delegate_Imp1912(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<uint>>(new object[] { p0 });
        }

        /// <summary>
        /// Slot 2 is the out float. The shape fills it with null, and the replacement's value is
        /// read back after the call.
        /// </summary>
        public bool __Gen_Delegate_Imp2216(object p0, global::EllaLio.ConfigData.PropertiesId p1, out float p2)
        {
            // The array is kept in a local, not built inline as in the plain shapes, because the
            // out value has to be read from it after the call.
            object[] args = new object[] { p0, p1, null };
            // The bool result is taken first. By then reflection has already written the out value
            // into args[2].
            bool result = Invoke<bool>(args);
            // For example, a boxed 1.5f in args[2] sets p2 to 1.5f, and a slot left null sets p2
            // to 0f.
            p2 = Arg<float>(args, 2);
            return result;
        }

        /// <summary>
        /// The out int is in slot 1, right after the instance.
        /// </summary>
        public bool __Gen_Delegate_Imp2218(object p0, out int p1)
        {
            object[] args = new object[] { p0, null };
            bool result = Invoke<bool>(args);
            // A slot left null gives p1 = 0.
            p1 = Arg<int>(args, 1);
            return result;
        }

        /// <summary>
        /// A DateTime in slot 1 and a string in slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp2227(object p0, global::System.DateTime p1, string p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// The ulong sits in slot 1 and the out int placeholder in slot 2.
        /// </summary>
        public bool __Gen_Delegate_Imp2236(object p0, ulong p1, out int p2)
        {
            object[] args = new object[] { p0, p1, null };
            bool result = Invoke<bool>(args);
            p2 = Arg<int>(args, 2);
            return result;
        }

        /// <summary>
        /// A ulong in slot 1 and an object in slot 2.
        /// </summary>
        public void __Gen_Delegate_Imp2237(object p0, ulong p1, object p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Five slots: the instance, a template, a ShipType list, a dictionary of int lists keyed
        /// by ShipType, and a dictionary of template lists keyed by int.
        /// </summary>
        public void __Gen_Delegate_Imp2254(object p0, global::EllaLio.ProjectX.Common.ShipCustomTemplateInfo p1, global::System.Collections.Generic.List<global::EllaLio.ConfigData.ShipType> p2, global::System.Collections.Generic.Dictionary<global::EllaLio.ConfigData.ShipType, global::System.Collections.Generic.List<int>> p3, global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ShipCustomTemplateInfo>> p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// A SystemFuncType value in, a bool out. Imp2278 passes the same value plus a bool, and
        /// returns nothing.
        /// </summary>
        public bool __Gen_Delegate_Imp2277(object p0, global::EllaLio.ConfigData.SystemFuncType p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp2278(object p0, global::EllaLio.ConfigData.SystemFuncType p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// The out int comes last, in slot 3, after a string and a ulong.
        /// </summary>
        public bool __Gen_Delegate_Imp2294(object p0, string p1, ulong p2, out int p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            // Reads slot 3, the position of p3 when the instance counts as 0.
            p3 = Arg<int>(args, 3);
            return result;
        }

        /// <summary>
        /// Two enum values, boxed into slots 1 and 2.
        /// </summary>
        public void __Gen_Delegate_Imp2299(object p0, global::EllaLio.ConfigData.GuildAllianceLanguageType p1, global::EllaLio.ProjectX.Common.GuildJoinPolicy p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Takes a ulong after the instance. Imp2306 returns the same interface type for an int.
        /// </summary>
        public global::EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer __Gen_Delegate_Imp2305(object p0, ulong p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer>(new object[] { p0, p1 });
        }

        public global::EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer __Gen_Delegate_Imp2306(object p0, int p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A list of hangar data containers. A null stays null.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer> __Gen_Delegate_Imp2307(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer>>(new object[] { p0 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildFlagShipOptLogInfo> __Gen_Delegate_Imp2327(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildFlagShipOptLogInfo>>(new object[] { p0 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildProductionLineInfo> __Gen_Delegate_Imp2369(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildProductionLineInfo>>(new object[] { p0 });
        }

        /// <summary>
        /// A ulong, then an int, boxed into slots 1 and 2.
        /// </summary>
        public void __Gen_Delegate_Imp2371(object p0, ulong p1, int p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A ulong after the instance, and an IStaticPlayerShipDataContainer result.
        /// </summary>
        public global::EllaLio.ProjectX.Common.IStaticPlayerShipDataContainer __Gen_Delegate_Imp2451(object p0, ulong p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IStaticPlayerShipDataContainer>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A lone int in with no instance, and a float out. A null becomes 0f.
        /// </summary>
        public float __Gen_Delegate_Imp2468(int p0)
        {
            return Invoke<float>(new object[] { p0 });
        }

        /// <summary>
        /// A ulong and an int, then the out int in slot 3.
        /// </summary>
        public bool __Gen_Delegate_Imp2481(object p0, ulong p1, int p2, out int p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<int>(args, 3);
            return result;
        }

        /// <summary>
        /// Five slots: the instance, a StoreItemType, an int and two bools. The result is a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp2489(object p0, global::EllaLio.ConfigData.StoreItemType p1, int p2, bool p3, bool p4)
        {
            return Invoke<bool>(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// An ItemSuspendReason result. A null gives its zero value.
        /// </summary>
        public global::EllaLio.ProjectX.Common.ItemSuspendReason __Gen_Delegate_Imp2490(object p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.ItemSuspendReason>(new object[] { p0 });
        }

        /// <summary>
        /// An int in, a ulong out. A null becomes 0.
        /// </summary>
        public ulong __Gen_Delegate_Imp2491(object p0, int p1)
        {
            return Invoke<ulong>(new object[] { p0, p1 });
        }

        /// <summary>
        /// No instance: an int and a StoreItemType in slots 0 and 1, and an object result.
        /// </summary>
        public object __Gen_Delegate_Imp2492(int p0, global::EllaLio.ConfigData.StoreItemType p1)
        {
            return Invoke<object>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A long in, a ulong out.
        /// </summary>
        public ulong __Gen_Delegate_Imp2493(object p0, long p1)
        {
            return Invoke<ulong>(new object[] { p0, p1 });
        }

        /// <summary>
        /// No instance: a StoreItemType and two ints, and a ulong result.
        /// </summary>
        public ulong __Gen_Delegate_Imp2494(global::EllaLio.ConfigData.StoreItemType p0, int p1, int p2)
        {
            return Invoke<ulong>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// No instance: an int, a StoreItemType and an int, and a float result.
        /// </summary>
        public float __Gen_Delegate_Imp2495(int p0, global::EllaLio.ConfigData.StoreItemType p1, int p2)
        {
            return Invoke<float>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// No instance: an int and a StoreItemType, and a bool result.
        /// </summary>
        public bool __Gen_Delegate_Imp2496(int p0, global::EllaLio.ConfigData.StoreItemType p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A ConfigDataFlagShipRelativeData result, from the instance alone.
        /// </summary>
        public global::EllaLio.ConfigData.ConfigDataFlagShipRelativeData __Gen_Delegate_Imp2610(object p0)
        {
            return Invoke<global::EllaLio.ConfigData.ConfigDataFlagShipRelativeData>(new object[] { p0 });
        }

        /// <summary>
        /// A ShipDestroyState value, boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp2613(object p0, global::EllaLio.ProjectX.Common.ShipDestroyState p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// Two objects and two bools, and an int result.
        /// </summary>
        public int __Gen_Delegate_Imp2643(object p0, object p1, bool p2, bool p3)
        {
            return Invoke<int>(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// Nine slots, in parameter order from the instance to the last object.
        /// </summary>
        public void __Gen_Delegate_Imp2665(object p0, uint p1, uint p2, object p3, object p4, global::EllaLio.ConfigData.ShipEquipSlotType p5, int p6, global::EllaLio.ConfigData.EquipType p7, object p8)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8 });
        }

        /// <summary>
        /// Imp2665's layout with one object fewer before the slot type and no EquipType.
        /// </summary>
        public void __Gen_Delegate_Imp2666(object p0, uint p1, uint p2, object p3, global::EllaLio.ConfigData.ShipEquipSlotType p4, int p5, object p6)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6 });
        }

        /// <summary>
        /// Ten slots: Imp2665's list with an LBSpaceProcessType added in slot 3.
        /// </summary>
        public void __Gen_Delegate_Imp2670(object p0, uint p1, uint p2, global::EllaLio.ProjectX.Common.LBSpaceProcessType p3, object p4, object p5, global::EllaLio.ConfigData.ShipEquipSlotType p6, int p7, global::EllaLio.ConfigData.EquipType p8, object p9)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 });
        }

        /// <summary>
        /// Three uints, boxed into slots 1 to 3.
        /// </summary>
        public void __Gen_Delegate_Imp2683(object p0, uint p1, uint p2, uint p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// Two uints, a GuildFleetInfo and a member list after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp2686(object p0, uint p1, uint p2, global::EllaLio.ProjectX.Common.GuildFleetInfo p3, global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo> p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// No instance: a PropertiesId and two floats, and a float result.
        /// </summary>
        public float __Gen_Delegate_Imp2724(global::EllaLio.ConfigData.PropertiesId p0, float p1, float p2)
        {
            return Invoke<float>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// p1 is a float?. When it has no value it boxes to null in slot 1; otherwise it boxes to a
        /// plain float. The replacement therefore gets either null or a float.
        /// </summary>
        public float __Gen_Delegate_Imp2725(global::EllaLio.ConfigData.PropertiesId p0, float? p1, float p2)
        {
            return Invoke<float>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// The out float is last, in slot 3, after the equip info and the PropertiesId.
        /// </summary>
        public bool __Gen_Delegate_Imp2726(object p0, global::EllaLio.ConfigData.ConfigDataShipTacticalEquipInfo p1, global::EllaLio.ConfigData.PropertiesId p2, out float p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<float>(args, 3);
            return result;
        }

        /// <summary>
        /// No instance. The out float sits in slot 2 between ordinary arguments, with seven floats
        /// after it in slots 3 to 9.
        /// </summary>
        public bool __Gen_Delegate_Imp2727(global::EllaLio.ConfigData.EquipType p0, global::EllaLio.ConfigData.PropertiesId p1, out float p2, float p3, float p4, float p5, float p6, float p7, float p8, float p9)
        {
            // The null placeholder holds slot 2 for the out value. Without it, p3 to p9 would each
            // move one slot down and no longer line up with the replacement's parameters.
            object[] args = new object[] { p0, p1, null, p3, p4, p5, p6, p7, p8, p9 };
            bool result = Invoke<bool>(args);
            // Read from slot 2, not from the last slot, because slot 2 is where p2 sits.
            p2 = Arg<float>(args, 2);
            return result;
        }

        /// <summary>
        /// The out float is in slot 4, after two config infos and the PropertiesId.
        /// </summary>
        public bool __Gen_Delegate_Imp2728(object p0, global::EllaLio.ConfigData.ConfigDataShipSuperEquipInfo p1, global::EllaLio.ConfigData.PropertiesId p2, global::EllaLio.ConfigData.ConfigDataShipSuperEquipRunningInfo p3, out float p4)
        {
            object[] args = new object[] { p0, p1, p2, p3, null };
            bool result = Invoke<bool>(args);
            p4 = Arg<float>(args, 4);
            return result;
        }

        /// <summary>
        /// The out float is in slot 2, and an ordinary object follows it in slot 3.
        /// </summary>
        public bool __Gen_Delegate_Imp2759(object p0, global::EllaLio.ConfigData.PropertiesId p1, out float p2, object p3)
        {
            object[] args = new object[] { p0, p1, null, p3 };
            bool result = Invoke<bool>(args);
            p2 = Arg<float>(args, 2);
            return result;
        }

        /// <summary>
        /// A PropertiesId in, a bool out.
        /// </summary>
        public bool __Gen_Delegate_Imp2760(object p0, global::EllaLio.ConfigData.PropertiesId p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A ref float. Unlike in the out shapes, slot 1 starts with the caller's current value.
        /// </summary>
        public void __Gen_Delegate_Imp2761(object p0, ref float p1)
        {
            // p1 goes in with its value, for example 2f, instead of null.
            object[] args = new object[] { p0, p1 };
            Invoke(args);
            // The value left in slot 1 is written back: the replacement's new value, or 2f again
            // if the replacement did not change it.
            p1 = Arg<float>(args, 1);
        }

        /// <summary>
        /// A WeaponCategory and two ints, and a float result. Imp2847 and Imp2848 drop the ints one
        /// at a time.
        /// </summary>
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

        /// <summary>
        /// A lone int with no instance, and a ushort result. A null becomes 0.
        /// </summary>
        public ushort __Gen_Delegate_Imp2849(int p0)
        {
            return Invoke<ushort>(new object[] { p0 });
        }

        /// <summary>
        /// A WeaponCategory in, a uint out.
        /// </summary>
        public uint __Gen_Delegate_Imp2850(object p0, global::EllaLio.ConfigData.WeaponCategory p1)
        {
            return Invoke<uint>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Slot 0 is typed LBScanProbe. The result is a ScanProbeType.
        /// </summary>
        public global::EllaLio.ProjectX.Common.ScanProbeType __Gen_Delegate_Imp2851(global::EllaLio.ProjectX.Common.LBScanProbe p0)
        {
            return Invoke<global::EllaLio.ProjectX.Common.ScanProbeType>(new object[] { p0 });
        }

        /// <summary>
        /// Two ints and an NpcDialogInfo after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp2886(object p0, int p1, int p2, global::EllaLio.ProjectX.Common.NpcDialogInfo p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// No instance: a string and a ChatChannel in slots 0 and 1.
        /// </summary>
        public void __Gen_Delegate_Imp2932(string p0, global::EllaLio.ProjectX.Common.ChatChannel p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// A ulong, a string and a List&lt;uint&gt; after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp2942(object p0, ulong p1, string p2, global::System.Collections.Generic.List<uint> p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A string in, a GuildMemberInfo out.
        /// </summary>
        public global::EllaLio.ProjectX.Common.GuildMemberInfo __Gen_Delegate_Imp2965(object p0, string p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.GuildMemberInfo>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Two out uints in slots 2 and 3. Both start as null placeholders and are read back after
        /// the call. The void result is dropped.
        /// </summary>
        public void __Gen_Delegate_Imp3043(object p0, ulong p1, out uint p2, out uint p3)
        {
            object[] args = new object[] { p0, p1, null, null };
            Invoke(args);
            // Read in order, p2 from slot 2 and then p3 from slot 3. A null slot gives 0.
            p2 = Arg<uint>(args, 2);
            p3 = Arg<uint>(args, 3);
        }

        /// <summary>
        /// A ulong in, a GuildFleetInfo out.
        /// </summary>
        public global::EllaLio.ProjectX.Common.GuildFleetInfo __Gen_Delegate_Imp3044(object p0, ulong p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.GuildFleetInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo> __Gen_Delegate_Imp3045(object p0, ulong p1)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo>>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A ulong, then a bool, in slots 1 and 2.
        /// </summary>
        public void __Gen_Delegate_Imp3046(object p0, ulong p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp3047(object p0, ulong p1, string p2, global::EllaLio.ConfigData.FleetPosition p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// The out int in slot 3 follows a ulong and a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp3048(object p0, ulong p1, bool p2, out int p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<int>(args, 3);
            return result;
        }

        /// <summary>
        /// Like Imp3048, with an object in place of the bool.
        /// </summary>
        public bool __Gen_Delegate_Imp3049(object p0, ulong p1, object p2, out int p3)
        {
            object[] args = new object[] { p0, p1, p2, null };
            bool result = Invoke<bool>(args);
            p3 = Arg<int>(args, 3);
            return result;
        }

        /// <summary>
        /// The out int is in slot 4, after a ulong, a string and a List&lt;uint&gt;. Imp3051 has a
        /// FleetPosition in place of the list.
        /// </summary>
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

        /// <summary>
        /// A uint result, with an out bool in slot 2.
        /// </summary>
        public uint __Gen_Delegate_Imp3073(object p0, int p1, out bool p2)
        {
            object[] args = new object[] { p0, p1, null };
            uint result = Invoke<uint>(args);
            // A null left in slot 2 gives false.
            p2 = Arg<bool>(args, 2);
            return result;
        }

        /// <summary>
        /// A bool in, a PlayerInfoInitReq out.
        /// </summary>
        public global::EllaLio.ProjectX.Protocol.PlayerInfoInitReq __Gen_Delegate_Imp3307(object p0, bool p1)
        {
            return Invoke<global::EllaLio.ProjectX.Protocol.PlayerInfoInitReq>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Five slots: two enum values and two strings after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp3349(object p0, global::EllaLio.ConfigData.GuildAllianceLanguageType p1, global::EllaLio.ProjectX.Common.GuildJoinPolicy p2, string p3, string p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// An int in, a StarMapGuildSimpleInfo out.
        /// </summary>
        public global::EllaLio.ProjectX.Common.StarMapGuildSimpleInfo __Gen_Delegate_Imp3472(object p0, int p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.StarMapGuildSimpleInfo>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A GDBSolarSystemInfo and a uint in, an object out.
        /// </summary>
        public object __Gen_Delegate_Imp3473(object p0, global::EllaLio.ProjectX.Common.GDBSolarSystemInfo p1, uint p2)
        {
            return Invoke<object>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Eight slots: a data container, a uint, two ProVectorDouble values, an object, a player
        /// info provider and a ShipGuildInfo after the instance.
        /// </summary>
        public object __Gen_Delegate_Imp3474(object p0, global::EllaLio.ProjectX.Common.IInSpacePlayerShipDataContainer p1, uint p2, global::EllaLio.ProjectX.Protocol.ProVectorDouble p3, global::EllaLio.ProjectX.Protocol.ProVectorDouble p4, object p5, global::EllaLio.ProjectX.Common.IPlayerInfoProvider p6, global::EllaLio.ProjectX.Common.ShipGuildInfo p7)
        {
            return Invoke<object>(new object[] { p0, p1, p2, p3, p4, p5, p6, p7 });
        }

        /// <summary>
        /// Imp3474's layout, with a flag ship data container in slot 1.
        /// </summary>
        public object __Gen_Delegate_Imp3475(object p0, global::EllaLio.ProjectX.Common.IInSpaceFlagShipDataContainer p1, uint p2, global::EllaLio.ProjectX.Protocol.ProVectorDouble p3, global::EllaLio.ProjectX.Protocol.ProVectorDouble p4, object p5, global::EllaLio.ProjectX.Common.IPlayerInfoProvider p6, global::EllaLio.ProjectX.Common.ShipGuildInfo p7)
        {
            return Invoke<object>(new object[] { p0, p1, p2, p3, p4, p5, p6, p7 });
        }

        /// <summary>
        /// A ProSpaceObjectEnterInfo and a uint. Imp3479 takes the same parameter list.
        /// </summary>
        public object __Gen_Delegate_Imp3476(object p0, global::EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo p1, uint p2)
        {
            return Invoke<object>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Imp3477 and Imp3478 take the same parameter list and differ only by number.
        /// </summary>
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

        /// <summary>
        /// An int and a bool in, an IStaticFlagShipDataContainer out. Imp3512 takes a ulong in
        /// place of the int.
        /// </summary>
        public global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer __Gen_Delegate_Imp3511(object p0, int p1, bool p2)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer>(new object[] { p0, p1, p2 });
        }

        public global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer __Gen_Delegate_Imp3512(object p0, ulong p1, bool p2)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Five slots: an int, a ConfigDataSpaceShipInfo, an int and a DateTime after the instance.
        /// </summary>
        public global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer __Gen_Delegate_Imp3513(object p0, int p1, global::EllaLio.ConfigData.ConfigDataSpaceShipInfo p2, int p3, global::System.DateTime p4)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer>(new object[] { p0, p1, p2, p3, p4 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer> __Gen_Delegate_Imp3514(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer>>(new object[] { p0 });
        }

        /// <summary>
        /// A List&lt;FleetInfo&gt; from the instance alone. Imp3517 returns a single FleetInfo for
        /// an int argument.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.FleetInfo> __Gen_Delegate_Imp3516(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.FleetInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.FleetInfo __Gen_Delegate_Imp3517(object p0, int p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.FleetInfo>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A GuildMemberInfo, a GuildJobType and a bool.
        /// </summary>
        public void __Gen_Delegate_Imp3518(object p0, global::EllaLio.ProjectX.Common.GuildMemberInfo p1, global::EllaLio.ConfigData.GuildJobType p2, bool p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A GuildMemberInfo and three longs, the longs in slots 2 to 4.
        /// </summary>
        public void __Gen_Delegate_Imp3519(object p0, global::EllaLio.ProjectX.Common.GuildMemberInfo p1, long p2, long p3, long p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public global::EllaLio.ProjectX.Common.IStaticPlayerShipDataContainer __Gen_Delegate_Imp3581(object p0, int p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IStaticPlayerShipDataContainer>(new object[] { p0, p1 });
        }

        public global::EllaLio.ProjectX.Common.IStaticPlayerShipDataContainer __Gen_Delegate_Imp3582(object p0, int p1, global::EllaLio.ConfigData.ConfigDataSpaceShipInfo p2, int p3)
        {
            return Invoke<global::EllaLio.ProjectX.Common.IStaticPlayerShipDataContainer>(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A List&lt;SignalInfo&gt; result. Imp3584 returns a single SignalInfo for a ulong
        /// argument.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.SignalInfo> __Gen_Delegate_Imp3583(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.SignalInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.SignalInfo __Gen_Delegate_Imp3584(object p0, ulong p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.SignalInfo>(new object[] { p0, p1 });
        }

        /// <summary>
        /// The PVPSignalInfo counterpart of Imp3583, with Imp3587 taking a ulong for a single
        /// value.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.PVPSignalInfo> __Gen_Delegate_Imp3586(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.PVPSignalInfo>>(new object[] { p0 });
        }

        public global::EllaLio.ProjectX.Common.PVPSignalInfo __Gen_Delegate_Imp3587(object p0, ulong p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.PVPSignalInfo>(new object[] { p0, p1 });
        }

        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ScanProbeInfo> __Gen_Delegate_Imp3588(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ScanProbeInfo>>(new object[] { p0 });
        }

        /// <summary>
        /// A ScanProbeType, an int and a DateTime after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp3589(object p0, global::EllaLio.ProjectX.Common.ScanProbeType p1, int p2, global::System.DateTime p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        public global::EllaLio.ProjectX.Common.SolarSystemSpaceSignalInfo __Gen_Delegate_Imp3590(object p0, int p1)
        {
            return Invoke<global::EllaLio.ProjectX.Common.SolarSystemSpaceSignalInfo>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Two out parameters in slots 3 and 4, after an int and a SignalType. Both start as null.
        /// </summary>
        public void __Gen_Delegate_Imp3591(object p0, int p1, global::EllaLio.ConfigData.SignalType p2, out global::EllaLio.ProjectX.Common.SolarSystemSpaceSignalInfo p3, out global::EllaLio.ProjectX.Common.SpaceSignalResultInfo p4)
        {
            object[] args = new object[] { p0, p1, p2, null, null };
            Invoke(args);
            // Reads slot 3 and then slot 4. A slot left null gives the default of its type.
            p3 = Arg<global::EllaLio.ProjectX.Common.SolarSystemSpaceSignalInfo>(args, 3);
            p4 = Arg<global::EllaLio.ProjectX.Common.SpaceSignalResultInfo>(args, 4);
        }

        public void __Gen_Delegate_Imp3592(object p0, global::EllaLio.ProjectX.Common.SolarSystemSpaceSignalInfo p1, global::EllaLio.ConfigData.SignalType p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Five slots: an int, a SignalType, a ulong and an int after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp3593(object p0, int p1, global::EllaLio.ConfigData.SignalType p2, ulong p3, int p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// A UnityEngine.Vector3, boxed into slot 1.
        /// </summary>
        public void __Gen_Delegate_Imp3616(object p0, global::UnityEngine.Vector3 p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// A Vector3D and an int in, a Vector3D out. A null gives default(Vector3D).
        /// </summary>
        public global::Dest.Math.Vector3D __Gen_Delegate_Imp3643(object p0, global::Dest.Math.Vector3D p1, int p2)
        {
            return Invoke<global::Dest.Math.Vector3D>(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp3686(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// An int, a uint and an int in slots 1 to 3.
        /// </summary>
        public void __Gen_Delegate_Imp3910(object p0, int p1, uint p2, int p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// Two objects around a TargetListViewState, and a bool result.
        /// </summary>
        public bool __Gen_Delegate_Imp3933(object p0, object p1, global::EllaLio.ProjectX.Common.TargetListViewState p2, object p3)
        {
            return Invoke<bool>(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A SpaceObjectType and a uint in, a bool out. Imp3935 takes an object in slot 1 and the
        /// SpaceObjectType in slot 2 instead.
        /// </summary>
        public bool __Gen_Delegate_Imp3934(object p0, global::EllaLio.ConfigData.SpaceObjectType p1, uint p2)
        {
            return Invoke<bool>(new object[] { p0, p1, p2 });
        }

        public bool __Gen_Delegate_Imp3935(object p0, object p1, global::EllaLio.ConfigData.SpaceObjectType p2)
        {
            return Invoke<bool>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// Slot 0 is typed SceneLeaveNotfiyUIController. The UIPlayingEffectInfo the replacement
        /// returns reaches the caller, or null if it returns none.
        /// </summary>
        public global::EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo __Gen_Delegate_Imp4005(global::EllaLio.ProjectX.Runtime.UI.SceneLeaveNotfiyUIController p0, string p1)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo>(new object[] { p0, p1 });
        }

        /// <summary>
        /// The same typed first parameter, then a float, a string and a bool.
        /// </summary>
        public void __Gen_Delegate_Imp4006(global::EllaLio.ProjectX.Runtime.UI.SceneLeaveNotfiyUIController p0, float p1, string p2, bool p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// Slot 0 is typed SolarSystemShipBuffDetailInfoItemUIController, followed by a
        /// ShipFightBufType and a bool.
        /// </summary>
        public void __Gen_Delegate_Imp4014(global::EllaLio.ProjectX.Runtime.UI.SolarSystemShipBuffDetailInfoItemUIController p0, global::EllaLio.ConfigData.ShipFightBufType p1, bool p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// An ActivityInfo in slot 1, and nothing returned.
        /// </summary>
        public void __Gen_Delegate_Imp4104(object p0, global::EllaLio.ProjectX.Common.ActivityInfo p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// A config reward info, an int and a Vector3 after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp4105(object p0, global::EllaLio.ConfigData.ConfigDataVitalityRewardInfo p1, int p2, global::UnityEngine.Vector3 p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A list of ActivityInfo in, a list of the same type out. A null stays null.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ActivityInfo> __Gen_Delegate_Imp4106(object p0, global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ActivityInfo> p1)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ActivityInfo>>(new object[] { p0, p1 });
        }

        public bool __Gen_Delegate_Imp4107(object p0, global::EllaLio.ProjectX.Common.ActivityInfo p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Two ActivityInfo values in slots 1 and 2, and an int result. A null becomes 0.
        /// </summary>
        public int __Gen_Delegate_Imp4108(object p0, global::EllaLio.ProjectX.Common.ActivityInfo p1, global::EllaLio.ProjectX.Common.ActivityInfo p2)
        {
            return Invoke<int>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A ShipHangarRepeatableUserGuideType and a QuestCompleteCondInfo.
        /// </summary>
        public void __Gen_Delegate_Imp4109(object p0, global::EllaLio.ProjectX.Runtime.UI.ShipHangarRepeatableUserGuideType p1, global::EllaLio.ConfigData.QuestCompleteCondInfo p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp4110(object p0, global::EllaLio.ProjectX.Common.ItemInfo p1, global::UnityEngine.Vector3 p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// Five slots: an ActionPlanTabType, an int, a bool and an object after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp4111(object p0, global::EllaLio.ProjectX.Runtime.UI.ActionPlanTabType p1, int p2, bool p3, object p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// Eight slots, ending with a string and a dictionary of UnityEngine.Object keyed by
        /// string.
        /// </summary>
        public void __Gen_Delegate_Imp4155(object p0, int p1, global::EllaLio.ConfigData.ConfigDataFactionInfo p2, float p3, int p4, long p5, string p6, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p7)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7 });
        }

        public void __Gen_Delegate_Imp4156(object p0, bool p1, bool p2, object p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// Five slots: two lists, a dictionary and an int.
        /// </summary>
        public void __Gen_Delegate_Imp4171(object p0, global::System.Collections.Generic.List<global::EllaLio.ProjectX.Protocol.ProGuildSimplestInfo> p1, global::System.Collections.Generic.List<uint> p2, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p3, int p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp4173(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// Ten slots: two ints, two strings and five bools. Imp4176 has an object in place of the
        /// first int.
        /// </summary>
        public void __Gen_Delegate_Imp4175(object p0, int p1, int p2, string p3, string p4, bool p5, bool p6, bool p7, bool p8, bool p9)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 });
        }

        public void __Gen_Delegate_Imp4176(object p0, object p1, int p2, string p3, string p4, bool p5, bool p6, bool p7, bool p8, bool p9)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 });
        }

        /// <summary>
        /// No instance: an int, a string, and an Action&lt;bool&gt; callback passed on as the
        /// caller's own delegate.
        /// </summary>
        public void __Gen_Delegate_Imp4191(int p0, string p1, global::System.Action<bool> p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        public void __Gen_Delegate_Imp4204(object p0, global::EllaLio.ConfigData.ConfigDataGuildActionInfo p1, int p2, global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.IdWeightInfo> p3, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p4)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4 });
        }

        /// <summary>
        /// Three bools in, a UIProcess out. A null stays null.
        /// </summary>
        public global::EllaLio.ZendaNex.Runtime.UI.UIProcess __Gen_Delegate_Imp4209(object p0, bool p1, bool p2, bool p3)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UIProcess>(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A bool in, a UIPlayingEffectInfo out.
        /// </summary>
        public global::EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo __Gen_Delegate_Imp4220(object p0, bool p1)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UIPlayingEffectInfo>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A TimeSpan boxed into slot 1, and a string result.
        /// </summary>
        public string __Gen_Delegate_Imp4222(object p0, global::System.TimeSpan p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        /// <summary>
        /// No instance: an int and an object, and a bool result.
        /// </summary>
        public bool __Gen_Delegate_Imp4301(int p0, object p1)
        {
            return Invoke<bool>(new object[] { p0, p1 });
        }

        /// <summary>
        /// Imp4209's three bools plus a UIProcess.ProcessExecMode boxed into slot 4.
        /// </summary>
        public global::EllaLio.ZendaNex.Runtime.UI.UIProcess __Gen_Delegate_Imp4302(object p0, bool p1, bool p2, bool p3, global::EllaLio.ZendaNex.Runtime.UI.UIProcess.ProcessExecMode p4)
        {
            return Invoke<global::EllaLio.ZendaNex.Runtime.UI.UIProcess>(new object[] { p0, p1, p2, p3, p4 });
        }

        public void __Gen_Delegate_Imp4303(object p0, global::System.Collections.Generic.List<global::EllaLio.ConfigData.ShipCompListConfInfo> p1, ulong p2, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// No instance: an int, a string and a list of format parameters, and a string result.
        /// </summary>
        public string __Gen_Delegate_Imp4398(int p0, string p1, global::System.Collections.Generic.List<global::EllaLio.ConfigData.FormatStringParamInfo> p2)
        {
            return Invoke<string>(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// No instance: an int and a StoreItemType, and a string result.
        /// </summary>
        public string __Gen_Delegate_Imp4399(int p0, global::EllaLio.ConfigData.StoreItemType p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        /// <summary>
        /// No instance: a ChatChannel and a string.
        /// </summary>
        public string __Gen_Delegate_Imp4400(global::EllaLio.ProjectX.Common.ChatChannel p0, string p1)
        {
            return Invoke<string>(new object[] { p0, p1 });
        }

        /// <summary>
        /// A ShipType and a list of ShipType.
        /// </summary>
        public void __Gen_Delegate_Imp4516(object p0, global::EllaLio.ConfigData.ShipType p1, global::System.Collections.Generic.List<global::EllaLio.ConfigData.ShipType> p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A ShipType, an int, and a dictionary of int lists keyed by ShipType.
        /// </summary>
        public void __Gen_Delegate_Imp4517(object p0, global::EllaLio.ConfigData.ShipType p1, int p2, global::System.Collections.Generic.Dictionary<global::EllaLio.ConfigData.ShipType, global::System.Collections.Generic.List<int>> p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// No instance: a bool and an Action&lt;bool&gt; callback.
        /// </summary>
        public void __Gen_Delegate_Imp4734(bool p0, global::System.Action<bool> p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        public void __Gen_Delegate_Imp4753(object p0, object p1)
        {
            Invoke(new object[] { p0, p1 });
        }

        /// <summary>
        /// No instance: two bools and an Action&lt;bool&gt; callback.
        /// </summary>
        public void __Gen_Delegate_Imp4878(bool p0, bool p1, global::System.Action<bool> p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }

        /// <summary>
        /// A List&lt;GuildBuildingInfo&gt; result. A null stays null.
        /// </summary>
        public global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildBuildingInfo> __Gen_Delegate_Imp4879(object p0)
        {
            return Invoke<global::System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildBuildingInfo>>(new object[] { p0 });
        }

        /// <summary>
        /// Twelve slots, the longest array among these shapes: three strings, a bool, a dictionary,
        /// four bools, a string and a float after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp4890(object p0, string p1, string p2, string p3, bool p4, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p5, bool p6, bool p7, bool p8, bool p9, string p10, float p11)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11 });
        }

        /// <summary>
        /// Ten slots, starting with a Sprite after the instance.
        /// </summary>
        public void __Gen_Delegate_Imp4891(object p0, global::UnityEngine.Sprite p1, string p2, string p3, bool p4, bool p5, string p6, float p7, bool p8, bool p9)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7, p8, p9 });
        }

        /// <summary>
        /// A CurrencyType, a ulong and a dictionary.
        /// </summary>
        public void __Gen_Delegate_Imp4892(object p0, global::EllaLio.ConfigData.CurrencyType p1, ulong p2, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// RepeatableUserGuideUIController is typed in slot 0, followed by two Vector2 values and a
        /// Camera.
        /// </summary>
        public void __Gen_Delegate_Imp4977(global::EllaLio.ProjectX.Runtime.UI.RepeatableUserGuideUIController p0, global::UnityEngine.Vector2 p1, global::UnityEngine.Vector2 p2, global::UnityEngine.Camera p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// A ulong, an int and a ulong in slots 1 to 3.
        /// </summary>
        public void __Gen_Delegate_Imp5028(object p0, ulong p1, int p2, ulong p3)
        {
            Invoke(new object[] { p0, p1, p2, p3 });
        }

        /// <summary>
        /// Three DateTime? arguments, in slots 2, 4 and 5. Each boxes to null when empty or to a
        /// plain DateTime when set.
        /// </summary>
        public void __Gen_Delegate_Imp5222(object p0, string p1, global::System.DateTime? p2, bool p3, global::System.DateTime? p4, global::System.DateTime? p5, bool p6, global::System.Collections.Generic.Dictionary<string, global::UnityEngine.Object> p7)
        {
            Invoke(new object[] { p0, p1, p2, p3, p4, p5, p6, p7 });
        }

        /// <summary>
        /// No instance: a SystemFuncDescType, a List&lt;string&gt; and an Action, and nothing
        /// returned.
        /// </summary>
        public void __Gen_Delegate_Imp5311(global::EllaLio.ConfigData.SystemFuncDescType p0, global::System.Collections.Generic.List<string> p1, global::System.Action p2)
        {
            Invoke(new object[] { p0, p1, p2 });
        }
    }
}
