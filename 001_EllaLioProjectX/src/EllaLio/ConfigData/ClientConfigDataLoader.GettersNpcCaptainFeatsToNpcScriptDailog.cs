/*
 * Gives read access to a series of NPC configuration tables, each held in two fields: a dictionary
 * from int key to record, and a loader object. Most tables get three accessors built on those
 * fields. Keyed getters look the key up in the dictionary and return null when it is absent.
 * GetAll accessors return the dictionary field itself, not a copy. The Ex accessors are lazy
 * iterators that walk the loader by 1-based index up to its record count. None of the methods
 * fills either field, so each sees whatever the fields hold at the time of the call or
 * enumeration.
 */
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
   public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {      
        	/// <summary>
        	/// Because this body uses yield return, calling the method runs none of it. The loop
        	/// starts only when the result is enumerated, and it restarts from index 1 on every new
        	/// enumeration. The return type is the non-generic IEnumerable, so items come out typed
        	/// as object. A foreach with a typed loop variable casts each item and throws
        	/// InvalidCastException if an item is of another type.
        	/// </summary>
        	public System.Collections.IEnumerable GetAllConfigDataNpcCaptainFeatsInfoEx()
		{
			// Indexes are 1-based and the bound is inclusive. If GetRecordsNum returns 3, i takes
			// 1, 2 and 3, and three records are yielded. If it returns 0, the test 1 <= 0 fails at
			// once and the sequence is empty. GetRecordsNum is called again at each test, so the
			// bound is read fresh on every step.
			for(int i = 1; i <= m_ConfigDataNpcCaptainFeatsInfoLoader.GetRecordsNum(); ++i)
			{
				// Each value is yielded exactly as GetDataByIndex returns it, with no null check
				// or filtering. Order follows the index, unlike enumerating the dictionary from a
				// GetAll accessor, whose order Dictionary does not specify.
				yield return m_ConfigDataNpcCaptainFeatsInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// The lookup goes only through the dictionary field, never the loader, so finding a record
		/// by index in an Ex iterator does not mean this getter finds it by key.
		/// </summary>
		public ConfigDataNpcCaptainFeatsLevelInfo GetConfigDataNpcCaptainFeatsLevelInfo(int key)
        {
            ConfigDataNpcCaptainFeatsLevelInfo data = null;
            // TryGetValue does not throw on a missing key. For a key such as 1005 with no entry,
            // it returns false, leaves data at null, and control falls through to return null. An
            // int key cannot be null, so there is no null-key case to handle.
            if (m_ConfigDataNpcCaptainFeatsLevelInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			// A missing key gives null rather than an exception. Every keyed getter in this file
			// follows that rule, so callers must check the result before dereferencing it.
			return null;
        }

		/// <summary>
		/// Returns the live dictionary field, which callers then share with the keyed getter above.
		/// Removing or replacing an entry through this reference changes what
		/// GetConfigDataNpcCaptainFeatsLevelInfo returns afterwards. Changing the dictionary while
		/// another caller is enumerating it makes that enumeration throw InvalidOperationException.
		/// </summary>
		public Dictionary<int, ConfigDataNpcCaptainFeatsLevelInfo> GetAllConfigDataNpcCaptainFeatsLevelInfo()
        {
            return m_ConfigDataNpcCaptainFeatsLevelInfoData;
        }


    	/// <summary>
    	/// Uses the same deferred 1-based walk as the first iterator, but over the level-info
    	/// loader. It reads the loader field rather than the dictionary that GetAll returns.
    	/// </summary>
    	public System.Collections.IEnumerable GetAllConfigDataNpcCaptainFeatsLevelInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcCaptainFeatsLevelInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcCaptainFeatsLevelInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// A hit returns the stored reference itself, not a copy. Any change a caller makes to the
		/// returned object is seen by later lookups of the same key and by the GetAll dictionary.
		/// </summary>
		public ConfigDataNpcCaptainGrowthInfo GetConfigDataNpcCaptainGrowthInfo(int key)
        {
            ConfigDataNpcCaptainGrowthInfo data = null;
            if (m_ConfigDataNpcCaptainGrowthInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		/// <summary>
		/// The result is the field's own reference, so it is null only if the field itself holds
		/// null. The method never builds an empty collection in its place.
		/// </summary>
		public Dictionary<int, ConfigDataNpcCaptainGrowthInfo> GetAllConfigDataNpcCaptainGrowthInfo()
        {
            return m_ConfigDataNpcCaptainGrowthInfoData;
        }


    	/// <summary>
    	/// Each call to an iterator method allocates a new enumerator object. A caller that needs
    	/// the records repeatedly can reuse the GetAll dictionary instead, if key order does not
    	/// matter.
    	/// </summary>
    	public System.Collections.IEnumerable GetAllConfigDataNpcCaptainGrowthInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcCaptainGrowthInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcCaptainGrowthInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// A keyed lookup costs one hash probe and allocates nothing, so it can be called
		/// repeatedly without creating garbage.
		/// </summary>
		public ConfigDataNpcCaptainLevelInfo GetConfigDataNpcCaptainLevelInfo(int key)
        {
            ConfigDataNpcCaptainLevelInfo data = null;
            if (m_ConfigDataNpcCaptainLevelInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcCaptainLevelInfo> GetAllConfigDataNpcCaptainLevelInfo()
        {
            return m_ConfigDataNpcCaptainLevelInfoData;
        }


    	/// <summary>
    	/// An exception thrown by GetRecordsNum or GetDataByIndex surfaces inside the caller's
    	/// foreach, not at this call, because execution is deferred.
    	/// </summary>
    	public System.Collections.IEnumerable GetAllConfigDataNpcCaptainLevelInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcCaptainLevelInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcCaptainLevelInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// Uses the same null-on-miss contract. The key is passed straight to the dictionary with
		/// no range check, so zero or negative keys simply miss unless an entry with that key
		/// exists.
		/// </summary>
		public ConfigDataNpcCaptainShipCompInfo GetConfigDataNpcCaptainShipCompInfo(int key)
        {
            ConfigDataNpcCaptainShipCompInfo data = null;
            if (m_ConfigDataNpcCaptainShipCompInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcCaptainShipCompInfo> GetAllConfigDataNpcCaptainShipCompInfo()
        {
            return m_ConfigDataNpcCaptainShipCompInfoData;
        }


    	/// <summary>
    	/// Calling MoveNext on the returned enumerator advances i by one. A caller that stops
    	/// enumerating early never requests the remaining indexes from the loader.
    	/// </summary>
    	public System.Collections.IEnumerable GetAllConfigDataNpcCaptainShipCompInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcCaptainShipCompInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcCaptainShipCompInfoLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcCaptainShipGrowthInfo GetConfigDataNpcCaptainShipGrowthInfo(int key)
        {
            ConfigDataNpcCaptainShipGrowthInfo data = null;
            if (m_ConfigDataNpcCaptainShipGrowthInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcCaptainShipGrowthInfo> GetAllConfigDataNpcCaptainShipGrowthInfo()
        {
            return m_ConfigDataNpcCaptainShipGrowthInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcCaptainShipGrowthInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcCaptainShipGrowthInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcCaptainShipGrowthInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// Returns the stored entry for the key, or null when the dictionary has none.
		/// </summary>
		public ConfigDataNpcCaptainShipGrowthLineInfo GetConfigDataNpcCaptainShipGrowthLineInfo(int key)
        {
            ConfigDataNpcCaptainShipGrowthLineInfo data = null;
            if (m_ConfigDataNpcCaptainShipGrowthLineInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcCaptainShipGrowthLineInfo> GetAllConfigDataNpcCaptainShipGrowthLineInfo()
        {
            return m_ConfigDataNpcCaptainShipGrowthLineInfoData;
        }


    	/// <summary>
    	/// For a loader reporting 2 records, this yields GetDataByIndex(1), then GetDataByIndex(2),
    	/// and then ends, because the test 3 &lt;= 2 is false.
    	/// </summary>
    	public System.Collections.IEnumerable GetAllConfigDataNpcCaptainShipGrowthLineInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcCaptainShipGrowthLineInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcCaptainShipGrowthLineInfoLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcCaptainShipInfo GetConfigDataNpcCaptainShipInfo(int key)
        {
            ConfigDataNpcCaptainShipInfo data = null;
            if (m_ConfigDataNpcCaptainShipInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		/// <summary>
		/// Callers that only read should not modify this shared dictionary, since every later keyed
		/// lookup reads the same instance.
		/// </summary>
		public Dictionary<int, ConfigDataNpcCaptainShipInfo> GetAllConfigDataNpcCaptainShipInfo()
        {
            return m_ConfigDataNpcCaptainShipInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcCaptainShipInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcCaptainShipInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcCaptainShipInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// Uses the same pattern as the captain tables above: a hit returns the stored reference,
		/// and a miss returns null.
		/// </summary>
		public ConfigDataNpcChatGroupInfo GetConfigDataNpcChatGroupInfo(int key)
        {
            ConfigDataNpcChatGroupInfo data = null;
            if (m_ConfigDataNpcChatGroupInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcChatGroupInfo> GetAllConfigDataNpcChatGroupInfo()
        {
            return m_ConfigDataNpcChatGroupInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcChatGroupInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcChatGroupInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcChatGroupInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// Looks up a single first-name pool by its int key. The pool object comes back as stored,
		/// and null comes back on a miss.
		/// </summary>
		public ConfigDataNpcFirstNamePool GetConfigDataNpcFirstNamePool(int key)
        {
            ConfigDataNpcFirstNamePool data = null;
            if (m_ConfigDataNpcFirstNamePoolData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcFirstNamePool> GetAllConfigDataNpcFirstNamePool()
        {
            return m_ConfigDataNpcFirstNamePoolData;
        }


    	/// <summary>
    	/// The items are typed as object, so a caller that needs a ConfigDataNpcFirstNamePool must
    	/// cast each one. A wrong cast fails at the point of the cast, not here.
    	/// </summary>
    	public System.Collections.IEnumerable GetAllConfigDataNpcFirstNamePoolEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcFirstNamePoolLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcFirstNamePoolLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcGuildInfo GetConfigDataNpcGuildInfo(int key)
        {
            ConfigDataNpcGuildInfo data = null;
            if (m_ConfigDataNpcGuildInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcGuildInfo> GetAllConfigDataNpcGuildInfo()
        {
            return m_ConfigDataNpcGuildInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcGuildInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcGuildInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcGuildInfoLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcInteractionTemplate GetConfigDataNpcInteractionTemplate(int key)
        {
            ConfigDataNpcInteractionTemplate data = null;
            if (m_ConfigDataNpcInteractionTemplateData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcInteractionTemplate> GetAllConfigDataNpcInteractionTemplate()
        {
            return m_ConfigDataNpcInteractionTemplateData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcInteractionTemplateEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcInteractionTemplateLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcInteractionTemplateLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// An absent key returns null without logging or throwing, so a caller cannot tell a
		/// missing entry from an entry whose stored value is null.
		/// </summary>
		public ConfigDataNpcInvadeAllianceName GetConfigDataNpcInvadeAllianceName(int key)
        {
            ConfigDataNpcInvadeAllianceName data = null;
            if (m_ConfigDataNpcInvadeAllianceNameData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcInvadeAllianceName> GetAllConfigDataNpcInvadeAllianceName()
        {
            return m_ConfigDataNpcInvadeAllianceNameData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcInvadeAllianceNameEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcInvadeAllianceNameLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcInvadeAllianceNameLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcInvadeTemplateInfo GetConfigDataNpcInvadeTemplateInfo(int key)
        {
            ConfigDataNpcInvadeTemplateInfo data = null;
            if (m_ConfigDataNpcInvadeTemplateInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcInvadeTemplateInfo> GetAllConfigDataNpcInvadeTemplateInfo()
        {
            return m_ConfigDataNpcInvadeTemplateInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcInvadeTemplateInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcInvadeTemplateInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcInvadeTemplateInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// The last-name pool lookup works exactly like the first-name pool lookup above, but reads
		/// its own dictionary field.
		/// </summary>
		public ConfigDataNpcLastNamePool GetConfigDataNpcLastNamePool(int key)
        {
            ConfigDataNpcLastNamePool data = null;
            if (m_ConfigDataNpcLastNamePoolData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcLastNamePool> GetAllConfigDataNpcLastNamePool()
        {
            return m_ConfigDataNpcLastNamePoolData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcLastNamePoolEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcLastNamePoolLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcLastNamePoolLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// The monster table uses the same keyed lookup. Repeated calls with the same key return
		/// the same reference while the dictionary entry is unchanged.
		/// </summary>
		public ConfigDataNpcMonsterInfo GetConfigDataNpcMonsterInfo(int key)
        {
            ConfigDataNpcMonsterInfo data = null;
            if (m_ConfigDataNpcMonsterInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcMonsterInfo> GetAllConfigDataNpcMonsterInfo()
        {
            return m_ConfigDataNpcMonsterInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcMonsterInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcMonsterInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcMonsterInfoLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcMonsterLevelBufInfo GetConfigDataNpcMonsterLevelBufInfo(int key)
        {
            ConfigDataNpcMonsterLevelBufInfo data = null;
            if (m_ConfigDataNpcMonsterLevelBufInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcMonsterLevelBufInfo> GetAllConfigDataNpcMonsterLevelBufInfo()
        {
            return m_ConfigDataNpcMonsterLevelBufInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcMonsterLevelBufInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcMonsterLevelBufInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcMonsterLevelBufInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// Uses the same null-on-miss contract as the other lookups.
		/// </summary>
		public ConfigDataNpcMonsterLevelBufListInfo GetConfigDataNpcMonsterLevelBufListInfo(int key)
        {
            ConfigDataNpcMonsterLevelBufListInfo data = null;
            if (m_ConfigDataNpcMonsterLevelBufListInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcMonsterLevelBufListInfo> GetAllConfigDataNpcMonsterLevelBufListInfo()
        {
            return m_ConfigDataNpcMonsterLevelBufListInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcMonsterLevelBufListInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcMonsterLevelBufListInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcMonsterLevelBufListInfoLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcMonsterLevelDropInfo GetConfigDataNpcMonsterLevelDropInfo(int key)
        {
            ConfigDataNpcMonsterLevelDropInfo data = null;
            if (m_ConfigDataNpcMonsterLevelDropInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcMonsterLevelDropInfo> GetAllConfigDataNpcMonsterLevelDropInfo()
        {
            return m_ConfigDataNpcMonsterLevelDropInfoData;
        }


    	/// <summary>
    	/// Re-enumerating the same returned object starts a fresh pass from index 1, because each
    	/// GetEnumerator call on an iterator result produces an independent enumerator.
    	/// </summary>
    	public System.Collections.IEnumerable GetAllConfigDataNpcMonsterLevelDropInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcMonsterLevelDropInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcMonsterLevelDropInfoLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcMonsterLevelDropListInfo GetConfigDataNpcMonsterLevelDropListInfo(int key)
        {
            ConfigDataNpcMonsterLevelDropListInfo data = null;
            if (m_ConfigDataNpcMonsterLevelDropListInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcMonsterLevelDropListInfo> GetAllConfigDataNpcMonsterLevelDropListInfo()
        {
            return m_ConfigDataNpcMonsterLevelDropListInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcMonsterLevelDropListInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcMonsterLevelDropListInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcMonsterLevelDropListInfoLoader.GetDataByIndex(i);
			}
		}

		public ConfigDataNpcMonsterTeamInfo GetConfigDataNpcMonsterTeamInfo(int key)
        {
            ConfigDataNpcMonsterTeamInfo data = null;
            if (m_ConfigDataNpcMonsterTeamInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcMonsterTeamInfo> GetAllConfigDataNpcMonsterTeamInfo()
        {
            return m_ConfigDataNpcMonsterTeamInfoData;
        }


    	public System.Collections.IEnumerable GetAllConfigDataNpcMonsterTeamInfoEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcMonsterTeamInfoLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcMonsterTeamInfoLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// Looks up a random pool by key. A miss returns null.
		/// </summary>
		public ConfigDataNpcMonsterTeamRandomPool GetConfigDataNpcMonsterTeamRandomPool(int key)
        {
            ConfigDataNpcMonsterTeamRandomPool data = null;
            if (m_ConfigDataNpcMonsterTeamRandomPoolData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		public Dictionary<int, ConfigDataNpcMonsterTeamRandomPool> GetAllConfigDataNpcMonsterTeamRandomPool()
        {
            return m_ConfigDataNpcMonsterTeamRandomPoolData;
        }


    	/// <summary>
    	/// The index bound is re-read on each step, so if the loader's record count changes while a
    	/// caller is enumerating, the loop follows the new count.
    	/// </summary>
    	public System.Collections.IEnumerable GetAllConfigDataNpcMonsterTeamRandomPoolEx()
		{
			for(int i = 1; i <= m_ConfigDataNpcMonsterTeamRandomPoolLoader.GetRecordsNum(); ++i)
			{
				yield return m_ConfigDataNpcMonsterTeamRandomPoolLoader.GetDataByIndex(i);
			}
		}

		/// <summary>
		/// The dialog-script lookup keeps the same rule as every getter above: one TryGetValue,
		/// then the stored reference or null.
		/// </summary>
		public ConfigDataNpcScriptDailogInfo GetConfigDataNpcScriptDailogInfo(int key)
        {
            ConfigDataNpcScriptDailogInfo data = null;
            if (m_ConfigDataNpcScriptDailogInfoData.TryGetValue(key,out data))
            {
                return data;
            }
			return null;
        }

		/// <summary>
		/// Like every GetAll accessor in this file, returns the shared dictionary field directly
		/// rather than a copy or a read-only view.
		/// </summary>
		public Dictionary<int, ConfigDataNpcScriptDailogInfo> GetAllConfigDataNpcScriptDailogInfo()
        {
            return m_ConfigDataNpcScriptDailogInfoData;
        }
	}
}
