/*
 * Serves read access to loaded configuration tables, each held as an int-keyed Dictionary, through
 * two getters per table: a keyed lookup that returns the matching entry or null, and a getter that
 * returns the whole dictionary. Every getter first reads its own static DelegateBridge field. When
 * that field is non-null, the call goes to the bridge with this instance (and the key, for
 * lookups), and the bridge's result is returned as is. Only when the field is null does the method
 * read the instance dictionary, so the table fields must be assigned before any call that has no
 * bridge.
 */
using System.Collections.Generic;
using IL;

namespace EllaLio.ConfigData
{
	public partial class ClientConfigDataLoader : EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
	{
		/// <summary>
		/// There is one static bridge slot per getter, shared by every loader instance. A slot left
		/// null keeps the dictionary behaviour. Assigning a slot reroutes that one getter for all
		/// instances at once, because each method reads only its own slot.
		/// </summary>
		private static DelegateBridge __Hotfix_GetAllConfigDataResourceShopItemCategoryInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSailReportEventSetting;
		private static DelegateBridge __Hotfix_GetAllConfigDataSceneCameraAnimationClipInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSceneDropGroupInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSceneInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSceneResInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSceneScreenEffectInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSceneScriptParamInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSceneTypeInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSceneWeaponAmmoReloadInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSecurityLevelInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataSensitiveWords;
		private static DelegateBridge __Hotfix_GetAllConfigDataSheetToFilePathMapTable;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipAbilityLevelInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipAssemblyOptimizingInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipEnergyRecoveryInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipEquipInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipGrowthLineFeatsPoolInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipNamedEffectTypeInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipPreCustomTemplateInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipSuperEquipInfo;
		private static DelegateBridge __Hotfix_GetAllConfigDataShipSuperEquipRunningInfo;
		/// <summary>
		/// The GetAll slots are listed first and the keyed-lookup slots follow. No method depends
		/// on this order, because each getter names its slot directly.
		/// </summary>
		private static DelegateBridge __Hotfix_GetAllConfigDataShipTacticalEquipInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSailReportEventSetting;
		private static DelegateBridge __Hotfix_GetConfigDataSceneCameraAnimationClipInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSceneDropGroupInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSceneInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSceneResInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSceneScreenEffectInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSceneScriptParamInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSceneTypeInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSceneWeaponAmmoReloadInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSecurityLevelInfo;
		private static DelegateBridge __Hotfix_GetConfigDataSensitiveWords;
		private static DelegateBridge __Hotfix_GetConfigDataSheetToFilePathMapTable;
		private static DelegateBridge __Hotfix_GetConfigDataShipAbilityLevelInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipAssemblyOptimizingInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipEnergyRecoveryInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipEquipInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipGrowthLineFeatsPoolInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipNamedEffectTypeInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipPreCustomTemplateInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipSuperEquipInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipSuperEquipRunningInfo;
		private static DelegateBridge __Hotfix_GetConfigDataShipTacticalEquipInfo;
		/// <summary>
		/// Returns the item category table itself, not a copy. Entries a caller adds or removes
		/// through this reference change what every later read of this table sees.
		/// </summary>
		public Dictionary<int, ConfigDataResourceShopItemCategoryInfo> GetAllConfigDataResourceShopItemCategoryInfo()
		{
			// The static field is read once into a local, so the null test and the call use the
			// same delegate. Reading the field twice could see it cleared between the test and the
			// call.
			DelegateBridge bridge = __Hotfix_GetAllConfigDataResourceShopItemCategoryInfo;
			// A null bridge is the usual case and falls through to the instance data below.
			if (bridge != null)
			{
				// The bridge receives this instance, so it can reach the same fields as the
				// fallback path. Its return value, including null, is passed back unchecked.
				return bridge.__Gen_Delegate_Imp790(this);
			}
			// Without a bridge the field is returned directly. If it has never been assigned, the
			// caller gets null rather than an empty table.
			return this.m_ConfigDataResourceShopItemCategoryInfoData;
		}

		/// <summary>
		/// On a missing key this keyed lookup returns null instead of throwing KeyNotFoundException
		/// as the Dictionary indexer would. Every caller must therefore handle null.
		/// </summary>
		public ConfigDataSailReportEventSetting GetConfigDataSailReportEventSetting(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSailReportEventSetting;
			if (bridge != null)
			{
				// The key goes to the bridge without any validation. Any range check is up to
				// whatever the bridge runs.
				return bridge.__Gen_Delegate_Imp791(this, key);
			}
			ConfigDataSailReportEventSetting ret;
			// TryGetValue does one hash lookup and sets ret only on success. For example, with
			// keys 1 and 4 loaded, key 4 returns its entry and key 2 falls through to the null
			// return. Zero and negative keys are looked up like any other int.
			if (this.m_ConfigDataSailReportEventSettingData.TryGetValue(key, out ret))
			{
				return ret;
			}
			// A null result cannot be told apart from a stored null value. If the table maps a key
			// to null, TryGetValue succeeds and the method still returns null.
			return null;
		}

		/// <summary>
		/// Returns the same dictionary that GetConfigDataSailReportEventSetting searches, so the
		/// two agree on contents. That holds only while neither method, or both, has a bridge set,
		/// because each method checks only its own slot.
		/// </summary>
		public Dictionary<int, ConfigDataSailReportEventSetting> GetAllConfigDataSailReportEventSetting()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSailReportEventSetting;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp792(this);
			}
			return this.m_ConfigDataSailReportEventSettingData;
		}

		public ConfigDataSceneCameraAnimationClipInfo GetConfigDataSceneCameraAnimationClipInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSceneCameraAnimationClipInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp793(this, key);
			}
			ConfigDataSceneCameraAnimationClipInfo ret;
			// The lookup never inserts a default entry on a miss, so calling this with unknown
			// keys leaves the table unchanged.
			if (this.m_ConfigDataSceneCameraAnimationClipInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataSceneCameraAnimationClipInfo> GetAllConfigDataSceneCameraAnimationClipInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSceneCameraAnimationClipInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp794(this);
			}
			// Returns the same Dictionary instance on every call while no bridge is set, so
			// reference comparisons between two results hold true.
			return this.m_ConfigDataSceneCameraAnimationClipInfoData;
		}

		public ConfigDataSceneDropGroupInfo GetConfigDataSceneDropGroupInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSceneDropGroupInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp795(this, key);
			}
			ConfigDataSceneDropGroupInfo ret;
			// Drop group entries use the same pattern. A hit returns the stored object itself, so
			// changes a caller makes to its fields show in later lookups of the same key.
			if (this.m_ConfigDataSceneDropGroupInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataSceneDropGroupInfo> GetAllConfigDataSceneDropGroupInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSceneDropGroupInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp796(this);
			}
			return this.m_ConfigDataSceneDropGroupInfoData;
		}

		/// <summary>
		/// Trace for key 10 with the slot null: m_ConfigDataSceneInfoData is searched. If 10 is
		/// present its ConfigDataSceneInfo is returned. If the table holds only keys 1 to 9, null
		/// is returned and no exception is raised.
		/// </summary>
		public ConfigDataSceneInfo GetConfigDataSceneInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSceneInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp797(this, key);
			}
			ConfigDataSceneInfo ret;
			if (this.m_ConfigDataSceneInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Enumerating the returned dictionary while other code adds or removes entries throws
		/// InvalidOperationException, because Dictionary enumerators reject changes made during
		/// enumeration.
		/// </summary>
		public Dictionary<int, ConfigDataSceneInfo> GetAllConfigDataSceneInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSceneInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp798(this);
			}
			return this.m_ConfigDataSceneInfoData;
		}

		public ConfigDataSceneResInfo GetConfigDataSceneResInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSceneResInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp799(this, key);
			}
			ConfigDataSceneResInfo ret;
			// If m_ConfigDataSceneResInfoData is still null and no bridge is set, TryGetValue is
			// called on null and throws NullReferenceException instead of returning null.
			if (this.m_ConfigDataSceneResInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataSceneResInfo> GetAllConfigDataSceneResInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSceneResInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp800(this);
			}
			return this.m_ConfigDataSceneResInfoData;
		}

		public ConfigDataSceneScreenEffectInfo GetConfigDataSceneScreenEffectInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSceneScreenEffectInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp801(this, key);
			}
			ConfigDataSceneScreenEffectInfo ret;
			if (this.m_ConfigDataSceneScreenEffectInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Hands out the live screen effect table. A caller that needs a stable snapshot should
		/// copy it, for example with new Dictionary&lt;int,
		/// ConfigDataSceneScreenEffectInfo&gt;(result).
		/// </summary>
		public Dictionary<int, ConfigDataSceneScreenEffectInfo> GetAllConfigDataSceneScreenEffectInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSceneScreenEffectInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp802(this);
			}
			return this.m_ConfigDataSceneScreenEffectInfoData;
		}

		public ConfigDataSceneScriptParamInfo GetConfigDataSceneScriptParamInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSceneScriptParamInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp803(this, key);
			}
			ConfigDataSceneScriptParamInfo ret;
			if (this.m_ConfigDataSceneScriptParamInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Script parameter entries are returned under the same rules: the reference is shared, and
		/// a bridge, when set, decides the whole result.
		/// </summary>
		public Dictionary<int, ConfigDataSceneScriptParamInfo> GetAllConfigDataSceneScriptParamInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSceneScriptParamInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp804(this);
			}
			return this.m_ConfigDataSceneScriptParamInfoData;
		}

		public ConfigDataSceneTypeInfo GetConfigDataSceneTypeInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSceneTypeInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp805(this, key);
			}
			ConfigDataSceneTypeInfo ret;
			// Scene type lookups go through the default int comparer, so there is exactly one
			// entry per key and no two rows can share one.
			if (this.m_ConfigDataSceneTypeInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataSceneTypeInfo> GetAllConfigDataSceneTypeInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSceneTypeInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp806(this);
			}
			return this.m_ConfigDataSceneTypeInfoData;
		}

		public ConfigDataSceneWeaponAmmoReloadInfo GetConfigDataSceneWeaponAmmoReloadInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSceneWeaponAmmoReloadInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp807(this, key);
			}
			ConfigDataSceneWeaponAmmoReloadInfo ret;
			// Ammo reload entries are fetched by exact key only. Neighbouring keys are never
			// tried, so key 5 missing means null even if keys 4 and 6 exist.
			if (this.m_ConfigDataSceneWeaponAmmoReloadInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataSceneWeaponAmmoReloadInfo> GetAllConfigDataSceneWeaponAmmoReloadInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSceneWeaponAmmoReloadInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp808(this);
			}
			return this.m_ConfigDataSceneWeaponAmmoReloadInfoData;
		}

		public ConfigDataSecurityLevelInfo GetConfigDataSecurityLevelInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSecurityLevelInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp809(this, key);
			}
			ConfigDataSecurityLevelInfo ret;
			// Security level entries follow the same contract. A hit costs a single hash probe
			// whatever the table size.
			if (this.m_ConfigDataSecurityLevelInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataSecurityLevelInfo> GetAllConfigDataSecurityLevelInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSecurityLevelInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp810(this);
			}
			return this.m_ConfigDataSecurityLevelInfoData;
		}

		/// <summary>
		/// Sensitive word rows are fetched by int key like every other table here. The getter does
		/// no text handling of its own.
		/// </summary>
		public ConfigDataSensitiveWords GetConfigDataSensitiveWords(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSensitiveWords;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp811(this, key);
			}
			ConfigDataSensitiveWords ret;
			if (this.m_ConfigDataSensitiveWordsData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataSensitiveWords> GetAllConfigDataSensitiveWords()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSensitiveWords;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp812(this);
			}
			// The returned dictionary holds every sensitive word row keyed by its int id. Callers
			// that need to scan all rows iterate this rather than calling the keyed getter in a
			// loop.
			return this.m_ConfigDataSensitiveWordsData;
		}

		/// <summary>
		/// The sheet-to-file-path rows are handled the same way as the other tables: an int key,
		/// one bridge slot, and null on a miss.
		/// </summary>
		public ConfigDataSheetToFilePathMapTable GetConfigDataSheetToFilePathMapTable(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataSheetToFilePathMapTable;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp813(this, key);
			}
			ConfigDataSheetToFilePathMapTable ret;
			if (this.m_ConfigDataSheetToFilePathMapTableData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataSheetToFilePathMapTable> GetAllConfigDataSheetToFilePathMapTable()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataSheetToFilePathMapTable;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp814(this);
			}
			return this.m_ConfigDataSheetToFilePathMapTableData;
		}

		public ConfigDataShipAbilityLevelInfo GetConfigDataShipAbilityLevelInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipAbilityLevelInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp815(this, key);
			}
			ConfigDataShipAbilityLevelInfo ret;
			// Ability level entries are keyed by whatever int the table assigns. The getter adds
			// no offset or clamping, so key 0 is only found if a row with key 0 was loaded.
			if (this.m_ConfigDataShipAbilityLevelInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipAbilityLevelInfo> GetAllConfigDataShipAbilityLevelInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipAbilityLevelInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp816(this);
			}
			// Dictionary allows many readers at once only while nothing writes to it. Callers
			// sharing this table across threads must keep writers out during reads.
			return this.m_ConfigDataShipAbilityLevelInfoData;
		}

		public ConfigDataShipAssemblyOptimizingInfo GetConfigDataShipAssemblyOptimizingInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipAssemblyOptimizingInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp817(this, key);
			}
			ConfigDataShipAssemblyOptimizingInfo ret;
			if (this.m_ConfigDataShipAssemblyOptimizingInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipAssemblyOptimizingInfo> GetAllConfigDataShipAssemblyOptimizingInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipAssemblyOptimizingInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp818(this);
			}
			// Returns the assembly optimizing table by reference. Clearing it empties the table
			// for every later caller of either getter on this instance.
			return this.m_ConfigDataShipAssemblyOptimizingInfoData;
		}

		public ConfigDataShipEnergyRecoveryInfo GetConfigDataShipEnergyRecoveryInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipEnergyRecoveryInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp819(this, key);
			}
			ConfigDataShipEnergyRecoveryInfo ret;
			// Energy recovery lookups return the stored object, so two calls with the same key
			// yield the same instance.
			if (this.m_ConfigDataShipEnergyRecoveryInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipEnergyRecoveryInfo> GetAllConfigDataShipEnergyRecoveryInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipEnergyRecoveryInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp820(this);
			}
			return this.m_ConfigDataShipEnergyRecoveryInfoData;
		}

		public ConfigDataShipEquipInfo GetConfigDataShipEquipInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipEquipInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp821(this, key);
			}
			ConfigDataShipEquipInfo ret;
			// Equip entries use the shared pattern. If the field is null and no bridge is set,
			// this call throws NullReferenceException instead of returning null.
			if (this.m_ConfigDataShipEquipInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipEquipInfo> GetAllConfigDataShipEquipInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipEquipInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp822(this);
			}
			return this.m_ConfigDataShipEquipInfoData;
		}

		public ConfigDataShipGrowthLineFeatsPoolInfo GetConfigDataShipGrowthLineFeatsPoolInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipGrowthLineFeatsPoolInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp823(this, key);
			}
			ConfigDataShipGrowthLineFeatsPoolInfo ret;
			// Growth line feats pool lookups treat each int key independently; nothing is grouped
			// or merged across keys.
			if (this.m_ConfigDataShipGrowthLineFeatsPoolInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipGrowthLineFeatsPoolInfo> GetAllConfigDataShipGrowthLineFeatsPoolInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipGrowthLineFeatsPoolInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp824(this);
			}
			return this.m_ConfigDataShipGrowthLineFeatsPoolInfoData;
		}

		public ConfigDataShipNamedEffectTypeInfo GetConfigDataShipNamedEffectTypeInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipNamedEffectTypeInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp825(this, key);
			}
			ConfigDataShipNamedEffectTypeInfo ret;
			// Named effect type entries follow the same rules. A null return means the key is
			// absent or maps to null.
			if (this.m_ConfigDataShipNamedEffectTypeInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipNamedEffectTypeInfo> GetAllConfigDataShipNamedEffectTypeInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipNamedEffectTypeInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp826(this);
			}
			return this.m_ConfigDataShipNamedEffectTypeInfoData;
		}

		public ConfigDataShipPreCustomTemplateInfo GetConfigDataShipPreCustomTemplateInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipPreCustomTemplateInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp827(this, key);
			}
			ConfigDataShipPreCustomTemplateInfo ret;
			// Pre-custom template lookups hand back the stored template object itself, so callers
			// that modify it should work on their own copy.
			if (this.m_ConfigDataShipPreCustomTemplateInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipPreCustomTemplateInfo> GetAllConfigDataShipPreCustomTemplateInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipPreCustomTemplateInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp828(this);
			}
			return this.m_ConfigDataShipPreCustomTemplateInfoData;
		}

		public ConfigDataShipSuperEquipInfo GetConfigDataShipSuperEquipInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipSuperEquipInfo;
			if (bridge != null)
			{
				// When set, this bridge fully replaces the lookup. Its result is returned even if
				// the table holds a different entry for the key.
				return bridge.__Gen_Delegate_Imp829(this, key);
			}
			ConfigDataShipSuperEquipInfo ret;
			if (this.m_ConfigDataShipSuperEquipInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipSuperEquipInfo> GetAllConfigDataShipSuperEquipInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipSuperEquipInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp830(this);
			}
			// The super equip table is returned by reference, so the running-info table below is a
			// separate dictionary and changes to one do not touch the other.
			return this.m_ConfigDataShipSuperEquipInfoData;
		}

		public ConfigDataShipSuperEquipRunningInfo GetConfigDataShipSuperEquipRunningInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipSuperEquipRunningInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp831(this, key);
			}
			ConfigDataShipSuperEquipRunningInfo ret;
			// Running info rows are looked up by the same int key scheme. Key 0 is found only if a
			// row with key 0 was loaded.
			if (this.m_ConfigDataShipSuperEquipRunningInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipSuperEquipRunningInfo> GetAllConfigDataShipSuperEquipRunningInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipSuperEquipRunningInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp832(this);
			}
			return this.m_ConfigDataShipSuperEquipRunningInfoData;
		}

		public ConfigDataShipTacticalEquipInfo GetConfigDataShipTacticalEquipInfo(int key)
		{
			DelegateBridge bridge = __Hotfix_GetConfigDataShipTacticalEquipInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp833(this, key);
			}
			ConfigDataShipTacticalEquipInfo ret;
			// Tactical equip lookups share the null-on-miss contract. For example, if keys 100 and
			// 101 are loaded, key 102 returns null.
			if (this.m_ConfigDataShipTacticalEquipInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataShipTacticalEquipInfo> GetAllConfigDataShipTacticalEquipInfo()
		{
			DelegateBridge bridge = __Hotfix_GetAllConfigDataShipTacticalEquipInfo;
			if (bridge != null)
			{
				return bridge.__Gen_Delegate_Imp834(this);
			}
			// Returns the tactical equip dictionary itself, so adding a row here makes it visible
			// to GetConfigDataShipTacticalEquipInfo on this instance.
			return this.m_ConfigDataShipTacticalEquipInfoData;
		}
	}
}
