/*
 * Fills the ILRuntime app domain's delegate manager with method-delegate adapters, one
 * RegisterMethodDelegate call for each void callback shape whose script implementation may be
 * handed to compiled code. The body is one flat run of calls with no branching, no input other
 * than the app domain and no return value. Its only effect is on state held by
 * appdomain.DelegateManager, which ILRuntime consults later when it wraps a script method in a CLR
 * delegate. Lookup compares the registered type arguments position by position with the script
 * method's declared parameters, so the list gains one line for each distinct combination. Nothing
 * here creates or invokes a delegate.
 */
using System.Collections.Generic;

namespace AutoIL
{
    internal static partial class ILRegType
    {
        /// <summary>
        /// Registers one ILRuntime method-delegate adapter for each Action signature listed below.
        /// A script method can be turned into an engine-side Action&lt;...&gt; only if that exact
        /// signature has an adapter. Without one, creating the delegate fails at runtime when the
        /// script first tries it, not at load time. So this must run on the app domain before any
        /// script code hands a callback to engine code. Each type argument list is one concrete
        /// signature: Action&lt;int&gt; and Action&lt;uint&gt; are different and each needs its own
        /// line. Argument order also matters, so &lt;int, bool&gt; does not cover &lt;bool,
        /// int&gt;.
        /// </summary>
        public static void RegisterMethodDelegate(ILRuntime.Runtime.Enviorment.AppDomain appdomain)
        {
            // Every entry here is a void-returning Action shape with one to four parameters, which
            // is as many as these RegisterMethodDelegate overloads accept. Callbacks that return a
            // value are Func shapes, and this method registers none of them. Delegate types that
            // are not Action-shaped, such as UnityAction or custom event handler types, need a
            // delegate convertor on top of the adapter before a script callback can be assigned to
            // them.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Component>();
            // Value-type parameters such as float, the Unity vector and colour structs and enums
            // each get their own adapter. A registration for object does not stand in for a
            // struct, so removing one of these breaks every script callback of that exact shape.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Single>();
            // Vector4 is its own signature. A script handler declared as void OnValue(Vector4 v)
            // finds this adapter, while one declared with Vector3 or Vector2 relies on the
            // separate single-vector entries further down. Unity's implicit conversions between
            // these vector structs play no part here, because the lookup compares declared
            // parameter types and never asks whether one value could be converted to another.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Vector4>();
            // Matrix4x4 follows the same rule as the vectors: this adapter serves only handlers
            // whose single parameter is declared as Matrix4x4. Removing the line leaves every
            // other struct callback working and breaks only that one shape.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Matrix4x4>();
            // Camera is registered apart from the Component entry at the top of the method. The
            // lookup goes by the script method's declared parameter, so void OnCamera(Camera c)
            // needs this line even though an engine Action<Component> could be invoked with a
            // Camera argument at runtime.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Camera>();
            // The struct comes from UnityEngine.Rendering and is written with its full namespace
            // because the file imports only System.Collections.Generic. Unity types throughout
            // this list are spelled out the same way, so none of them depends on a using
            // directive.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Rendering.ReflectionProbeBlendInfo>();
            // The one-argument bool shape. Two-argument forms such as bool with int, int with
            // bool, bool with bool and bool with string appear later as separate entries, and none
            // of them is served by this one, since the parameter count is compared before any
            // type.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean>();
            // Framework and engine types used as parameters must resolve in the engine assembly
            // that is compiled into the client. Deleting or renaming such a type breaks the build
            // of this file rather than failing at runtime.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.CRIDesc.SheetDesc>();
            // CriAtomExPlayback has no namespace prefix, unlike its neighbours. C# resolves it
            // from the AutoIL namespace outward, then the global namespace and the one imported
            // namespace, so moving that type into another namespace stops this file compiling
            // until the name here is qualified.
            appdomain.DelegateManager.RegisterMethodDelegate<CriAtomExPlayback>();
            // Single-string callbacks. The string pairs and the string triple elsewhere in the
            // list are separate shapes, so a handler declared with (string, string) cannot fall
            // back on this adapter by ignoring its second argument.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String>();
            // global:: anchors the name at the root namespace, so a ProtoBuf namespace nested
            // under AutoIL could never capture it. The adapter covers only handlers whose one
            // parameter is declared as exactly this type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::ProtoBuf.DummyType>();
            // Action<object> matches only callbacks declared with an object parameter. It does not
            // serve as a fallback for callbacks that take a more specific reference type, which
            // still need their own line.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Object>();
            // Two-parameter shapes are registered separately from the one-parameter shapes.
            // Action<string, string> is unrelated to Action<string> as far as adapter lookup goes.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, System.String>();
            // UnityEngine.Object and System.Object are distinct types, and each is registered as a
            // one-parameter shape. Writing the namespace in both places keeps them apart; a
            // handler declared with one never matches the adapter of the other.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Object>();
            // This AssetCacheItem is nested in PrefabResourceContainerBase. Another
            // AssetCacheItem, nested in CommonUIResourceContainer, is registered near the end of
            // the method. The shared short name does not make them one type, so each keeps its own
            // line and removing one does not affect the other.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.Prefab.PrefabResourceContainerBase.AssetCacheItem>();
            // ControllerDesc and the controller base class that follows are registered as separate
            // single-argument shapes. A handler declared with either type only ever finds the
            // adapter for that type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.Prefab.ControllerDesc>();
            // Controller base classes are matched by declared type. An engine
            // Action<PrefabControllerBase> can be invoked with any derived controller, because C#
            // converts the reference, but a script handler that declares a derived controller as
            // its parameter needs that derived type registered on its own line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerBase>();
            // SingleBundleData is nested inside BundleData. The registration refers to the inner
            // type only and provides nothing for a handler whose parameter is declared as
            // BundleData itself.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.Resource.BundleData.SingleBundleData>();
            // A pair of string and UnityEngine.Object. The later pairs of string with GameObject
            // and string with System.Object are separate, even though GameObject derives from
            // UnityEngine.Object, because each declared position is compared exactly and no
            // base-class fallback is tried.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, UnityEngine.Object>();
            // Order counts: string then bool here, while a bool-then-string pair is registered
            // near the end of the method. A handler void F(bool ok, string msg) would not use this
            // adapter, and void F(string msg, bool ok) would not use that one.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, System.Boolean>();
            // A three-parameter shape whose first and last arguments are both bool. The position
            // of each type is part of the signature being matched.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.Int32, System.Boolean>();
            // AsyncOperation is registered as a single argument. A handler declared with a more
            // specific operation type would look for that type instead and would not fall back on
            // this entry.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.AsyncOperation>();
            // ListItem is nested in StreamingAssetsFileList. The enclosing class is part of the
            // type's identity, so a same-named ListItem under another class would need its own
            // registration.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.Resource.StreamingAssetsFileList.ListItem>();
            // SceneLayerBase is a base-class parameter. One registration serves every call that
            // passes a subclass instance through an engine Action<SceneLayerBase>, as long as the
            // script handler also declares the base type and not the subclass.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.Scene.SceneLayerBase>();
            // RectTransform derives from Transform, which is registered by itself much later.
            // Neither adapter stands in for the other: a handler declared with RectTransform uses
            // this line, one declared with Transform uses the later one.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.RectTransform>();
            // GameObject is a single-argument shape separate from the string-with-GameObject pair
            // registered much later; adding the string parameter moves a handler to that other
            // adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.GameObject>();
            // global:: and the full TaskNs path make this name resolve to the engine's own Task
            // type and never to System.Threading.Tasks.Task, which shares the short name. A
            // handler declared with the system Task would not match this entry.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.TaskNs.Task>();
            // A callback whose single parameter is itself an Action. The script receives an engine
            // delegate it can invoke later; that inner Action has no parameters, so it needs no
            // adapter of its own.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Action>();
            // The timeline setting and generator types are nested classes, and each nested type is
            // a separate parameter type. The three timeline entries are independent of one another
            // and can be added or removed one at a time.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.TimelinePredefineObjectTypeSetting.TimelinePredefineObjectTypeGroup>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.TimelineAutoBindGenerator.TimelinePreprocessBindNode>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.TimelineAutoBindGenerator.TimelineBindNode>();
            // bool paired with WWW, followed by WWW on its own. The single-argument form does not
            // cover the pair, and a handler that takes only the WWW needs the second line; the two
            // lines together cover both declarations.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, UnityEngine.WWW>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.WWW>();
            // The global:: prefix only makes lookup start at the root namespace. It does not
            // change which adapter is created, so this entry behaves like the UnityEngine.UI
            // entries a few lines on that are written without it.
            appdomain.DelegateManager.RegisterMethodDelegate<global::UnityEngine.UI.TweenMain>();
            // Three UI state description classes are registered close together on separate lines.
            // Each gets its own adapter because a handler is matched on its concrete declared
            // type, whatever base those classes might share.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIStateGradientColorDesc>();
            // Vector3 registered on its own. A handler with a Vector3 parameter receives a copy of
            // the struct, so assignments to it inside the script method do not reach the caller's
            // value.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Vector3>();
            // Color and Color32 are different structs, and Unity's implicit conversion between
            // them has no effect on lookup. A handler declared with Color32 only matches the next
            // entry, and one declared with Color only matches this one.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Color>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Color32>();
            // Vector2 is separate from Vector3 and Vector4 even where C# would convert one to
            // another. Example: void F(Vector2 p) uses this adapter; change the parameter to
            // Vector3 and the earlier Vector3 entry is used.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Vector2>();
            // Action<int> is the plain integer callback. A handler whose parameter is an enum type
            // does not use it, since an enum and its underlying integer are distinct types in .NET
            // and are matched separately.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32>();
            // BoneWeight is a Unity struct registered alone; a handler taking it receives a copy,
            // as with the other struct shapes in this list.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.BoneWeight>();
            // UIVertex, UICharInfo and UILineInfo are Unity structs, each registered alone. A
            // handler receiving one of them gets a copy of the value, so changes made inside the
            // script method do not flow back to the code that invoked the delegate.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UIVertex>();
            // UIStateDesc, ColorSetDesc and UIStateColorDesc are three classes with three
            // adapters. A handler for colour sets never uses the UI state adapter, even when both
            // are invoked from the same component.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIStateDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.ColorSetDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIStateColorDesc>();
            // Image is written with global:: and Text two lines below without it; both names lead
            // to types in UnityEngine.UI. The prefix affects only how the name resolves, not the
            // adapter that results.
            appdomain.DelegateManager.RegisterMethodDelegate<global::UnityEngine.UI.Image>();
            // Rect is a Unity struct and a separate signature from the vector entries; a handler
            // with a Rect parameter receives a copy.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Rect>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UI.Text>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UICharInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UILineInfo>();
            // Font registered alone. A handler declared with Font finds this adapter and nothing
            // else; the text types around it are unrelated for matching.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Font>();
            // ButtonEx from the ZendaNex UI namespace is registered apart from
            // UnityEngine.UI.Button and UnityEngine.UI.Selectable, which appear as their own
            // single-parameter entries. A handler picks one of the three by how its parameter is
            // declared.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.ButtonEx>();
            // RaycastResult is a struct from UnityEngine.EventSystems. A handler receives a copy
            // per call, as with the other value types here.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.RaycastResult>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.AnimatorClipInfo>();
            // Selectable is registered by itself. A handler that declares Selectable can be
            // invoked with a Button, since Button derives from Selectable, but a handler declaring
            // Button still needs the separate Button entry.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UI.Selectable>();
            // A UIProcess followed by a bool. The pattern of one object plus a bool flag recurs
            // for several controller and weapon types below, and each pairing is its own signature
            // with its own line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIProcess, System.Boolean>();
            // The parameter is Action<bool>, so the callback receives a delegate. If script code
            // also creates an Action<bool> of its own to pass back, the plain bool adapter
            // registered earlier covers that inner shape.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Action<System.Boolean>>();
            // UIControllerBase as a single argument, then paired with bool. Many later entries put
            // UIControllerBase first with a different second argument; none of those is covered by
            // these two, and these two cover none of them.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIControllerBase>();
            // The bool in second position makes this a two-parameter shape. A handler void
            // F(UIControllerBase c, bool on) uses it; void F(bool on, UIControllerBase c) would
            // need its own line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIControllerBase, System.Boolean>();
            // A nested interface type used as a parameter. The adapter is keyed on this exact
            // type, so a callback declared with an implementing class instead needs its own entry.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo.IPageInfo>();
            // Three parameters: a UITaskBase and two strings. The two-string shape is registered
            // by itself, but adding the leading UITaskBase forms a new signature that needs this
            // dedicated line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UITaskBase, System.String, System.String>();
            // The GalaxyEditor block registers one adapter per description type. A handler for a
            // planet description and one for a moon description use different adapters, even if
            // one type extends the other, because matching uses the declared type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.StarfieldsLinkInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.GalaxyObjectDescBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.StargateDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.PlanetDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.MoonDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.PlanetLikeBuildingDesc>();
            // NPCInfo is nested in SpaceStationDesc, and both are registered. The nested type and
            // its outer class are unrelated for adapter lookup; removing either line leaves the
            // other in place.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.SpaceStationDesc.NPCInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.SpaceStationDesc>();
            // AsteroidBeltOrbitPosition is registered like the description classes around it;
            // whatever kind of type it is, the adapter is keyed on that exact type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.AsteroidBeltOrbitPosition>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.SolarSystemSceneDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.GuildBuildingDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.StargroupsLinkInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.SolarSystemsLinkInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.GalaxyEditor.StarGroupIslandInfo>();
            // The scene editor dummy types sit in a different namespace from the GalaxyEditor
            // types. The namespace is part of the match, so a class with the same short name
            // elsewhere would need a line of its own.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.SceneEditor.NpcSpaceShipDummy>();
            // A long run of ConfigData types starts here, one per line, each as a single-argument
            // callback. Covering a handler for another ConfigData type means adding one more line
            // of the same form; nothing in the block is shared between entries.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CommonPropertyInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ItemObtainSourceType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.SceneEditor.SpaceSimpleObjectDummy>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.ScenePreview.ScenePreview_CelestialInfoDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.ScenePreview.ScenePreview_CelestialAutoGenSceneDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.ScenePreview.ScenePreview_SceneInfoDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ActivityRewardInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestRewardInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestAcceptCondInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigParams>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CharProfessionInfoInitPropertiesBasic>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CharProfessionInfoAutoAddProperties>();
            // ConfigData names ending in Type are registered like any other type. The adapter is
            // keyed on the declared type, so a handler that takes the underlying value as an int
            // instead uses the int entry, not this one.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SignalType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.DevelopmentCostItemList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CostInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.IntWeightListItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ResultRange>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CommonFormatStringParamType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.FormatStringParamInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.DynamicSceneLocationInfoOrbitRadiusRange>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ParamInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CreditRewardItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.FactionCreditModifyRelativeInfoFactionFactorList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CreditRewardInfo>();
            // QuestType is a single-argument shape. A later three-parameter callback starting with
            // QuestPostEventType is unrelated, since both the first type and the count differ.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GEBrushInfoGradualLegendColorElementList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GEBrushInfoBrushColorElementList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GEGrayColorToSolarSystemTemplateMapInfoLevel>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GEMoonCountDataInfoOrbitRadiusRange>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GEPlanetDataInfoOrbitRadiusRange>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GEPlanetDataInfoDisplayOnStarMapOrbitSpace>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GERockyPlanetTemperatureInfoOrbitRadiusRange>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GrandFactionInfoNPCCaptainPropertiesBasicMultiList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GuildActionAdditionRewardInfoRewardItemList>();
            // ShipType, and ShipSizeType further down, are distinct parameter types with separate
            // adapters even though their names are close.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ShipType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfIdLevelInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GuildBuildingLevelDetailInfoRecycleItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GuildBuildingLevelDetailInfoGuildLogicEffectList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GuildEvaluateScoreInfoBuildingScoreList>();
            // GuildPermission here, and GuildJobType much later, each need their own line; a
            // handler declared with one never uses the other's adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GuildPermission>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.HelloDailogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.IslandStarGroupInfoIslandInfoList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.IslandTypeInfoSolarSystemGuildMinrealOutputInfoList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ItemDropInfoUIShowItemList>();
            // IdLevelWeightItem in ConfigData and IdLevelInfo in Common are separate
            // registrations. A handler declared with either finds only its own adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.IdLevelWeightItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.MonthlyCardPriviledgeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ShipCompListConfInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.NpcInteractionTemplateContinuousEffectInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.NpcInteractionTemplateOnceEffectInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.NpcShipInfoShipTemplateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfHighSlotInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.HelloDialogIdByCompletedMainQuestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SubRankType>();
            // GrandFaction as a single argument. It also appears as the last of three parameters
            // after two ints further down, which is a separate signature.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GrandFaction>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ProfessionType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.NpcFunctionType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.NpcPersonalityType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.PreDefineNpcCaptainStaticInfoInitFeats>();
            // Several QuestEnvirmentInstanceInfo list classes are registered back to back. Each is
            // its own class, so every handler shape for them needs its own adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestEnvirmentInstanceInfoSolarSystemIdList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestEnvirmentInstanceInfoNpcList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestEnvirmentInstanceInfoCustomStringList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestEnvirmentInstanceInfoMonsterSelectList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestGrandFactionRewardInfoRewardList>();
            // QuestCompleteCondInfo and QuestPostEventInfo sit beside QuestAcceptCondInfo from
            // earlier; the three are matched separately and can be changed independently.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestCompleteCondInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestPostEventInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.RecommendItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SceneCameraAnimationClipFilterType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CameraAnimationInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.RationalEquipType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ShipSizeType>();
            // SoundInfo is a single-argument shape. A handler that also needs a name or option
            // alongside it would need a new multi-parameter line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SoundInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ShipTypeInfoShipTypeInvadeArroundDistanceList>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.MonsterSelectInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SignalInfoMonsterDropInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.PropertyCategory>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.UserGuideConditionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ExtraUserGuideConditionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.UserGuideStepInfoPageList>();
            // SceneCountParamList closes the ConfigData block. The types after it come from
            // ProjectX.Common and are matched by that namespace.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SceneCountParamList>();
            // Common scene and collision info types start here. They are matched by exact type, so
            // a handler declared with SphereCollisionInfo never uses the CapsuleCollisionInfo
            // adapter, or the reverse.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SceneObject3DInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SphereCollisionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.CapsuleCollisionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SceneDummyObjectInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.EmptyDummyLocationInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SceneWayPointListInfo>();
            // Framework structs such as PVector3D are value types. Passing them through a
            // registered adapter avoids needing a separate shape per wrapping class, but each
            // struct still needs its own line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.PVector3D>();
            // The GDB info types each get a single-argument adapter. A handler declared with
            // GDBPlanetInfo uses only that entry; the moon, star group and solar system variants
            // each have their own.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBStarfieldsSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBLinkInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBStargroupInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBSolarSystemSimpleInfo>();
            // IdWeightInfo is registered among the GDB types but is unrelated to them for
            // matching; position in the list has no effect.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.IdWeightInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBPlanetInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBMoonInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBPlanetLikeBuildingInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBSpaceStationNpcTalkerInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.HelloDialogIdToCompletedMainQuestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBAsteroidGatherPointPositionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBSpaceStationInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBStargateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBWormholeGateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBSceneDummyInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBuildingLocationInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBSolarSystemInfo>();
            // The listener, the client space object and the client moon are matched exactly as
            // written. Whatever inheritance links them, a handler declared with ClientMoon does
            // not use the ClientSpaceObject adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.ClientSolarSystemNs.IClientSpaceObjectEventListener>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.ClientSolarSystemNs.ClientSpaceObject>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.ClientSolarSystemNs.ClientMoon>();
            // Unsigned and signed integer widths are separate signatures: uint here, int earlier,
            // and ulong and long further down.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32>();
            // The hit info and the sync event are separate classes with separate adapters. The
            // Protocol counterparts with a Pro prefix are registered much later and are separate
            // again.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSyncEventOnHitInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSyncEvent>();
            // EquipEffectVirtualBufInfo sits in the Common.Client namespace; the extra namespace
            // segment is part of the type, so a similarly named type in Common would not share
            // this adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.EquipEffectVirtualBufInfo>();
            // LBSpaceProcess alone, and later LBSpaceProcess with an int. Adding the int moves a
            // handler to the other adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSpaceProcess>();
            // Both parameters have the same type, but a two-argument registration is still
            // required. The one-argument LBBulletDamageInfo registration further down does not
            // cover it.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBBulletDamageInfo, global::EllaLio.ProjectX.Common.LBBulletDamageInfo>();
            // LBProcessSingleUnitLaunchInfo and its Protocol counterpart registered later are two
            // types; a handler for the wire message never uses this adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBProcessSingleUnitLaunchInfo>();
            // AttackChance is nested in LBSpaceProcessDroneDefenderLaunch. A different
            // AttackChance, nested in LBSyncEventDroneDefenderPreCalcAttackMissile, is registered
            // elsewhere; the two share only a short name.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSpaceProcessDroneDefenderLaunch.AttackChance>();
            // Generic structs such as KeyValuePair are registered per closed instantiation. The
            // key and value types here must match what the engine passes exactly, so
            // KeyValuePair<ushort, uint> is not interchangeable with the int/int pair registered
            // later.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<System.UInt16, System.UInt32>>();
            // A three-argument callback: target, a bool flag and the damage info. The two-argument
            // damage shape and the single-target shape do not cover it; a handler must declare
            // exactly these three types in this order.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBSpaceTarget, System.Boolean, global::EllaLio.ProjectX.Common.LBBulletDamageInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBSpaceTarget>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBInSpaceWeaponEquipGroupBase>();
            // Weapon equip group callbacks come in several arities: alone, with a target, with a
            // bool, and further on with damage info and with launch processes. Each is a separate
            // line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBInSpaceWeaponEquipGroupBase, global::EllaLio.ProjectX.Common.ILBSpaceTarget>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBInSpaceWeaponEquipGroupBase, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBStaticWeaponEquipSlotGroup>();
            // IPropertiesProvider lives in EllaLio.PropertiesCalculater rather than
            // ProjectX.Common. The full path keeps it apart from any similarly named type, and
            // only handlers declared with this exact type use the adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.PropertiesCalculater.IPropertiesProvider>();
            // AmmoInfo with an int second argument; AmmoInfo alone is registered much later.
            // Example: void F(AmmoInfo a, int n) uses this adapter, while void F(AmmoInfo a) uses
            // the other one.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AmmoInfo, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBWeaponGroupBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBEquipGroupBase>();
            // Target paired with a ship here, and target paired with IFFState next. The first
            // positions match but the second types differ, so lookup treats them as unrelated
            // shapes.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBSpaceTarget, global::EllaLio.ProjectX.Common.ILBInSpaceShip>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBSpaceTarget, global::EllaLio.ProjectX.Common.IFFState>();
            // An int followed by a float. Float-first pairs, such as two floats or a float with a
            // tactical group, are separate signatures registered later.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Single>();
            // LBBufBase alone, then LBShipFightBuf. A handler declared with the fight buf type
            // uses the second line even if that type derives from LBBufBase.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBBufBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBShipFightBuf>();
            // A four-parameter shape, the most these overloads accept. A callback that needs a
            // fifth value would have to bundle its arguments into one object instead.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.KillRecordInfo, global::EllaLio.ProjectX.Common.ILBInSpaceShip, System.String, System.Boolean>();
            // ILBInSpaceNpcShip is registered alone. A handler declared with ILBInSpaceShip uses
            // that type's separate entry instead.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBInSpaceNpcShip>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.KillRecordInfo>();
            // Target plus two uint values. The uint positions are part of the signature, so a
            // handler using int for either one would need another registration.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBSpaceTarget, System.UInt32, System.UInt32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBStoreItem>();
            // ItemInfo alone. It also appears paired with an int, with a weapon group and inside
            // lists elsewhere; each of those is its own shape.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBShipStoreItemBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.DropInfo4SinglePlayer>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.CustomizedParameterInfo>();
            // ILBSpaceDropBox on its own. Pairs of the drop box with float and with a list of ship
            // store items are registered later as their own shapes.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBSpaceDropBox>();
            // Vector3D comes from the Dest.Math library, not from UnityEngine. It is a different
            // type from UnityEngine.Vector3, and each needs its own registration.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBInSpaceShip, Dest.Math.Vector3D>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBInSpaceShip>();
            // Teleport callbacks: one with (int, uint, TeleportEffect) and one with (int, int,
            // SceneType, TeleportEffect). They share the last parameter but differ in count and in
            // the second type, so neither covers the other.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.UInt32, global::EllaLio.ProjectX.Common.TeleportEffect>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, global::EllaLio.ConfigData.SceneType, global::EllaLio.ProjectX.Common.TeleportEffect>();
            // MoveCmd is nested in SimSpaceShip, and the adapter is keyed on that nested type, not
            // on the outer ship class.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.SimSolarSystemNs.SimSpaceShip.MoveCmd>();
            // double then uint. Lookup does not widen or narrow numbers, so a handler with a float
            // first parameter, or an int second one, would not match here.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Double, System.UInt32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AllianceMemberInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AllianceInviteInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.CharChipSlotInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LostItemInfo>();
            // ItemCompensationStatus is registered like the info classes around it; the adapter
            // depends only on the type, not on what kind of type it is.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ItemCompensationStatus>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ShipSlotGroupInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NpcCaptainInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.IdLevelInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NpcCaptainShipInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.DelegateMissionInvadeInfo>();
            // ulong as a single parameter. The KeyValuePair and list forms involving ulong
            // elsewhere are distinct shapes.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt64>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.DelegateMissionInvadeEventInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SimpleItemInfoWithCount>();
            // The parameter type is a byte array. Array types are registered as their own
            // signature, separate from the element type.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Byte[]>();
            // Common info classes continue. Several have counterparts in the Protocol namespace
            // with a Pro prefix, registered further down; each name stands for a separate type
            // with its own adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NpcDialogOptInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.RankingTargetInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SceneCameraNameObjIdPair>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SceneNpcTalkerChatInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ShipStoreItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SignalInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NpcCaptainStaticInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NpcCaptainSimpleDynamicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.IDFRFilterResultItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GuildJobType>();
            // Guild info types are registered one per line. When another guild data class is
            // passed to script callbacks, it needs its own line in this same form.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildMemberInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildJoinApplyBasicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildStaffingLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildMessageInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildMomentsInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildStoreItemListInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildStoreItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildActionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildProductionLineInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildFleetInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildFleetMemberInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.FleetPosition>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildCurrencyLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildSolarSystemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBuildingInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildPurchaseOrderInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildPurchaseLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ShipCustomTemplateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LossCompensation>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LostItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildMiningAreaInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildMiningMineralInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildTradePortExtraInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildTradePurchaseOrderTransportLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBenefitsInfoBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildAllianceInviteInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.BuildingLostReport>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SovereignLostReport>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildFlagShipHangarDetailInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildStaticFlagShipInstanceInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.OffLineBufInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildFlagShipOptLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildAntiTeleportEffectInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.PlayerSimplestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildSimplestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AllianceBasicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildSentryInterestTargetInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBuildingBattleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBattlePlayerKillLostStatInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBattleGuildKillLostStatInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBattleShipLostStatInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBattleGuildBuildingSimpleInfo>();
            // GuildOccupySolarSystemInfo and AllianceOccupySolarSystemInfo are nested in
            // StarMapGuildOccupyStaticInfo, and the outer class is registered much later. Each is
            // a distinct parameter type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo.GuildOccupySolarSystemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo.AllianceOccupySolarSystemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StarMapGuildSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StarMapAllianceSimpleInfo>();
            // SolarSystemDynamicInfo is nested in StarMapGuildOccupyDynamicInfo. As with the
            // static counterparts, the nested and outer types have separate entries.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StarMapGuildOccupyDynamicInfo.SolarSystemDynamicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.PlayerSimpleInfo>();
            // Protocol types (Pro...) are separate classes from their Common counterparts with
            // similar names. Callbacks receiving the wire message type and those receiving the
            // converted type each need their own adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProPlayerSimpleInfo>();
            // ProItemInfo and ItemInfo are separate types. A handler declared with the wire type
            // uses this line, and one declared with ItemInfo uses the Common entry.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSimpleItemInfoWithCount>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeEventInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProHiredCaptainInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProIdLevelInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProHiredCaptainShipInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInvadeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProFormatStringParamInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProShipStoreItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProCostInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProShipTemplateHighSlotInfo>();
            // The key is an enum type. KeyValuePair closed over an enum and int is distinct from
            // the same pair closed over an enum and long or ulong, which are registered further
            // down.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<global::EllaLio.ConfigData.CurrencyType, System.Int32>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProLostItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProRankingPlayerInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProRankingGuildInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProRankingAllianceInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProNpcDialogOptInfo>();
            // NpcCaptainSimpleInfo from Common sits among Protocol types, next to its Pro
            // counterpart; placement in the list changes nothing about lookup.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NpcCaptainSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProNpcCaptainSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProHiredCaptainStaticInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProHiredCaptainSimpleDynamicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildMemberInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildPurchaseLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBuildingInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildFleetMemberBasicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildFleetMemberDynamicInfo>();
            // GuildFleetMemberDynamicInfo from Common is paired here with its Protocol counterpart
            // just above; each keeps its own adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildFleetMemberDynamicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildFlagShipDetailInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProOffLineBufInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProLostItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBattlePlayerKillLostStatInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBattleGuildKillLostStatInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBattleShipLostStatInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBattleGuildBuildingSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildOccupySolarSystemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProAllianceOccupySolarSystemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProStarMapGuildSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProStarMapAllianceSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSolarSystemDynamicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildTradePurchaseOrderTransportLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProAllianceMemberInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProAllianceInviteInfo>();
            // DJLink comes from EllaLio.PathFinding. It is registered apart from the node shapes
            // that follow, which are distinct types.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.PathFinding.DJLink>();
            // A three-argument callback carrying a node, an int and a bool. Its order differs from
            // the KeyValuePair<DJNode, int> form registered two lines below, which is a separate
            // single-parameter shape.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.PathFinding.DJNode, System.Int32, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.PathFinding.DJNode>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<global::EllaLio.PathFinding.DJNode, System.Int32>>();
            // Auction brief and detail messages each need their own adapter; a handler declared
            // with the item brief type does not use the order brief one.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProAuctionItemBriefInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProAuctionOrderBriefInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProAuctionItemDetailInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProCurrencyUpdateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProStoreItemUpdateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProShipSlotGroupInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProAmmoStoreItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProChatContentVoice>();
            // Action<long>. Example: void F(long t) matches here, while void F(ulong t) matches
            // the ulong entry registered earlier.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int64>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProCharChipSlotInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSpaceSignalResultInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSignalInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProDevelopmentHistoryInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProFactionCreditLevelRewardInfoSub>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProShipInstanceData>();
            // FriendListData is nested in the FriendListAck message class. The registration names
            // the nested type and provides nothing for a handler declared with the message itself.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.FriendListAck.FriendListData>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProConfigFileMD5Info>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProFreezingItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProActivityInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProPlayerActivityInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProPlayerSimplestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildSimplestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProCustomizedParameterInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProCreditCurrencyInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProCharChipSchemeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProStoreItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProDSHiredCaptainInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProFleetInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProPVPSignalInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProScanProbeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSolarSystemSpaceSignalInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProDelegateMissionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProQuestEnvirmentInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProQuestProcessingInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProQuestWaitForAcceptInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProStoredMailInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProIdFloatValueInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProFactionCreditLevelRewardInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProFactionCreditNpcQuestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProIdValueInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProTechUpgradeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProProductionLineInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProShipCustomTemplateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProKillRecordInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProDevelopmentProjectInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProPVPInvadeRescueInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProRechargeOrder>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProRechargeGiftPackage>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProRechargeMonthlyCard>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProRechargeItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProStoreItemTransformInfo>();
            // ShipSetAmmoInfo has no Pro prefix but sits in the Protocol namespace. Matching goes
            // by the full type name, not by any naming pattern.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ShipSetAmmoInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProShipStoreItemUpdateInfo>();
            // AccountUserInfo is nested in GMServerAccountInfoAck. As with the other nested
            // message types, the outer class is not registered by this line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GMServerAccountInfoAck.AccountUserInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProHangerInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProAllianceBasicInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildAllianceInviteInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBattleSimpleReportInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildAntiTeleportInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildTeleportTunnelInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildSolarSystemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildStoreItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBuildingBattleClientSyncInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildSentryPlayerInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildSentryInterestSceneShipTypeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProLossCompensation>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarVersionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarDetailInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildFlagShipHangarShipSupplementFuelInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildFlagShipOptLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildFleetSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSovereignLostReport>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildProductionLineInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildJoinApplyViewInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBenefitsInformationPoint>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBenefitsCommon>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildMomentsInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildStaffingLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildMessageInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildActionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildStoreItemListInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildStoreItemUpdateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildDonateRankingItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildCurrencyLogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildPurchaseOrderVersionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildPurchaseOrderListItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSolarSystemGuildBattleStatusInfo>();
            // Request and acknowledgement messages are registered as individual parameter types. A
            // callback for a response class does not cover its request class, or the reverse.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildSolarSystemBasicInfoReq>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildSolarSystemBuildingInfoReq>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildSolarSystemBattleInfoReq>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildSolarSystemBasicInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildSolarSystemBuildingInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBuildingExInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildSolarSystemBattleInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildBattleClientSyncInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildSentrySceneInfo>();
            // ProUInt64IdValueInfo and ProIdValueInfo registered earlier are separate types and
            // separate adapters.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProUInt64IdValueInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildTradePurchaseInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildTradePortExtraInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGuildTradeTransportInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProBufInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProHateTargetInfo>();
            // Protocol sync event types are registered apart from the Common LBSyncEvent types
            // with similar names; a handler receives exactly the type it declares.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProLBSyncEvent>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProLBProcessSingleUnitLaunchInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProLBProcessSingleSuperMissileUnitLaunchInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProLBSpaceProcessDroneLaunchInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProLBSyncEventOnHitInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSpaceObjectEnterInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProShipSlotAmmoInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSpaceObjectMoveStateSnapshot>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSynEventList4ObjInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSceneCameraNameObjIdPair>();
            // InSpaceNpcTalkerChatNtf is a notification message registered by its own type; the
            // talker chat info classes elsewhere do not cover it.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.InSpaceNpcTalkerChatNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProGlobalSceneInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSceneGuildBuildingExtraDataInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProStationDynamicNpcTalkerStateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProQuestRewardInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProTeamMemberInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProInfectInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProSolarSystemPoolCountInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProTradeListItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.ProTradeNpcShopItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.PlayerActivityInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AuctionItemDetailInfo>();
            // Two ints as separate parameters versus one KeyValuePair<int, int> on the next line.
            // A Dictionary<int, int> enumerates KeyValuePair<int, int> items, so a handler taking
            // each entry as one argument uses the next line, while one taking key and value
            // separately uses this one.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<System.Int32, System.Int32>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBPassiveSkill>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBCharChipSlot>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<global::EllaLio.ConfigData.CurrencyType, System.Int64>>();
            // LBStaticHiredCaptain and its nested ShipInfo are separate types, each with its own
            // adapter. LBNpcCaptainFeats also appears as the element type of three lists in a
            // later four-parameter shape.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBStaticHiredCaptain>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBNpcCaptainFeats>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBStaticHiredCaptain.ShipInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBDelegateMission>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.DelegateMissionInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBPVPInvadeRescue>();
            // ulong, int, uint: three integer widths in a fixed order. Example: void F(ulong id,
            // int a, uint b) matches; void F(ulong id, uint a, int b) would need a new line.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt64, System.Int32, System.UInt32>();
            // Three ints. The parameter count is compared too, so this serves neither the two-int
            // handler nor the int-int-bool one.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBDrivingLicense>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SystemFuncType>();
            // The flag ship hangar container, flag ship and flag ship container are three types
            // registered singly. A handler declared with a more specific type would need its own
            // line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.IGuildFlagShipHangarDataContainer>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBStaticFlagShip>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.IStaticFlagShipDataContainer>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildMemberBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildTeleportTunnelEffectInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildSentryInterestScene>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBStaticPlayerShip>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataNpcShopItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBProductionLine>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBProcessingQuestBase>();
            // A quest base with two ints, and next an event type with two ints. Same trailing
            // types, different first parameter, so two separate lines.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBProcessingQuestBase, System.Int32, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestPostEventType, System.Int32, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.QuestWaitForAcceptInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBRechargeGiftPackage>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBRechargeItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBRechargeMonthlyCard>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.RechargeOrderInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBBulletDamageInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSyncEventDroneDefenderPreCalcAttackMissile.AttackChance>();
            // The super laser group and, two lines on, the normal laser group, each with a bool.
            // The two laser base types are distinct, so each pairing is registered.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSuperWeaponGroupLaserBase, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBWeaponGroupLaserBase, System.Boolean>();
            // The second type argument omits global:: while the first uses it; both resolve to
            // EllaLio.ProjectX.Common types. The shape is a weapon equip group followed by damage
            // info.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBInSpaceWeaponEquipGroupBase, EllaLio.ProjectX.Common.LBBulletDamageInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.PVPSignalInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSignalDelegateBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSignalManualBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBPVPSignal>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBNpcTalkerBase>();
            // Two ints and a bool. Compare the bool, int, bool shape near the top: the same kinds
            // of type in another order make another signature.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.TechUpgradeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBTech>();
            // KeyValuePair<int, long> differs from KeyValuePair<int, int> by its value type alone,
            // and that is enough to need a separate adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<System.Int32, System.Int64>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ActivityInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.CharChipSchemeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataPassiveSkillInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ChatInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StoreItemTransformInfo>();
            // Both parameters are List<FleetPosition>. Generic collections are matched on the
            // exact closed type, so List<T> is not covered by IEnumerable<T> or by an array of the
            // same element.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ConfigData.FleetPosition>, System.Collections.Generic.List<global::EllaLio.ConfigData.FleetPosition>>();
            // string then int; an int-then-string pair is registered later. Example: void F(string
            // key, int n) uses this line, void F(int n, string key) uses the other.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildJoinApplyViewInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBattleSimpleReportInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildTeleportTunnelEffectInfoClient>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildFleetSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildTradePurchaseInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildTradeTransportInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AmmoStoreItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StoreItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataItemObtainSourceTypeInfo>();
            // A store item type with an int. The single StoreItemType shape is not registered by
            // this line; only the pair is.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.StoreItemType, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.ILBStoreItemClient>();
            // The parameter is a Func predicate over store items. The callback receives an engine
            // predicate here; no Func adapter is needed to receive one.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Func<global::EllaLio.ProjectX.Common.Client.ILBStoreItemClient, System.Boolean>>();
            // LBStoreItemClient is registered apart from ILBStoreItemClient above. A handler picks
            // one or the other by how its parameter is declared.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBStoreItemClient>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBStoredMail>();
            // A Func predicate over stored mail, received as a parameter in the same way as the
            // store item predicate above; LBStoredMail alone is registered on the line before.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Func<global::EllaLio.ProjectX.Common.LBStoredMail, System.Boolean>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.VirtualBuffDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.RechargeGiftPackageInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.RechargeItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.RechargeMonthlyCardInfo>();
            // KeyValuePair<string, long>. Both the string key and the long value take part in the
            // match.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<System.String, System.Int64>>();
            // SailReportEvent is nested in SailReportSolarSystemInfo. Both the nested type and the
            // outer class are registered, on consecutive lines.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SailReportSolarSystemInfo.SailReportEvent>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.SailReportSolarSystemInfo>();
            // (int, uint, int) and then (int, uint). The extra trailing int makes the first a
            // different signature from the second.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.UInt32, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.UInt32>();
            // Drop box callbacks with a float and with a List<ShipStoreItemInfo>.
            // List<ShipStoreItemInfo> by itself is registered later as a one-parameter shape.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBSpaceDropBox, System.Single>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ILBSpaceDropBox, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ShipStoreItemInfo>>();
            // A buff with its source, and a buff with a bool. Both start with LBBufBase but differ
            // in the second position.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBBufBase, global::EllaLio.ProjectX.Common.ILBBufSource>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBBufBase, System.Boolean>();
            // Four parameters (uint, ulong, float, BufType), then the three-parameter form without
            // the leading uint. A handler must match one of them exactly; adding or dropping the
            // uint switches adapters.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, System.UInt64, System.Single, global::EllaLio.ConfigData.BufType>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt64, System.Single, global::EllaLio.ConfigData.BufType>();
            // An anim effect type followed by two uints and an int, the full four parameters.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NpcShipAnimEffectType, System.UInt32, System.UInt32, System.Int32>();
            // Pairs of uint with uint and uint with int; the second type alone decides which
            // adapter applies.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, System.UInt32>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, System.Int32>();
            // DateTime is a System struct registered as its own shape; the handler gets a copy of
            // the value.
            appdomain.DelegateManager.RegisterMethodDelegate<System.DateTime>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSpaceProcess, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.TargetNoticeType>();
            // Equip group launch callbacks are registered with LBSpaceProcessEquipLaunchBase and
            // with StructProcessEquipLaunchBase as the second argument. These are different types,
            // so a handler must declare the one it expects.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBEquipGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessEquipLaunchBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBEquipGroupBase, global::EllaLio.ProjectX.Common.StructProcessEquipLaunchBase>();
            // The same equip group and launch base with a trailing string form a three-parameter
            // signature distinct from the two-parameter one above.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBEquipGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessEquipLaunchBase, System.String>();
            // Bullet gun launch callbacks grow by one parameter per line: group and launch, then
            // with a ushort, then with a BulletFly and ushort. Each arity is a separate signature.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBWeaponGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessBulletGunLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBWeaponGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessBulletGunLaunch, System.UInt16>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBWeaponGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessBulletGunLaunch, global::EllaLio.ProjectX.Common.LBSpaceProcessBulletFly, System.UInt16>();
            // Weapon group with ItemInfo, unrelated to the launch-process shapes around it.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBWeaponGroupBase, global::EllaLio.ProjectX.Common.ItemInfo>();
            // Weapon equip group with a weapon launch base. The equip launch base form a few lines
            // below has a different second type and its own adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBInSpaceWeaponEquipGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessWeaponLaunchBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSuperEquipGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessEquipLaunchBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSuperEquipGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessEquipLaunchBase, System.String>();
            // The AoE super equip client type is paired with the launch class here and, two lines
            // on, with the StructProcess form. These second types are matched separately.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperEquipGroupAoeAndAttachBufClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperEquipAoeLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBInSpaceWeaponEquipGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessEquipLaunchBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperEquipGroupAoeAndAttachBufClient, global::EllaLio.ProjectX.Common.StructProcessSuperEquipAoeLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSuperEquipGroupBase, global::EllaLio.ProjectX.Common.StructProcessSuperEquipAoeLaunch>();
            // LBSuperEquipGroupBase alone. The pairs starting with it above do not cover a
            // one-argument handler.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSuperEquipGroupBase>();
            // A list of launch processes is a different signature from the single
            // LBSpaceProcessDroneFighterLaunch registered separately.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch>>();
            // The first type argument is written without global::. It still resolves to the same
            // EllaLio type unless a closer namespace named EllaLio is in scope, which these
            // usings do not introduce.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupDroneClient, global::EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch, System.UInt16>();
            // Drone fighter launch with an int. The drone launch base with an int is a separate
            // entry further on, since the launch type and the base are distinct for lookup.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch, System.Int32>();
            // Super laser client callbacks: launch, single fire, launch with ushort, and launch
            // with single fire and ushort. The missile, plasma and railgun clients below follow
            // the same pattern with their own group and launch types.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupLaserClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperLaserLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupLaserClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperLaserSingleFire>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupLaserClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperLaserLaunch, System.UInt16>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupLaserClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperLaserLaunch, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperLaserSingleFire, System.UInt16>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupMissileClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperMissileLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupMissileClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperMissileLaunch, System.UInt16>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupMissileClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperMissileLaunch, global::EllaLio.ProjectX.Common.LBSpaceProcessBulletFly, System.UInt16>();
            // The plasma client uses LBSpaceProcessSuperWeaponLaunchBase as its launch type,
            // unlike the laser and missile clients, which name their own launch classes.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupPlasmaClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperWeaponLaunchBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupPlasmaClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperWeaponLaunchBase, System.UInt16>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupPlasmaClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperWeaponLaunchBase, global::EllaLio.ProjectX.Common.LBSpaceProcessBulletFly, System.UInt16>();
            // The railgun's four-parameter form uses LBSpaceProcessSuperRailgunBulletFly, not
            // LBSpaceProcessBulletFly, as its third type, so it needs its own line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupRailgunClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperRailgunLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupRailgunClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperRailgunLaunch, System.UInt16>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBSuperWeaponGroupRailgunClient, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperRailgunLaunch, global::EllaLio.ProjectX.Common.LBSpaceProcessSuperRailgunBulletFly, System.UInt16>();
            // uint paired with a tactical equip group. The float-first and tactical-first forms
            // further on are separate shapes.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, global::EllaLio.ProjectX.Common.LBTacticalEquipGroupBase>();
            // Two bools as a pair, and then bool, float, int. Both begin with bool but differ in
            // count and later types.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.Single, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBTacticalEquipGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessEquipLaunchBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBTacticalEquipGroupBase, global::EllaLio.ProjectX.Common.StructProcessEquipLaunchBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBTacticalEquipGroupBase, global::EllaLio.ProjectX.Common.LBSpaceProcessEquipLaunchBase, System.String>();
            // float followed by a tactical group, a float pair, and two floats followed by a
            // tactical group: three separate signatures.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Single, global::EllaLio.ProjectX.Common.LBTacticalEquipGroupBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Single, System.Single>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Single, System.Single, global::EllaLio.ProjectX.Common.LBTacticalEquipGroupBase>();
            // (int, int, bool, uint) with four parameters in fixed order. The three-parameter
            // (int, int, bool) shape elsewhere does not cover it.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, System.Boolean, System.UInt32>();
            // The tactical equip group alone, after its paired forms.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBTacticalEquipGroupBase>();
            // Drone client callbacks for fighter, defender and sniper launches use three distinct
            // second types. The fourth line switches to the drone launch base plus a ushort.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBWeaponGroupDroneClient, global::EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBWeaponGroupDroneClient, global::EllaLio.ProjectX.Common.LBSpaceProcessDroneDefenderLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBWeaponGroupDroneClient, global::EllaLio.ProjectX.Common.LBSpaceProcessDroneSniperLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBWeaponGroupDroneClient, global::EllaLio.ProjectX.Common.LBSpaceProcessDroneLaunchBase, System.UInt16>();
            // The drone launch base alone and, on the next line, with an int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSpaceProcessDroneLaunchBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSpaceProcessDroneLaunchBase, System.Int32>();
            // Three arguments: fighter launch, defender launch, and the AttackChance nested in the
            // defender launch. That nested type also appears alone earlier in the Common block.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSpaceProcessDroneFighterLaunch, global::EllaLio.ProjectX.Common.LBSpaceProcessDroneDefenderLaunch, global::EllaLio.ProjectX.Common.LBSpaceProcessDroneDefenderLaunch.AttackChance>();
            // Normal laser client callbacks mirror the super laser ones: launch, single fire,
            // launch with ushort, and launch with single fire and ushort, using the normal laser
            // types.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBWeaponGroupLaserClient, global::EllaLio.ProjectX.Common.LBSpaceProcessLaserLaunch>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBWeaponGroupLaserClient, global::EllaLio.ProjectX.Common.LBSpaceProcessLaserSingleFire>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBWeaponGroupLaserClient, global::EllaLio.ProjectX.Common.LBSpaceProcessLaserLaunch, System.UInt16>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.Client.LBWeaponGroupLaserClient, global::EllaLio.ProjectX.Common.LBSpaceProcessLaserLaunch, global::EllaLio.ProjectX.Common.LBSpaceProcessLaserSingleFire, System.UInt16>();
            // List<ItemInfo> is one argument. The handler receives the list object and iterates it
            // itself; ItemInfo alone has a different adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ItemInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SceneWingShipSetting, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ShipStoreItemInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GlobalSceneInfo>();
            // KeyValuePair<ulong, int>; a ulong key differs from an int key for matching.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<System.UInt64, System.Int32>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StationDynamicNpcTalkerStateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.TeamMemberInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.TradeListItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.TradeNpcShopItemInfo>();
            // int then string, the reverse of the string-then-int pair earlier.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.String>();
            // Three strings. The single and double string shapes are separate.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, System.String, System.String>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, System.String>();
            // An int followed by an AllianceInfo, then int followed by lists of alliance basic and
            // member info. The list element type is part of each closed List type.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Common.AllianceInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.AllianceBasicInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.AllianceMemberInfo>>();
            // Auction acknowledgements, each registered as its own message type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.AuctionItemTypeListAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.AuctionItemInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.AuctionItemBuyAck>();
            // List<ChatContentVoice>; ChatContentVoice alone is registered further down.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ChatContentVoice>>();
            // ChatInfo with an output location type. ChatInfo alone is registered elsewhere.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ChatInfo, global::EllaLio.ProjectX.Common.ChatExtraOutputLocationType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.TipsWindowExNtf>();
            // int with a list of store item updates. Two ints with the same list come a few lines
            // later; the extra int makes that a separate shape.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.StoreItemUpdateInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ProjectX.Common.CustomizedParameterInfo>>();
            // ulong with a PlayerSimpleInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt64, global::EllaLio.ProjectX.Common.PlayerSimpleInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.ItemInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.StoreItemUpdateInfo>>();
            // Two ints with GrandFaction, three parameters.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, global::EllaLio.ConfigData.GrandFaction>();
            // A language type and two strings.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GuildAllianceLanguageType, System.String, System.String>();
            // Guild acknowledgements and notifications each get their own line. A handler for
            // another guild message needs that message type added here.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildJoinAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildJoinNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ProjectX.Common.GuildSimplestInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ProjectX.Common.AllianceBasicInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildDiplomacyUpdateNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildJoinApplyListAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildMemberJobUpdateAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildMemberJobUpdateNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildWalletInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildActionInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildActionCreateAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildActionDeleteAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildActionCompletedOrFailedNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildActionInfoUpdateAck>();
            // List<ulong> as one parameter.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<System.UInt64>>();
            // Fleet notifications, one adapter per message class.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildFleetBasicInfoUpdateNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildFleetMemberListUpdateNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildFleetMemberJoinNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildFleetMemberLeaveNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildFleetKickOutNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildFleetDismissNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildFleetRenameNtf>();
            // int with long.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int64>();
            // Guild compensation acknowledgements and one notification. The Ack and Ntf forms of
            // SetAuto are separate types and separate lines.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCurrencyLogInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCompensationListAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCompensationDonateAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCompensationCreateAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCompensationAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCompensationCloseAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCompensationConfirmAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCompensationSetAutoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildCompensationSetAutoNtf>();
            // bool then int; the int-then-bool pair a few lines down is the reverse order and a
            // separate signature.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildBenefitsListAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildBenefitsReceiveAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GuildBenefitsAvailableNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Boolean>();
            // int with ulong, and then int, ulong, int, int at four parameters.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.UInt64>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.UInt64, System.Int32, System.Int32>();
            // Four parameters: an int followed by three lists of the same type. Each argument
            // position must match exactly, including the repeated list types.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.LBNpcCaptainFeats>, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.LBNpcCaptainFeats>, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.LBNpcCaptainFeats>>();
            // int, hired captain, and a list of store item updates.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Common.LBStaticHiredCaptain, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.StoreItemUpdateInfo>>();
            // Space station, solar system and character messages, one per line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.SpaceStationEnterNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.SolarSystemPlayerListAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.CharactorObserverAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.StoreItemUseAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.FreezingItemTimeOutConfirmAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.KillRecordCompensationUpdateNtf>();
            // Mail acknowledgements and one notification, one per message type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.MailSetReadedAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.MailRemoveAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.MailGetAttachmentAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.MailNewArrivalNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.MailGetAllMailAck>();
            // The final parameter is a string array. It is matched as an array type, not as params
            // string, so callers pass a single array.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.Int32, System.Int32, System.String[]>();
            // Process bar notifications.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.InSpaceSceneProcessBarNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.InSpaceSceneProcessBarUpdateNtf>();
            // NpcDNId followed by two ints and a uint.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NpcDNId, System.Int32, System.Int32, System.UInt32>();
            // int, string and a list of ConfigData FormatStringParamInfo. ProFormatStringParamInfo
            // in Protocol is a different type, and a list of it would not match.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.String, System.Collections.Generic.List<global::EllaLio.ConfigData.FormatStringParamInfo>>();
            // Two ints with an NpcDialogInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, global::EllaLio.ProjectX.Common.NpcDialogInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Common.ItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.SceneCameraAnimationInfoNtf>();
            // Two ints, a List<QuestRewardInfo>, and a bool: four parameters, one of them a closed
            // list type.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, System.Collections.Generic.List<global::EllaLio.ConfigData.QuestRewardInfo>, System.Boolean>();
            // uint with bool here, and uint, int, bool two lines on.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SceneScreenEffectType>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, System.Int32, System.Boolean>();
            // Global scene sync notification.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GlobalSceneSyncNtf>();
            // The Nullable<GlobalSceneInfo> shape is separate from the plain GlobalSceneInfo
            // registration. A callback declared with GlobalSceneInfo? uses this adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Nullable<global::EllaLio.ProjectX.Common.GlobalSceneInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.GlobalSceneAddNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.SpaceSceneExtraDataNtf>();
            // int with a ship custom template, then int with a List<int>.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Common.ShipCustomTemplateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Collections.Generic.List<System.Int32>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.SpaceObjectSyncNtf>();
            // TeleportEffect with a uint. The teleport shapes in the Common block put
            // TeleportEffect last instead.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.TeleportEffect, System.UInt32>();
            // uint, uint, int.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, System.UInt32, System.Int32>();
            // Star field acknowledgements and notifications, one per type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.StarFieldWormholeGateInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.StarFieldInfectInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.StarFieldSolarSystemInfectInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.NpcInteractionTeleportConfirmInfoNtf>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.StarFieldSolarSystemPoolCountInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.StarFieldPoolCountInfoAck>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.PlayerCurrencyInfoNtf>();
            // int, list of SignalInfo, and two bools.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Collections.Generic.List<global::EllaLio.ProjectX.Common.SignalInfo>, System.Boolean, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Protocol.TeamInviteNtf>();
            // PlayerContext types start here. Several are nested in ProjectXPlayerContext, and the
            // nested path is part of each registered type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.RechargeGoodsInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ClientPlayerShipInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LBShipStoreItemClient>();
            // PlayerCustomDataInt64 and PlayerCustomDataBoolean are separate nested types, each
            // with its own adapter.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.PlayerCustomDataInt64>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.PlayerCustomDataBoolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildCompensationDataSection>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.FleetInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildStoreItemListInfoDataSection>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.GuildPurchaseOrderInfoDataSection>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionHiredCaptainInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.PVPInvadeRescueInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionItemStoreInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StoreItemRecommendMarkInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionKillRecordInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StoredMailInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionMailInfo>();
            // KeyValuePair<CurrencyType, ulong>, the third value width paired with CurrencyType in
            // this list.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<global::EllaLio.ConfigData.CurrencyType, System.UInt64>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ProductionLineInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.QuestProcessingInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.QuestEnvirmentInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext.DataSectionShipHangarInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ScanProbeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StarMapGuildOccupyStaticInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StarMapGuildOccupyDynamicInfo>();
            // Runtime types start here.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.PurchaseRechargeGoodsResult>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.Timeline.TimelineShipActionInfo>();
            // MovementType is nested in ShipLocalMovementController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.ShipLocalMovementController.MovementType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.BulletTargetProviderWarpper>();
            // RealSlotDesc is nested in both PrefabSuperWeaponDesc and PrefabNormalWeaponDesc.
            // These are two types and each needs its line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.PrefabSuperWeaponDesc.RealSlotDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.PrefabNormalWeaponDesc.RealSlotDesc>();
            // Nested desc types of PrefabShipDesc.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.PrefabShipDesc.LogicWeaponGroupDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.PrefabShipDesc.LogicWeaponSlotDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.Weapon.WeaponSlotGroupConstructInfo>();
            // SpaceShipController alone. SpaceObjectControllerBase is registered later and
            // separately.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController>();
            // string with System.Object. A handler declaring object as second parameter uses this
            // adapter whatever value the caller passes.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, System.Object>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.TimelineBindInfo>();
            // SimSpaceObject from SimSolarSystemNs.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.SimSolarSystemNs.SimSpaceObject>();
            // Event-handler-style shapes registered as Action<object, TArgs>. This lets a script
            // method with that parameter list be wrapped. Assigning it to an EventHandler-typed
            // event additionally needs a convertor, because the event's delegate type is not an
            // Action.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Object, System.EventArgs>();
            // TouchScript gesture state change arguments, registered in the sender-plus-args form
            // used by that library's events.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Object, TouchScript.Gestures.GestureStateChangeEventArgs>();
            // Touch layer event arguments in sender-plus-args form.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Object, TouchScript.Layers.TouchLayerEventArgs>();
            // Camera state nested in SolarSystemCameraOperationController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.SolarSystemCameraOperationController.SolarSystemCameraState>();
            // Two lists and a bool: a list of camera clip filter types and a list of strings.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ConfigData.SceneCameraAnimationClipFilterType>, System.Collections.Generic.List<System.String>, System.Boolean>();
            // SpaceObjectControllerBase alone.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.SpaceObjectControllerBase>();
            // bool, string, PlaySoundOption, bool: four parameters.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.String, global::EllaLio.ZendaNex.Runtime.PlaySoundOption, System.Boolean>();
            // string with float.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, System.Single>();
            // ParticleSystemVertexStream, a Unity particle type.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.ParticleSystemVertexStream>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.ShipSignalLightController.LightsAndParams>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.Weapon.LogicWeaponSlot>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.Weapon.RealWeaponSlot>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.SpaceObjectMoveController>();
            // Transform and the renderer types are registered separately. A handler declared with
            // Renderer can be invoked with a MeshRenderer or TrailRenderer argument, since both
            // derive from Renderer, but a handler declared with MeshRenderer uses the MeshRenderer
            // entry.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Transform>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.MeshRenderer>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Renderer>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.TrailRenderer>();
            // Delay effect and solar system task types.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.DelayPlayEffect>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.SolarSystem.SolarSystemTask>();
            // ItemStoreTabType nested in ItemStoreListUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ItemStoreListUIController.ItemStoreTabType>();
            // Store item paired with an icon controller.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.ILBStoreItemClient, global::EllaLio.ProjectX.Runtime.UI.CommonItemIconUIController>();
            // string with GameObject.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, UnityEngine.GameObject>();
            // OptionData nested in Dropdown.
            appdomain.DelegateManager.RegisterMethodDelegate<global::UnityEngine.UI.Dropdown.OptionData>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Sprite>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ItemSimpleInfoBlueprintMaterialUICtrl>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CommonDependenceAndRelativeTechItemUICtrl>();
            // LongPressSingleDesc nested in LongPressDesc.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.LongPressDesc.LongPressSingleDesc>();
            // UIIntent with bool; UIIntent alone is registered later.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIIntent, System.Boolean>();
            // SpaceObjectType with uint.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.SpaceObjectType, System.UInt32>();
            // WeaponEquipGroupItemUIInfo nested in SolarSystemUITask; TargetItemUIInfo from the
            // same task appears a few lines later.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SolarSystemUITask.WeaponEquipGroupItemUIInfo>();
            // Three floats.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Single, System.Single, System.Single>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SolarSystemNavigationPointUIController>();
            // EventTrigger.Entry and BaseEventData. The PointerEventData single shape is
            // registered later and is not covered by BaseEventData.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.EventTrigger.Entry>();
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.BaseEventData>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SolarSystemTargetItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SolarSystemUITask.TargetItemUIInfo>();
            // UnityEngine.UI.Button, separate from ButtonEx earlier.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.UI.Button>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SolarSystemWeaponEquipItemUIController>();
            // ActionPlanTabType alone, and later as the first of four parameters.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ActionPlanTabType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.UnAcceptedQuestUIInfo>();
            // The callback receives an Action plus two flags. The inner Action is an
            // engine-created delegate, so it needs no script adapter unless script code creates
            // one to pass back.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Action, System.Boolean, System.Boolean>();
            // The parameter is an Action<UIIntent>. The UIIntent single-parameter entry later
            // covers that inner shape if a script creates one.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Action<global::EllaLio.ZendaNex.Runtime.UI.UIIntent>>();
            // ActionPlanTabType, bool, int, object.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ActionPlanTabType, System.Boolean, System.Int32, System.Object>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.BranchStoryUITask.BranchStorySubQuestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.BranchStoryUITask.BranchStoryItemInfo>();
            // ItemDropInfoUIShowItemList with an int; the same list type alone is registered in
            // the ConfigData block.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ItemDropInfoUIShowItemList, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CommonItemIconUIController>();
            // Vitality reward info with int and Vector3, and then the reward info alone.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataVitalityRewardInfo, System.Int32, UnityEngine.Vector3>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataVitalityRewardInfo>();
            // The callback receives pointer data together with a continuation
            // Action<PointerEventData>. If a script creates that continuation itself, the
            // single-parameter PointerEventData adapter registered later covers it.
            appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.PointerEventData, System.Action<UnityEngine.EventSystems.PointerEventData>>();
            // int with QuestRewardInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ConfigData.QuestRewardInfo>();
            // int, FactionCreditLevel, int.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ConfigData.FactionCreditLevel, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataFactionCreditNpcInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataFactionCreditLevelRewardInfo>();
            // NPC shop item info with int; the same type alone is registered earlier.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataNpcShopItemInfo, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.QuestListItemUIController>();
            // CategoryQuestType nested in QuestListCategoryUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController.CategoryQuestType>();
            // Icon controller with int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CommonItemIconUIController, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.NpcShopItemCategory>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.AuctionBuyItemFilterType>();
            // FakeLBStoreItem with an icon controller.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.FakeLBStoreItem, global::EllaLio.ProjectX.Runtime.UI.CommonItemIconUIController>();
            // The third parameter is an Action<bool, bool> continuation. If a script builds that
            // continuation itself, the bool/bool adapter registered earlier covers it.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Boolean, System.Action<System.Boolean, System.Boolean>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.CurrencyType>();
            // Action with bool: Action first, then the flag, the opposite order of bool with
            // Action later.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Action, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ResourceShopItemCategory>();
            // int with ILBStoreItemClient.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Common.Client.ILBStoreItemClient>();
            // Gift package, store item and position. The int-first version below replaces only the
            // first type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBRechargeGiftPackage, global::EllaLio.ProjectX.Common.Client.ILBStoreItemClient, UnityEngine.Vector3>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Common.Client.ILBStoreItemClient, UnityEngine.Vector3>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIIntent>();
            // QuestRewardInfo with int and float, and QuestRewardInfo with bool and float: same
            // outer types, different middle type.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestRewardInfo, System.Int32, System.Single>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.QuestRewardInfo, System.Boolean, System.Single>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.ILBStoreItemClient, UnityEngine.Vector3>();
            // int with WingManItemButtonState.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Runtime.UI.WingManItemButtonState>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CaptainWingManInfoUIController>();
            // ItemInfo with int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ItemInfo, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.StoreItemUpdateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CaptainMemoirsBookUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataCharChipInfo>();
            // UIControllerBase with KillRecordInfo; the second type is written without global::.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIControllerBase, EllaLio.ProjectX.Common.KillRecordInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.KillRecordDetaiLostItemInfoUICtrl>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CharacterPropertyAddUITask>();
            // string, bool, DiplomacyState.
            appdomain.DelegateManager.RegisterMethodDelegate<System.String, System.Boolean, global::EllaLio.ProjectX.Common.DiplomacyState>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CharacterSkillCategoryToggleUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CharacterSkillTypeToggleUIController>();
            // SkillLearningInfoForSkillTree nested in CharacterSkillTreeUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CharacterSkillTreeUIController.SkillLearningInfoForSkillTree>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataPassiveSkillTypeInfo>();
            // System event-argument shapes for assembly loading and unhandled exceptions follow
            // the same Action<object, TArgs> pattern.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Object, System.AssemblyLoadEventArgs>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Object, System.UnhandledExceptionEventArgs>();
            // ChatContentVoice alone and ChatChannel.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ChatContentVoice>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.ChatChannel>();
            // UIControllerBase with ChatInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, global::EllaLio.ProjectX.Common.ChatInfo>();
            // bool, DiplomacyState, bool, and then bool, DiplomacyState.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, EllaLio.ProjectX.Common.DiplomacyState, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, EllaLio.ProjectX.Common.DiplomacyState>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AllianceSimplestInfo>();
            // DetailInfoTabType nested in CommonItemDetailInfoUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CommonItemDetailInfoUIController.DetailInfoTabType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.CurrencyUpdateInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController>();
            // CommonMenuItemKey nested in CommonMenuItemUIController; the controller itself is
            // registered just above.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CommonMenuItemUIController.CommonMenuItemKey>();
            // FakeLBStoreItem with Vector3.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.FakeLBStoreItem, UnityEngine.Vector3>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SailReportEventController>();
            // UIControllerBase with ShipEquipSlotType and int, and with NpcShopItemType and int.
            // The NpcShopItemType pair without int appears two lines later.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, global::EllaLio.ConfigData.ShipEquipSlotType, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, global::EllaLio.ConfigData.NpcShopItemType, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.FakeLBStoreItem>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, global::EllaLio.ConfigData.NpcShopItemType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.VirtualBuffItemUIController>();
            // DelayDesc nested in CommonDelayDesc.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CommonDelayDesc.DelayDesc>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CrackSlotUIController>();
            // BoxSortState nested in CrackStoreUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.CrackStoreUIController.BoxSortState>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.DevelopmentNodeType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataDevelopmentNodeDescInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataDevelopmentProjectInfo>();
            // Action<object, object> matches only callbacks declared with two object parameters.
            // It is not used in place of the more specific two-parameter registrations.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Object, System.Object>();
            // bool with SystemFuncDescType.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, global::EllaLio.ConfigData.SystemFuncDescType>();
            // bool with Action, and bool, bool, Action: Action comes last in both.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.Action>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.Boolean, System.Action>();
            // Action<Action<IUIBackgroundManager>>.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Action<global::EllaLio.ProjectX.Runtime.UI.IUIBackgroundManager>>();
            // A four-parameter shape whose last argument is an Action<bool> continuation. It uses
            // the maximum arity, so no parameter can be added without changing how the callback is
            // declared.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DevelopmentBgUITask.BackGroundStateType, System.String, global::EllaLio.ProjectX.Runtime.UI.FakeLBStoreItem, System.Action<System.Boolean>>();
            // DiplomacyState with a DiplomacyItemUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ProjectX.Common.DiplomacyState, global::EllaLio.ProjectX.Runtime.UI.DiplomacyItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DiplomacyItemInfo>();
            // UIControllerBase with DiplomacyState.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, EllaLio.ProjectX.Common.DiplomacyState>();
            // SearchType nested in DiplomacyManagementUITask.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DiplomacyManagementUITask.SearchType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DiplomacyItemType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DiplomacyItemUIController>();
            // DiplomacyItemUIController with bool.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DiplomacyItemUIController, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DrivingLiscesceNodeListItemUIController>();
            // Node info controller with bool.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DrivingLicenseNodeInfoUIController, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DrivingQuestMonryOrExpRewardItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DrivingLicenseNodeInfoUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DrivingToggleItemUIController>();
            // ConfigDataGuildActionInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataGuildActionInfo>();
            // AllianceSimpleItemController with GuildAllianceInviteInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.AllianceSimpleItemController, global::EllaLio.ProjectX.Common.GuildAllianceInviteInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AllianceInfo>();
            // Alliance member and invite controllers, each with an int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.AllianceMemberItemUIController, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.AllianceGuildForInviteItemUIController, System.Int32>();
            // Mode nested in AllianceMemberUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.AllianceMemberUIController.Mode>();
            // bool, UIControllerBase, LossCompensation.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, EllaLio.ZendaNex.Runtime.UI.UIControllerBase, global::EllaLio.ProjectX.Common.LossCompensation>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildCompensationHintItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildCompensationContributItemUIController>();
            // uint with an Action<bool> continuation. A ulong-first version with the same
            // continuation is registered later as a separate shape.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt32, System.Action<System.Boolean>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildInformationPointBenefitsInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataGuildBenefitsConfigInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildCommonBenefitsInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarShipListItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarListItemUIController>();
            // int with a fuel item controller.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarShipSupplementFuelItemUIContoller>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildFlagShipHangarShipSupplementFuelItemUIContoller>();
            // Filter info types nested in GuildFlagShipOptLogUITask.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask.GuildFlagShipLogTypeFilterItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildFlagShipOptLogUITask.GuildFlagShipLogSolarSystemFilterItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildFleetMemberInfoUIController>();
            // GuildFleetDetailSortType nested in GuildFleetDetailsUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildFleetDetailsUIController.GuildFleetDetailSortType>();
            // FleetPosition with bool, written without global::.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ConfigData.FleetPosition, System.Boolean>();
            // int with GuildFleetSimpleInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Common.GuildFleetSimpleInfo>();
            // AssetWithId nested in GuildLogoEditorUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildLogoEditorUIController.AssetWithId>();
            // List<LinkInfo> here and LinkInfo alone on the next line; LinkInfo is nested in
            // TextExpand.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::UnityEngine.UI.TextExpand.LinkInfo>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::UnityEngine.UI.TextExpand.LinkInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildManagerTabType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBattleStatus>();
            // UIControllerBase with GuildMemberInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.UIControllerBase, global::EllaLio.ProjectX.Common.GuildMemberInfo>();
            // PointerEventData alone. It is not covered by the BaseEventData entry, even though
            // PointerEventData derives from BaseEventData.
            appdomain.DelegateManager.RegisterMethodDelegate<global::UnityEngine.EventSystems.PointerEventData>();
            // int with GuildJobType.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ConfigData.GuildJobType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildJobCtrlJobContentItemUnitController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildJobCtrlMemberNameItemController>();
            // GuildMemberInfo, GuildJobType, bool.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildMemberInfo, global::EllaLio.ConfigData.GuildJobType, System.Boolean>();
            // TabType and JobInfo nested in GuildMemberJobCtrlUITask.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildMemberJobCtrlUITask.TabType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildMemberJobCtrlUITask.JobInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildMessageItemUIController>();
            // GuildMessageItemUIController with string, and UIControllerBase with string. The
            // message controller pair is not covered by the base pair.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildMessageItemUIController, System.String>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, System.String>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildLostReportUITask>();
            // GuildProductionLineInfo with int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildProductionLineInfo, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildProductionSpeedUpLevel>();
            // Kill/lost stat info then UIControllerBase, with the controller in second position.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildBattlePlayerKillLostStatInfo, EllaLio.ZendaNex.Runtime.UI.UIControllerBase>();
            // UIControllerBase, bool, Vector3.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, System.Boolean, UnityEngine.Vector3>();
            // Store item, Vector3, string, PositionType: four parameters.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.ILBStoreItemClient, UnityEngine.Vector3, System.String, global::EllaLio.ProjectX.Runtime.UI.ItemSimpleInfoUITask.PositionType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataAuctionItemInfo>();
            // Purchase order with long and Action, List<int> with Action, and int with long and
            // Action. The Action continuation comes last in each.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildPurchaseOrderInfo, System.Int64, System.Action>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<System.Int32>, System.Action>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int64, System.Action>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ProductCategoryController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ProductTypeController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildPurchaseUITask>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildItemTypeMenuItemData>();
            // UIControllerBase, currency log filter type, bool.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, global::EllaLio.ConfigData.GuildCurrencyLogFilterType, System.Boolean>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.FaceListItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.LanguageType>();
            // UIControllerBase, LBStoredMail, bool.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, global::EllaLio.ProjectX.Common.LBStoredMail, System.Boolean>();
            // ModeCategory nested in MailUITask.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.MailUITask.ModeCategory>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.MailItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.NpcShopBuyOrSellWndUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.NpcShopListItemUIController>();
            // NpcShopItemUIInfo nested in NpcShopMainUITask.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.NpcShopMainUITask.NpcShopItemUIInfo>();
            // KeyValuePair<string, NpcDialogOptType>.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<System.String, global::EllaLio.ProjectX.Common.NpcDialogOptType>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ProduceItemStoreCategoryToggleUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ProduceItemStoreTypeToggleUIController>();
            // LBProductionLine with int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBProductionLine, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ProduceQueueItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildProduceQueueItemUIController>();
            // List<CostInfo>; CostInfo alone is in the ConfigData block.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ConfigData.CostInfo>>();
            // RankingListType with RankingTargetInfo, and then RankingListType alone.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.RankingListType, global::EllaLio.ProjectX.Common.RankingTargetInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.RankingListType>();
            // AmmoInfo alone, separate from the AmmoInfo-with-int pair earlier.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.AmmoInfo>();
            // Ship info item controller with int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ShipInfoItemUIController, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.StrikeHireCaptainItemUIController>();
            // CachedHireCaptain nested in ShipStrikeUITask.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ShipStrikeUITask.CachedHireCaptain>();
            // ulong with Action<bool>.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt64, System.Action<System.Boolean>>();
            // SpaceStatonBuildingType nested in SpaceStationUI3DSceneObjectDesc; the outer desc is
            // registered on the next line.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SpaceStationUI3DSceneObjectDesc>();
            // UIControllerBase with ProPlayerSimplestInfo from Protocol.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UIControllerBase, EllaLio.ProjectX.Protocol.ProPlayerSimplestInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SpaceStationUITask.PlayerListSortType>();
            // GDBStarfieldsInfo with int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBStarfieldsInfo, System.Int32>();
            // NavigationNodeType, int, int, uint.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.NavigationNodeType, System.Int32, System.Int32, System.UInt32>();
            // int, guild solar system client info, Action.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ProjectX.Common.Client.GuildSolarSystemInfoClient, System.Action>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.StarMapForGuildUITask.GuildOccupiedSolarSystemInfo>();
            // LocationItemInfo nested in LogicBlockStarMapInfoClient.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.Client.LogicBlockStarMapInfoClient.LocationItemInfo>();
            // MenuItemUIControllerBase alone, and later with a bool in front. The signal, wormhole
            // and rescue menu item controllers are registered as their own types.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.MenuItemUIControllerBase>();
            // List<VirtualBuffDesc>.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.List<global::EllaLio.ProjectX.Common.VirtualBuffDesc>>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.DelegateSignalMenuItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.PvpSignalMenuItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBStarInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.WormholeMenuItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.RescueMenuItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, global::EllaLio.ProjectX.Runtime.UI.MenuItemUIControllerBase>();
            // LBPVPInvadeRescue with Vector3.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBPVPInvadeRescue, UnityEngine.Vector3>();
            // LBSignalBase alone; the signal delegate, manual and PVP types registered earlier are
            // separate.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.LBSignalBase>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.StarMapItemLocationUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildSentrySignalHudUIController>();
            // int, int, float.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int32, System.Single>();
            // int with ConfigDataWormholeStarGroupInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, global::EllaLio.ConfigData.ConfigDataWormholeStarGroupInfo>();
            // GDBSolarSystemInfo with int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GDBSolarSystemInfo, System.Int32>();
            // Dest.Math.Vector3D on its own. This is the single-parameter form of the vector type
            // that also appears paired with ILBInSpaceShip earlier.
            appdomain.DelegateManager.RegisterMethodDelegate<Dest.Math.Vector3D>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GEPlanetType>();
            // ulong, ulong, int.
            appdomain.DelegateManager.RegisterMethodDelegate<System.UInt64, System.UInt64, System.Int32>();
            // Colour byte array context and guild logo display.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.ColorByteArrayContext>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildLogoDisplay>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldSSPointUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.GEBrushType>();
            // KeyValuePair<float, Color> is another closed generic instantiation and needs its own
            // line, like the other KeyValuePair shapes in this list.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Collections.Generic.KeyValuePair<System.Single, UnityEngine.Color>>();
            // StarArea nested in GuildViewHelper.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.GuildViewHelper.StarArea>();
            // BufDetailUIInfo nested in SolarSytemTargetBuffDetailInfoUITask.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.SolarSytemTargetBuffDetailInfoUITask.BufDetailUIInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.TeamMemberInfoItemUIController>();
            // TeamMemberUIItemInfo nested in TeamMainUIController.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.TeamMainUIController.TeamMemberUIItemInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataTechUITypeInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.TechCostItemUIController>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.TechCategoryToggleUIController>();
            // TechType and ConfigDataTechInfo.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.TechType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataTechInfo>();
            // int, long, ulong, and on the next line GuildTradePurchaseInfo, long, ulong.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Int32, System.Int64, System.UInt64>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildTradePurchaseInfo, System.Int64, System.UInt64>();
            // Guild trade order info nested in GuildTradeOrderEditUITask, then edit mode with
            // bool.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildTradeOrderEditUITask.GuildTradeOrderInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.GuildTradeOrderEditUITask.GuildTradeOrderEditMode, System.Boolean>();
            // Port extra info, purchase info, int.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.GuildTradePortExtraInfo, global::EllaLio.ProjectX.Common.GuildTradePurchaseInfo, System.Int32>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ConfigData.ConfigDataNormalItemInfo>();
            // Trade menu item data types.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.TradeItemTypeMenuItemData>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.TradeItemMenuItemData>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.TradeUITaskTabType>();
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.TradeListItemSellInfo>();
            // AssetCacheItem nested in CommonUIResourceContainer, distinct from the prefab
            // container's AssetCacheItem near the top.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ZendaNex.Runtime.UI.CommonUIResourceContainer.AssetCacheItem>();
            // The first parameter is a Unity Animator, followed by the state info struct and a
            // layer index.
            appdomain.DelegateManager.RegisterMethodDelegate<global::UnityEngine.Animator, UnityEngine.AnimatorStateInfo, System.Int32>();
            // UITaskBase with UserGuideStepInfo, then with ConfigDataUserGuideStepInfo inserted in
            // the middle.
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UITaskBase, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo>();
            appdomain.DelegateManager.RegisterMethodDelegate<EllaLio.ZendaNex.Runtime.UI.UITaskBase, EllaLio.ConfigData.ConfigDataUserGuideStepInfo, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo>();
            // PropertyValueStringPair.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Common.PropertyValueStringPair>();
            // FunctionOpenStateDisplayInfo nested in FunctionOpenStateUtil.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
            // bool then string.
            appdomain.DelegateManager.RegisterMethodDelegate<System.Boolean, System.String>();
            // New script callback signatures must be added to this list before scripts use them.
            // The order of the lines does not matter, but each distinct signature has to appear.
            appdomain.DelegateManager.RegisterMethodDelegate<global::EllaLio.ProjectX.Runtime.UI.AuctionBuyItemFilterType, System.Int32, System.String>();
        }
    }
}
