/*
 * Turns nineteen config tables, each stored as a protobuf-encoded byte asset, into lookup maps
 * held by the loader. Every method follows the same path. It wraps the asset's bytes in a
 * MemoryStream and, when allowed, fetches extension type info for the row type. It then
 * deserializes the whole stream as a List of that row type through the default runtime model and
 * adds each row to its own m_...Data field under the row's ID. No method clears its map before
 * filling it, so each one is meant to run once per load.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Resource;
using ProtoBuf;
using ProtoBuf.Meta;
using System.IO;

namespace EllaLio.ConfigData {
	public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader {

		#region DeserializFunc4ConfigDataActivityInfo
		/// <summary>
		/// Fills m_ConfigDataActivityInfoData from one asset. inThreading tells the method whether
		/// it runs off the main thread, and that decides whether extension info may be looked up.
		/// Like its siblings, it returns nothing and reports success only through the log line at
		/// the end.
		/// </summary>
		private void DeserializFunc4ConfigDataActivityInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			// The bytes are read once into a MemoryStream. The using block disposes the stream
			// even when deserialization or an Add throws partway.
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				// The && short-circuits, so Application.isPlaying is read only when the caller is
				// not on a worker thread. In a threaded call, or in the editor outside play mode,
				// the info stays null and the plain model is used.
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataActivityInfo).FullName);
				}
				// With null as the existing-value argument, the model builds a new list. The `as`
				// cast yields null if the result is not a List of this exact row type, and the
				// foreach below then throws. So the asset must hold this table's list.
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataActivityInfo>), protobufExtensionTypeInfo) as List<ConfigDataActivityInfo>;
				// Rows are added in stream order. For example, an asset holding rows with IDs 1, 2
				// and 3 leaves three entries keyed 1, 2 and 3, and an empty list adds nothing but
				// still logs.
				foreach (var c in asset_data) {
					m_ConfigDataActivityInfoData.Add(c.ID, c);
				}
				// Reached only after every row was added, so this line marks a complete load of
				// the table.
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataActivityInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataAgeFeatsPoolInfo
		/// <summary>
		/// Fills m_ConfigDataAgeFeatsPoolInfoData the same way. The extension lookup is keyed by
		/// the row type's full name.
		/// </summary>
		private void DeserializFunc4ConfigDataAgeFeatsPoolInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataAgeFeatsPoolInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataAgeFeatsPoolInfo>), protobufExtensionTypeInfo) as List<ConfigDataAgeFeatsPoolInfo>;
				foreach (var c in asset_data) {
					// IDs already in the map are not removed first, so a second call on the same
					// map meets every ID again.
					m_ConfigDataAgeFeatsPoolInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataAgeFeatsPoolInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataAgeInfo
		/// <summary>
		/// Fills m_ConfigDataAgeInfoData from one asset, using the same stream, extension-info and
		/// per-row Add steps.
		/// </summary>
		private void DeserializFunc4ConfigDataAgeInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				// In a threaded call this branch is skipped, and Deserialize receives null
				// extension info for ConfigDataAgeInfo.
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataAgeInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataAgeInfo>), protobufExtensionTypeInfo) as List<ConfigDataAgeInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataAgeInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataAgeInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataAllianceIconBGList
		/// <summary>
		/// Fills m_ConfigDataAllianceIconBGListData. Although the type name ends in List, each
		/// deserialized element is a single row stored under its ID.
		/// </summary>
		private void DeserializFunc4ConfigDataAllianceIconBGList(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataAllianceIconBGList).FullName);
				}
				// The list type passed here must match the cast type. Otherwise asset_data is null
				// and the loop fails.
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataAllianceIconBGList>), protobufExtensionTypeInfo) as List<ConfigDataAllianceIconBGList>;
				foreach (var c in asset_data) {
					m_ConfigDataAllianceIconBGListData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataAllianceIconBGList");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataAllianceIconPaintingList
		/// <summary>
		/// Fills m_ConfigDataAllianceIconPaintingListData with one entry per deserialized row.
		/// </summary>
		private void DeserializFunc4ConfigDataAllianceIconPaintingList(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataAllianceIconPaintingList).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataAllianceIconPaintingList>), protobufExtensionTypeInfo) as List<ConfigDataAllianceIconPaintingList>;
				foreach (var c in asset_data) {
					// If an Add throws, rows added earlier stay in the map and the log line is
					// never written.
					m_ConfigDataAllianceIconPaintingListData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataAllianceIconPaintingList");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataAmmoInfo
		/// <summary>
		/// Fills m_ConfigDataAmmoInfoData. The steps and their order match the other methods here.
		/// </summary>
		private void DeserializFunc4ConfigDataAmmoInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				// Extension info is fetched only on the main thread during play, which is the same
				// rule as in every sibling.
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataAmmoInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataAmmoInfo>), protobufExtensionTypeInfo) as List<ConfigDataAmmoInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataAmmoInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataAmmoInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataAuctionItemInfo
		/// <summary>
		/// Fills m_ConfigDataAuctionItemInfoData from one protobuf list asset.
		/// </summary>
		private void DeserializFunc4ConfigDataAuctionItemInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataAuctionItemInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataAuctionItemInfo>), protobufExtensionTypeInfo) as List<ConfigDataAuctionItemInfo>;
				foreach (var c in asset_data) {
					// An asset with rows 10 and 20 yields map entries 10 and 20, each pointing at
					// its deserialized row object.
					m_ConfigDataAuctionItemInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataAuctionItemInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataAutoSaleItemListInfo
		/// <summary>
		/// Fills m_ConfigDataAutoSaleItemListInfoData, one entry per row keyed by ID.
		/// </summary>
		private void DeserializFunc4ConfigDataAutoSaleItemListInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataAutoSaleItemListInfo).FullName);
				}
				// The whole table is decoded in one call, so the stream is read to its end before
				// any row is stored.
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataAutoSaleItemListInfo>), protobufExtensionTypeInfo) as List<ConfigDataAutoSaleItemListInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataAutoSaleItemListInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataAutoSaleItemListInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBattlePassChallangeQuestAccRewardInfo
		/// <summary>
		/// Fills m_ConfigDataBattlePassChallangeQuestAccRewardInfoData. The spelling of the type
		/// and field names is used as it stands.
		/// </summary>
		private void DeserializFunc4ConfigDataBattlePassChallangeQuestAccRewardInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBattlePassChallangeQuestAccRewardInfo).FullName);
				}
				// The type and cast use the same spelling as the field, and all three must agree
				// for rows to arrive.
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBattlePassChallangeQuestAccRewardInfo>), protobufExtensionTypeInfo) as List<ConfigDataBattlePassChallangeQuestAccRewardInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataBattlePassChallangeQuestAccRewardInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBattlePassChallangeQuestAccRewardInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBattlePassChallangeQuestGroupInfo
		/// <summary>
		/// Fills m_ConfigDataBattlePassChallangeQuestGroupInfoData through the shared stream,
		/// deserialize and Add sequence.
		/// </summary>
		private void DeserializFunc4ConfigDataBattlePassChallangeQuestGroupInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBattlePassChallangeQuestGroupInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBattlePassChallangeQuestGroupInfo>), protobufExtensionTypeInfo) as List<ConfigDataBattlePassChallangeQuestGroupInfo>;
				foreach (var c in asset_data) {
					// The key is the row's own ID, so lookups later use the same ID values the
					// asset carries.
					m_ConfigDataBattlePassChallangeQuestGroupInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBattlePassChallangeQuestGroupInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBattlePassLevelInfo
		/// <summary>
		/// Fills m_ConfigDataBattlePassLevelInfoData, one entry per level row.
		/// </summary>
		private void DeserializFunc4ConfigDataBattlePassLevelInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBattlePassLevelInfo).FullName);
				}
				// A threaded caller gets the same rows, decoded without extension info.
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBattlePassLevelInfo>), protobufExtensionTypeInfo) as List<ConfigDataBattlePassLevelInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataBattlePassLevelInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBattlePassLevelInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBattlePassPeriodInfo
		/// <summary>
		/// Fills m_ConfigDataBattlePassPeriodInfoData from one asset.
		/// </summary>
		private void DeserializFunc4ConfigDataBattlePassPeriodInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBattlePassPeriodInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBattlePassPeriodInfo>), protobufExtensionTypeInfo) as List<ConfigDataBattlePassPeriodInfo>;
				foreach (var c in asset_data) {
					// For example, a table holding period rows 1 and 2 adds two entries, and
					// running the method again would meet those IDs a second time.
					m_ConfigDataBattlePassPeriodInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBattlePassPeriodInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBlackMarketShopItemInfo
		/// <summary>
		/// Fills m_ConfigDataBlackMarketShopItemInfoData by the same steps as the rest of the file.
		/// </summary>
		private void DeserializFunc4ConfigDataBlackMarketShopItemInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBlackMarketShopItemInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBlackMarketShopItemInfo>), protobufExtensionTypeInfo) as List<ConfigDataBlackMarketShopItemInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataBlackMarketShopItemInfoData.Add(c.ID, c);
				}
				// Written only when every row was stored without an exception.
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBlackMarketShopItemInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBlueprintCategoryInfo
		/// <summary>
		/// Fills m_ConfigDataBlueprintCategoryInfoData. The asset's bytes are copied into a stream,
		/// not decoded in place.
		/// </summary>
		private void DeserializFunc4ConfigDataBlueprintCategoryInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBlueprintCategoryInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBlueprintCategoryInfo>), protobufExtensionTypeInfo) as List<ConfigDataBlueprintCategoryInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataBlueprintCategoryInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBlueprintCategoryInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBlueprintTypeInfo
		/// <summary>
		/// Fills m_ConfigDataBlueprintTypeInfoData, keyed by each row's ID.
		/// </summary>
		private void DeserializFunc4ConfigDataBlueprintTypeInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				// The lookup string is the row type's namespace-qualified full name, not its short
				// name.
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBlueprintTypeInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBlueprintTypeInfo>), protobufExtensionTypeInfo) as List<ConfigDataBlueprintTypeInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataBlueprintTypeInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBlueprintTypeInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBranchStoryCategoryInfo
		/// <summary>
		/// Fills m_ConfigDataBranchStoryCategoryInfoData from one protobuf list asset.
		/// </summary>
		private void DeserializFunc4ConfigDataBranchStoryCategoryInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBranchStoryCategoryInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBranchStoryCategoryInfo>), protobufExtensionTypeInfo) as List<ConfigDataBranchStoryCategoryInfo>;
				foreach (var c in asset_data) {
					// Rows keep the order of the asset only as far as the map itself preserves
					// insertion order.
					m_ConfigDataBranchStoryCategoryInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBranchStoryCategoryInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBranchStoryQuestExInfo
		/// <summary>
		/// Fills m_ConfigDataBranchStoryQuestExInfoData, one entry per deserialized row.
		/// </summary>
		private void DeserializFunc4ConfigDataBranchStoryQuestExInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBranchStoryQuestExInfo).FullName);
				}
				// The cast's null result on a type mismatch is not checked before the loop.
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBranchStoryQuestExInfo>), protobufExtensionTypeInfo) as List<ConfigDataBranchStoryQuestExInfo>;
				foreach (var c in asset_data) {
					m_ConfigDataBranchStoryQuestExInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBranchStoryQuestExInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBranchStoryQuestListInfo
		/// <summary>
		/// Fills m_ConfigDataBranchStoryQuestListInfoData through the shared sequence of steps.
		/// </summary>
		private void DeserializFunc4ConfigDataBranchStoryQuestListInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBranchStoryQuestListInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBranchStoryQuestListInfo>), protobufExtensionTypeInfo) as List<ConfigDataBranchStoryQuestListInfo>;
				// Each element is one row added under its ID, even though the type name says List.
				foreach (var c in asset_data) {
					m_ConfigDataBranchStoryQuestListInfoData.Add(c.ID, c);
				}
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBranchStoryQuestListInfo");
			}
		}
		#endregion
		#region DeserializFunc4ConfigDataBufEffectInfo
		/// <summary>
		/// Fills m_ConfigDataBufEffectInfoData, the last table handled here, by the same steps as
		/// the others.
		/// </summary>
		private void DeserializFunc4ConfigDataBufEffectInfo(BytesScriptableObjectMD5 asset, bool inThreading){
			using (var asset_stream = new MemoryStream(asset.GetBytes())) {
				IProtobufExtensionTypeInfo protobufExtensionTypeInfo = null;
				if (!inThreading && Application.isPlaying) {
					// Skipped in threaded calls and outside play mode, leaving the extension info
					// null.
					protobufExtensionTypeInfo = ProtobufExensionHelper.Handler.GetExtTypeInfo(typeof(ConfigDataBufEffectInfo).FullName);
				}
				var asset_data = RuntimeTypeModel.Default.Deserialize(asset_stream, null, typeof(List<ConfigDataBufEffectInfo>), protobufExtensionTypeInfo) as List<ConfigDataBufEffectInfo>;
				foreach (var c in asset_data) {
					// A failure on any row stops the loop, and rows added before it remain in the
					// map.
					m_ConfigDataBufEffectInfoData.Add(c.ID, c);
				}
				// Confirms the BufEffect table loaded fully, and it is the final log this group of
				// methods writes.
				Debug.Log("ClientConfigDataLoader InitConfigDataMap ok ConfigDataBufEffectInfo");
			}
		}
		#endregion
	}
}
