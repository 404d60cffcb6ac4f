/*
 * Turns serialized config assets into in-memory lookup maps, one row type per method, from
 * ConfigDataShipTypeInfo through ConfigDataStarGateInfo. Each method first checks its own static
 * DelegateBridge field; when that field is set, the method hands the call to it and stops.
 * Otherwise it wraps the asset bytes in a MemoryStream and asks the protobuf RuntimeTypeModel for
 * a List of the row type. It then copies each row into the matching m_...Data map, keyed by the
 * row's ID, and logs one success line. The methods share only the static fields, and each adds to
 * its own map alone, so their call order does not matter.
 */
using System.Text;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using ProtoBuf;
using ProtoBuf.Meta;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using System.IO;
using UnityEngine;

namespace EllaLio.ConfigData
{
	public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
	{
		/// <summary>
		/// Each deserializer below has one static field with the same suffix, read at the top of
		/// that method. Because the field is static, a value stored in it applies to every
		/// ClientConfigDataLoader instance, and while it is null the method runs its own body.
		/// </summary>
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataShipTypeInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSignalInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSimpleObjectInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSimpleProgramCamera;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSolarSystemDelegateMissionPoolCountInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSolarSystemFlourishLevelInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSolarSystemGuildMinrealOutputInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSolarSystemPoolCountInitInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSolarSystemQuestPoolCountInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSoundResTable;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSpaceShipInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSpaceSignalDifficultyInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSpaceSignalInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSpaceSignalPoolInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSpaceStationNpcShopInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSpaceStationResInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSpaceStationSceneInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataSpaceStationTypeInfo;
		private static IL.DelegateBridge __Hotfix_DeserializFunc4ConfigDataStarGateInfo;
		/// <summary>
		/// Fills m_ConfigDataShipTypeInfoData from one asset. Every method in this part follows
		/// these same steps; only the row type and the target map differ.
		/// </summary>
		private void DeserializFunc4ConfigDataShipTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			// When the bridge is set, __Gen_Delegate_Imp12 receives this instance, the asset and
			// the flag. The early return means nothing below runs, so the map gets rows only if
			// the bridged code adds them.
			if (__Hotfix_DeserializFunc4ConfigDataShipTypeInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataShipTypeInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            // The using block disposes the stream on exit, whether the loop finishes or Add throws
            // part way through.
            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	// Because && short-circuits, Application.isPlaying is read only when inThreading
            	// is false. When inThreading is true, or the app is not in play mode, extTypeInfo
            	// stays null and Deserialize receives null as its last argument.
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataShipTypeInfo).FullName);
				// The target type is List of the row type, and the result is cast with as. A
				// result of any other type therefore becomes null, and the foreach below then
				// throws NullReferenceException.
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataShipTypeInfo>), extTypeInfo) as List<ConfigDataShipTypeInfo>;
				// Rows are added in list order. A list with IDs 3, 7 and 12 gives the map exactly
				// those three new keys. An empty list adds nothing but still reaches the log line.
				foreach (var i in lst)
				{
					// Each row's ID goes to Add unchanged. Nothing here skips or merges a row
					// whose ID is already present, so duplicates are left to Add. Rows added
					// before a failing Add stay in the map.
					m_ConfigDataShipTypeInfoData.Add(i.ID, i);
				}
				
				// Logged only after all rows are added. A missing line for a table means the
				// method returned early through the bridge or stopped on an exception.
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataShipTypeInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSignalInfoData, with the bridge check, stream, extension lookup and
		/// ID-keyed copy in the same order as the ship type method.
		/// </summary>
		private void DeserializFunc4ConfigDataSignalInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSignalInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSignalInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	// On a call with inThreading true, no extension info is fetched for
            	// ConfigDataSignalInfo, so this table deserializes with null as the last argument.
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSignalInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSignalInfo>), extTypeInfo) as List<ConfigDataSignalInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSignalInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSignalInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSimpleObjectInfoData. The map is never cleared here, so a second call
		/// with the same asset sends the same IDs to Add again.
		/// </summary>
		private void DeserializFunc4ConfigDataSimpleObjectInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSimpleObjectInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSimpleObjectInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSimpleObjectInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSimpleObjectInfo>), extTypeInfo) as List<ConfigDataSimpleObjectInfo>;
				foreach (var i in lst)
				{
					// With rows whose IDs are 4, 9 and 4, the third Add gets a key the second
					// row's predecessor already used; whether that replaces, throws or is kept
					// depends on the map's Add.
					m_ConfigDataSimpleObjectInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSimpleObjectInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSimpleProgramCameraData. The extension lookup uses
		/// typeof(...).FullName, which includes the namespace, so moving or renaming the row class
		/// changes the lookup key.
		/// </summary>
		private void DeserializFunc4ConfigDataSimpleProgramCamera(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSimpleProgramCamera != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSimpleProgramCamera.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSimpleProgramCamera).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSimpleProgramCamera>), extTypeInfo) as List<ConfigDataSimpleProgramCamera>;
				foreach (var i in lst)
				{
					m_ConfigDataSimpleProgramCameraData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSimpleProgramCamera");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSolarSystemDelegateMissionPoolCountInfoData. The log text names the
		/// row type in a string literal, so it does not follow a rename of the class.
		/// </summary>
		private void DeserializFunc4ConfigDataSolarSystemDelegateMissionPoolCountInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSolarSystemDelegateMissionPoolCountInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSolarSystemDelegateMissionPoolCountInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSolarSystemDelegateMissionPoolCountInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSolarSystemDelegateMissionPoolCountInfo>), extTypeInfo) as List<ConfigDataSolarSystemDelegateMissionPoolCountInfo>;
				// If the asset holds five rows, the loop makes five Add calls, and the map grows
				// by five when every ID is new.
				foreach (var i in lst)
				{
					m_ConfigDataSolarSystemDelegateMissionPoolCountInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSolarSystemDelegateMissionPoolCountInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSolarSystemFlourishLevelInfoData. The asset bytes are read once per
		/// call inside the using block, and no reference to the stream remains after the method
		/// returns.
		/// </summary>
		private void DeserializFunc4ConfigDataSolarSystemFlourishLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSolarSystemFlourishLevelInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSolarSystemFlourishLevelInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSolarSystemFlourishLevelInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSolarSystemFlourishLevelInfo>), extTypeInfo) as List<ConfigDataSolarSystemFlourishLevelInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSolarSystemFlourishLevelInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSolarSystemFlourishLevelInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSolarSystemGuildMinrealOutputInfoData. If Deserialize throws, the loop
		/// has not started yet, so the map receives no row from this asset.
		/// </summary>
		private void DeserializFunc4ConfigDataSolarSystemGuildMinrealOutputInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSolarSystemGuildMinrealOutputInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSolarSystemGuildMinrealOutputInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSolarSystemGuildMinrealOutputInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSolarSystemGuildMinrealOutputInfo>), extTypeInfo) as List<ConfigDataSolarSystemGuildMinrealOutputInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSolarSystemGuildMinrealOutputInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSolarSystemGuildMinrealOutputInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSolarSystemPoolCountInitInfoData. The typeof for the lookup, the list
		/// type and the cast must all name the same row type, because the as cast yields null for
		/// any other list type.
		/// </summary>
		private void DeserializFunc4ConfigDataSolarSystemPoolCountInitInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSolarSystemPoolCountInitInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSolarSystemPoolCountInitInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSolarSystemPoolCountInitInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSolarSystemPoolCountInitInfo>), extTypeInfo) as List<ConfigDataSolarSystemPoolCountInitInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSolarSystemPoolCountInitInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSolarSystemPoolCountInitInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSolarSystemQuestPoolCountInfoData. The method returns nothing on
		/// either path, so the caller gets no sign of whether the bridge ran or the local body did.
		/// </summary>
		private void DeserializFunc4ConfigDataSolarSystemQuestPoolCountInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSolarSystemQuestPoolCountInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSolarSystemQuestPoolCountInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSolarSystemQuestPoolCountInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSolarSystemQuestPoolCountInfo>), extTypeInfo) as List<ConfigDataSolarSystemQuestPoolCountInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSolarSystemQuestPoolCountInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSolarSystemQuestPoolCountInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSoundResTableData. Rows are placed by ID alone, so no other field of a
		/// row affects where it is stored.
		/// </summary>
		private void DeserializFunc4ConfigDataSoundResTable(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSoundResTable != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSoundResTable.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSoundResTable).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSoundResTable>), extTypeInfo) as List<ConfigDataSoundResTable>;
				foreach (var i in lst)
				{
					m_ConfigDataSoundResTableData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSoundResTable");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSpaceShipInfoData. On a main-thread call in play mode,
		/// ProtobufExensionHelper.Handler is consulted before deserializing, and an exception from
		/// that lookup ends the load before any row is added.
		/// </summary>
		private void DeserializFunc4ConfigDataSpaceShipInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSpaceShipInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSpaceShipInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSpaceShipInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSpaceShipInfo>), extTypeInfo) as List<ConfigDataSpaceShipInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSpaceShipInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceShipInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSpaceSignalDifficultyInfoData. The only results are the added map
		/// entries and the log line.
		/// </summary>
		private void DeserializFunc4ConfigDataSpaceSignalDifficultyInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSpaceSignalDifficultyInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSpaceSignalDifficultyInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSpaceSignalDifficultyInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSpaceSignalDifficultyInfo>), extTypeInfo) as List<ConfigDataSpaceSignalDifficultyInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSpaceSignalDifficultyInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceSignalDifficultyInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSpaceSignalInfoData, which is a separate map from
		/// m_ConfigDataSignalInfoData. Loading one of these tables never changes the other.
		/// </summary>
		private void DeserializFunc4ConfigDataSpaceSignalInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSpaceSignalInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSpaceSignalInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSpaceSignalInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSpaceSignalInfo>), extTypeInfo) as List<ConfigDataSpaceSignalInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSpaceSignalInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceSignalInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSpaceSignalPoolInfoData. For the same asset, a call with inThreading
		/// false in play mode deserializes with the fetched extTypeInfo, while a call with
		/// inThreading true passes null instead.
		/// </summary>
		private void DeserializFunc4ConfigDataSpaceSignalPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSpaceSignalPoolInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSpaceSignalPoolInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSpaceSignalPoolInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSpaceSignalPoolInfo>), extTypeInfo) as List<ConfigDataSpaceSignalPoolInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSpaceSignalPoolInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceSignalPoolInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSpaceStationNpcShopInfoData. The list and stream are locals and are
		/// dropped on return; only the row objects remain, referenced from the map.
		/// </summary>
		private void DeserializFunc4ConfigDataSpaceStationNpcShopInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSpaceStationNpcShopInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSpaceStationNpcShopInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSpaceStationNpcShopInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSpaceStationNpcShopInfo>), extTypeInfo) as List<ConfigDataSpaceStationNpcShopInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSpaceStationNpcShopInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceStationNpcShopInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSpaceStationResInfoData. Each row object is stored as is, so later
		/// changes to a row through the map affect the same instance that Deserialize built.
		/// </summary>
		private void DeserializFunc4ConfigDataSpaceStationResInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSpaceStationResInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSpaceStationResInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSpaceStationResInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSpaceStationResInfo>), extTypeInfo) as List<ConfigDataSpaceStationResInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSpaceStationResInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceStationResInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSpaceStationSceneInfoData. A zero-length byte array still goes through
		/// Deserialize, so its result decides whether the loop runs or the cast yields null.
		/// </summary>
		private void DeserializFunc4ConfigDataSpaceStationSceneInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSpaceStationSceneInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSpaceStationSceneInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSpaceStationSceneInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSpaceStationSceneInfo>), extTypeInfo) as List<ConfigDataSpaceStationSceneInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataSpaceStationSceneInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceStationSceneInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataSpaceStationTypeInfoData. Any exception from Deserialize, the cast or
		/// Add leaves the method before the log line.
		/// </summary>
		private void DeserializFunc4ConfigDataSpaceStationTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataSpaceStationTypeInfo != null)
            {
				__Hotfix_DeserializFunc4ConfigDataSpaceStationTypeInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataSpaceStationTypeInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataSpaceStationTypeInfo>), extTypeInfo) as List<ConfigDataSpaceStationTypeInfo>;
				foreach (var i in lst)
				{
					// An ID of 0 is added like any other value; no ID is treated specially here.
					m_ConfigDataSpaceStationTypeInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataSpaceStationTypeInfo");
			}
		}

		/// <summary>
		/// Fills m_ConfigDataStarGateInfoData, the last table in this group, with the same bridge
		/// check, lookup, copy and single log line as the methods above it.
		/// </summary>
		private void DeserializFunc4ConfigDataStarGateInfo(BytesScriptableObjectMD5 asset, bool inThreading)
		{
			if (__Hotfix_DeserializFunc4ConfigDataStarGateInfo != null)
            {
				// Setting this one field redirects only the ConfigDataStarGateInfo load; the other
				// methods keep their own paths.
				__Hotfix_DeserializFunc4ConfigDataStarGateInfo.__Gen_Delegate_Imp12(this, asset, inThreading);
				return;
			}

            using (var ms = new MemoryStream(asset.GetBytes()))
            {
            	IProtobufExtensionTypeInfo extTypeInfo = null;
            	if (!inThreading && Application.isPlaying)
            		extTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataStarGateInfo).FullName);
				var lst = RuntimeTypeModel.Default.Deserialize(ms, null, typeof(List<ConfigDataStarGateInfo>), extTypeInfo) as List<ConfigDataStarGateInfo>;
				foreach (var i in lst)
				{
					m_ConfigDataStarGateInfoData.Add(i.ID, i);
				}
				
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataStarGateInfo");
			}
		}
	}
}
