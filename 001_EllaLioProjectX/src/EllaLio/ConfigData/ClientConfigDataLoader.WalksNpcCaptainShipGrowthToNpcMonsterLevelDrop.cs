/*
 * Gives each of fifteen NPC-related config tables a parameterless loader that walks the table's
 * key-value collection field and yields whatever the keyed overload of the same name returns for
 * each key. Each method is an iterator, so no entry is loaded until a caller enumerates the
 * result, and stopping early leaves the remaining keys unloaded. Results come out in the
 * collection's own enumeration order, one per key.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ConfigData;
using System.Collections;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Nothing is cached here, so enumerating the returned sequence twice calls the keyed
        /// overload twice for every key.
        /// </summary>
        public IEnumerable<object> LoadConfigDataNpcCaptainShipGrowthInfo()
        {
            // Only the key of each entry is used; the stored value is not passed on.
            foreach (var t in m_ConfigDataNpcCaptainShipGrowthInfoDict)
            {
                // Passing a key selects the keyed overload, so this call does not recurse into the
                // parameterless method.
                yield return this.LoadConfigDataNpcCaptainShipGrowthInfo(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcCaptainShipGrowthLineInfo()
        {
            foreach (var t in m_ConfigDataNpcCaptainShipGrowthLineInfoDict)
            {
                yield return this.LoadConfigDataNpcCaptainShipGrowthLineInfo(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcCaptainShipInfo()
        {
            foreach (var t in m_ConfigDataNpcCaptainShipInfoDict)
            {
                yield return this.LoadConfigDataNpcCaptainShipInfo(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcChatGroupInfo()
        {
            foreach (var t in m_ConfigDataNpcChatGroupInfoDict)
            {
                yield return this.LoadConfigDataNpcChatGroupInfo(t.Key);
            }
        }

        /// <summary>
        /// An empty collection gives an empty sequence, and the keyed overload is never called.
        /// </summary>
        public IEnumerable<object> LoadConfigDataNpcFirstNamePool()
        {
            foreach (var t in m_ConfigDataNpcFirstNamePoolDict)
            {
                yield return this.LoadConfigDataNpcFirstNamePool(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcGuildInfo()
        {
            foreach (var t in m_ConfigDataNpcGuildInfoDict)
            {
                yield return this.LoadConfigDataNpcGuildInfo(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcInteractionTemplate()
        {
            foreach (var t in m_ConfigDataNpcInteractionTemplateDict)
            {
                yield return this.LoadConfigDataNpcInteractionTemplate(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcInvadeAllianceName()
        {
            foreach (var t in m_ConfigDataNpcInvadeAllianceNameDict)
            {
                yield return this.LoadConfigDataNpcInvadeAllianceName(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcInvadeTemplateInfo()
        {
            foreach (var t in m_ConfigDataNpcInvadeTemplateInfoDict)
            {
                yield return this.LoadConfigDataNpcInvadeTemplateInfo(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcLastNamePool()
        {
            foreach (var t in m_ConfigDataNpcLastNamePoolDict)
            {
                yield return this.LoadConfigDataNpcLastNamePool(t.Key);
            }
        }

        /// <summary>
        /// With three keys, a caller that takes only the first result triggers just one keyed call.
        /// </summary>
        public IEnumerable<object> LoadConfigDataNpcMonsterInfo()
        {
            foreach (var t in m_ConfigDataNpcMonsterInfoDict)
            {
                yield return this.LoadConfigDataNpcMonsterInfo(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcMonsterLevelBufInfo()
        {
            foreach (var t in m_ConfigDataNpcMonsterLevelBufInfoDict)
            {
                yield return this.LoadConfigDataNpcMonsterLevelBufInfo(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcMonsterLevelBufListInfo()
        {
            foreach (var t in m_ConfigDataNpcMonsterLevelBufListInfoDict)
            {
                yield return this.LoadConfigDataNpcMonsterLevelBufListInfo(t.Key);
            }
        }

        /// <summary>
        /// Items are typed object, so callers must cast each one to whatever the keyed overload
        /// returns.
        /// </summary>
        public IEnumerable<object> LoadConfigDataNpcMonsterLevelDropInfo()
        {
            foreach (var t in m_ConfigDataNpcMonsterLevelDropInfoDict)
            {
                yield return this.LoadConfigDataNpcMonsterLevelDropInfo(t.Key);
            }
        }

        public IEnumerable<object> LoadConfigDataNpcMonsterLevelDropListInfo()
        {
            foreach (var t in m_ConfigDataNpcMonsterLevelDropListInfoDict)
            {
                // Each item is produced only when the caller's MoveNext reaches it, so an
                // exception from the keyed overload appears partway through enumeration, after
                // earlier items were already yielded.
                yield return this.LoadConfigDataNpcMonsterLevelDropListInfo(t.Key);
            }
        }
    }
}
