/*
 * Registers on one ILRuntime AppDomain every System.Func signature in this list, so that
 * interpreted script code can create delegates of those exact types and pass them into native code
 * through a generated adapter. A single static method does the work, calling
 * DelegateManager.RegisterFunctionDelegate once per signature. The last type argument of each call
 * is the Func's return type and the ones before it are its parameters. Most element types get a
 * pair: a one-argument function returning bool, and a two-argument function over two values of
 * that type returning int. The method keeps no state of its own; everything it adds lives in the
 * DelegateManager of the AppDomain passed in.
 */
namespace AutoIL
{



    internal static partial class ILRegType
    {
        /// <summary>
        /// Takes the AppDomain whose DelegateManager will hold the adapters. Registrations belong
        /// to that instance only, so a second AppDomain would need its own call. There is no null
        /// check: a null argument throws NullReferenceException on the first call below. Each call
        /// stands alone, but all of them must have run before script code hands one of these
        /// delegates to native code. If a signature is not registered, ILRuntime has no adapter for
        /// it and reports an error when the delegate crosses the boundary.
        /// </summary>
        public static void RegisterFunctionDelegate(ILRuntime.Runtime.Enviorment.AppDomain appdomain)
        {

            // Func<Component, bool>: one Component parameter and a bool result, the shape of a
            // filter or search condition. Type arguments are matched exactly, so a script lambda
            // declared as Func<Image, bool> is a different signature, even though Image is a
            // Component. That is why Image has its own entries further down.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Component, bool>();
            // Func<Component, Component, int>: two parameters of the same type and an int result,
            // the shape of an ordering callback. By the usual convention a negative result means
            // the first argument sorts earlier, zero means equal and positive means later. The
            // adapter only carries values across the boundary and enforces none of this.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Component, UnityEngine.Component, int>();
            // Value types need their own entries. Func<float, bool> is a distinct runtime type
            // from Func<object, bool>, so no adapter registered for object can stand in for it,
            // and the float is passed straight through without boxing.
            appdomain.DelegateManager.RegisterFunctionDelegate<float, bool>();
            // Comparer over two floats. A script comparer written as a.CompareTo(b) would return,
            // for example, -1 for (1.5f, 2.0f) and 0 for (2.0f, 2.0f). That convention lives in
            // the script body, not in this registration.
            appdomain.DelegateManager.RegisterFunctionDelegate<float, float, int>();
            // Vector4 is a Unity struct, so the predicate receives a copy. Changing the parameter
            // inside the lambda does not change the element the caller is testing.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Vector4, bool>();
            // Each struct type needs its own comparer entry. A Func<Vector4, Vector4, int> adapter
            // cannot be reused for Vector3 or Vector2, which are registered separately below.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Vector4, UnityEngine.Vector4, int>();
            // Matrix4x4 is also a struct and is passed by value. Every call to the predicate
            // therefore copies the whole matrix across the boundary.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Matrix4x4, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Matrix4x4, UnityEngine.Matrix4x4, int>();
            // Types are written with their full namespace, here UnityEngine.Rendering, so every
            // line compiles without using directives; this file declares none.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Rendering.ReflectionProbeBlendInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Rendering.ReflectionProbeBlendInfo, UnityEngine.Rendering.ReflectionProbeBlendInfo, int>();
            // The dotted path CRIDesc.SheetDesc is used exactly as written. The registration is
            // keyed on whatever type that path resolves to at compile time.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.CRIDesc.SheetDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.CRIDesc.SheetDesc, EllaLio.ZendaNex.Runtime.CRIDesc.SheetDesc, int>();
            // CriAtomExPlayback is written with no namespace prefix, so it resolves from the
            // global namespace.
            appdomain.DelegateManager.RegisterFunctionDelegate<CriAtomExPlayback, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<CriAtomExPlayback, CriAtomExPlayback, int>();
            // string is a reference type, but Func<string, bool> is still a separate signature
            // from Func<object, bool>. Delegate variance in C# does not let ILRuntime reuse one
            // adapter for the other.
            appdomain.DelegateManager.RegisterFunctionDelegate<string, bool>();
            // A string comparer receives two references, either of which may be null if the
            // caller's data holds nulls. The adapter passes them through unchanged.
            appdomain.DelegateManager.RegisterFunctionDelegate<string, string, int>();
            // ProtoBuf.DummyType gets the same predicate and comparer pair as the other element
            // types; the registration treats it like any other type argument.
            appdomain.DelegateManager.RegisterFunctionDelegate<ProtoBuf.DummyType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<ProtoBuf.DummyType, ProtoBuf.DummyType, int>();
            // A single type argument means no parameters: this Func is called with nothing and
            // returns an IEnumerator.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.IEnumerator>();
            // Zero-argument factory shape returning a ResourceManager. Each invocation runs the
            // script body again, so any caching is up to that body.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Resource.ResourceManager>();
            // Four type arguments give three parameters (int, string, bool) and a bool result. For
            // example, f(3, "x", true) takes those three values in that order and returns one
            // bool.
            appdomain.DelegateManager.RegisterFunctionDelegate<int, string, bool, bool>();
            // Predicate over int. Together with the int comparer further down, these are the
            // primitive entries for int-keyed data.
            appdomain.DelegateManager.RegisterFunctionDelegate<int, bool>();
            // Maps a UnityEngine.Object to a string. Because of the full qualification, this is
            // Unity's Object type, not System.Object.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Object, string>();
            // AssetCacheItem is addressed through its enclosing PrefabResourceContainerBase. The
            // signature is keyed on that exact type, not on any other class of the same short
            // name.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Prefab.PrefabResourceContainerBase.AssetCacheItem, bool>();
            // The comparer for the same cache item type completes the pair. Without it, a script
            // lambda of this shape would reach native code with no adapter.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Prefab.PrefabResourceContainerBase.AssetCacheItem, EllaLio.ZendaNex.Runtime.Prefab.PrefabResourceContainerBase.AssetCacheItem, int>();
            // ControllerDesc pair. Predicate and comparer each need their own line, because
            // Func<T, bool> and Func<T, T, int> are unrelated runtime types.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Prefab.ControllerDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Prefab.ControllerDesc, EllaLio.ZendaNex.Runtime.Prefab.ControllerDesc, int>();
            // PrefabControllerBase is registered as written. A lambda typed over a type built on
            // it would be a different Func type needing its own entry.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerBase, EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerBase, int>();
            // SingleBundleData is reached through BundleData. The predicate takes one instance and
            // returns bool.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Resource.BundleData.SingleBundleData, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Resource.BundleData.SingleBundleData, EllaLio.ZendaNex.Runtime.Resource.BundleData.SingleBundleData, int>();
            // The return type here is the closed generic List<string>. This entry covers a
            // zero-argument Func returning exactly that type, not List<int> or IList<string>.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.List<string>>();
            // StreamingAssetsFileList.ListItem pair: a one-item test and a two-item ordering.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Resource.StreamingAssetsFileList.ListItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Resource.StreamingAssetsFileList.ListItem, EllaLio.ZendaNex.Runtime.Resource.StreamingAssetsFileList.ListItem, int>();
            // SceneLayerBase gets the predicate shape alone. Only Func<SceneLayerBase, bool> has
            // an adapter from this line.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase, bool>();
            // GameObject predicate. Unity's overloaded == means a destroyed GameObject compares
            // equal to null inside the script body, but the adapter still passes the reference it
            // was given.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.GameObject, bool>();
            // Comparer over two GameObject references, passed as they are.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.GameObject, UnityEngine.GameObject, int>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.TimelinePredefineObjectTypeSetting.TimelinePredefineObjectTypeGroup, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.TimelinePredefineObjectTypeSetting.TimelinePredefineObjectTypeGroup, EllaLio.ZendaNex.Runtime.TimelinePredefineObjectTypeSetting.TimelinePredefineObjectTypeGroup, int>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.TimelineAutoBindGenerator.TimelinePreprocessBindNode, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.TimelineAutoBindGenerator.TimelinePreprocessBindNode, EllaLio.ZendaNex.Runtime.TimelineAutoBindGenerator.TimelinePreprocessBindNode, int>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.TimelineAutoBindGenerator.TimelineBindNode, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.TimelineAutoBindGenerator.TimelineBindNode, EllaLio.ZendaNex.Runtime.TimelineAutoBindGenerator.TimelineBindNode, int>();
            // Zero-argument condition: called with nothing, returns bool. Useful wherever native
            // code polls a yes/no answer from script.
            appdomain.DelegateManager.RegisterFunctionDelegate<bool>();
            // TweenMain lives in the UnityEngine.UI namespace as written here. Its pair follows
            // the same one-test, two-compare layout as the rest.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.TweenMain, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.TweenMain, UnityEngine.UI.TweenMain, int>();
            // The UI state description types come in three pairs: gradient colour, state, colour
            // set and state colour. Each type is registered separately, because an adapter for one
            // cannot accept another.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UIStateGradientColorDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UIStateGradientColorDesc, EllaLio.ZendaNex.Runtime.UI.UIStateGradientColorDesc, int>();
            // Vector3 predicate, struct passed by value. A condition such as v.y > 0 would see a
            // copy of the caller's vector.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Vector3, bool>();
            // A Vector3 comparer has no natural order, so any ordering comes from the script body.
            // For instance, comparing by magnitude would rank (3,4,0), with length 5, after
            // (1,0,0), with length 1.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Vector3, UnityEngine.Vector3, int>();
            // Color holds float channels and Color32 holds byte channels. They are unrelated
            // structs, so each has its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Color, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Color, UnityEngine.Color, int>();
            // Color32 pair. Its byte channels are copied by value into each call.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Color32, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Color32, UnityEngine.Color32, int>();
            // Vector2 pair, mirroring the Vector3 and Vector4 entries above.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Vector2, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Vector2, UnityEngine.Vector2, int>();
            // Three ints: the comparer shape over int. The signature alone does not say how the
            // result is used, so the same adapter serves any two-int-to-int function, such as one
            // returning 2 + 3 = 5.
            appdomain.DelegateManager.RegisterFunctionDelegate<int, int, int>();
            // BoneWeight is a struct and is copied into each predicate call.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.BoneWeight, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.BoneWeight, UnityEngine.BoneWeight, int>();
            // UIVertex is a struct with several fields. Each comparer call copies two of them
            // across the boundary.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UIVertex, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UIVertex, UnityEngine.UIVertex, int>();
            // UIStateDesc pair. Note the three-level path through ZendaNex.Runtime.UI, which must
            // match the declaring namespace exactly.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UIStateDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UIStateDesc, EllaLio.ZendaNex.Runtime.UI.UIStateDesc, int>();
            // ColorSetDesc pair, in the same namespace as the UI state descriptors.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.ColorSetDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.ColorSetDesc, EllaLio.ZendaNex.Runtime.UI.ColorSetDesc, int>();
            // UIStateColorDesc pair, the last of the UI state descriptor group.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UIStateColorDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UIStateColorDesc, EllaLio.ZendaNex.Runtime.UI.UIStateColorDesc, int>();
            // Image gets its own lines even though it is a Component. Exact matching of type
            // arguments means Func<Component, bool> cannot carry a Func<Image, bool>.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Image, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Image, UnityEngine.UI.Image, int>();
            // Rect is a struct, so both predicate and comparer receive copies.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Rect, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Rect, UnityEngine.Rect, int>();
            // Text predicate and comparer, keyed on UnityEngine.UI.Text exactly.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Text, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Text, UnityEngine.UI.Text, int>();
            // UICharInfo and UILineInfo are structs. Each gets its own pair because their Func
            // types differ.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UICharInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UICharInfo, UnityEngine.UICharInfo, int>();
            // UILineInfo pair. Like the other struct entries, arguments are copied per call.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UILineInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UILineInfo, UnityEngine.UILineInfo, int>();
            // ButtonEx pair. It is registered separately from UnityEngine.UI.Button further down,
            // because the two type arguments differ.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.ButtonEx, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.ButtonEx, EllaLio.ZendaNex.Runtime.UI.ButtonEx, int>();
            // RaycastResult is a struct, so a comparer over it receives two copies per call.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.EventSystems.RaycastResult, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.EventSystems.RaycastResult, UnityEngine.EventSystems.RaycastResult, int>();
            // AnimatorClipInfo is a struct and is passed by value into each call.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.AnimatorClipInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.AnimatorClipInfo, UnityEngine.AnimatorClipInfo, int>();
            // Selectable is the base class of Unity's Button. A Func<Selectable, bool> can be
            // handed a Button instance, but a lambda declared as Func<Button, bool> is a different
            // signature, registered near the end.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Selectable, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Selectable, UnityEngine.UI.Selectable, int>();
            // IPageInfo is reached through UserGuideStepInfo. Delegates whose type argument is
            // this type, rather than some type built on it, use these adapters.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo.IPageInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo.IPageInfo, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo.IPageInfo, int>();
            // Zero-argument Func returning string. Each call re-runs the script body, so the text
            // can differ between calls.
            appdomain.DelegateManager.RegisterFunctionDelegate<string>();
            // Start of the GalaxyEditor types. Every type in this run gets the same predicate and
            // comparer pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.StarfieldsLinkInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.StarfieldsLinkInfo, EllaLio.ProjectX.GalaxyEditor.StarfieldsLinkInfo, int>();
            // StargateDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.StargateDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.StargateDesc, EllaLio.ProjectX.GalaxyEditor.StargateDesc, int>();
            // PlanetDesc and MoonDesc are separate types and get separate pairs. A predicate typed
            // over one cannot receive the other.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.PlanetDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.PlanetDesc, EllaLio.ProjectX.GalaxyEditor.PlanetDesc, int>();
            // MoonDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.MoonDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.MoonDesc, EllaLio.ProjectX.GalaxyEditor.MoonDesc, int>();
            // PlanetLikeBuildingDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.PlanetLikeBuildingDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.PlanetLikeBuildingDesc, EllaLio.ProjectX.GalaxyEditor.PlanetLikeBuildingDesc, int>();
            // NPCInfo is reached through SpaceStationDesc, and SpaceStationDesc itself is
            // registered on the next pair. The two entries do not overlap.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.SpaceStationDesc.NPCInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.SpaceStationDesc.NPCInfo, EllaLio.ProjectX.GalaxyEditor.SpaceStationDesc.NPCInfo, int>();
            // SpaceStationDesc pair, the outer type of the NPCInfo above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.SpaceStationDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.SpaceStationDesc, EllaLio.ProjectX.GalaxyEditor.SpaceStationDesc, int>();
            // AsteroidBeltOrbitPosition pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.AsteroidBeltOrbitPosition, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.AsteroidBeltOrbitPosition, EllaLio.ProjectX.GalaxyEditor.AsteroidBeltOrbitPosition, int>();
            // SolarSystemSceneDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.SolarSystemSceneDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.SolarSystemSceneDesc, EllaLio.ProjectX.GalaxyEditor.SolarSystemSceneDesc, int>();
            // GuildBuildingDesc pair in the GalaxyEditor namespace. It is a different type from
            // the guild building info types under Common and Protocol.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.GuildBuildingDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.GuildBuildingDesc, EllaLio.ProjectX.GalaxyEditor.GuildBuildingDesc, int>();
            // The three link-info types, Stargroups, SolarSystems and Starfields, are distinct and
            // are each registered separately.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.StargroupsLinkInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.StargroupsLinkInfo, EllaLio.ProjectX.GalaxyEditor.StargroupsLinkInfo, int>();
            // SolarSystemsLinkInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.SolarSystemsLinkInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.SolarSystemsLinkInfo, EllaLio.ProjectX.GalaxyEditor.SolarSystemsLinkInfo, int>();
            // StarGroupIslandInfo pair, the last GalaxyEditor type here.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.StarGroupIslandInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.GalaxyEditor.StarGroupIslandInfo, EllaLio.ProjectX.GalaxyEditor.StarGroupIslandInfo, int>();
            // Start of the EllaLio.ConfigData types. Each is used exactly as its declared name is
            // written, including names like HelloDailogInfo and QuestEnvirmentInstanceInfo.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CommonPropertyInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CommonPropertyInfo, EllaLio.ConfigData.CommonPropertyInfo, int>();
            // ItemObtainSourceType pair. Whatever kind of type it is, the adapter is keyed on the
            // exact Func instantiation.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ItemObtainSourceType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ItemObtainSourceType, EllaLio.ConfigData.ItemObtainSourceType, int>();
            // ScenePreview types. Three descriptor types follow, each with its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ScenePreview.ScenePreview_CelestialInfoDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ScenePreview.ScenePreview_CelestialInfoDesc, EllaLio.ProjectX.ScenePreview.ScenePreview_CelestialInfoDesc, int>();
            // ScenePreview_CelestialAutoGenSceneDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ScenePreview.ScenePreview_CelestialAutoGenSceneDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ScenePreview.ScenePreview_CelestialAutoGenSceneDesc, EllaLio.ProjectX.ScenePreview.ScenePreview_CelestialAutoGenSceneDesc, int>();
            // ScenePreview_SceneInfoDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ScenePreview.ScenePreview_SceneInfoDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ScenePreview.ScenePreview_SceneInfoDesc, EllaLio.ProjectX.ScenePreview.ScenePreview_SceneInfoDesc, int>();
            // ActivityRewardInfo and QuestRewardInfo are separate config types. A reward predicate
            // over one cannot accept the other.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ActivityRewardInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ActivityRewardInfo, EllaLio.ConfigData.ActivityRewardInfo, int>();
            // QuestRewardInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestRewardInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestRewardInfo, EllaLio.ConfigData.QuestRewardInfo, int>();
            // QuestAcceptCondInfo pair. Its later counterpart, QuestCompleteCondInfo, is
            // registered further down in the same namespace.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestAcceptCondInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestAcceptCondInfo, EllaLio.ConfigData.QuestAcceptCondInfo, int>();
            // ConfigParams pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigParams, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigParams, EllaLio.ConfigData.ConfigParams, int>();
            // The CharProfessionInfo property lists come as two types, InitPropertiesBasic and
            // AutoAddProperties, registered one after the other.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CharProfessionInfoInitPropertiesBasic, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CharProfessionInfoInitPropertiesBasic, EllaLio.ConfigData.CharProfessionInfoInitPropertiesBasic, int>();
            // CharProfessionInfoAutoAddProperties pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CharProfessionInfoAutoAddProperties, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CharProfessionInfoAutoAddProperties, EllaLio.ConfigData.CharProfessionInfoAutoAddProperties, int>();
            // SignalType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SignalType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SignalType, EllaLio.ConfigData.SignalType, int>();
            // DevelopmentCostItemList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.DevelopmentCostItemList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.DevelopmentCostItemList, EllaLio.ConfigData.DevelopmentCostItemList, int>();
            // ConfigData.CostInfo pair. Protocol.ProCostInfo, further down, is a different type
            // with its own entries.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CostInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CostInfo, EllaLio.ConfigData.CostInfo, int>();
            // IntWeightListItem pair. A comparer over weighted items receives the two items, not
            // their weights; reading the weight is up to the script body.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.IntWeightListItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.IntWeightListItem, EllaLio.ConfigData.IntWeightListItem, int>();
            // ResultRange pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ResultRange, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ResultRange, EllaLio.ConfigData.ResultRange, int>();
            // CommonFormatStringParamType and FormatStringParamInfo follow each other.
            // Protocol.ProFormatStringParamInfo is registered separately later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CommonFormatStringParamType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CommonFormatStringParamType, EllaLio.ConfigData.CommonFormatStringParamType, int>();
            // FormatStringParamInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.FormatStringParamInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.FormatStringParamInfo, EllaLio.ConfigData.FormatStringParamInfo, int>();
            // Several config types end in OrbitRadiusRange but sit under different owners:
            // DynamicSceneLocationInfo, GEMoonCountDataInfo, GEPlanetDataInfo and
            // GERockyPlanetTemperatureInfo. Each is a separate type with its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.DynamicSceneLocationInfoOrbitRadiusRange, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.DynamicSceneLocationInfoOrbitRadiusRange, EllaLio.ConfigData.DynamicSceneLocationInfoOrbitRadiusRange, int>();
            // ParamInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ParamInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ParamInfo, EllaLio.ConfigData.ParamInfo, int>();
            // CreditRewardItemInfo and CreditRewardInfo are two types. The item type is registered
            // first, then the faction factor list, then the reward type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CreditRewardItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CreditRewardItemInfo, EllaLio.ConfigData.CreditRewardItemInfo, int>();
            // FactionCreditModifyRelativeInfoFactionFactorList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.FactionCreditModifyRelativeInfoFactionFactorList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.FactionCreditModifyRelativeInfoFactionFactorList, EllaLio.ConfigData.FactionCreditModifyRelativeInfoFactionFactorList, int>();
            // CreditRewardInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CreditRewardInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CreditRewardInfo, EllaLio.ConfigData.CreditRewardInfo, int>();
            // QuestType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestType, EllaLio.ConfigData.QuestType, int>();
            // The GEBrushInfo types, gradual legend colour and brush colour element lists, are
            // separate and each gets a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEBrushInfoGradualLegendColorElementList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEBrushInfoGradualLegendColorElementList, EllaLio.ConfigData.GEBrushInfoGradualLegendColorElementList, int>();
            // GEBrushInfoBrushColorElementList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEBrushInfoBrushColorElementList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEBrushInfoBrushColorElementList, EllaLio.ConfigData.GEBrushInfoBrushColorElementList, int>();
            // GEGrayColorToSolarSystemTemplateMapInfoLevel pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEGrayColorToSolarSystemTemplateMapInfoLevel, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEGrayColorToSolarSystemTemplateMapInfoLevel, EllaLio.ConfigData.GEGrayColorToSolarSystemTemplateMapInfoLevel, int>();
            // GEMoonCountDataInfoOrbitRadiusRange pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEMoonCountDataInfoOrbitRadiusRange, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEMoonCountDataInfoOrbitRadiusRange, EllaLio.ConfigData.GEMoonCountDataInfoOrbitRadiusRange, int>();
            // GEPlanetDataInfo has two nested-looking types, OrbitRadiusRange and
            // DisplayOnStarMapOrbitSpace, registered back to back.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEPlanetDataInfoOrbitRadiusRange, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEPlanetDataInfoOrbitRadiusRange, EllaLio.ConfigData.GEPlanetDataInfoOrbitRadiusRange, int>();
            // GEPlanetDataInfoDisplayOnStarMapOrbitSpace pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEPlanetDataInfoDisplayOnStarMapOrbitSpace, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEPlanetDataInfoDisplayOnStarMapOrbitSpace, EllaLio.ConfigData.GEPlanetDataInfoDisplayOnStarMapOrbitSpace, int>();
            // GERockyPlanetTemperatureInfoOrbitRadiusRange pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GERockyPlanetTemperatureInfoOrbitRadiusRange, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GERockyPlanetTemperatureInfoOrbitRadiusRange, EllaLio.ConfigData.GERockyPlanetTemperatureInfoOrbitRadiusRange, int>();
            // GrandFactionInfoNPCCaptainPropertiesBasicMultiList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GrandFactionInfoNPCCaptainPropertiesBasicMultiList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GrandFactionInfoNPCCaptainPropertiesBasicMultiList, EllaLio.ConfigData.GrandFactionInfoNPCCaptainPropertiesBasicMultiList, int>();
            // GuildActionAdditionRewardInfoRewardItemList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildActionAdditionRewardInfoRewardItemList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildActionAdditionRewardInfoRewardItemList, EllaLio.ConfigData.GuildActionAdditionRewardInfoRewardItemList, int>();
            // ConfigData.ShipType pair. ShipSizeType is a separate type with its own lines below.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ShipType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ShipType, EllaLio.ConfigData.ShipType, int>();
            // ConfIdLevelInfo pair. Common.IdLevelInfo and Protocol.ProIdLevelInfo are separate
            // types registered later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfIdLevelInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfIdLevelInfo, EllaLio.ConfigData.ConfIdLevelInfo, int>();
            // The two GuildBuildingLevelDetailInfo types, RecycleItem and GuildLogicEffectList,
            // each get a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildBuildingLevelDetailInfoRecycleItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildBuildingLevelDetailInfoRecycleItem, EllaLio.ConfigData.GuildBuildingLevelDetailInfoRecycleItem, int>();
            // GuildBuildingLevelDetailInfoGuildLogicEffectList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildBuildingLevelDetailInfoGuildLogicEffectList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildBuildingLevelDetailInfoGuildLogicEffectList, EllaLio.ConfigData.GuildBuildingLevelDetailInfoGuildLogicEffectList, int>();
            // GuildEvaluateScoreInfoBuildingScoreList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildEvaluateScoreInfoBuildingScoreList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildEvaluateScoreInfoBuildingScoreList, EllaLio.ConfigData.GuildEvaluateScoreInfoBuildingScoreList, int>();
            // GuildPermission pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildPermission, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildPermission, EllaLio.ConfigData.GuildPermission, int>();
            // HelloDailogInfo is used with the spelling it is declared with. A differently spelled
            // name would not compile.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.HelloDailogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.HelloDailogInfo, EllaLio.ConfigData.HelloDailogInfo, int>();
            // IslandStarGroupInfoIslandInfoList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.IslandStarGroupInfoIslandInfoList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.IslandStarGroupInfoIslandInfoList, EllaLio.ConfigData.IslandStarGroupInfoIslandInfoList, int>();
            // IslandTypeInfoSolarSystemGuildMinrealOutputInfoList pair, name as declared.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.IslandTypeInfoSolarSystemGuildMinrealOutputInfoList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.IslandTypeInfoSolarSystemGuildMinrealOutputInfoList, EllaLio.ConfigData.IslandTypeInfoSolarSystemGuildMinrealOutputInfoList, int>();
            // ItemDropInfoUIShowItemList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ItemDropInfoUIShowItemList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ItemDropInfoUIShowItemList, EllaLio.ConfigData.ItemDropInfoUIShowItemList, int>();
            // IdLevelWeightItem pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.IdLevelWeightItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.IdLevelWeightItem, EllaLio.ConfigData.IdLevelWeightItem, int>();
            // MonthlyCardPriviledgeInfo pair, name as declared.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.MonthlyCardPriviledgeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.MonthlyCardPriviledgeInfo, EllaLio.ConfigData.MonthlyCardPriviledgeInfo, int>();
            // ShipCompListConfInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ShipCompListConfInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ShipCompListConfInfo, EllaLio.ConfigData.ShipCompListConfInfo, int>();
            // The NpcInteractionTemplate effect types, continuous and once, are separate and each
            // has a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcInteractionTemplateContinuousEffectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcInteractionTemplateContinuousEffectInfo, EllaLio.ConfigData.NpcInteractionTemplateContinuousEffectInfo, int>();
            // NpcInteractionTemplateOnceEffectInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcInteractionTemplateOnceEffectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcInteractionTemplateOnceEffectInfo, EllaLio.ConfigData.NpcInteractionTemplateOnceEffectInfo, int>();
            // NpcShipInfoShipTemplateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcShipInfoShipTemplateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcShipInfoShipTemplateInfo, EllaLio.ConfigData.NpcShipInfoShipTemplateInfo, int>();
            // ConfHighSlotInfo pair. Protocol.ProShipTemplateHighSlotInfo is a separate type
            // registered later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfHighSlotInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfHighSlotInfo, EllaLio.ConfigData.ConfHighSlotInfo, int>();
            // HelloDialogIdByCompletedMainQuestInfo (ConfigData) differs from
            // HelloDialogIdToCompletedMainQuestInfo (Common) further down. Both are registered.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.HelloDialogIdByCompletedMainQuestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.HelloDialogIdByCompletedMainQuestInfo, EllaLio.ConfigData.HelloDialogIdByCompletedMainQuestInfo, int>();
            // SubRankType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SubRankType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SubRankType, EllaLio.ConfigData.SubRankType, int>();
            // GrandFaction pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GrandFaction, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GrandFaction, EllaLio.ConfigData.GrandFaction, int>();
            // ProfessionType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ProfessionType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ProfessionType, EllaLio.ConfigData.ProfessionType, int>();
            // NpcFunctionType and NpcPersonalityType are separate types, each with its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcFunctionType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcFunctionType, EllaLio.ConfigData.NpcFunctionType, int>();
            // NpcPersonalityType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcPersonalityType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.NpcPersonalityType, EllaLio.ConfigData.NpcPersonalityType, int>();
            // PreDefineNpcCaptainStaticInfoInitFeats pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.PreDefineNpcCaptainStaticInfoInitFeats, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.PreDefineNpcCaptainStaticInfoInitFeats, EllaLio.ConfigData.PreDefineNpcCaptainStaticInfoInitFeats, int>();
            // Four QuestEnvirmentInstanceInfo list types follow: SolarSystemIdList, NpcList,
            // CustomStringList and MonsterSelectList. None of their adapters can stand in for
            // another.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestEnvirmentInstanceInfoSolarSystemIdList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestEnvirmentInstanceInfoSolarSystemIdList, EllaLio.ConfigData.QuestEnvirmentInstanceInfoSolarSystemIdList, int>();
            // QuestEnvirmentInstanceInfoNpcList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestEnvirmentInstanceInfoNpcList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestEnvirmentInstanceInfoNpcList, EllaLio.ConfigData.QuestEnvirmentInstanceInfoNpcList, int>();
            // QuestEnvirmentInstanceInfoCustomStringList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestEnvirmentInstanceInfoCustomStringList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestEnvirmentInstanceInfoCustomStringList, EllaLio.ConfigData.QuestEnvirmentInstanceInfoCustomStringList, int>();
            // QuestEnvirmentInstanceInfoMonsterSelectList pair. ConfigData.MonsterSelectInfo is
            // registered separately further on.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestEnvirmentInstanceInfoMonsterSelectList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestEnvirmentInstanceInfoMonsterSelectList, EllaLio.ConfigData.QuestEnvirmentInstanceInfoMonsterSelectList, int>();
            // QuestGrandFactionRewardInfoRewardList pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestGrandFactionRewardInfoRewardList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestGrandFactionRewardInfoRewardList, EllaLio.ConfigData.QuestGrandFactionRewardInfoRewardList, int>();
            // QuestCompleteCondInfo pair, the counterpart of QuestAcceptCondInfo above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestCompleteCondInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestCompleteCondInfo, EllaLio.ConfigData.QuestCompleteCondInfo, int>();
            // QuestPostEventInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestPostEventInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.QuestPostEventInfo, EllaLio.ConfigData.QuestPostEventInfo, int>();
            // RecommendItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.RecommendItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.RecommendItemInfo, EllaLio.ConfigData.RecommendItemInfo, int>();
            // SceneCameraAnimationClipFilterType and CameraAnimationInfo are registered next to
            // each other as separate pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SceneCameraAnimationClipFilterType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SceneCameraAnimationClipFilterType, EllaLio.ConfigData.SceneCameraAnimationClipFilterType, int>();
            // CameraAnimationInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CameraAnimationInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.CameraAnimationInfo, EllaLio.ConfigData.CameraAnimationInfo, int>();
            // RationalEquipType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.RationalEquipType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.RationalEquipType, EllaLio.ConfigData.RationalEquipType, int>();
            // ShipSizeType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ShipSizeType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ShipSizeType, EllaLio.ConfigData.ShipSizeType, int>();
            // SoundInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SoundInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SoundInfo, EllaLio.ConfigData.SoundInfo, int>();
            // ShipTypeInfoShipTypeInvadeArroundDistanceList pair, name as declared.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ShipTypeInfoShipTypeInvadeArroundDistanceList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ShipTypeInfoShipTypeInvadeArroundDistanceList, EllaLio.ConfigData.ShipTypeInfoShipTypeInvadeArroundDistanceList, int>();
            // MonsterSelectInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.MonsterSelectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.MonsterSelectInfo, EllaLio.ConfigData.MonsterSelectInfo, int>();
            // SignalInfoMonsterDropInfo pair. Common.SignalInfo and Protocol.ProSignalInfo are
            // different types registered later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SignalInfoMonsterDropInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SignalInfoMonsterDropInfo, EllaLio.ConfigData.SignalInfoMonsterDropInfo, int>();
            // PropertyCategory pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.PropertyCategory, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.PropertyCategory, EllaLio.ConfigData.PropertyCategory, int>();
            // UserGuideConditionInfo and ExtraUserGuideConditionInfo are separate types, each with
            // a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.UserGuideConditionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.UserGuideConditionInfo, EllaLio.ConfigData.UserGuideConditionInfo, int>();
            // ExtraUserGuideConditionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ExtraUserGuideConditionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ExtraUserGuideConditionInfo, EllaLio.ConfigData.ExtraUserGuideConditionInfo, int>();
            // UserGuideStepInfoPageList pair, the config type, distinct from ZendaNex's
            // UserGuideStepInfo.IPageInfo above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.UserGuideStepInfoPageList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.UserGuideStepInfoPageList, EllaLio.ConfigData.UserGuideStepInfoPageList, int>();
            // SceneCountParamList pair, the last ConfigData type in this run.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SceneCountParamList, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SceneCountParamList, EllaLio.ConfigData.SceneCountParamList, int>();
            // Start of the EllaLio.ProjectX.Common types. They follow the same predicate and
            // comparer layout.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneObject3DInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneObject3DInfo, EllaLio.ProjectX.Common.SceneObject3DInfo, int>();
            // SphereCollisionInfo and CapsuleCollisionInfo are separate types and get separate
            // pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SphereCollisionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SphereCollisionInfo, EllaLio.ProjectX.Common.SphereCollisionInfo, int>();
            // CapsuleCollisionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CapsuleCollisionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CapsuleCollisionInfo, EllaLio.ProjectX.Common.CapsuleCollisionInfo, int>();
            // SceneDummyObjectInfo and EmptyDummyLocationInfo are distinct, as is
            // GDBSceneDummyInfo further down.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneDummyObjectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneDummyObjectInfo, EllaLio.ProjectX.Common.SceneDummyObjectInfo, int>();
            // EmptyDummyLocationInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.EmptyDummyLocationInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.EmptyDummyLocationInfo, EllaLio.ProjectX.Common.EmptyDummyLocationInfo, int>();
            // SceneWayPointListInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneWayPointListInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneWayPointListInfo, EllaLio.ProjectX.Common.SceneWayPointListInfo, int>();
            // PVector3D pair. It is unrelated to UnityEngine.Vector3 and Dest.Math.Vector3D, both
            // registered elsewhere.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PVector3D, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PVector3D, EllaLio.ProjectX.Common.PVector3D, int>();
            // The GDB-prefixed types from here on, starfields, links, stargroups, solar systems,
            // planets, moons and so on, are each registered in their own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBStarfieldsSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBStarfieldsSimpleInfo, EllaLio.ProjectX.Common.GDBStarfieldsSimpleInfo, int>();
            // GDBLinkInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBLinkInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBLinkInfo, EllaLio.ProjectX.Common.GDBLinkInfo, int>();
            // GDBStargroupInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBStargroupInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBStargroupInfo, EllaLio.ProjectX.Common.GDBStargroupInfo, int>();
            // GDBSolarSystemSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBSolarSystemSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBSolarSystemSimpleInfo, EllaLio.ProjectX.Common.GDBSolarSystemSimpleInfo, int>();
            // IdWeightInfo pair, in Common. ConfigData has IntWeightListItem and IdLevelWeightItem
            // as separate types.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IdWeightInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IdWeightInfo, EllaLio.ProjectX.Common.IdWeightInfo, int>();
            // GDBPlanetInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBPlanetInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBPlanetInfo, EllaLio.ProjectX.Common.GDBPlanetInfo, int>();
            // GDBMoonInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBMoonInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBMoonInfo, EllaLio.ProjectX.Common.GDBMoonInfo, int>();
            // GDBPlanetLikeBuildingInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBPlanetLikeBuildingInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBPlanetLikeBuildingInfo, EllaLio.ProjectX.Common.GDBPlanetLikeBuildingInfo, int>();
            // GDBSpaceStationNpcTalkerInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBSpaceStationNpcTalkerInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBSpaceStationNpcTalkerInfo, EllaLio.ProjectX.Common.GDBSpaceStationNpcTalkerInfo, int>();
            // HelloDialogIdToCompletedMainQuestInfo pair, the Common type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.HelloDialogIdToCompletedMainQuestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.HelloDialogIdToCompletedMainQuestInfo, EllaLio.ProjectX.Common.HelloDialogIdToCompletedMainQuestInfo, int>();
            // GDBAsteroidGatherPointPositionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBAsteroidGatherPointPositionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBAsteroidGatherPointPositionInfo, EllaLio.ProjectX.Common.GDBAsteroidGatherPointPositionInfo, int>();
            // GDBSpaceStationInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBSpaceStationInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBSpaceStationInfo, EllaLio.ProjectX.Common.GDBSpaceStationInfo, int>();
            // GDBStargateInfo and GDBWormholeGateInfo are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBStargateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBStargateInfo, EllaLio.ProjectX.Common.GDBStargateInfo, int>();
            // GDBWormholeGateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBWormholeGateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBWormholeGateInfo, EllaLio.ProjectX.Common.GDBWormholeGateInfo, int>();
            // GDBSceneDummyInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBSceneDummyInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GDBSceneDummyInfo, EllaLio.ProjectX.Common.GDBSceneDummyInfo, int>();
            // GuildBuildingLocationInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBuildingLocationInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBuildingLocationInfo, EllaLio.ProjectX.Common.GuildBuildingLocationInfo, int>();
            // ClientSolarSystemNs types. IClientSpaceObjectEventListener, ClientSpaceObject and
            // ClientMoon each need their own lines, because a Func over one is never the same
            // runtime type as a Func over another.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ClientSolarSystemNs.IClientSpaceObjectEventListener, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ClientSolarSystemNs.IClientSpaceObjectEventListener, EllaLio.ProjectX.ClientSolarSystemNs.IClientSpaceObjectEventListener, int>();
            // ClientSpaceObject pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ClientSolarSystemNs.ClientSpaceObject, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ClientSolarSystemNs.ClientSpaceObject, EllaLio.ProjectX.ClientSolarSystemNs.ClientSpaceObject, int>();
            // ClientMoon pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ClientSolarSystemNs.ClientMoon, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.ClientSolarSystemNs.ClientMoon, EllaLio.ProjectX.ClientSolarSystemNs.ClientMoon, int>();
            // uint predicate. It is separate from the int one because uint and int are different
            // type arguments.
            appdomain.DelegateManager.RegisterFunctionDelegate<uint, bool>();
            // uint comparer. A body written as a - b would wrap around for unsigned values, for
            // example 1u - 2u gives 4294967295, so uint comparers usually use CompareTo, which for
            // (1u, 2u) returns a negative value.
            appdomain.DelegateManager.RegisterFunctionDelegate<uint, uint, int>();
            // LBSyncEventOnHitInfo pair. Protocol.ProLBSyncEventOnHitInfo is a separate type with
            // its own entries.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSyncEventOnHitInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSyncEventOnHitInfo, EllaLio.ProjectX.Common.LBSyncEventOnHitInfo, int>();
            // LBSyncEvent pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSyncEvent, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSyncEvent, EllaLio.ProjectX.Common.LBSyncEvent, int>();
            // EquipEffectVirtualBufInfo, in the Common.Client namespace, gets the predicate shape
            // alone.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.EquipEffectVirtualBufInfo, bool>();
            // Maps an ILBSpaceTarget to a float, so each target is reduced to one number. This is
            // not a comparer: there is one parameter and the result is float, not int.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBSpaceTarget, float>();
            // LBProcessSingleUnitLaunchInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBProcessSingleUnitLaunchInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBProcessSingleUnitLaunchInfo, EllaLio.ProjectX.Common.LBProcessSingleUnitLaunchInfo, int>();
            // AttackChance nested under LBSpaceProcessDroneDefenderLaunch. A type with the same
            // short name under LBSyncEventDroneDefenderPreCalcAttackMissile is registered
            // separately later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSpaceProcessDroneDefenderLaunch.AttackChance, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSpaceProcessDroneDefenderLaunch.AttackChance, EllaLio.ProjectX.Common.LBSpaceProcessDroneDefenderLaunch.AttackChance, int>();
            // KeyValuePair<ushort, uint> is the element type a Dictionary<ushort, uint> yields
            // when enumerated. This pair lets script predicates and comparers over such entries
            // reach native code. The pair is a struct, so each call copies key and value.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<ushort, uint>, bool>();
            // Comparer over two ushort/uint pairs, passed by value.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<ushort, uint>, System.Collections.Generic.KeyValuePair<ushort, uint>, int>();
            // LBStaticWeaponEquipSlotGroup pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStaticWeaponEquipSlotGroup, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStaticWeaponEquipSlotGroup, EllaLio.ProjectX.Common.LBStaticWeaponEquipSlotGroup, int>();
            // IPropertiesProvider, from the PropertiesCalculater namespace as written, gets a pair
            // keyed on that exact type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.PropertiesCalculater.IPropertiesProvider, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.PropertiesCalculater.IPropertiesProvider, EllaLio.PropertiesCalculater.IPropertiesProvider, int>();
            // LBWeaponGroupBase and LBEquipGroupBase each get a pair. Exact matching means neither
            // adapter stands in for the other.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBWeaponGroupBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBWeaponGroupBase, EllaLio.ProjectX.Common.LBWeaponGroupBase, int>();
            // LBEquipGroupBase pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBEquipGroupBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBEquipGroupBase, EllaLio.ProjectX.Common.LBEquipGroupBase, int>();
            // ILBSpaceTarget predicate and comparer, in addition to the float-returning Func over
            // the same type above. Three different Func types involve this one element type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBSpaceTarget, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBSpaceTarget, EllaLio.ProjectX.Common.ILBSpaceTarget, int>();
            // The object signatures apply only where a delegate's declared type is literally
            // Func<object, bool> or Func<object, object, int>. They are not a fallback for the
            // typed entries around them.
            appdomain.DelegateManager.RegisterFunctionDelegate<object, bool>();
            // Comparer over two object references, with no type known to the adapter; the script
            // body must cast.
            appdomain.DelegateManager.RegisterFunctionDelegate<object, object, int>();
            // LBBufBase and LBShipFightBuf are separate type arguments, so each needs its own
            // pair, whatever the relation between the two types.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBBufBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBBufBase, EllaLio.ProjectX.Common.LBBufBase, int>();
            // LBShipFightBuf pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBShipFightBuf, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBShipFightBuf, EllaLio.ProjectX.Common.LBShipFightBuf, int>();
            // Zero-argument Func returning ulong.
            appdomain.DelegateManager.RegisterFunctionDelegate<ulong>();
            // LBStoreItem pair. Common.Client.LBStoreItemClient and ILBStoreItemClient are
            // separate types registered later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStoreItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStoreItem, EllaLio.ProjectX.Common.LBStoreItem, int>();
            // Common.ItemInfo pair, distinct from Protocol.ProItemInfo.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ItemInfo, EllaLio.ProjectX.Common.ItemInfo, int>();
            // LBShipStoreItemBase pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBShipStoreItemBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBShipStoreItemBase, EllaLio.ProjectX.Common.LBShipStoreItemBase, int>();
            // DropInfo4SinglePlayer pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.DropInfo4SinglePlayer, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.DropInfo4SinglePlayer, EllaLio.ProjectX.Common.DropInfo4SinglePlayer, int>();
            // CustomizedParameterInfo pair. The Protocol counterpart is registered later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CustomizedParameterInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CustomizedParameterInfo, EllaLio.ProjectX.Common.CustomizedParameterInfo, int>();
            // ILBSpaceDropBox gets the predicate shape alone.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBSpaceDropBox, bool>();
            // AllianceMemberInfo and AllianceInviteInfo are separate types, each with a pair.
            // Their Protocol counterparts come later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AllianceMemberInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AllianceMemberInfo, EllaLio.ProjectX.Common.AllianceMemberInfo, int>();
            // AllianceInviteInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AllianceInviteInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AllianceInviteInfo, EllaLio.ProjectX.Common.AllianceInviteInfo, int>();
            // CharChipSlotInfo pair. LBCharChipSlot and ProCharChipSlotInfo are separate types.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CharChipSlotInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CharChipSlotInfo, EllaLio.ProjectX.Common.CharChipSlotInfo, int>();
            // LostItemInfo pair. LostItem, a separate Common type, is registered further down.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LostItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LostItemInfo, EllaLio.ProjectX.Common.LostItemInfo, int>();
            // ItemCompensationStatus pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ItemCompensationStatus, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ItemCompensationStatus, EllaLio.ProjectX.Common.ItemCompensationStatus, int>();
            // ShipSlotGroupInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ShipSlotGroupInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ShipSlotGroupInfo, EllaLio.ProjectX.Common.ShipSlotGroupInfo, int>();
            // NpcCaptainInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainInfo, EllaLio.ProjectX.Common.NpcCaptainInfo, int>();
            // Common.IdLevelInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IdLevelInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IdLevelInfo, EllaLio.ProjectX.Common.IdLevelInfo, int>();
            // NpcCaptainShipInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainShipInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainShipInfo, EllaLio.ProjectX.Common.NpcCaptainShipInfo, int>();
            // DelegateMissionInvadeInfo and DelegateMissionInvadeEventInfo are separate types,
            // each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.DelegateMissionInvadeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.DelegateMissionInvadeInfo, EllaLio.ProjectX.Common.DelegateMissionInvadeInfo, int>();
            // ulong predicate, separate from the zero-argument Func<ulong> above: one takes a
            // ulong and returns bool, the other takes nothing and returns a ulong.
            appdomain.DelegateManager.RegisterFunctionDelegate<ulong, bool>();
            // ulong comparer. As with uint, subtracting two ulongs wraps around instead of going
            // negative, so the sign of a - b is not a reliable order.
            appdomain.DelegateManager.RegisterFunctionDelegate<ulong, ulong, int>();
            // DelegateMissionInvadeEventInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.DelegateMissionInvadeEventInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.DelegateMissionInvadeEventInfo, EllaLio.ProjectX.Common.DelegateMissionInvadeEventInfo, int>();
            // SimpleItemInfoWithCount pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SimpleItemInfoWithCount, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SimpleItemInfoWithCount, EllaLio.ProjectX.Common.SimpleItemInfoWithCount, int>();
            // Arrays count as their own reference type. Func<byte[], bool> is matched on byte[],
            // and the predicate receives the array reference itself, not a copy of its contents.
            appdomain.DelegateManager.RegisterFunctionDelegate<byte[], bool>();
            // Comparer over two byte arrays. It gets two references, and any element-by-element
            // comparison is up to the script body.
            appdomain.DelegateManager.RegisterFunctionDelegate<byte[], byte[], int>();
            // NpcDialogOptInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcDialogOptInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcDialogOptInfo, EllaLio.ProjectX.Common.NpcDialogOptInfo, int>();
            // RankingTargetInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RankingTargetInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RankingTargetInfo, EllaLio.ProjectX.Common.RankingTargetInfo, int>();
            // SceneCameraNameObjIdPair pair. The Protocol counterpart is registered later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneCameraNameObjIdPair, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneCameraNameObjIdPair, EllaLio.ProjectX.Common.SceneCameraNameObjIdPair, int>();
            // SceneNpcTalkerChatInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneNpcTalkerChatInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SceneNpcTalkerChatInfo, EllaLio.ProjectX.Common.SceneNpcTalkerChatInfo, int>();
            // ShipStoreItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ShipStoreItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ShipStoreItemInfo, EllaLio.ProjectX.Common.ShipStoreItemInfo, int>();
            // Common.SignalInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SignalInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SignalInfo, EllaLio.ProjectX.Common.SignalInfo, int>();
            // NpcCaptainStaticInfo and NpcCaptainSimpleDynamicInfo are separate types, each with a
            // pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainStaticInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainStaticInfo, EllaLio.ProjectX.Common.NpcCaptainStaticInfo, int>();
            // NpcCaptainSimpleDynamicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainSimpleDynamicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainSimpleDynamicInfo, EllaLio.ProjectX.Common.NpcCaptainSimpleDynamicInfo, int>();
            // IDFRFilterResultItem pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IDFRFilterResultItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IDFRFilterResultItem, EllaLio.ProjectX.Common.IDFRFilterResultItem, int>();
            // GuildJobType sits in ConfigData, between Common guild types. Namespace order in this
            // list has no effect.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildJobType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GuildJobType, EllaLio.ConfigData.GuildJobType, int>();
            // Start of a run of Common guild types: members, applications, logs, messages,
            // moments, stores, actions, production lines and fleets. Each gets its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMemberInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMemberInfo, EllaLio.ProjectX.Common.GuildMemberInfo, int>();
            // GuildJoinApplyBasicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildJoinApplyBasicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildJoinApplyBasicInfo, EllaLio.ProjectX.Common.GuildJoinApplyBasicInfo, int>();
            // GuildStaffingLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildStaffingLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildStaffingLogInfo, EllaLio.ProjectX.Common.GuildStaffingLogInfo, int>();
            // GuildMessageInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMessageInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMessageInfo, EllaLio.ProjectX.Common.GuildMessageInfo, int>();
            // GuildMomentsInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMomentsInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMomentsInfo, EllaLio.ProjectX.Common.GuildMomentsInfo, int>();
            // GuildStoreItemListInfo and GuildStoreItemInfo are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildStoreItemListInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildStoreItemListInfo, EllaLio.ProjectX.Common.GuildStoreItemListInfo, int>();
            // GuildStoreItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildStoreItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildStoreItemInfo, EllaLio.ProjectX.Common.GuildStoreItemInfo, int>();
            // GuildActionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildActionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildActionInfo, EllaLio.ProjectX.Common.GuildActionInfo, int>();
            // GuildProductionLineInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildProductionLineInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildProductionLineInfo, EllaLio.ProjectX.Common.GuildProductionLineInfo, int>();
            // GuildFleetInfo and GuildFleetMemberInfo are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFleetInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFleetInfo, EllaLio.ProjectX.Common.GuildFleetInfo, int>();
            // GuildFleetMemberInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFleetMemberInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFleetMemberInfo, EllaLio.ProjectX.Common.GuildFleetMemberInfo, int>();
            // FleetPosition, from ConfigData, pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.FleetPosition, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.FleetPosition, EllaLio.ConfigData.FleetPosition, int>();
            // GuildCurrencyLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildCurrencyLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildCurrencyLogInfo, EllaLio.ProjectX.Common.GuildCurrencyLogInfo, int>();
            // GuildSolarSystemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildSolarSystemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildSolarSystemInfo, EllaLio.ProjectX.Common.GuildSolarSystemInfo, int>();
            // GuildBuildingInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBuildingInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBuildingInfo, EllaLio.ProjectX.Common.GuildBuildingInfo, int>();
            // GuildPurchaseOrderInfo and GuildPurchaseLogInfo are separate types, each with a
            // pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildPurchaseOrderInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildPurchaseOrderInfo, EllaLio.ProjectX.Common.GuildPurchaseOrderInfo, int>();
            // GuildPurchaseLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildPurchaseLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildPurchaseLogInfo, EllaLio.ProjectX.Common.GuildPurchaseLogInfo, int>();
            // ShipCustomTemplateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ShipCustomTemplateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ShipCustomTemplateInfo, EllaLio.ProjectX.Common.ShipCustomTemplateInfo, int>();
            // LossCompensation pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LossCompensation, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LossCompensation, EllaLio.ProjectX.Common.LossCompensation, int>();
            // Common.LostItem pair, distinct from LostItemInfo above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LostItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LostItem, EllaLio.ProjectX.Common.LostItem, int>();
            // GuildMiningAreaInfo and GuildMiningMineralInfo are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMiningAreaInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMiningAreaInfo, EllaLio.ProjectX.Common.GuildMiningAreaInfo, int>();
            // GuildMiningMineralInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMiningMineralInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMiningMineralInfo, EllaLio.ProjectX.Common.GuildMiningMineralInfo, int>();
            // GuildTradePortExtraInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTradePortExtraInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTradePortExtraInfo, EllaLio.ProjectX.Common.GuildTradePortExtraInfo, int>();
            // GuildTradePurchaseOrderTransportLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTradePurchaseOrderTransportLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTradePurchaseOrderTransportLogInfo, EllaLio.ProjectX.Common.GuildTradePurchaseOrderTransportLogInfo, int>();
            // GuildBenefitsInfoBase pair. Exact matching means a Func over a type built on it
            // needs its own lines; GuildInformationPointBenefitsInfo and GuildCommonBenefitsInfo
            // have theirs near the end.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBenefitsInfoBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBenefitsInfoBase, EllaLio.ProjectX.Common.GuildBenefitsInfoBase, int>();
            // GuildAllianceInviteInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildAllianceInviteInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildAllianceInviteInfo, EllaLio.ProjectX.Common.GuildAllianceInviteInfo, int>();
            // BuildingLostReport and SovereignLostReport are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.BuildingLostReport, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.BuildingLostReport, EllaLio.ProjectX.Common.BuildingLostReport, int>();
            // SovereignLostReport pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SovereignLostReport, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SovereignLostReport, EllaLio.ProjectX.Common.SovereignLostReport, int>();
            // GuildFlagShipHangarDetailInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFlagShipHangarDetailInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFlagShipHangarDetailInfo, EllaLio.ProjectX.Common.GuildFlagShipHangarDetailInfo, int>();
            // GuildStaticFlagShipInstanceInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildStaticFlagShipInstanceInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildStaticFlagShipInstanceInfo, EllaLio.ProjectX.Common.GuildStaticFlagShipInstanceInfo, int>();
            // OffLineBufInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.OffLineBufInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.OffLineBufInfo, EllaLio.ProjectX.Common.OffLineBufInfo, int>();
            // GuildFlagShipOptLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFlagShipOptLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFlagShipOptLogInfo, EllaLio.ProjectX.Common.GuildFlagShipOptLogInfo, int>();
            // GuildAntiTeleportEffectInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildAntiTeleportEffectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildAntiTeleportEffectInfo, EllaLio.ProjectX.Common.GuildAntiTeleportEffectInfo, int>();
            // PlayerSimplestInfo, GuildSimplestInfo and AllianceBasicInfo are separate types, each
            // with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PlayerSimplestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PlayerSimplestInfo, EllaLio.ProjectX.Common.PlayerSimplestInfo, int>();
            // GuildSimplestInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildSimplestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildSimplestInfo, EllaLio.ProjectX.Common.GuildSimplestInfo, int>();
            // AllianceBasicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AllianceBasicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AllianceBasicInfo, EllaLio.ProjectX.Common.AllianceBasicInfo, int>();
            // GuildSentryInterestTargetInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildSentryInterestTargetInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildSentryInterestTargetInfo, EllaLio.ProjectX.Common.GuildSentryInterestTargetInfo, int>();
            // GuildBuildingBattleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBuildingBattleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBuildingBattleInfo, EllaLio.ProjectX.Common.GuildBuildingBattleInfo, int>();
            // The three kill/lost statistics types, player, guild and ship, are separate and each
            // gets a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattlePlayerKillLostStatInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattlePlayerKillLostStatInfo, EllaLio.ProjectX.Common.GuildBattlePlayerKillLostStatInfo, int>();
            // GuildBattleGuildKillLostStatInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattleGuildKillLostStatInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattleGuildKillLostStatInfo, EllaLio.ProjectX.Common.GuildBattleGuildKillLostStatInfo, int>();
            // GuildBattleShipLostStatInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattleShipLostStatInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattleShipLostStatInfo, EllaLio.ProjectX.Common.GuildBattleShipLostStatInfo, int>();
            // GuildBattleGuildBuildingSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattleGuildBuildingSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattleGuildBuildingSimpleInfo, EllaLio.ProjectX.Common.GuildBattleGuildBuildingSimpleInfo, int>();
            // GuildOccupySolarSystemInfo and AllianceOccupySolarSystemInfo are both reached
            // through StarMapGuildOccupyStaticInfo. The outer type itself is registered separately
            // near the end of this method.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo.GuildOccupySolarSystemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo.GuildOccupySolarSystemInfo, EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo.GuildOccupySolarSystemInfo, int>();
            // AllianceOccupySolarSystemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo.AllianceOccupySolarSystemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo.AllianceOccupySolarSystemInfo, EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo.AllianceOccupySolarSystemInfo, int>();
            // StarMapGuildSimpleInfo and StarMapAllianceSimpleInfo pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildSimpleInfo, EllaLio.ProjectX.Common.StarMapGuildSimpleInfo, int>();
            // StarMapAllianceSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapAllianceSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapAllianceSimpleInfo, EllaLio.ProjectX.Common.StarMapAllianceSimpleInfo, int>();
            // SolarSystemDynamicInfo is reached through StarMapGuildOccupyDynamicInfo.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo, EllaLio.ProjectX.Common.StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo, int>();
            // Common.PlayerSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PlayerSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PlayerSimpleInfo, EllaLio.ProjectX.Common.PlayerSimpleInfo, int>();
            // Start of the EllaLio.ProjectX.Protocol types. Many share a short name with a Common
            // type apart from the Pro prefix, but they are different types and need separate
            // adapters.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo, EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo, int>();
            // ProItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProItemInfo, EllaLio.ProjectX.Protocol.ProItemInfo, int>();
            // ProSimpleItemInfoWithCount pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSimpleItemInfoWithCount, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSimpleItemInfoWithCount, EllaLio.ProjectX.Protocol.ProSimpleItemInfoWithCount, int>();
            // ProDelegateMissionInvadeEventInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo, EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo, int>();
            // ProHiredCaptainInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHiredCaptainInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHiredCaptainInfo, EllaLio.ProjectX.Protocol.ProHiredCaptainInfo, int>();
            // ProIdLevelInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProIdLevelInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProIdLevelInfo, EllaLio.ProjectX.Protocol.ProIdLevelInfo, int>();
            // ProHiredCaptainShipInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHiredCaptainShipInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHiredCaptainShipInfo, EllaLio.ProjectX.Protocol.ProHiredCaptainShipInfo, int>();
            // ProDelegateMissionInvadeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeInfo, EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeInfo, int>();
            // ProFormatStringParamInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFormatStringParamInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFormatStringParamInfo, EllaLio.ProjectX.Protocol.ProFormatStringParamInfo, int>();
            // ProShipStoreItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipStoreItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipStoreItemInfo, EllaLio.ProjectX.Protocol.ProShipStoreItemInfo, int>();
            // ProCostInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCostInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCostInfo, EllaLio.ProjectX.Protocol.ProCostInfo, int>();
            // ProShipTemplateHighSlotInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipTemplateHighSlotInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipTemplateHighSlotInfo, EllaLio.ProjectX.Protocol.ProShipTemplateHighSlotInfo, int>();
            // KeyValuePair<CurrencyType, int>: the element a Dictionary<CurrencyType, int> yields
            // when enumerated. It is copied by value into each call. The long and ulong variants
            // are registered separately later, because the value type argument differs.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, int>, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, int>, System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, int>, int>();
            // ProLostItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLostItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLostItemInfo, EllaLio.ProjectX.Protocol.ProLostItemInfo, int>();
            // Three ranking types for player, guild and alliance, each with its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRankingPlayerInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRankingPlayerInfo, EllaLio.ProjectX.Protocol.ProRankingPlayerInfo, int>();
            // ProRankingGuildInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRankingGuildInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRankingGuildInfo, EllaLio.ProjectX.Protocol.ProRankingGuildInfo, int>();
            // ProRankingAllianceInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRankingAllianceInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRankingAllianceInfo, EllaLio.ProjectX.Protocol.ProRankingAllianceInfo, int>();
            // ProNpcDialogOptInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProNpcDialogOptInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProNpcDialogOptInfo, EllaLio.ProjectX.Protocol.ProNpcDialogOptInfo, int>();
            // Common.NpcCaptainSimpleInfo sits here among Protocol types. Namespace order in this
            // list has no effect on lookup.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.NpcCaptainSimpleInfo, EllaLio.ProjectX.Common.NpcCaptainSimpleInfo, int>();
            // ProNpcCaptainSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProNpcCaptainSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProNpcCaptainSimpleInfo, EllaLio.ProjectX.Protocol.ProNpcCaptainSimpleInfo, int>();
            // ProHiredCaptainStaticInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHiredCaptainStaticInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHiredCaptainStaticInfo, EllaLio.ProjectX.Protocol.ProHiredCaptainStaticInfo, int>();
            // ProHiredCaptainSimpleDynamicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHiredCaptainSimpleDynamicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHiredCaptainSimpleDynamicInfo, EllaLio.ProjectX.Protocol.ProHiredCaptainSimpleDynamicInfo, int>();
            // ProGuildMemberInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildMemberInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildMemberInfo, EllaLio.ProjectX.Protocol.ProGuildMemberInfo, int>();
            // ProGuildPurchaseLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildPurchaseLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildPurchaseLogInfo, EllaLio.ProjectX.Protocol.ProGuildPurchaseLogInfo, int>();
            // ProGuildBuildingInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBuildingInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBuildingInfo, EllaLio.ProjectX.Protocol.ProGuildBuildingInfo, int>();
            // ProGuildFleetMemberBasicInfo and ProGuildFleetMemberDynamicInfo pairs. The Common
            // GuildFleetMemberDynamicInfo follows as a separate type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFleetMemberBasicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFleetMemberBasicInfo, EllaLio.ProjectX.Protocol.ProGuildFleetMemberBasicInfo, int>();
            // ProGuildFleetMemberDynamicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFleetMemberDynamicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFleetMemberDynamicInfo, EllaLio.ProjectX.Protocol.ProGuildFleetMemberDynamicInfo, int>();
            // Common.GuildFleetMemberDynamicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo, EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo, int>();
            // ProGuildFlagShipDetailInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipDetailInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipDetailInfo, EllaLio.ProjectX.Protocol.ProGuildFlagShipDetailInfo, int>();
            // ProOffLineBufInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProOffLineBufInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProOffLineBufInfo, EllaLio.ProjectX.Protocol.ProOffLineBufInfo, int>();
            // ProLostItem pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLostItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLostItem, EllaLio.ProjectX.Protocol.ProLostItem, int>();
            // Protocol kill/lost statistics types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattlePlayerKillLostStatInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattlePlayerKillLostStatInfo, EllaLio.ProjectX.Protocol.ProGuildBattlePlayerKillLostStatInfo, int>();
            // ProGuildBattleGuildKillLostStatInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleGuildKillLostStatInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleGuildKillLostStatInfo, EllaLio.ProjectX.Protocol.ProGuildBattleGuildKillLostStatInfo, int>();
            // ProGuildBattleShipLostStatInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleShipLostStatInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleShipLostStatInfo, EllaLio.ProjectX.Protocol.ProGuildBattleShipLostStatInfo, int>();
            // ProGuildBattleGuildBuildingSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleGuildBuildingSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleGuildBuildingSimpleInfo, EllaLio.ProjectX.Protocol.ProGuildBattleGuildBuildingSimpleInfo, int>();
            // ProGuildOccupySolarSystemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildOccupySolarSystemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildOccupySolarSystemInfo, EllaLio.ProjectX.Protocol.ProGuildOccupySolarSystemInfo, int>();
            // ProAllianceOccupySolarSystemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAllianceOccupySolarSystemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAllianceOccupySolarSystemInfo, EllaLio.ProjectX.Protocol.ProAllianceOccupySolarSystemInfo, int>();
            // ProStarMapGuildSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStarMapGuildSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStarMapGuildSimpleInfo, EllaLio.ProjectX.Protocol.ProStarMapGuildSimpleInfo, int>();
            // ProStarMapAllianceSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStarMapAllianceSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStarMapAllianceSimpleInfo, EllaLio.ProjectX.Protocol.ProStarMapAllianceSimpleInfo, int>();
            // ProSolarSystemDynamicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSolarSystemDynamicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSolarSystemDynamicInfo, EllaLio.ProjectX.Protocol.ProSolarSystemDynamicInfo, int>();
            // ProGuildTradePurchaseOrderTransportLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTradePurchaseOrderTransportLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTradePurchaseOrderTransportLogInfo, EllaLio.ProjectX.Protocol.ProGuildTradePurchaseOrderTransportLogInfo, int>();
            // ProAllianceMemberInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAllianceMemberInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAllianceMemberInfo, EllaLio.ProjectX.Protocol.ProAllianceMemberInfo, int>();
            // ProAllianceInviteInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAllianceInviteInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAllianceInviteInfo, EllaLio.ProjectX.Protocol.ProAllianceInviteInfo, int>();
            // PathFinding types. DJLink and DJNode each get a pair, and two more signatures mix
            // them.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.PathFinding.DJLink, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.PathFinding.DJLink, EllaLio.PathFinding.DJLink, int>();
            // Func<DJNode, DJLink, int>: two parameters of different types and an int result. It
            // cannot serve as a comparer, because the two arguments are not the same type; it is
            // its own signature.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.PathFinding.DJNode, EllaLio.PathFinding.DJLink, int>();
            // DJNode predicate.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.PathFinding.DJNode, bool>();
            // DJNode comparer, separate from the mixed node/link signature just above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.PathFinding.DJNode, EllaLio.PathFinding.DJNode, int>();
            // KeyValuePair<DJNode, int> pairs a node with an int. The pair is a struct copied into
            // each call, while the DJNode inside it is carried as a reference.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<EllaLio.PathFinding.DJNode, int>, bool>();
            // Comparer over two node/int pairs. Each call receives two copies of the struct.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<EllaLio.PathFinding.DJNode, int>, System.Collections.Generic.KeyValuePair<EllaLio.PathFinding.DJNode, int>, int>();
            // Four type arguments give three parameters (Stream, Type, int) and an object result.
            // The caller receives an untyped object and must cast it.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.IO.Stream, System.Type, int, object>();

            // ProAuction types: brief item, brief order and detailed item, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAuctionItemBriefInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAuctionItemBriefInfo, EllaLio.ProjectX.Protocol.ProAuctionItemBriefInfo, int>();
            // ProAuctionOrderBriefInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAuctionOrderBriefInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAuctionOrderBriefInfo, EllaLio.ProjectX.Protocol.ProAuctionOrderBriefInfo, int>();
            // ProAuctionItemDetailInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAuctionItemDetailInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAuctionItemDetailInfo, EllaLio.ProjectX.Protocol.ProAuctionItemDetailInfo, int>();
            // ProCurrencyUpdateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCurrencyUpdateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCurrencyUpdateInfo, EllaLio.ProjectX.Protocol.ProCurrencyUpdateInfo, int>();
            // ProStoreItemUpdateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStoreItemUpdateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStoreItemUpdateInfo, EllaLio.ProjectX.Protocol.ProStoreItemUpdateInfo, int>();
            // ProShipSlotGroupInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipSlotGroupInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipSlotGroupInfo, EllaLio.ProjectX.Protocol.ProShipSlotGroupInfo, int>();
            // ProAmmoStoreItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAmmoStoreItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAmmoStoreItemInfo, EllaLio.ProjectX.Protocol.ProAmmoStoreItemInfo, int>();
            // ProChatContentVoice pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProChatContentVoice, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProChatContentVoice, EllaLio.ProjectX.Protocol.ProChatContentVoice, int>();
            // long predicate. It is distinct from the int and ulong ones, because each primitive
            // is a separate type argument.
            appdomain.DelegateManager.RegisterFunctionDelegate<long, bool>();
            // long comparer. Returning (int)(a - b) can overflow and flip sign for widely spaced
            // values; a.CompareTo(b) avoids that, for example returning 1 for (long.MaxValue,
            // -1L).
            appdomain.DelegateManager.RegisterFunctionDelegate<long, long, int>();
            // ProCharChipSlotInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCharChipSlotInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCharChipSlotInfo, EllaLio.ProjectX.Protocol.ProCharChipSlotInfo, int>();
            // ProSpaceSignalResultInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSpaceSignalResultInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSpaceSignalResultInfo, EllaLio.ProjectX.Protocol.ProSpaceSignalResultInfo, int>();
            // ProSignalInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSignalInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSignalInfo, EllaLio.ProjectX.Protocol.ProSignalInfo, int>();
            // ProDevelopmentHistoryInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDevelopmentHistoryInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDevelopmentHistoryInfo, EllaLio.ProjectX.Protocol.ProDevelopmentHistoryInfo, int>();
            // ProFactionCreditLevelRewardInfoSub pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFactionCreditLevelRewardInfoSub, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFactionCreditLevelRewardInfoSub, EllaLio.ProjectX.Protocol.ProFactionCreditLevelRewardInfoSub, int>();
            // ProShipInstanceData pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipInstanceData, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipInstanceData, EllaLio.ProjectX.Protocol.ProShipInstanceData, int>();
            // FriendListData is reached through FriendListAck.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.FriendListAck.FriendListData, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.FriendListAck.FriendListData, EllaLio.ProjectX.Protocol.FriendListAck.FriendListData, int>();
            // ProConfigFileMD5Info pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProConfigFileMD5Info, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProConfigFileMD5Info, EllaLio.ProjectX.Protocol.ProConfigFileMD5Info, int>();
            // ProFreezingItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFreezingItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFreezingItemInfo, EllaLio.ProjectX.Protocol.ProFreezingItemInfo, int>();
            // ProActivityInfo and ProPlayerActivityInfo are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProActivityInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProActivityInfo, EllaLio.ProjectX.Protocol.ProActivityInfo, int>();
            // ProPlayerActivityInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPlayerActivityInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPlayerActivityInfo, EllaLio.ProjectX.Protocol.ProPlayerActivityInfo, int>();
            // ProPlayerSimplestInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPlayerSimplestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPlayerSimplestInfo, EllaLio.ProjectX.Protocol.ProPlayerSimplestInfo, int>();
            // ProGuildSimplestInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSimplestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSimplestInfo, EllaLio.ProjectX.Protocol.ProGuildSimplestInfo, int>();
            // ProCustomizedParameterInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCustomizedParameterInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCustomizedParameterInfo, EllaLio.ProjectX.Protocol.ProCustomizedParameterInfo, int>();
            // ProCreditCurrencyInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCreditCurrencyInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCreditCurrencyInfo, EllaLio.ProjectX.Protocol.ProCreditCurrencyInfo, int>();
            // ProCharChipSchemeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCharChipSchemeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProCharChipSchemeInfo, EllaLio.ProjectX.Protocol.ProCharChipSchemeInfo, int>();
            // ProStoreItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStoreItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStoreItemInfo, EllaLio.ProjectX.Protocol.ProStoreItemInfo, int>();
            // ProDSHiredCaptainInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDSHiredCaptainInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDSHiredCaptainInfo, EllaLio.ProjectX.Protocol.ProDSHiredCaptainInfo, int>();
            // ProFleetInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFleetInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFleetInfo, EllaLio.ProjectX.Protocol.ProFleetInfo, int>();
            // ProPVPSignalInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPVPSignalInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPVPSignalInfo, EllaLio.ProjectX.Protocol.ProPVPSignalInfo, int>();
            // ProScanProbeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProScanProbeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProScanProbeInfo, EllaLio.ProjectX.Protocol.ProScanProbeInfo, int>();
            // ProSolarSystemSpaceSignalInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSolarSystemSpaceSignalInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSolarSystemSpaceSignalInfo, EllaLio.ProjectX.Protocol.ProSolarSystemSpaceSignalInfo, int>();
            // ProDelegateMissionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDelegateMissionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDelegateMissionInfo, EllaLio.ProjectX.Protocol.ProDelegateMissionInfo, int>();
            // Three Protocol quest types, environment, processing and wait-for-accept, each with a
            // pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProQuestEnvirmentInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProQuestEnvirmentInfo, EllaLio.ProjectX.Protocol.ProQuestEnvirmentInfo, int>();
            // ProQuestProcessingInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProQuestProcessingInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProQuestProcessingInfo, EllaLio.ProjectX.Protocol.ProQuestProcessingInfo, int>();
            // ProQuestWaitForAcceptInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProQuestWaitForAcceptInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProQuestWaitForAcceptInfo, EllaLio.ProjectX.Protocol.ProQuestWaitForAcceptInfo, int>();
            // ProStoredMailInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStoredMailInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStoredMailInfo, EllaLio.ProjectX.Protocol.ProStoredMailInfo, int>();
            // ProIdFloatValueInfo and ProIdValueInfo are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProIdFloatValueInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProIdFloatValueInfo, EllaLio.ProjectX.Protocol.ProIdFloatValueInfo, int>();
            // ProFactionCreditLevelRewardInfo pair, distinct from the Sub type above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFactionCreditLevelRewardInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFactionCreditLevelRewardInfo, EllaLio.ProjectX.Protocol.ProFactionCreditLevelRewardInfo, int>();
            // ProFactionCreditNpcQuestInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFactionCreditNpcQuestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProFactionCreditNpcQuestInfo, EllaLio.ProjectX.Protocol.ProFactionCreditNpcQuestInfo, int>();
            // ProIdValueInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProIdValueInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProIdValueInfo, EllaLio.ProjectX.Protocol.ProIdValueInfo, int>();
            // ProTechUpgradeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProTechUpgradeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProTechUpgradeInfo, EllaLio.ProjectX.Protocol.ProTechUpgradeInfo, int>();
            // ProProductionLineInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProProductionLineInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProProductionLineInfo, EllaLio.ProjectX.Protocol.ProProductionLineInfo, int>();
            // ProShipCustomTemplateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipCustomTemplateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipCustomTemplateInfo, EllaLio.ProjectX.Protocol.ProShipCustomTemplateInfo, int>();
            // ProKillRecordInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProKillRecordInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProKillRecordInfo, EllaLio.ProjectX.Protocol.ProKillRecordInfo, int>();
            // ProDevelopmentProjectInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDevelopmentProjectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProDevelopmentProjectInfo, EllaLio.ProjectX.Protocol.ProDevelopmentProjectInfo, int>();
            // ProPVPInvadeRescueInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPVPInvadeRescueInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProPVPInvadeRescueInfo, EllaLio.ProjectX.Protocol.ProPVPInvadeRescueInfo, int>();
            // Recharge types: order, gift package, monthly card and item, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRechargeOrder, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRechargeOrder, EllaLio.ProjectX.Protocol.ProRechargeOrder, int>();
            // ProRechargeGiftPackage pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRechargeGiftPackage, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRechargeGiftPackage, EllaLio.ProjectX.Protocol.ProRechargeGiftPackage, int>();
            // ProRechargeMonthlyCard pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRechargeMonthlyCard, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRechargeMonthlyCard, EllaLio.ProjectX.Protocol.ProRechargeMonthlyCard, int>();
            // ProRechargeItem pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRechargeItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProRechargeItem, EllaLio.ProjectX.Protocol.ProRechargeItem, int>();
            // ProStoreItemTransformInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStoreItemTransformInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStoreItemTransformInfo, EllaLio.ProjectX.Protocol.ProStoreItemTransformInfo, int>();
            // ShipSetAmmoInfo has no Pro prefix but is declared in Protocol. It is registered
            // under that namespace.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ShipSetAmmoInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ShipSetAmmoInfo, EllaLio.ProjectX.Protocol.ShipSetAmmoInfo, int>();
            // ProShipStoreItemUpdateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipStoreItemUpdateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipStoreItemUpdateInfo, EllaLio.ProjectX.Protocol.ProShipStoreItemUpdateInfo, int>();
            // AccountUserInfo is reached through GMServerAccountInfoAck.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GMServerAccountInfoAck.AccountUserInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GMServerAccountInfoAck.AccountUserInfo, EllaLio.ProjectX.Protocol.GMServerAccountInfoAck.AccountUserInfo, int>();
            // ProHangerInfo pair, name as declared.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHangerInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHangerInfo, EllaLio.ProjectX.Protocol.ProHangerInfo, int>();
            // ProAllianceBasicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAllianceBasicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProAllianceBasicInfo, EllaLio.ProjectX.Protocol.ProAllianceBasicInfo, int>();
            // ProGuildAllianceInviteInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildAllianceInviteInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildAllianceInviteInfo, EllaLio.ProjectX.Protocol.ProGuildAllianceInviteInfo, int>();
            // ProGuildBattleSimpleReportInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleSimpleReportInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleSimpleReportInfo, EllaLio.ProjectX.Protocol.ProGuildBattleSimpleReportInfo, int>();
            // ProGuildAntiTeleportInfo and ProGuildTeleportTunnelInfo are separate types, each
            // with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildAntiTeleportInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildAntiTeleportInfo, EllaLio.ProjectX.Protocol.ProGuildAntiTeleportInfo, int>();
            // ProGuildTeleportTunnelInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTeleportTunnelInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTeleportTunnelInfo, EllaLio.ProjectX.Protocol.ProGuildTeleportTunnelInfo, int>();
            // ProGuildSolarSystemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSolarSystemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSolarSystemInfo, EllaLio.ProjectX.Protocol.ProGuildSolarSystemInfo, int>();
            // ProGuildStoreItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildStoreItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildStoreItemInfo, EllaLio.ProjectX.Protocol.ProGuildStoreItemInfo, int>();
            // ProGuildBuildingBattleClientSyncInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBuildingBattleClientSyncInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBuildingBattleClientSyncInfo, EllaLio.ProjectX.Protocol.ProGuildBuildingBattleClientSyncInfo, int>();
            // ProGuildSentryPlayerInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSentryPlayerInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSentryPlayerInfo, EllaLio.ProjectX.Protocol.ProGuildSentryPlayerInfo, int>();
            // ProGuildSentryInterestSceneShipTypeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSentryInterestSceneShipTypeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSentryInterestSceneShipTypeInfo, EllaLio.ProjectX.Protocol.ProGuildSentryInterestSceneShipTypeInfo, int>();
            // ProLossCompensation pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLossCompensation, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLossCompensation, EllaLio.ProjectX.Protocol.ProLossCompensation, int>();
            // ProGuildFlagShipHangarVersionInfo and ProGuildFlagShipHangarDetailInfo are separate
            // types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarVersionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarVersionInfo, EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarVersionInfo, int>();
            // ProGuildFlagShipHangarDetailInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarDetailInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarDetailInfo, EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarDetailInfo, int>();
            // ProGuildFlagShipHangarShipSupplementFuelInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarShipSupplementFuelInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarShipSupplementFuelInfo, EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarShipSupplementFuelInfo, int>();
            // ProGuildFlagShipOptLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipOptLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFlagShipOptLogInfo, EllaLio.ProjectX.Protocol.ProGuildFlagShipOptLogInfo, int>();
            // ProGuildFleetSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFleetSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildFleetSimpleInfo, EllaLio.ProjectX.Protocol.ProGuildFleetSimpleInfo, int>();
            // ProSovereignLostReport pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSovereignLostReport, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSovereignLostReport, EllaLio.ProjectX.Protocol.ProSovereignLostReport, int>();
            // ProGuildProductionLineInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildProductionLineInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildProductionLineInfo, EllaLio.ProjectX.Protocol.ProGuildProductionLineInfo, int>();
            // ProGuildJoinApplyViewInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildJoinApplyViewInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildJoinApplyViewInfo, EllaLio.ProjectX.Protocol.ProGuildJoinApplyViewInfo, int>();
            // ProGuildBenefitsInformationPoint and ProGuildBenefitsCommon are separate types, each
            // with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBenefitsInformationPoint, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBenefitsInformationPoint, EllaLio.ProjectX.Protocol.ProGuildBenefitsInformationPoint, int>();
            // ProGuildBenefitsCommon pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBenefitsCommon, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBenefitsCommon, EllaLio.ProjectX.Protocol.ProGuildBenefitsCommon, int>();
            // ProGuildMomentsInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildMomentsInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildMomentsInfo, EllaLio.ProjectX.Protocol.ProGuildMomentsInfo, int>();
            // ProGuildStaffingLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildStaffingLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildStaffingLogInfo, EllaLio.ProjectX.Protocol.ProGuildStaffingLogInfo, int>();
            // ProGuildMessageInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildMessageInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildMessageInfo, EllaLio.ProjectX.Protocol.ProGuildMessageInfo, int>();
            // ProGuildActionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildActionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildActionInfo, EllaLio.ProjectX.Protocol.ProGuildActionInfo, int>();
            // ProGuildStoreItemListInfo and ProGuildStoreItemUpdateInfo are separate types, each
            // with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildStoreItemListInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildStoreItemListInfo, EllaLio.ProjectX.Protocol.ProGuildStoreItemListInfo, int>();
            // ProGuildStoreItemUpdateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildStoreItemUpdateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildStoreItemUpdateInfo, EllaLio.ProjectX.Protocol.ProGuildStoreItemUpdateInfo, int>();
            // ProGuildDonateRankingItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildDonateRankingItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildDonateRankingItemInfo, EllaLio.ProjectX.Protocol.ProGuildDonateRankingItemInfo, int>();
            // ProGuildCurrencyLogInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildCurrencyLogInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildCurrencyLogInfo, EllaLio.ProjectX.Protocol.ProGuildCurrencyLogInfo, int>();
            // ProGuildPurchaseOrderVersionInfo and ProGuildPurchaseOrderListItemInfo are separate
            // types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildPurchaseOrderVersionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildPurchaseOrderVersionInfo, EllaLio.ProjectX.Protocol.ProGuildPurchaseOrderVersionInfo, int>();
            // ProGuildPurchaseOrderListItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildPurchaseOrderListItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildPurchaseOrderListItemInfo, EllaLio.ProjectX.Protocol.ProGuildPurchaseOrderListItemInfo, int>();
            // ProSolarSystemGuildBattleStatusInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSolarSystemGuildBattleStatusInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSolarSystemGuildBattleStatusInfo, EllaLio.ProjectX.Protocol.ProSolarSystemGuildBattleStatusInfo, int>();
            // Req and Ack message types are registered as element types too: basic, building and
            // battle requests, then their acks. Each is matched on its own type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBasicInfoReq, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBasicInfoReq, EllaLio.ProjectX.Protocol.GuildSolarSystemBasicInfoReq, int>();
            // GuildSolarSystemBuildingInfoReq pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBuildingInfoReq, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBuildingInfoReq, EllaLio.ProjectX.Protocol.GuildSolarSystemBuildingInfoReq, int>();
            // GuildSolarSystemBattleInfoReq pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBattleInfoReq, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBattleInfoReq, EllaLio.ProjectX.Protocol.GuildSolarSystemBattleInfoReq, int>();
            // GuildSolarSystemBasicInfoAck pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBasicInfoAck, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBasicInfoAck, EllaLio.ProjectX.Protocol.GuildSolarSystemBasicInfoAck, int>();
            // GuildSolarSystemBuildingInfoAck pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBuildingInfoAck, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBuildingInfoAck, EllaLio.ProjectX.Protocol.GuildSolarSystemBuildingInfoAck, int>();
            // ProGuildBuildingExInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBuildingExInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBuildingExInfo, EllaLio.ProjectX.Protocol.ProGuildBuildingExInfo, int>();
            // GuildSolarSystemBattleInfoAck pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBattleInfoAck, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.GuildSolarSystemBattleInfoAck, EllaLio.ProjectX.Protocol.GuildSolarSystemBattleInfoAck, int>();
            // ProGuildBattleClientSyncInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleClientSyncInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildBattleClientSyncInfo, EllaLio.ProjectX.Protocol.ProGuildBattleClientSyncInfo, int>();
            // ProGuildSentrySceneInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSentrySceneInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildSentrySceneInfo, EllaLio.ProjectX.Protocol.ProGuildSentrySceneInfo, int>();
            // ProUInt64IdValueInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProUInt64IdValueInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProUInt64IdValueInfo, EllaLio.ProjectX.Protocol.ProUInt64IdValueInfo, int>();
            // Three guild trade types, purchase, port extra and transport, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTradePurchaseInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTradePurchaseInfo, EllaLio.ProjectX.Protocol.ProGuildTradePurchaseInfo, int>();
            // ProGuildTradePortExtraInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTradePortExtraInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTradePortExtraInfo, EllaLio.ProjectX.Protocol.ProGuildTradePortExtraInfo, int>();
            // ProGuildTradeTransportInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTradeTransportInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGuildTradeTransportInfo, EllaLio.ProjectX.Protocol.ProGuildTradeTransportInfo, int>();
            // ProBufInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProBufInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProBufInfo, EllaLio.ProjectX.Protocol.ProBufInfo, int>();
            // ProHateTargetInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHateTargetInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProHateTargetInfo, EllaLio.ProjectX.Protocol.ProHateTargetInfo, int>();
            // Protocol sync event types: the event itself, unit launch, super-missile unit launch,
            // drone launch and on-hit, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBSyncEvent, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBSyncEvent, EllaLio.ProjectX.Protocol.ProLBSyncEvent, int>();
            // ProLBProcessSingleUnitLaunchInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBProcessSingleUnitLaunchInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBProcessSingleUnitLaunchInfo, EllaLio.ProjectX.Protocol.ProLBProcessSingleUnitLaunchInfo, int>();
            // ProLBProcessSingleSuperMissileUnitLaunchInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBProcessSingleSuperMissileUnitLaunchInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBProcessSingleSuperMissileUnitLaunchInfo, EllaLio.ProjectX.Protocol.ProLBProcessSingleSuperMissileUnitLaunchInfo, int>();
            // ProLBSpaceProcessDroneLaunchInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBSpaceProcessDroneLaunchInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBSpaceProcessDroneLaunchInfo, EllaLio.ProjectX.Protocol.ProLBSpaceProcessDroneLaunchInfo, int>();
            // ProLBSyncEventOnHitInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBSyncEventOnHitInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProLBSyncEventOnHitInfo, EllaLio.ProjectX.Protocol.ProLBSyncEventOnHitInfo, int>();
            // ProSpaceObjectEnterInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo, EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo, int>();
            // ProShipSlotAmmoInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipSlotAmmoInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProShipSlotAmmoInfo, EllaLio.ProjectX.Protocol.ProShipSlotAmmoInfo, int>();
            // ProSpaceObjectMoveStateSnapshot pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSpaceObjectMoveStateSnapshot, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSpaceObjectMoveStateSnapshot, EllaLio.ProjectX.Protocol.ProSpaceObjectMoveStateSnapshot, int>();
            // ProSynEventList4ObjInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSynEventList4ObjInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSynEventList4ObjInfo, EllaLio.ProjectX.Protocol.ProSynEventList4ObjInfo, int>();
            // ProSceneCameraNameObjIdPair pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSceneCameraNameObjIdPair, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSceneCameraNameObjIdPair, EllaLio.ProjectX.Protocol.ProSceneCameraNameObjIdPair, int>();
            // InSpaceNpcTalkerChatNtf pair, a Protocol type without the Pro prefix.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.InSpaceNpcTalkerChatNtf, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.InSpaceNpcTalkerChatNtf, EllaLio.ProjectX.Protocol.InSpaceNpcTalkerChatNtf, int>();
            // ProGlobalSceneInfo pair. Common.GlobalSceneInfo is registered separately later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGlobalSceneInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProGlobalSceneInfo, EllaLio.ProjectX.Protocol.ProGlobalSceneInfo, int>();
            // ProSceneGuildBuildingExtraDataInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSceneGuildBuildingExtraDataInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSceneGuildBuildingExtraDataInfo, EllaLio.ProjectX.Protocol.ProSceneGuildBuildingExtraDataInfo, int>();
            // ProStationDynamicNpcTalkerStateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStationDynamicNpcTalkerStateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProStationDynamicNpcTalkerStateInfo, EllaLio.ProjectX.Protocol.ProStationDynamicNpcTalkerStateInfo, int>();
            // ProQuestRewardInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProQuestRewardInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProQuestRewardInfo, EllaLio.ProjectX.Protocol.ProQuestRewardInfo, int>();
            // ProTeamMemberInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProTeamMemberInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProTeamMemberInfo, EllaLio.ProjectX.Protocol.ProTeamMemberInfo, int>();
            // ProInfectInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProInfectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProInfectInfo, EllaLio.ProjectX.Protocol.ProInfectInfo, int>();
            // ProSolarSystemPoolCountInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSolarSystemPoolCountInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProSolarSystemPoolCountInfo, EllaLio.ProjectX.Protocol.ProSolarSystemPoolCountInfo, int>();
            // ProTradeListItemInfo and ProTradeNpcShopItemInfo are separate types, each with a
            // pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProTradeListItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProTradeListItemInfo, EllaLio.ProjectX.Protocol.ProTradeListItemInfo, int>();
            // ProTradeNpcShopItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProTradeNpcShopItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Protocol.ProTradeNpcShopItemInfo, EllaLio.ProjectX.Protocol.ProTradeNpcShopItemInfo, int>();

            // Back to Common types. PlayerActivityInfo and AuctionItemDetailInfo each get a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PlayerActivityInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PlayerActivityInfo, EllaLio.ProjectX.Common.PlayerActivityInfo, int>();
            // Common.AuctionItemDetailInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AuctionItemDetailInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AuctionItemDetailInfo, EllaLio.ProjectX.Common.AuctionItemDetailInfo, int>();
            // KeyValuePair<int, int>: the element of a Dictionary<int, int>. Both halves are
            // copied with the struct into each call.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<int, int>, bool>();
            // Comparer over two int/int pairs. A body comparing only the keys would return a
            // negative value for keys 1 and 2 whatever the values.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<int, int>, System.Collections.Generic.KeyValuePair<int, int>, int>();
            // LBPassiveSkill pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBPassiveSkill, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBPassiveSkill, EllaLio.ProjectX.Common.LBPassiveSkill, int>();
            // LBCharChipSlot pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBCharChipSlot, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBCharChipSlot, EllaLio.ProjectX.Common.LBCharChipSlot, int>();
            // KeyValuePair<CurrencyType, long> is a different instantiation from the
            // <CurrencyType, int> pair above, so it needs its own adapters.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, long>, bool>();
            // Comparer over CurrencyType/long pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, long>, System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, long>, int>();
            // LBStaticHiredCaptain pair. Its nested ShipInfo follows two pairs later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStaticHiredCaptain, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStaticHiredCaptain, EllaLio.ProjectX.Common.LBStaticHiredCaptain, int>();
            // LBNpcCaptainFeats pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBNpcCaptainFeats, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBNpcCaptainFeats, EllaLio.ProjectX.Common.LBNpcCaptainFeats, int>();
            // ShipInfo is reached through LBStaticHiredCaptain. It is registered apart from the
            // outer type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStaticHiredCaptain.ShipInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStaticHiredCaptain.ShipInfo, EllaLio.ProjectX.Common.LBStaticHiredCaptain.ShipInfo, int>();
            // LBDelegateMission and DelegateMissionInfo are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBDelegateMission, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBDelegateMission, EllaLio.ProjectX.Common.LBDelegateMission, int>();
            // Common.DelegateMissionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.DelegateMissionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.DelegateMissionInfo, EllaLio.ProjectX.Common.DelegateMissionInfo, int>();
            // LBPVPInvadeRescue pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBPVPInvadeRescue, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBPVPInvadeRescue, EllaLio.ProjectX.Common.LBPVPInvadeRescue, int>();
            // LBDrivingLicense pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBDrivingLicense, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBDrivingLicense, EllaLio.ProjectX.Common.LBDrivingLicense, int>();
            // IGuildFlagShipHangarDataContainer, ILBStaticFlagShip and
            // IStaticFlagShipDataContainer are each registered on their own type, so delegates
            // declared over these exact types find an adapter.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer, EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer, int>();
            // ILBStaticFlagShip pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBStaticFlagShip, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBStaticFlagShip, EllaLio.ProjectX.Common.ILBStaticFlagShip, int>();
            // IStaticFlagShipDataContainer pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IStaticFlagShipDataContainer, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.IStaticFlagShipDataContainer, EllaLio.ProjectX.Common.IStaticFlagShipDataContainer, int>();
            // GuildMemberBase pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMemberBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildMemberBase, EllaLio.ProjectX.Common.GuildMemberBase, int>();
            // GuildTeleportTunnelEffectInfo pair. The Client variant is registered separately
            // later.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTeleportTunnelEffectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTeleportTunnelEffectInfo, EllaLio.ProjectX.Common.GuildTeleportTunnelEffectInfo, int>();
            // Match in, string out: the same parameter and return shape as Regex's MatchEvaluator.
            // MatchEvaluator is its own delegate type, though, so this entry covers Func<Match,
            // string> only.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Text.RegularExpressions.Match, string>();
            // GuildSentryInterestScene pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildSentryInterestScene, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildSentryInterestScene, EllaLio.ProjectX.Common.GuildSentryInterestScene, int>();
            // ILBStaticPlayerShip pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBStaticPlayerShip, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBStaticPlayerShip, EllaLio.ProjectX.Common.ILBStaticPlayerShip, int>();
            // KillRecordInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.KillRecordInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.KillRecordInfo, EllaLio.ProjectX.Common.KillRecordInfo, int>();
            // ConfigDataNpcShopItemInfo pair. The ConfigData prefix is part of the declared name.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataNpcShopItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataNpcShopItemInfo, EllaLio.ConfigData.ConfigDataNpcShopItemInfo, int>();
            // LBProductionLine pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBProductionLine, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBProductionLine, EllaLio.ProjectX.Common.LBProductionLine, int>();
            // Zero-argument Func returning int.
            appdomain.DelegateManager.RegisterFunctionDelegate<int>();
            // Common.QuestWaitForAcceptInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.QuestWaitForAcceptInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.QuestWaitForAcceptInfo, EllaLio.ProjectX.Common.QuestWaitForAcceptInfo, int>();
            // LBProcessingQuestBase pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBProcessingQuestBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBProcessingQuestBase, EllaLio.ProjectX.Common.LBProcessingQuestBase, int>();
            // Common recharge types: gift package, item and monthly card, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBRechargeGiftPackage, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBRechargeGiftPackage, EllaLio.ProjectX.Common.LBRechargeGiftPackage, int>();
            // LBRechargeItem pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBRechargeItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBRechargeItem, EllaLio.ProjectX.Common.LBRechargeItem, int>();
            // LBRechargeMonthlyCard pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBRechargeMonthlyCard, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBRechargeMonthlyCard, EllaLio.ProjectX.Common.LBRechargeMonthlyCard, int>();
            // RechargeOrderInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RechargeOrderInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RechargeOrderInfo, EllaLio.ProjectX.Common.RechargeOrderInfo, int>();
            // Maps a player ship to an IFFState value. One parameter, and the result is a single
            // IFFState.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBInSpacePlayerShip, EllaLio.ProjectX.Common.IFFState>();
            // The same result type over ILBInSpaceNpcShip. The parameter type differs, so this is
            // a second, separate signature.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ILBInSpaceNpcShip, EllaLio.ProjectX.Common.IFFState>();
            // LBBulletDamageInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBBulletDamageInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBBulletDamageInfo, EllaLio.ProjectX.Common.LBBulletDamageInfo, int>();
            // LBSpaceProcessDroneFighterLaunch pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch, EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch, int>();
            // This AttackChance is reached through LBSyncEventDroneDefenderPreCalcAttackMissile.
            // It is a different type from the AttackChance under LBSpaceProcessDroneDefenderLaunch
            // above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSyncEventDroneDefenderPreCalcAttackMissile.AttackChance, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSyncEventDroneDefenderPreCalcAttackMissile.AttackChance, EllaLio.ProjectX.Common.LBSyncEventDroneDefenderPreCalcAttackMissile.AttackChance, int>();
            // PVPSignalInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PVPSignalInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PVPSignalInfo, EllaLio.ProjectX.Common.PVPSignalInfo, int>();
            // Signal types LBSignalDelegateBase, LBSignalManualBase and LBPVPSignal each get a
            // pair. LBSignalBase is registered separately near the end.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSignalDelegateBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSignalDelegateBase, EllaLio.ProjectX.Common.LBSignalDelegateBase, int>();
            // LBSignalManualBase pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSignalManualBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSignalManualBase, EllaLio.ProjectX.Common.LBSignalManualBase, int>();
            // LBPVPSignal pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBPVPSignal, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBPVPSignal, EllaLio.ProjectX.Common.LBPVPSignal, int>();
            // LBNpcTalkerBase pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBNpcTalkerBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBNpcTalkerBase, EllaLio.ProjectX.Common.LBNpcTalkerBase, int>();
            // LBTech and TechUpgradeInfo pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBTech, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBTech, EllaLio.ProjectX.Common.LBTech, int>();
            // TechUpgradeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.TechUpgradeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.TechUpgradeInfo, EllaLio.ProjectX.Common.TechUpgradeInfo, int>();
            // KeyValuePair<int, long>, distinct from <int, int> above, because the value type
            // argument differs.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<int, long>, bool>();
            // Comparer over int/long pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<int, long>, System.Collections.Generic.KeyValuePair<int, long>, int>();
            // Common.ActivityInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ActivityInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ActivityInfo, EllaLio.ProjectX.Common.ActivityInfo, int>();
            // Zero-argument Func returning uint.
            appdomain.DelegateManager.RegisterFunctionDelegate<uint>();
            // CharChipSchemeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CharChipSchemeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CharChipSchemeInfo, EllaLio.ProjectX.Common.CharChipSchemeInfo, int>();
            // ConfigDataPassiveSkillInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataPassiveSkillInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataPassiveSkillInfo, EllaLio.ConfigData.ConfigDataPassiveSkillInfo, int>();
            // ChatInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ChatInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ChatInfo, EllaLio.ProjectX.Common.ChatInfo, int>();
            // StoreItemTransformInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoreItemTransformInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoreItemTransformInfo, EllaLio.ProjectX.Common.StoreItemTransformInfo, int>();
            // GuildJoinApplyViewInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, EllaLio.ProjectX.Common.GuildJoinApplyViewInfo, int>();
            // GuildBattleSimpleReportInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattleSimpleReportInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildBattleSimpleReportInfo, EllaLio.ProjectX.Common.GuildBattleSimpleReportInfo, int>();
            // GuildTeleportTunnelEffectInfoClient is a separate type from
            // GuildTeleportTunnelEffectInfo above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTeleportTunnelEffectInfoClient, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTeleportTunnelEffectInfoClient, EllaLio.ProjectX.Common.GuildTeleportTunnelEffectInfoClient, int>();
            // GuildFleetSimpleInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFleetSimpleInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildFleetSimpleInfo, EllaLio.ProjectX.Common.GuildFleetSimpleInfo, int>();
            // GuildTradePurchaseInfo and GuildTradeTransportInfo are separate types, each with a
            // pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTradePurchaseInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTradePurchaseInfo, EllaLio.ProjectX.Common.GuildTradePurchaseInfo, int>();
            // GuildTradeTransportInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTradeTransportInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildTradeTransportInfo, EllaLio.ProjectX.Common.GuildTradeTransportInfo, int>();
            // Two strings in, one string out. Not a comparer, since the result is a string; a
            // concatenating body, for example, would turn ("a", "b") into "ab".
            appdomain.DelegateManager.RegisterFunctionDelegate<string, string, string>();
            // AmmoStoreItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AmmoStoreItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AmmoStoreItemInfo, EllaLio.ProjectX.Common.AmmoStoreItemInfo, int>();
            // Common.StoreItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoreItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoreItemInfo, EllaLio.ProjectX.Common.StoreItemInfo, int>();
            // ConfigDataItemObtainSourceTypeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataItemObtainSourceTypeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataItemObtainSourceTypeInfo, EllaLio.ConfigData.ConfigDataItemObtainSourceTypeInfo, int>();
            // ILBStoreItemClient pair. The inner Func<ILBStoreItemClient, bool> adapter registered
            // here is also what a script lambda of that type needs when it is itself passed
            // through the next two signatures.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.ILBStoreItemClient, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.ILBStoreItemClient, EllaLio.ProjectX.Common.Client.ILBStoreItemClient, int>();
            // A predicate over predicates: the parameter is itself a Func<ILBStoreItemClient,
            // bool>, and the result is bool.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Func<EllaLio.ProjectX.Common.Client.ILBStoreItemClient, bool>, bool>();
            // Comparer whose two arguments are Func<ILBStoreItemClient, bool> delegates. It
            // receives two delegate references, not store items.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Func<EllaLio.ProjectX.Common.Client.ILBStoreItemClient, bool>, System.Func<EllaLio.ProjectX.Common.Client.ILBStoreItemClient, bool>, int>();
            // LBStoreItemClient pair. It is a separate type argument from ILBStoreItemClient, so
            // it gets its own adapters.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.LBStoreItemClient, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.LBStoreItemClient, EllaLio.ProjectX.Common.Client.LBStoreItemClient, int>();
            // LBStoredMail pair, the inner type for the delegate-taking signatures that follow.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStoredMail, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBStoredMail, EllaLio.ProjectX.Common.LBStoredMail, int>();
            // Predicate whose argument is a Func<LBStoredMail, bool>. It follows the same pattern
            // as the ILBStoreItemClient version above.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Func<EllaLio.ProjectX.Common.LBStoredMail, bool>, bool>();
            // Comparer over two Func<LBStoredMail, bool> delegates.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Func<EllaLio.ProjectX.Common.LBStoredMail, bool>, System.Func<EllaLio.ProjectX.Common.LBStoredMail, bool>, int>();
            // VirtualBuffDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.VirtualBuffDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.VirtualBuffDesc, EllaLio.ProjectX.Common.VirtualBuffDesc, int>();
            // Common recharge info types: gift package, item and monthly card, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RechargeGiftPackageInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RechargeGiftPackageInfo, EllaLio.ProjectX.Common.RechargeGiftPackageInfo, int>();
            // RechargeItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RechargeItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RechargeItemInfo, EllaLio.ProjectX.Common.RechargeItemInfo, int>();
            // RechargeMonthlyCardInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RechargeMonthlyCardInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.RechargeMonthlyCardInfo, EllaLio.ProjectX.Common.RechargeMonthlyCardInfo, int>();
            // KeyValuePair<string, long>: a string key and a long value. The string is carried by
            // reference inside the copied struct.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<string, long>, bool>();
            // Comparer over string/long pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<string, long>, System.Collections.Generic.KeyValuePair<string, long>, int>();

            // SailReportEvent is reached through SailReportSolarSystemInfo. The outer type follows
            // with its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SailReportSolarSystemInfo.SailReportEvent, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SailReportSolarSystemInfo.SailReportEvent, EllaLio.ProjectX.Common.SailReportSolarSystemInfo.SailReportEvent, int>();
            // SailReportSolarSystemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SailReportSolarSystemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.SailReportSolarSystemInfo, EllaLio.ProjectX.Common.SailReportSolarSystemInfo, int>();
            // Common.GlobalSceneInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GlobalSceneInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GlobalSceneInfo, EllaLio.ProjectX.Common.GlobalSceneInfo, int>();
            // KeyValuePair<ulong, int>, yet another distinct instantiation with its own adapters.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<ulong, int>, bool>();
            // Comparer over ulong/int pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<ulong, int>, System.Collections.Generic.KeyValuePair<ulong, int>, int>();
            // StationDynamicNpcTalkerStateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StationDynamicNpcTalkerStateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StationDynamicNpcTalkerStateInfo, EllaLio.ProjectX.Common.StationDynamicNpcTalkerStateInfo, int>();
            // TeamMemberInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.TeamMemberInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.TeamMemberInfo, EllaLio.ProjectX.Common.TeamMemberInfo, int>();
            // TradeListItemInfo and TradeNpcShopItemInfo are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.TradeListItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.TradeListItemInfo, EllaLio.ProjectX.Common.TradeListItemInfo, int>();
            // TradeNpcShopItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.TradeNpcShopItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.TradeNpcShopItemInfo, EllaLio.ProjectX.Common.TradeNpcShopItemInfo, int>();
            // PlayerContext types. RechargeGoodsInfo and ClientPlayerShipInfo each get a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.RechargeGoodsInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.RechargeGoodsInfo, EllaLio.ProjectX.PlayerContext.RechargeGoodsInfo, int>();
            // ClientPlayerShipInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ClientPlayerShipInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ClientPlayerShipInfo, EllaLio.ProjectX.PlayerContext.ClientPlayerShipInfo, int>();
            // LBShipStoreItemClient pair, from Common.Client.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.LBShipStoreItemClient, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.LBShipStoreItemClient, EllaLio.ProjectX.Common.Client.LBShipStoreItemClient, int>();
            // Several types are reached through ProjectXPlayerContext: custom data values and data
            // sections for guild compensation, store lists, purchase orders, hired captains, item
            // store, kill records, mail and hangar. Each is registered on its own.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.PlayerCustomDataInt64, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.PlayerCustomDataInt64, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.PlayerCustomDataInt64, int>();
            // PlayerCustomDataBoolean pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.PlayerCustomDataBoolean, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.PlayerCustomDataBoolean, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.PlayerCustomDataBoolean, int>();
            // GuildCompensationDataSection pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildCompensationDataSection, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildCompensationDataSection, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildCompensationDataSection, int>();
            // Common.FleetInfo pair, placed among the data sections; order in this list has no
            // effect.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.FleetInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.FleetInfo, EllaLio.ProjectX.Common.FleetInfo, int>();
            // GuildStoreItemListInfoDataSection pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildStoreItemListInfoDataSection, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildStoreItemListInfoDataSection, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildStoreItemListInfoDataSection, int>();
            // GuildPurchaseOrderInfoDataSection pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildPurchaseOrderInfoDataSection, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildPurchaseOrderInfoDataSection, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildPurchaseOrderInfoDataSection, int>();
            // DataSectionHiredCaptainInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionHiredCaptainInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionHiredCaptainInfo, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionHiredCaptainInfo, int>();
            // PVPInvadeRescueInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PVPInvadeRescueInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PVPInvadeRescueInfo, EllaLio.ProjectX.Common.PVPInvadeRescueInfo, int>();
            // DataSectionItemStoreInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionItemStoreInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionItemStoreInfo, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionItemStoreInfo, int>();
            // StoreItemRecommendMarkInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoreItemRecommendMarkInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoreItemRecommendMarkInfo, EllaLio.ProjectX.Common.StoreItemRecommendMarkInfo, int>();
            // DataSectionKillRecordInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionKillRecordInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionKillRecordInfo, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionKillRecordInfo, int>();
            // StoredMailInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoredMailInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoredMailInfo, EllaLio.ProjectX.Common.StoredMailInfo, int>();
            // DataSectionMailInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionMailInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionMailInfo, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionMailInfo, int>();
            // KeyValuePair<CurrencyType, ulong>, the third CurrencyType instantiation after int
            // and long. Each needs its own adapters.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, ulong>, bool>();
            // Comparer over CurrencyType/ulong pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, ulong>, System.Collections.Generic.KeyValuePair<EllaLio.ConfigData.CurrencyType, ulong>, int>();
            // ProductionLineInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ProductionLineInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ProductionLineInfo, EllaLio.ProjectX.Common.ProductionLineInfo, int>();
            // QuestProcessingInfo and QuestEnvirmentInfo pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.QuestProcessingInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.QuestProcessingInfo, EllaLio.ProjectX.Common.QuestProcessingInfo, int>();
            // QuestEnvirmentInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.QuestEnvirmentInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.QuestEnvirmentInfo, EllaLio.ProjectX.Common.QuestEnvirmentInfo, int>();
            // DataSectionShipHangarInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionShipHangarInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionShipHangarInfo, EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionShipHangarInfo, int>();
            // ScanProbeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ScanProbeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ScanProbeInfo, EllaLio.ProjectX.Common.ScanProbeInfo, int>();
            // The outer StarMapGuildOccupyStaticInfo and StarMapGuildOccupyDynamicInfo types are
            // registered here, apart from their nested types above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo, EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo, int>();
            // StarMapGuildOccupyDynamicInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyDynamicInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StarMapGuildOccupyDynamicInfo, EllaLio.ProjectX.Common.StarMapGuildOccupyDynamicInfo, int>();

            // Two type arguments: one SpaceShipController in, one SpaceShipController out. This is
            // a mapping, not a predicate or comparer; the pair for this type follows a few lines
            // down.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController, EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController>();
            // BulletTargetProviderWarpper pair, name as declared.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.BulletTargetProviderWarpper, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.BulletTargetProviderWarpper, EllaLio.ProjectX.Runtime.SolarSystem.BulletTargetProviderWarpper, int>();
            // Both weapon descriptors define a nested RealSlotDesc:
            // PrefabSuperWeaponDesc.RealSlotDesc and PrefabNormalWeaponDesc.RealSlotDesc are two
            // different types.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.PrefabSuperWeaponDesc.RealSlotDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.PrefabSuperWeaponDesc.RealSlotDesc, EllaLio.ProjectX.Runtime.SolarSystem.PrefabSuperWeaponDesc.RealSlotDesc, int>();
            // PrefabNormalWeaponDesc.RealSlotDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.PrefabNormalWeaponDesc.RealSlotDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.PrefabNormalWeaponDesc.RealSlotDesc, EllaLio.ProjectX.Runtime.SolarSystem.PrefabNormalWeaponDesc.RealSlotDesc, int>();
            // PrefabShipDesc nests LogicWeaponGroupDesc and LogicWeaponSlotDesc, each with its own
            // pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.PrefabShipDesc.LogicWeaponGroupDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.PrefabShipDesc.LogicWeaponGroupDesc, EllaLio.ProjectX.Runtime.SolarSystem.PrefabShipDesc.LogicWeaponGroupDesc, int>();
            // LogicWeaponSlotDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.PrefabShipDesc.LogicWeaponSlotDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.PrefabShipDesc.LogicWeaponSlotDesc, EllaLio.ProjectX.Runtime.SolarSystem.PrefabShipDesc.LogicWeaponSlotDesc, int>();
            // WeaponSlotGroupConstructInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.Weapon.WeaponSlotGroupConstructInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.Weapon.WeaponSlotGroupConstructInfo, EllaLio.ProjectX.Runtime.SolarSystem.Weapon.WeaponSlotGroupConstructInfo, int>();
            // SpaceShipController predicate and comparer, alongside the mapping signature above.
            // Three Func types involve this one element type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController, EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController, int>();
            // TimelineBindInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.TimelineBindInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.TimelineBindInfo, EllaLio.ProjectX.Runtime.TimelineBindInfo, int>();
            // One float in, one float out, the shape of a curve or easing function: a squaring
            // body, for example, maps 0.5f to 0.25f.
            appdomain.DelegateManager.RegisterFunctionDelegate<float, float>();
            // Three type arguments: a Vector3 and a float in, a Vector3 out. Scaling (1,2,3) by
            // 2f, for example, would give (2,4,6).
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Vector3, float, UnityEngine.Vector3>();
            // SpaceObjectControllerBase pair. A Func over a type built on it is a different
            // signature, which is why SpaceShipController has its own entries.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.SpaceObjectControllerBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.SpaceObjectControllerBase, EllaLio.ProjectX.Runtime.SolarSystem.SpaceObjectControllerBase, int>();
            // ParticleSystemVertexStream is a Unity enum, so both predicate and comparer receive
            // plain enum values.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.ParticleSystemVertexStream, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.ParticleSystemVertexStream, UnityEngine.ParticleSystemVertexStream, int>();
            // LightsAndParams is reached through ShipSignalLightController.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.ShipSignalLightController.LightsAndParams, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.ShipSignalLightController.LightsAndParams, EllaLio.ProjectX.Runtime.SolarSystem.ShipSignalLightController.LightsAndParams, int>();
            // LogicWeaponSlot and RealWeaponSlot are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.Weapon.LogicWeaponSlot, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.Weapon.LogicWeaponSlot, EllaLio.ProjectX.Runtime.SolarSystem.Weapon.LogicWeaponSlot, int>();
            // RealWeaponSlot pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.Weapon.RealWeaponSlot, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.Weapon.RealWeaponSlot, EllaLio.ProjectX.Runtime.SolarSystem.Weapon.RealWeaponSlot, int>();
            // Transform pair. RectTransform, which derives from Transform, is registered
            // separately further down.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Transform, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Transform, UnityEngine.Transform, int>();
            // MeshRenderer and TrailRenderer derive from Renderer. Each still needs its own lines,
            // because Func type arguments are matched exactly.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.MeshRenderer, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.MeshRenderer, UnityEngine.MeshRenderer, int>();
            // Renderer pair, covering only delegates declared over the base Renderer type.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Renderer, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Renderer, UnityEngine.Renderer, int>();
            // TrailRenderer pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.TrailRenderer, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.TrailRenderer, UnityEngine.TrailRenderer, int>();
            // DelayPlayEffect pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.DelayPlayEffect, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.SolarSystem.DelayPlayEffect, EllaLio.ProjectX.Runtime.SolarSystem.DelayPlayEffect, int>();
            // Dropdown.OptionData is a nested Unity UI class, carried across by reference.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Dropdown.OptionData, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Dropdown.OptionData, UnityEngine.UI.Dropdown.OptionData, int>();
            // Sprite pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Sprite, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.Sprite, UnityEngine.Sprite, int>();
            // Runtime UI controller types begin. Each controller type gets its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ItemSimpleInfoBlueprintMaterialUICtrl, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ItemSimpleInfoBlueprintMaterialUICtrl, EllaLio.ProjectX.Runtime.UI.ItemSimpleInfoBlueprintMaterialUICtrl, int>();
            // CommonDependenceAndRelativeTechItemUICtrl pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonDependenceAndRelativeTechItemUICtrl, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonDependenceAndRelativeTechItemUICtrl, EllaLio.ProjectX.Runtime.UI.CommonDependenceAndRelativeTechItemUICtrl, int>();
            // A string, an int and a char in, a char out: three parameters and a char result, so
            // it can replace one character given the text and an index.
            appdomain.DelegateManager.RegisterFunctionDelegate<string, int, char, char>();
            // LongPressSingleDesc is reached through LongPressDesc.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.LongPressDesc.LongPressSingleDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.LongPressDesc.LongPressSingleDesc, EllaLio.ProjectX.Runtime.UI.LongPressDesc.LongPressSingleDesc, int>();
            // SolarSystemNavigationPointUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSystemNavigationPointUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSystemNavigationPointUIController, EllaLio.ProjectX.Runtime.UI.SolarSystemNavigationPointUIController, int>();
            // EventTrigger.Entry is a nested Unity class, carried by reference.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.EventSystems.EventTrigger.Entry, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.EventSystems.EventTrigger.Entry, UnityEngine.EventSystems.EventTrigger.Entry, int>();
            // TargetItemUIInfo is reached through SolarSystemUITask.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSystemUITask.TargetItemUIInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSystemUITask.TargetItemUIInfo, EllaLio.ProjectX.Runtime.UI.SolarSystemUITask.TargetItemUIInfo, int>();
            // Looks up or builds a GameObject from a string key. It may return null, and the
            // adapter passes whatever the script body returns.
            appdomain.DelegateManager.RegisterFunctionDelegate<string, UnityEngine.GameObject>();
            // WeaponEquipGroupItemUIInfo is reached through SolarSystemUITask.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSystemUITask.WeaponEquipGroupItemUIInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSystemUITask.WeaponEquipGroupItemUIInfo, EllaLio.ProjectX.Runtime.UI.SolarSystemUITask.WeaponEquipGroupItemUIInfo, int>();
            // UnityEngine.UI.Button pair, separate from Selectable and ButtonEx above.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Button, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.Button, UnityEngine.UI.Button, int>();
            // SolarSystemWeaponEquipItemUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSystemWeaponEquipItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSystemWeaponEquipItemUIController, EllaLio.ProjectX.Runtime.UI.SolarSystemWeaponEquipItemUIController, int>();
            // TimelineShipActionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.Timeline.TimelineShipActionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.Timeline.TimelineShipActionInfo, EllaLio.ProjectX.Runtime.Timeline.TimelineShipActionInfo, int>();
            // CommonItemIconUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonItemIconUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonItemIconUIController, EllaLio.ProjectX.Runtime.UI.CommonItemIconUIController, int>();
            // ConfigDataVitalityRewardInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataVitalityRewardInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataVitalityRewardInfo, EllaLio.ConfigData.ConfigDataVitalityRewardInfo, int>();
            // BranchStoryItemInfo and BranchStorySubQuestInfo are both reached through
            // BranchStoryUITask.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.BranchStoryUITask.BranchStoryItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.BranchStoryUITask.BranchStoryItemInfo, EllaLio.ProjectX.Runtime.UI.BranchStoryUITask.BranchStoryItemInfo, int>();
            // BranchStorySubQuestInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.BranchStoryUITask.BranchStorySubQuestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.BranchStoryUITask.BranchStorySubQuestInfo, EllaLio.ProjectX.Runtime.UI.BranchStoryUITask.BranchStorySubQuestInfo, int>();

            // An int and a FactionCreditLevel in, an int out. The two parameters are different
            // types, so this is not a comparer.
            appdomain.DelegateManager.RegisterFunctionDelegate<int, EllaLio.ConfigData.FactionCreditLevel, int>();
            // ConfigDataFactionCreditNpcInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataFactionCreditNpcInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataFactionCreditNpcInfo, EllaLio.ConfigData.ConfigDataFactionCreditNpcInfo, int>();
            // ConfigDataFactionCreditLevelRewardInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataFactionCreditLevelRewardInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataFactionCreditLevelRewardInfo, EllaLio.ConfigData.ConfigDataFactionCreditLevelRewardInfo, int>();

            // UnAcceptedQuestUIInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.UnAcceptedQuestUIInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.UnAcceptedQuestUIInfo, EllaLio.ProjectX.Runtime.UI.UnAcceptedQuestUIInfo, int>();
            // ResourceShopItemCategory pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ResourceShopItemCategory, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ResourceShopItemCategory, EllaLio.ConfigData.ResourceShopItemCategory, int>();
            // CaptainWingManInfoUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CaptainWingManInfoUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CaptainWingManInfoUIController, EllaLio.ProjectX.Runtime.UI.CaptainWingManInfoUIController, int>();
            // Common.StoreItemUpdateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoreItemUpdateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.StoreItemUpdateInfo, EllaLio.ProjectX.Common.StoreItemUpdateInfo, int>();
            // CaptainMemoirsBookUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CaptainMemoirsBookUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CaptainMemoirsBookUIController, EllaLio.ProjectX.Runtime.UI.CaptainMemoirsBookUIController, int>();
            // ConfigDataCharChipInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataCharChipInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataCharChipInfo, EllaLio.ConfigData.ConfigDataCharChipInfo, int>();
            // bool in, bool out, one parameter, for example a negation mapping true to false.
            appdomain.DelegateManager.RegisterFunctionDelegate<bool, bool>();
            // Comparer over two bools. A body following Boolean.CompareTo would return -1 for
            // (false, true), so false sorts first.
            appdomain.DelegateManager.RegisterFunctionDelegate<bool, bool, int>();
            // KillRecordDetaiLostItemInfoUICtrl pair, name as declared.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.KillRecordDetaiLostItemInfoUICtrl, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.KillRecordDetaiLostItemInfoUICtrl, EllaLio.ProjectX.Runtime.UI.KillRecordDetaiLostItemInfoUICtrl, int>();
            // CharacterSkillTypeToggleUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CharacterSkillTypeToggleUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CharacterSkillTypeToggleUIController, EllaLio.ProjectX.Runtime.UI.CharacterSkillTypeToggleUIController, int>();
            // SkillLearningInfoForSkillTree is reached through CharacterSkillTreeUIController.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CharacterSkillTreeUIController.SkillLearningInfoForSkillTree, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CharacterSkillTreeUIController.SkillLearningInfoForSkillTree, EllaLio.ProjectX.Runtime.UI.CharacterSkillTreeUIController.SkillLearningInfoForSkillTree, int>();
            // ConfigDataPassiveSkillTypeInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataPassiveSkillTypeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataPassiveSkillTypeInfo, EllaLio.ConfigData.ConfigDataPassiveSkillTypeInfo, int>();
            // CharacterSkillCategoryToggleUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CharacterSkillCategoryToggleUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CharacterSkillCategoryToggleUIController, EllaLio.ProjectX.Runtime.UI.CharacterSkillCategoryToggleUIController, int>();
            // ChatContentVoice pair, the Common type, distinct from ProChatContentVoice.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ChatContentVoice, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.ChatContentVoice, EllaLio.ProjectX.Common.ChatContentVoice, int>();
            // AllianceSimplestInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AllianceSimplestInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AllianceSimplestInfo, EllaLio.ProjectX.Common.AllianceSimplestInfo, int>();
            // Common.CurrencyUpdateInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CurrencyUpdateInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.CurrencyUpdateInfo, EllaLio.ProjectX.Common.CurrencyUpdateInfo, int>();
            // CommonMenuItemKey is reached through CommonMenuItemUIController, and the controller
            // is registered on the next pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController.CommonMenuItemKey, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController.CommonMenuItemKey, EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController.CommonMenuItemKey, int>();
            // CommonMenuItemUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController, EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController, int>();
            // FakeLBStoreItem pair. It is a separate type argument from LBStoreItem, so it gets
            // its own adapters.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.FakeLBStoreItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.FakeLBStoreItem, EllaLio.ProjectX.Runtime.UI.FakeLBStoreItem, int>();
            // GameObject in, Bounds out. Bounds is a struct, so the caller receives a copy.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.GameObject, UnityEngine.Bounds>();
            // VirtualBuffItemUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.VirtualBuffItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.VirtualBuffItemUIController, EllaLio.ProjectX.Runtime.UI.VirtualBuffItemUIController, int>();
            // DelayDesc is reached through CommonDelayDesc.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonDelayDesc.DelayDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.CommonDelayDesc.DelayDesc, EllaLio.ProjectX.Runtime.UI.CommonDelayDesc.DelayDesc, int>();
            // ConfigDataDevelopmentNodeDescInfo and ConfigDataDevelopmentProjectInfo are separate
            // types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataDevelopmentNodeDescInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataDevelopmentNodeDescInfo, EllaLio.ConfigData.ConfigDataDevelopmentNodeDescInfo, int>();
            // ConfigDataDevelopmentProjectInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataDevelopmentProjectInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataDevelopmentProjectInfo, EllaLio.ConfigData.ConfigDataDevelopmentProjectInfo, int>();
            // DiplomacyItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.DiplomacyItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.DiplomacyItemInfo, EllaLio.ProjectX.Runtime.UI.DiplomacyItemInfo, int>();
            // DrivingQuestMonryOrExpRewardItemUIController pair, name as declared.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.DrivingQuestMonryOrExpRewardItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.DrivingQuestMonryOrExpRewardItemUIController, EllaLio.ProjectX.Runtime.UI.DrivingQuestMonryOrExpRewardItemUIController, int>();
            // DrivingLicenseNodeInfoUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.DrivingLicenseNodeInfoUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.DrivingLicenseNodeInfoUIController, EllaLio.ProjectX.Runtime.UI.DrivingLicenseNodeInfoUIController, int>();
            // DrivingToggleItemUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.DrivingToggleItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.DrivingToggleItemUIController, EllaLio.ProjectX.Runtime.UI.DrivingToggleItemUIController, int>();
            // RectTransform derives from Transform, but Func<RectTransform, bool> is still its own
            // signature, apart from the Transform entries above.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.RectTransform, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.RectTransform, UnityEngine.RectTransform, int>();
            // SystemFuncType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SystemFuncType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.SystemFuncType, EllaLio.ConfigData.SystemFuncType, int>();
            // ConfigDataGuildActionInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataGuildActionInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataGuildActionInfo, EllaLio.ConfigData.ConfigDataGuildActionInfo, int>();
            // GuildCompensationHintItemUIController and GuildCompensationContributItemUIController
            // are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildCompensationHintItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildCompensationHintItemUIController, EllaLio.ProjectX.Runtime.UI.GuildCompensationHintItemUIController, int>();
            // GuildCompensationContributItemUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildCompensationContributItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildCompensationContributItemUIController, EllaLio.ProjectX.Runtime.UI.GuildCompensationContributItemUIController, int>();
            // GuildInformationPointBenefitsInfo pair, keyed on this exact type.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildInformationPointBenefitsInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildInformationPointBenefitsInfo, EllaLio.ProjectX.Common.GuildInformationPointBenefitsInfo, int>();
            // ConfigDataGuildBenefitsConfigInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataGuildBenefitsConfigInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataGuildBenefitsConfigInfo, EllaLio.ConfigData.ConfigDataGuildBenefitsConfigInfo, int>();
            // GuildCommonBenefitsInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildCommonBenefitsInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.GuildCommonBenefitsInfo, EllaLio.ProjectX.Common.GuildCommonBenefitsInfo, int>();
            // GameObject in, KeyValuePair<float, Bounds> out. The struct result carries a float
            // and a Bounds together, both copied back to the caller.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.GameObject, System.Collections.Generic.KeyValuePair<float, UnityEngine.Bounds>>();
            // GuildFlagShipHangarShipListItemUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarShipListItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarShipListItemUIController, EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarShipListItemUIController, int>();
            // Two filter item types, by log type and by solar system, are both reached through
            // GuildFlagShipOptLogUITask.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask.GuildFlagShipLogTypeFilterItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask.GuildFlagShipLogTypeFilterItemInfo, EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask.GuildFlagShipLogTypeFilterItemInfo, int>();
            // GuildFlagShipLogSolarSystemFilterItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask.GuildFlagShipLogSolarSystemFilterItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask.GuildFlagShipLogSolarSystemFilterItemInfo, EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask.GuildFlagShipLogSolarSystemFilterItemInfo, int>();
            // AssetWithId is reached through GuildLogoEditorUIController.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildLogoEditorUIController.AssetWithId, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildLogoEditorUIController.AssetWithId, EllaLio.ProjectX.Runtime.UI.GuildLogoEditorUIController.AssetWithId, int>();
            // LinkInfo is reached through TextExpand in the UnityEngine.UI namespace as written.
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.TextExpand.LinkInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<UnityEngine.UI.TextExpand.LinkInfo, UnityEngine.UI.TextExpand.LinkInfo, int>();
            // GuildJobCtrlJobContentItemUnitController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildJobCtrlJobContentItemUnitController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildJobCtrlJobContentItemUnitController, EllaLio.ProjectX.Runtime.UI.GuildJobCtrlJobContentItemUnitController, int>();
            // JobInfo is reached through GuildMemberJobCtrlUITask.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildMemberJobCtrlUITask.JobInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildMemberJobCtrlUITask.JobInfo, EllaLio.ProjectX.Runtime.UI.GuildMemberJobCtrlUITask.JobInfo, int>();
            // ProductTypeController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ProductTypeController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ProductTypeController, EllaLio.ProjectX.Runtime.UI.ProductTypeController, int>();
            // GuildItemTypeMenuItemData pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildItemTypeMenuItemData, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildItemTypeMenuItemData, EllaLio.ProjectX.Runtime.UI.GuildItemTypeMenuItemData, int>();
            // MailItemUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.MailItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.MailItemUIController, EllaLio.ProjectX.Runtime.UI.MailItemUIController, int>();
            // NpcShopItemUIInfo is reached through NpcShopMainUITask.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.NpcShopMainUITask.NpcShopItemUIInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.NpcShopMainUITask.NpcShopItemUIInfo, EllaLio.ProjectX.Runtime.UI.NpcShopMainUITask.NpcShopItemUIInfo, int>();
            // KeyValuePair<string, NpcDialogOptType> pairs a string with an option type. The
            // string is carried by reference inside the copied struct.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<string, EllaLio.ProjectX.Common.NpcDialogOptType>, bool>();
            // Comparer over string/NpcDialogOptType pairs.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<string, EllaLio.ProjectX.Common.NpcDialogOptType>, System.Collections.Generic.KeyValuePair<string, EllaLio.ProjectX.Common.NpcDialogOptType>, int>();
            // ProduceItemStoreTypeToggleUIController and
            // ProduceItemStoreCategoryToggleUIController are separate types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ProduceItemStoreTypeToggleUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ProduceItemStoreTypeToggleUIController, EllaLio.ProjectX.Runtime.UI.ProduceItemStoreTypeToggleUIController, int>();
            // ProduceItemStoreCategoryToggleUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ProduceItemStoreCategoryToggleUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ProduceItemStoreCategoryToggleUIController, EllaLio.ProjectX.Runtime.UI.ProduceItemStoreCategoryToggleUIController, int>();
            // ProduceQueueItemUIController and GuildProduceQueueItemUIController are separate
            // types, each with a pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ProduceQueueItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ProduceQueueItemUIController, EllaLio.ProjectX.Runtime.UI.ProduceQueueItemUIController, int>();
            // GuildProduceQueueItemUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildProduceQueueItemUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildProduceQueueItemUIController, EllaLio.ProjectX.Runtime.UI.GuildProduceQueueItemUIController, int>();
            // AmmoInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AmmoInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.AmmoInfo, EllaLio.ProjectX.Common.AmmoInfo, int>();
            // CachedHireCaptain is reached through ShipStrikeUITask.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ShipStrikeUITask.CachedHireCaptain, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.ShipStrikeUITask.CachedHireCaptain, EllaLio.ProjectX.Runtime.UI.ShipStrikeUITask.CachedHireCaptain, int>();
            // SpaceStationUI3DSceneObjectDesc pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SpaceStationUI3DSceneObjectDesc, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SpaceStationUI3DSceneObjectDesc, EllaLio.ProjectX.Runtime.UI.SpaceStationUI3DSceneObjectDesc, int>();
            // GuildOccupiedSolarSystemInfo is reached through StarMapForGuildUITask.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.StarMapForGuildUITask.GuildOccupiedSolarSystemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.StarMapForGuildUITask.GuildOccupiedSolarSystemInfo, EllaLio.ProjectX.Runtime.UI.StarMapForGuildUITask.GuildOccupiedSolarSystemInfo, int>();
            // LocationItemInfo is reached through LogicBlockStarMapInfoClient.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.LogicBlockStarMapInfoClient.LocationItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.Client.LogicBlockStarMapInfoClient.LocationItemInfo, EllaLio.ProjectX.Common.Client.LogicBlockStarMapInfoClient.LocationItemInfo, int>();
            // LBSignalBase pair, separate from the more specific signal types registered above.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSignalBase, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.LBSignalBase, EllaLio.ProjectX.Common.LBSignalBase, int>();
            // StarMapItemLocationUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.StarMapItemLocationUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.StarMapItemLocationUIController, EllaLio.ProjectX.Runtime.UI.StarMapItemLocationUIController, int>();
            // GuildSentrySignalHudUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildSentrySignalHudUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildSentrySignalHudUIController, EllaLio.ProjectX.Runtime.UI.GuildSentrySignalHudUIController, int>();
            // Dest.Math.Vector3D is a separate type from UnityEngine.Vector3 and Common.PVector3D,
            // so it needs its own pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<Dest.Math.Vector3D, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<Dest.Math.Vector3D, Dest.Math.Vector3D, int>();
            // GEPlanetType pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEPlanetType, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.GEPlanetType, EllaLio.ConfigData.GEPlanetType, int>();
            // Five type arguments give four int parameters and a bool result. For example, f(0, 0,
            // 10, 10) takes the four ints in that order and returns one bool.
            appdomain.DelegateManager.RegisterFunctionDelegate<int, int, int, int, bool>();
            // GuildLogoDisplay pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildLogoDisplay, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.GuildLogoDisplay, EllaLio.ProjectX.Runtime.UI.GuildLogoDisplay, int>();
            // StarMapForStarfieldSSPointUIController pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldSSPointUIController, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldSSPointUIController, EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldSSPointUIController, int>();
            // KeyValuePair<float, Color> pairs a float with a Color struct, and both are copied
            // with the pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<float, UnityEngine.Color>, bool>();
            // Comparer over float/Color pairs. A body ordering by the float key would return a
            // negative value for keys 0.2f and 0.8f.
            appdomain.DelegateManager.RegisterFunctionDelegate<System.Collections.Generic.KeyValuePair<float, UnityEngine.Color>, System.Collections.Generic.KeyValuePair<float, UnityEngine.Color>, int>();
            // A string in, a List<int> out. It may return null or an empty list, and the caller
            // has to handle both.
            appdomain.DelegateManager.RegisterFunctionDelegate<string, System.Collections.Generic.List<int>>();
            // StarArea is reached through GuildViewHelper.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.GuildViewHelper.StarArea, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.GuildViewHelper.StarArea, EllaLio.ProjectX.Runtime.GuildViewHelper.StarArea, int>();
            // BufDetailUIInfo is reached through SolarSytemTargetBuffDetailInfoUITask, name as
            // declared.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSytemTargetBuffDetailInfoUITask.BufDetailUIInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.SolarSytemTargetBuffDetailInfoUITask.BufDetailUIInfo, EllaLio.ProjectX.Runtime.UI.SolarSytemTargetBuffDetailInfoUITask.BufDetailUIInfo, int>();
            // TeamMemberUIItemInfo is reached through TeamMainUIController.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.TeamMainUIController.TeamMemberUIItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.TeamMainUIController.TeamMemberUIItemInfo, EllaLio.ProjectX.Runtime.UI.TeamMainUIController.TeamMemberUIItemInfo, int>();
            // ConfigDataTechUITypeInfo and ConfigDataTechInfo are separate types, each with a
            // pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataTechUITypeInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataTechUITypeInfo, EllaLio.ConfigData.ConfigDataTechUITypeInfo, int>();
            // ConfigDataTechInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataTechInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataTechInfo, EllaLio.ConfigData.ConfigDataTechInfo, int>();
            // ConfigDataNormalItemInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataNormalItemInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ConfigData.ConfigDataNormalItemInfo, EllaLio.ConfigData.ConfigDataNormalItemInfo, int>();
            // TradeItemTypeMenuItemData and TradeItemMenuItemData are separate types, each with a
            // pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.TradeItemTypeMenuItemData, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.TradeItemTypeMenuItemData, EllaLio.ProjectX.Runtime.UI.TradeItemTypeMenuItemData, int>();
            // TradeItemMenuItemData pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.TradeItemMenuItemData, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.TradeItemMenuItemData, EllaLio.ProjectX.Runtime.UI.TradeItemMenuItemData, int>();
            // TradeListItemSellInfo pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.TradeListItemSellInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.TradeListItemSellInfo, EllaLio.ProjectX.Runtime.UI.TradeListItemSellInfo, int>();
            // This AssetCacheItem is reached through CommonUIResourceContainer. It is a different
            // type from the AssetCacheItem under PrefabResourceContainerBase near the top.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.CommonUIResourceContainer.AssetCacheItem, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.CommonUIResourceContainer.AssetCacheItem, EllaLio.ZendaNex.Runtime.UI.CommonUIResourceContainer.AssetCacheItem, int>();
            // A UITaskBase and an int in, a UserGuidePrepare4StepResultType out. The result type
            // is reached through UserGuideUITask, so the adapter is keyed on all three exact
            // types.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ZendaNex.Runtime.UI.UITaskBase, int, EllaLio.ProjectX.Runtime.UI.UserGuideUITask.UserGuidePrepare4StepResultType>();
            // PropertyValueStringPair pair.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PropertyValueStringPair, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Common.PropertyValueStringPair, EllaLio.ProjectX.Common.PropertyValueStringPair, int>();
            // FunctionOpenStateDisplayInfo is reached through FunctionOpenStateUtil. This is the
            // last registration; once the method returns, every signature listed is available on
            // the AppDomain passed in.
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.FunctionOpenStateUtil.FunctionOpenStateDisplayInfo, bool>();
            appdomain.DelegateManager.RegisterFunctionDelegate<EllaLio.ProjectX.Runtime.UI.FunctionOpenStateUtil.FunctionOpenStateDisplayInfo, EllaLio.ProjectX.Runtime.UI.FunctionOpenStateUtil.FunctionOpenStateDisplayInfo, int>();


        }
    }
}
