/*
 * Gives read access to several int-keyed tables of configuration records held by the loader, with
 * one group of accessors per record type. Each group reads a single dictionary field. A lookup by
 * key returns null when the key is absent. A getter hands out that same dictionary object, and an
 * iterator lazily yields its values as untyped objects. Nothing here fills or changes the tables,
 * so every accessor only sees what has been stored in the fields when it runs.
 */
using System.Collections.Generic;
using System.Collections;


namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : EllaLio.ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
		/// <summary>
		/// Looks up one record by its integer id. Because the key is an int, the lookup can never
		/// throw for a null key. An id that is not in the table gives null rather than an
		/// exception, so callers must check the result before using it.
		/// </summary>
		public ConfigDataDelegateMineralSignalDifficultInfo GetConfigDataDelegateMineralSignalDifficultInfo(int key)
		{
			ConfigDataDelegateMineralSignalDifficultInfo ret;
			// TryGetValue does a single hash lookup and leaves ret at its default of null on a
			// miss, so the miss branch returns the same null that ret already holds.
			if(m_ConfigDataDelegateMineralSignalDifficultInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Returns the loader's own dictionary instance, not a copy. Anything a caller adds,
		/// removes or replaces in it changes what every later lookup and enumeration in this group
		/// sees.
		/// </summary>
		public Dictionary<int, ConfigDataDelegateMineralSignalDifficultInfo> GetAllConfigDataDelegateMineralSignalDifficultInfo()
		{
			return m_ConfigDataDelegateMineralSignalDifficultInfoData;
		}
		
		/// <summary>
		/// Iterator method: none of its body runs until the caller starts enumerating. Each new
		/// enumeration walks the dictionary as it is at that moment, so it never holds a snapshot.
		/// </summary>
		public IEnumerable GetAllConfigDataDelegateMineralSignalDifficultInfoEx()
		{
            // If the same dictionary is changed while this loop is suspended between yields, for
            // example through the getter above, the next step throws InvalidOperationException, as
            // Dictionary enumerators do.
            foreach(var i in m_ConfigDataDelegateMineralSignalDifficultInfoData)
            {
                // Only the value of each pair is yielded, typed as object through the non-generic
                // IEnumerable, so callers must cast each item back. An empty table yields nothing
                // at all.
                yield return i.Value;
            }
		}
		
		
		/// <summary>
		/// Same lookup pattern as above for ConfigDataDelegateSignalLevelLimit: any id not present
		/// in its table returns null, and nothing is logged or thrown.
		/// </summary>
		public ConfigDataDelegateSignalLevelLimit GetConfigDataDelegateSignalLevelLimit(int key)
		{
			ConfigDataDelegateSignalLevelLimit ret;
			// Example: if the table holds ids 1 and 2, key 3 misses, ret stays null and the method
			// returns null.
			if(m_ConfigDataDelegateSignalLevelLimitData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Callers iterating this shared dictionary directly must not modify it in the same loop,
		/// or Dictionary throws on the next step.
		/// </summary>
		public Dictionary<int, ConfigDataDelegateSignalLevelLimit> GetAllConfigDataDelegateSignalLevelLimit()
		{
			return m_ConfigDataDelegateSignalLevelLimitData;
		}
		
		public IEnumerable GetAllConfigDataDelegateSignalLevelLimitEx()
		{
            // Values come out in the dictionary's enumeration order, which is not defined to
            // follow key order. A caller that needs records sorted by id has to sort them itself.
            foreach(var i in m_ConfigDataDelegateSignalLevelLimitData)
            {
                yield return i.Value;
            }
		}
		
		
		/// <summary>
		/// Returns the stored record object itself. Any change a caller makes to its members is
		/// seen by every other caller that fetches the same id.
		/// </summary>
		public ConfigDataDelegateTransportSignalDifficultInfo GetConfigDataDelegateTransportSignalDifficultInfo(int key)
		{
			ConfigDataDelegateTransportSignalDifficultInfo ret;
			if(m_ConfigDataDelegateTransportSignalDifficultInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Same shared-instance rule as the other getters: clearing this dictionary would make
		/// later lookups for this type return null.
		/// </summary>
		public Dictionary<int, ConfigDataDelegateTransportSignalDifficultInfo> GetAllConfigDataDelegateTransportSignalDifficultInfo()
		{
			return m_ConfigDataDelegateTransportSignalDifficultInfoData;
		}
		
		public IEnumerable GetAllConfigDataDelegateTransportSignalDifficultInfoEx()
		{
            foreach(var i in m_ConfigDataDelegateTransportSignalDifficultInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		/// <summary>
		/// Keys are unique within a dictionary, so each id maps to at most one
		/// ConfigDataDevelopmentFilterInfo record, and a lookup never has to choose between
		/// duplicates.
		/// </summary>
		public ConfigDataDevelopmentFilterInfo GetConfigDataDevelopmentFilterInfo(int key)
		{
			ConfigDataDevelopmentFilterInfo ret;
			if(m_ConfigDataDevelopmentFilterInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDevelopmentFilterInfo> GetAllConfigDataDevelopmentFilterInfo()
		{
			return m_ConfigDataDevelopmentFilterInfoData;
		}
		
		/// <summary>
		/// Lazy enumeration: a caller that stops early, for example after finding the first match,
		/// leaves the remaining entries unvisited.
		/// </summary>
		public IEnumerable GetAllConfigDataDevelopmentFilterInfoEx()
		{
            foreach(var i in m_ConfigDataDevelopmentFilterInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataDevelopmentNodeDescInfo GetConfigDataDevelopmentNodeDescInfo(int key)
		{
			ConfigDataDevelopmentNodeDescInfo ret;
			if(m_ConfigDataDevelopmentNodeDescInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDevelopmentNodeDescInfo> GetAllConfigDataDevelopmentNodeDescInfo()
		{
			return m_ConfigDataDevelopmentNodeDescInfoData;
		}
		
		public IEnumerable GetAllConfigDataDevelopmentNodeDescInfoEx()
		{
            foreach(var i in m_ConfigDataDevelopmentNodeDescInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataDevelopmentProjectInfo GetConfigDataDevelopmentProjectInfo(int key)
		{
			ConfigDataDevelopmentProjectInfo ret;
			// TryGetValue is used instead of the indexer because the indexer throws
			// KeyNotFoundException for a missing id, while this accessor turns that case into a
			// null return.
			if(m_ConfigDataDevelopmentProjectInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDevelopmentProjectInfo> GetAllConfigDataDevelopmentProjectInfo()
		{
			return m_ConfigDataDevelopmentProjectInfoData;
		}
		
		public IEnumerable GetAllConfigDataDevelopmentProjectInfoEx()
		{
            foreach(var i in m_ConfigDataDevelopmentProjectInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataDeviceSetting GetConfigDataDeviceSetting(int key)
		{
			ConfigDataDeviceSetting ret;
			// A key of zero or a negative number is an ordinary dictionary key here. It is found
			// only if a record was stored under exactly that value.
			if(m_ConfigDataDeviceSettingData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDeviceSetting> GetAllConfigDataDeviceSetting()
		{
			return m_ConfigDataDeviceSettingData;
		}
		
		public IEnumerable GetAllConfigDataDeviceSettingEx()
		{
            foreach(var i in m_ConfigDataDeviceSettingData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataDeviceSystemInfo GetConfigDataDeviceSystemInfo(int key)
		{
			ConfigDataDeviceSystemInfo ret;
			if(m_ConfigDataDeviceSystemInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDeviceSystemInfo> GetAllConfigDataDeviceSystemInfo()
		{
			return m_ConfigDataDeviceSystemInfoData;
		}
		
		/// <summary>
		/// Each call returns a new enumerator, so two independent loops over this method can run
		/// side by side without sharing position.
		/// </summary>
		public IEnumerable GetAllConfigDataDeviceSystemInfoEx()
		{
            foreach(var i in m_ConfigDataDeviceSystemInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataDialogInfo GetConfigDataDialogInfo(int key)
		{
			ConfigDataDialogInfo ret;
			if(m_ConfigDataDialogInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDialogInfo> GetAllConfigDataDialogInfo()
		{
			return m_ConfigDataDialogInfoData;
		}
		
		public IEnumerable GetAllConfigDataDialogInfoEx()
		{
            foreach(var i in m_ConfigDataDialogInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataDrivingLicenseInfo GetConfigDataDrivingLicenseInfo(int key)
		{
			ConfigDataDrivingLicenseInfo ret;
			// Lookup cost does not grow with table size: it is one hash probe whether the table
			// holds ten records or ten thousand.
			if(m_ConfigDataDrivingLicenseInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDrivingLicenseInfo> GetAllConfigDataDrivingLicenseInfo()
		{
			return m_ConfigDataDrivingLicenseInfoData;
		}
		
		public IEnumerable GetAllConfigDataDrivingLicenseInfoEx()
		{
            foreach(var i in m_ConfigDataDrivingLicenseInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataDroneInfo GetConfigDataDroneInfo(int key)
		{
			ConfigDataDroneInfo ret;
			if(m_ConfigDataDroneInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDroneInfo> GetAllConfigDataDroneInfo()
		{
			return m_ConfigDataDroneInfoData;
		}
		
		public IEnumerable GetAllConfigDataDroneInfoEx()
		{
            foreach(var i in m_ConfigDataDroneInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataDynamicSceneLocationInfo GetConfigDataDynamicSceneLocationInfo(int key)
		{
			ConfigDataDynamicSceneLocationInfo ret;
			if(m_ConfigDataDynamicSceneLocationInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataDynamicSceneLocationInfo> GetAllConfigDataDynamicSceneLocationInfo()
		{
			return m_ConfigDataDynamicSceneLocationInfoData;
		}
		
		public IEnumerable GetAllConfigDataDynamicSceneLocationInfoEx()
		{
            foreach(var i in m_ConfigDataDynamicSceneLocationInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataElecDamageResistInfo GetConfigDataElecDamageResistInfo(int key)
		{
			ConfigDataElecDamageResistInfo ret;
			if(m_ConfigDataElecDamageResistInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataElecDamageResistInfo> GetAllConfigDataElecDamageResistInfo()
		{
			return m_ConfigDataElecDamageResistInfoData;
		}
		
		/// <summary>
		/// The values are yielded as references to the stored records, so changes made through them
		/// during enumeration are visible to later lookups of the same id.
		/// </summary>
		public IEnumerable GetAllConfigDataElecDamageResistInfoEx()
		{
            foreach(var i in m_ConfigDataElecDamageResistInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataEquipCategoryInfo GetConfigDataEquipCategoryInfo(int key)
		{
			ConfigDataEquipCategoryInfo ret;
			if(m_ConfigDataEquipCategoryInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataEquipCategoryInfo> GetAllConfigDataEquipCategoryInfo()
		{
			return m_ConfigDataEquipCategoryInfoData;
		}
		
		public IEnumerable GetAllConfigDataEquipCategoryInfoEx()
		{
            foreach(var i in m_ConfigDataEquipCategoryInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataEquipEffectVirtualBufInfo GetConfigDataEquipEffectVirtualBufInfo(int key)
		{
			ConfigDataEquipEffectVirtualBufInfo ret;
			if(m_ConfigDataEquipEffectVirtualBufInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataEquipEffectVirtualBufInfo> GetAllConfigDataEquipEffectVirtualBufInfo()
		{
			return m_ConfigDataEquipEffectVirtualBufInfoData;
		}
		
		public IEnumerable GetAllConfigDataEquipEffectVirtualBufInfoEx()
		{
            foreach(var i in m_ConfigDataEquipEffectVirtualBufInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataEquipLaunchLimitInfo GetConfigDataEquipLaunchLimitInfo(int key)
		{
			ConfigDataEquipLaunchLimitInfo ret;
			if(m_ConfigDataEquipLaunchLimitInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataEquipLaunchLimitInfo> GetAllConfigDataEquipLaunchLimitInfo()
		{
			return m_ConfigDataEquipLaunchLimitInfoData;
		}
		
		public IEnumerable GetAllConfigDataEquipLaunchLimitInfoEx()
		{
            foreach(var i in m_ConfigDataEquipLaunchLimitInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataEquipLimitInfo GetConfigDataEquipLimitInfo(int key)
		{
			ConfigDataEquipLimitInfo ret;
			if(m_ConfigDataEquipLimitInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataEquipLimitInfo> GetAllConfigDataEquipLimitInfo()
		{
			return m_ConfigDataEquipLimitInfoData;
		}
		
		public IEnumerable GetAllConfigDataEquipLimitInfoEx()
		{
            foreach(var i in m_ConfigDataEquipLimitInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataEquipShipLimitInfo GetConfigDataEquipShipLimitInfo(int key)
		{
			ConfigDataEquipShipLimitInfo ret;
			if(m_ConfigDataEquipShipLimitInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataEquipShipLimitInfo> GetAllConfigDataEquipShipLimitInfo()
		{
			return m_ConfigDataEquipShipLimitInfoData;
		}
		
		public IEnumerable GetAllConfigDataEquipShipLimitInfoEx()
		{
            foreach(var i in m_ConfigDataEquipShipLimitInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataErrorCodeTip GetConfigDataErrorCodeTip(int key)
		{
			ConfigDataErrorCodeTip ret;
			// Like every lookup here, a miss returns null, so a caller that formats the result
			// must check for null before reading any member.
			if(m_ConfigDataErrorCodeTipData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataErrorCodeTip> GetAllConfigDataErrorCodeTip()
		{
			return m_ConfigDataErrorCodeTipData;
		}
		
		public IEnumerable GetAllConfigDataErrorCodeTipEx()
		{
            foreach(var i in m_ConfigDataErrorCodeTipData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataExploreTicketInfo GetConfigDataExploreTicketInfo(int key)
		{
			ConfigDataExploreTicketInfo ret;
			if(m_ConfigDataExploreTicketInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataExploreTicketInfo> GetAllConfigDataExploreTicketInfo()
		{
			return m_ConfigDataExploreTicketInfoData;
		}
		
		public IEnumerable GetAllConfigDataExploreTicketInfoEx()
		{
            foreach(var i in m_ConfigDataExploreTicketInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataFactionCreditLevelInfo GetConfigDataFactionCreditLevelInfo(int key)
		{
			ConfigDataFactionCreditLevelInfo ret;
			// Same hit-or-null behaviour as the other lookups. Example: if the table is empty,
			// every key misses and the method returns null.
			if(m_ConfigDataFactionCreditLevelInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataFactionCreditLevelInfo> GetAllConfigDataFactionCreditLevelInfo()
		{
			return m_ConfigDataFactionCreditLevelInfoData;
		}
		
		public IEnumerable GetAllConfigDataFactionCreditLevelInfoEx()
		{
            foreach(var i in m_ConfigDataFactionCreditLevelInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		public ConfigDataFactionCreditLevelRewardInfo GetConfigDataFactionCreditLevelRewardInfo(int key)
		{
			ConfigDataFactionCreditLevelRewardInfo ret;
			if(m_ConfigDataFactionCreditLevelRewardInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		public Dictionary<int, ConfigDataFactionCreditLevelRewardInfo> GetAllConfigDataFactionCreditLevelRewardInfo()
		{
			return m_ConfigDataFactionCreditLevelRewardInfoData;
		}
		
		public IEnumerable GetAllConfigDataFactionCreditLevelRewardInfoEx()
		{
            foreach(var i in m_ConfigDataFactionCreditLevelRewardInfoData)
            {
                yield return i.Value;
            }
		}
		
		
		/// <summary>
		/// Final lookup in this group: the same TryGetValue-or-null path as the others, reading its
		/// own dictionary field.
		/// </summary>
		public ConfigDataFactionCreditModifyRelativeInfo GetConfigDataFactionCreditModifyRelativeInfo(int key)
		{
			ConfigDataFactionCreditModifyRelativeInfo ret;
			if(m_ConfigDataFactionCreditModifyRelativeInfoData.TryGetValue(key, out ret))
			{
				return ret;
			}
			return null;
		}

		/// <summary>
		/// Hands out the live dictionary for this record type. Code that walks all entries can
		/// enumerate it directly and read the typed values without casting.
		/// </summary>
		public Dictionary<int, ConfigDataFactionCreditModifyRelativeInfo> GetAllConfigDataFactionCreditModifyRelativeInfo()
		{
			return m_ConfigDataFactionCreditModifyRelativeInfoData;
		}
		
    }
}
