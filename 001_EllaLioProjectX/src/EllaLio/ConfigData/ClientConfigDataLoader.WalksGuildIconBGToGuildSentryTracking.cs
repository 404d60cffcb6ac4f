/*
 * Each private method walks one dictionary held by the shared ConfigDataLoader singleton and
 * yields that table's row values as plain objects, dropping the int keys. All fifteen follow the
 * same pattern. Because they are iterators, nothing is read until a caller enumerates the result,
 * so the singleton's dictionaries must already be filled by then.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData{
	public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader {
		
		/// <summary>
		/// Execution is deferred: the singleton and its dictionary are looked up on the first
		/// MoveNext, not when this method is called. Rows come out in the dictionary's enumeration
		/// order, which is not a promise of key order.
		/// </summary>
		private IEnumerable<object> LoadConfigDataGuildIconBGList() {
			foreach (KeyValuePair<int, ConfigDataGuildIconBGList> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildIconBGListDict) {
				// If entries are added to or removed from the dictionary while a caller is still
				// iterating, the next MoveNext throws InvalidOperationException.
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildIconPaintingColorList() {
			foreach (KeyValuePair<int, ConfigDataGuildIconPaintingColorList> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildIconPaintingColorListDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildIconPaintingList() {
			foreach (KeyValuePair<int, ConfigDataGuildIconPaintingList> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildIconPaintingListDict) {
				yield return kvp.Value;
			}
		}
		
		/// <summary>
		/// An empty dictionary yields an empty sequence rather than null, so the result can be
		/// enumerated without a null check.
		/// </summary>
		private IEnumerable<object> LoadConfigDataGuildJobInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildJobInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildJobInfoDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildMineralExtraInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildMineralExtraInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildMineralExtraInfoDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildMiningAreaLevelDetailInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildMiningAreaLevelDetailInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildMiningAreaLevelDetailInfoDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildMomentsSubType() {
			foreach (KeyValuePair<int, ConfigDataGuildMomentsSubType> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildMomentsSubTypeDict) {
				yield return kvp.Value;
			}
		}
		
		/// <summary>
		/// Only the values are yielded, so the int keys cannot be recovered from this sequence.
		/// </summary>
		private IEnumerable<object> LoadConfigDataGuildMomentsTypeInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildMomentsTypeInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildMomentsTypeInfoDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildPermissionInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildPermissionInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildPermissionInfoDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildProduceCategoryInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildProduceCategoryInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildProduceCategoryInfoDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildProduceTempleteInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildProduceTempleteInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildProduceTempleteInfoDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildProduceTypeInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildProduceTypeInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildProduceTypeInfoDict) {
				yield return kvp.Value;
			}
		}
		
		private IEnumerable<object> LoadConfigDataGuildPropertiesInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildPropertiesInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildPropertiesInfoDict) {
				yield return kvp.Value;
			}
		}
		
		/// <summary>
		/// Each new enumeration starts a fresh walk of the live dictionary, so it reflects whatever
		/// the singleton holds at that moment.
		/// </summary>
		private IEnumerable<object> LoadConfigDataGuildSentryTargetTrackingLevelInfo() {
			foreach (KeyValuePair<int, ConfigDataGuildSentryTargetTrackingLevelInfo> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildSentryTargetTrackingLevelInfoDict) {
				yield return kvp.Value;
			}
		}
		
		/// <summary>
		/// The return type is IEnumerable&lt;object&gt;, so consumers see the rows only as object
		/// and must cast back to ConfigDataGuildSentryTrackingSceneQuantity to reach their members.
		/// </summary>
		private IEnumerable<object> LoadConfigDataGuildSentryTrackingSceneQuantity() {
			foreach (KeyValuePair<int, ConfigDataGuildSentryTrackingSceneQuantity> kvp in GameFramework.Singleton<ConfigDataLoader>.singleton.m_configDataGuildSentryTrackingSceneQuantityDict) {
				yield return kvp.Value;
			}
		}
}
}
