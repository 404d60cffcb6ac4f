/*
 * Serves lookups into configuration tables that the loader keeps in memory, with three accessors
 * per record type. The keyed accessor returns the record for an int key, or null when the key is
 * absent. The whole-table accessor hands back the loader's own dictionary. The Ex accessor returns
 * a new enumerable object bound to this loader. Every accessor first reads its own DelegateBridge
 * field; when that field is non-null, the call goes to the bridge and its result is returned
 * unchanged, so the built-in body is skipped. The dictionaries are only read in this file, so they
 * must be filled before these accessors return anything useful.
 */
namespace EllaLio.ConfigData
{
    using EllaLio.ZendaNex.Runtime.ConfigData;
    using IL;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;

    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Each DelegateBridge field belongs to the accessor with the same suffix. Null keeps the
        /// built-in body, and non-null diverts the whole call to the bridge. The GetAll fields
        /// without Ex back the whole-table accessors, and the ones ending in Ex back the enumerable
        /// accessors. Nothing in this file assigns them, so they stay null until set from outside.
        /// </summary>
        private DelegateBridge __Hotfix_GetAllConfigDataGERockyPlanetTemperatureInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemBGMusicInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemBGMusicInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemNameInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemNameInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeight;
        private DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeightEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemTemplateInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemTemplateInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGESpectrumDataInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGESpectrumDataInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGEStarGroupNameInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGEStarGroupNameInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGEStarResInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGEStarResInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGEStringTable;
        private DelegateBridge __Hotfix_GetAllConfigDataGEStringTableEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGESubSpectrumDataInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGESubSpectrumDataInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGMInfoList;
        private DelegateBridge __Hotfix_GetAllConfigDataGMInfoListEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGiftCDKeyInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGiftCDKeyInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGiftPackageFeatureInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGiftPackageFeatureInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGiftPackageInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGiftPackageInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGiftPackageTriggerInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGiftPackageTriggerInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGrandFactionInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGrandFactionInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildActionAdditionRewardInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildActionAdditionRewardInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildActionInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildActionInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfoEx;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildBenefitsConfigInfo;
        private DelegateBridge __Hotfix_GetAllConfigDataGuildBenefitsConfigInfoEx;
        /// <summary>
        /// These fields back the keyed lookups. Their bridges receive both the loader and the
        /// requested key, so a replacement decides the answer for every key, including keys the
        /// local dictionary does not hold.
        /// </summary>
        private DelegateBridge __Hotfix_GetConfigDataGESolarSystemBGMusicInfo;
        private DelegateBridge __Hotfix_GetConfigDataGESolarSystemNameInfo;
        private DelegateBridge __Hotfix_GetConfigDataGESolarSystemStarGateCountWeight;
        private DelegateBridge __Hotfix_GetConfigDataGESolarSystemTemplateInfo;
        private DelegateBridge __Hotfix_GetConfigDataGESpectrumDataInfo;
        private DelegateBridge __Hotfix_GetConfigDataGEStarGroupNameInfo;
        private DelegateBridge __Hotfix_GetConfigDataGEStarResInfo;
        private DelegateBridge __Hotfix_GetConfigDataGEStarfieldColorBlockTemplateInfo;
        private DelegateBridge __Hotfix_GetConfigDataGEStringTable;
        private DelegateBridge __Hotfix_GetConfigDataGESubSpectrumDataInfo;
        private DelegateBridge __Hotfix_GetConfigDataGMInfoList;
        private DelegateBridge __Hotfix_GetConfigDataGiftCDKeyInfo;
        private DelegateBridge __Hotfix_GetConfigDataGiftPackageFeatureInfo;
        private DelegateBridge __Hotfix_GetConfigDataGiftPackageInfo;
        private DelegateBridge __Hotfix_GetConfigDataGiftPackageTriggerInfo;
        private DelegateBridge __Hotfix_GetConfigDataGrandFactionFeatsPoolInfo;
        private DelegateBridge __Hotfix_GetConfigDataGrandFactionInfo;
        private DelegateBridge __Hotfix_GetConfigDataGuildActionAdditionRewardInfo;
        private DelegateBridge __Hotfix_GetConfigDataGuildActionAdditionRewardListInfo;
        private DelegateBridge __Hotfix_GetConfigDataGuildActionInfo;
        private DelegateBridge __Hotfix_GetConfigDataGuildAllianceLanguageTypeInfo;
        private DelegateBridge __Hotfix_GetConfigDataGuildBenefitsConfigInfo;
        /// <summary>
        /// Builds the enumerable for the rocky planet temperature records. Like every Ex accessor
        /// here, it returns the non-generic IEnumerable, so callers get items typed as object and
        /// must cast them. Unlike the other record types in this file, it has no keyed or
        /// whole-table accessor alongside it.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGERockyPlanetTemperatureInfoEx()
        {
            // Declared up front but only created on the fallback path, after the bridge check has
            // failed.
            je iterator;
            // Copying the field into a local makes the null test and the call below use the same
            // reference, even if the field is reassigned between them.
            DelegateBridge __Hotfix_GetAllConfigDataGERockyPlanetTemperatureInfoEx = this.__Hotfix_GetAllConfigDataGERockyPlanetTemperatureInfoEx;
            if (__Hotfix_GetAllConfigDataGERockyPlanetTemperatureInfoEx != null)
            {
                // Every Ex accessor in this file routes through the same __Gen_Delegate_Imp346
                // entry, because they share one shape: the loader goes in and an IEnumerable comes
                // out.
                return __Hotfix_GetAllConfigDataGERockyPlanetTemperatureInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A new object is made on each call, so two calls return two separate objects rather
            // than one shared instance.
            iterator = new je();
            // The new object keeps a reference to this loader, and the next line stores -2 in its
            // second field.
            iterator.fqb = this;
            iterator.fqe = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup into the solar system BG music table. For example, if key 7 is in the
        /// dictionary, its record comes back; if it is not, the result is null and no exception is
        /// raised, so callers must check for null.
        /// </summary>
        public ConfigDataGESolarSystemBGMusicInfo GetConfigDataGESolarSystemBGMusicInfo(int key)
        {
            ConfigDataGESolarSystemBGMusicInfo info;
            // The bridge field is read once into a local, so the null test and the call share one
            // reference.
            DelegateBridge __Hotfix_GetConfigDataGESolarSystemBGMusicInfo = this.__Hotfix_GetConfigDataGESolarSystemBGMusicInfo;
            if (__Hotfix_GetConfigDataGESolarSystemBGMusicInfo != null)
            {
                // The bridge's return value is passed straight through, including null, and the
                // dictionary is not consulted.
                return __Hotfix_GetConfigDataGESolarSystemBGMusicInfo.__Gen_Delegate_Imp519(this, key);
            }
            // TryGetValue checks and fetches in one hash lookup, instead of a ContainsKey test
            // followed by the indexer.
            if (this.m_ConfigDataGESolarSystemBGMusicInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            // Reached only when the key is absent, which makes null the not-found signal for this
            // accessor.
            return null;
        }

        /// <summary>
        /// Returns the loader's own dictionary, not a copy. If a caller runs Remove(7) on it, a
        /// later GetConfigDataGESolarSystemBGMusicInfo(7) returns null.
        /// </summary>
        public Dictionary<int, ConfigDataGESolarSystemBGMusicInfo> GetAllConfigDataGESolarSystemBGMusicInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemBGMusicInfo = this.__Hotfix_GetAllConfigDataGESolarSystemBGMusicInfo;
            if (__Hotfix_GetAllConfigDataGESolarSystemBGMusicInfo != null)
            {
                return __Hotfix_GetAllConfigDataGESolarSystemBGMusicInfo.__Gen_Delegate_Imp520(this);
            }
            // Returns the same reference that the keyed lookup above reads from.
            return this.m_ConfigDataGESolarSystemBGMusicInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the BG music records. Its shape matches the temperature accessor
        /// above: take the bridge if one is set, otherwise return a new object bound to this
        /// loader.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGESolarSystemBGMusicInfoEx()
        {
            jf iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemBGMusicInfoEx = this.__Hotfix_GetAllConfigDataGESolarSystemBGMusicInfoEx;
            if (__Hotfix_GetAllConfigDataGESolarSystemBGMusicInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGESolarSystemBGMusicInfoEx.__Gen_Delegate_Imp346(this);
            }
            // Each call creates a separate object, which gets this loader and -2 on the two lines
            // below.
            iterator = new jf();
            iterator.fqh = this;
            iterator.fqk = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for solar system name records. An unknown key returns null, so a name
        /// lookup for a missing id yields nothing rather than throwing.
        /// </summary>
        public ConfigDataGESolarSystemNameInfo GetConfigDataGESolarSystemNameInfo(int key)
        {
            ConfigDataGESolarSystemNameInfo info;
            DelegateBridge __Hotfix_GetConfigDataGESolarSystemNameInfo = this.__Hotfix_GetConfigDataGESolarSystemNameInfo;
            if (__Hotfix_GetConfigDataGESolarSystemNameInfo != null)
            {
                // The bridge receives the key as well as the loader, and its answer replaces the
                // dictionary lookup entirely.
                return __Hotfix_GetConfigDataGESolarSystemNameInfo.__Gen_Delegate_Imp521(this, key);
            }
            // A hit returns the stored record itself, so changes made to it are visible to every
            // later caller.
            if (this.m_ConfigDataGESolarSystemNameInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Hands out the live name dictionary. Adding or removing entries through it changes what
        /// GetConfigDataGESolarSystemNameInfo returns afterwards.
        /// </summary>
        public Dictionary<int, ConfigDataGESolarSystemNameInfo> GetAllConfigDataGESolarSystemNameInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemNameInfo = this.__Hotfix_GetAllConfigDataGESolarSystemNameInfo;
            if (__Hotfix_GetAllConfigDataGESolarSystemNameInfo != null)
            {
                return __Hotfix_GetAllConfigDataGESolarSystemNameInfo.__Gen_Delegate_Imp522(this);
            }
            return this.m_ConfigDataGESolarSystemNameInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the name records. It is typed as non-generic IEnumerable, so
        /// each item comes out as object.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGESolarSystemNameInfoEx()
        {
            jg iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemNameInfoEx = this.__Hotfix_GetAllConfigDataGESolarSystemNameInfoEx;
            if (__Hotfix_GetAllConfigDataGESolarSystemNameInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGESolarSystemNameInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A new object is created per call and bound to this loader on the next line.
            iterator = new jg();
            iterator.fqn = this;
            iterator.fqq = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for star gate count weight records. A missing key returns null, and an
        /// existing key returns the stored instance rather than a copy.
        /// </summary>
        public ConfigDataGESolarSystemStarGateCountWeight GetConfigDataGESolarSystemStarGateCountWeight(int key)
        {
            ConfigDataGESolarSystemStarGateCountWeight weight;
            DelegateBridge __Hotfix_GetConfigDataGESolarSystemStarGateCountWeight = this.__Hotfix_GetConfigDataGESolarSystemStarGateCountWeight;
            if (__Hotfix_GetConfigDataGESolarSystemStarGateCountWeight != null)
            {
                // When a bridge is installed, its result is returned as is, even for keys that the
                // local dictionary holds.
                return __Hotfix_GetConfigDataGESolarSystemStarGateCountWeight.__Gen_Delegate_Imp523(this, key);
            }
            if (this.m_ConfigDataGESolarSystemStarGateCountWeightData.TryGetValue(key, out weight))
            {
                return weight;
            }
            return null;
        }

        /// <summary>
        /// Returns the weight dictionary by reference. Callers that iterate it while another caller
        /// adds or removes entries will hit the standard Dictionary enumeration exception.
        /// </summary>
        public Dictionary<int, ConfigDataGESolarSystemStarGateCountWeight> GetAllConfigDataGESolarSystemStarGateCountWeight()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeight = this.__Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeight;
            if (__Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeight != null)
            {
                return __Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeight.__Gen_Delegate_Imp524(this);
            }
            return this.m_ConfigDataGESolarSystemStarGateCountWeightData;
        }

        /// <summary>
        /// Enumerable accessor for the star gate count weight records, following the same
        /// bridge-then-fallback order as the other Ex accessors.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGESolarSystemStarGateCountWeightEx()
        {
            jh iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeightEx = this.__Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeightEx;
            if (__Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeightEx != null)
            {
                return __Hotfix_GetAllConfigDataGESolarSystemStarGateCountWeightEx.__Gen_Delegate_Imp346(this);
            }
            // Each call yields a fresh object; the loader and -2 are stored in its two fields on
            // the next lines.
            iterator = new jh();
            iterator.fqt = this;
            iterator.fqw = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for solar system template records. Returns the record for a present key and
        /// null for an absent one.
        /// </summary>
        public ConfigDataGESolarSystemTemplateInfo GetConfigDataGESolarSystemTemplateInfo(int key)
        {
            ConfigDataGESolarSystemTemplateInfo info;
            DelegateBridge __Hotfix_GetConfigDataGESolarSystemTemplateInfo = this.__Hotfix_GetConfigDataGESolarSystemTemplateInfo;
            if (__Hotfix_GetConfigDataGESolarSystemTemplateInfo != null)
            {
                return __Hotfix_GetConfigDataGESolarSystemTemplateInfo.__Gen_Delegate_Imp525(this, key);
            }
            // A single TryGetValue call both checks for the key and fetches the record.
            if (this.m_ConfigDataGESolarSystemTemplateInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Gives callers the template dictionary itself, so edits through it reach every accessor
        /// that reads the same field.
        /// </summary>
        public Dictionary<int, ConfigDataGESolarSystemTemplateInfo> GetAllConfigDataGESolarSystemTemplateInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemTemplateInfo = this.__Hotfix_GetAllConfigDataGESolarSystemTemplateInfo;
            if (__Hotfix_GetAllConfigDataGESolarSystemTemplateInfo != null)
            {
                return __Hotfix_GetAllConfigDataGESolarSystemTemplateInfo.__Gen_Delegate_Imp526(this);
            }
            return this.m_ConfigDataGESolarSystemTemplateInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the template records. It shares the __Gen_Delegate_Imp346 bridge
        /// entry used by every Ex accessor in this file.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGESolarSystemTemplateInfoEx()
        {
            ji iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGESolarSystemTemplateInfoEx = this.__Hotfix_GetAllConfigDataGESolarSystemTemplateInfoEx;
            if (__Hotfix_GetAllConfigDataGESolarSystemTemplateInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGESolarSystemTemplateInfoEx.__Gen_Delegate_Imp346(this);
            }
            // Built only when no bridge is set; the new object is bound to this loader below.
            iterator = new ji();
            iterator.fqz = this;
            iterator.frc = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for spectrum data records. For example, key 0 is treated like any other
        /// int: a record is returned if 0 is stored, and null otherwise.
        /// </summary>
        public ConfigDataGESpectrumDataInfo GetConfigDataGESpectrumDataInfo(int key)
        {
            ConfigDataGESpectrumDataInfo info;
            DelegateBridge __Hotfix_GetConfigDataGESpectrumDataInfo = this.__Hotfix_GetConfigDataGESpectrumDataInfo;
            if (__Hotfix_GetConfigDataGESpectrumDataInfo != null)
            {
                // The bridge result takes the place of the whole lookup, so a replacement can
                // return a record the dictionary lacks.
                return __Hotfix_GetConfigDataGESpectrumDataInfo.__Gen_Delegate_Imp527(this, key);
            }
            if (this.m_ConfigDataGESpectrumDataInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the spectrum dictionary without copying, so a count taken from it reflects
        /// current contents.
        /// </summary>
        public Dictionary<int, ConfigDataGESpectrumDataInfo> GetAllConfigDataGESpectrumDataInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGESpectrumDataInfo = this.__Hotfix_GetAllConfigDataGESpectrumDataInfo;
            if (__Hotfix_GetAllConfigDataGESpectrumDataInfo != null)
            {
                return __Hotfix_GetAllConfigDataGESpectrumDataInfo.__Gen_Delegate_Imp528(this);
            }
            return this.m_ConfigDataGESpectrumDataInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the spectrum data records. Callers receive the non-generic
        /// interface.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGESpectrumDataInfoEx()
        {
            jj iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGESpectrumDataInfoEx = this.__Hotfix_GetAllConfigDataGESpectrumDataInfoEx;
            if (__Hotfix_GetAllConfigDataGESpectrumDataInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGESpectrumDataInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A separate object is created for every call; it is given this loader and -2 right
            // after.
            iterator = new jj();
            iterator.frf = this;
            iterator.fri = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for starfield color block template records. It returns null on a miss, so
        /// callers should test the result before reading fields from it.
        /// </summary>
        public ConfigDataGEStarfieldColorBlockTemplateInfo GetConfigDataGEStarfieldColorBlockTemplateInfo(int key)
        {
            ConfigDataGEStarfieldColorBlockTemplateInfo info;
            DelegateBridge __Hotfix_GetConfigDataGEStarfieldColorBlockTemplateInfo = this.__Hotfix_GetConfigDataGEStarfieldColorBlockTemplateInfo;
            if (__Hotfix_GetConfigDataGEStarfieldColorBlockTemplateInfo != null)
            {
                return __Hotfix_GetConfigDataGEStarfieldColorBlockTemplateInfo.__Gen_Delegate_Imp529(this, key);
            }
            // A hit returns the stored instance, and the dictionary entry is left in place.
            if (this.m_ConfigDataGEStarfieldColorBlockTemplateInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the color block template dictionary by reference, not a snapshot.
        /// </summary>
        public Dictionary<int, ConfigDataGEStarfieldColorBlockTemplateInfo> GetAllConfigDataGEStarfieldColorBlockTemplateInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfo = this.__Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfo;
            if (__Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfo != null)
            {
                return __Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfo.__Gen_Delegate_Imp530(this);
            }
            return this.m_ConfigDataGEStarfieldColorBlockTemplateInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the color block template records, with the same bridge check and
        /// fallback as the others.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGEStarfieldColorBlockTemplateInfoEx()
        {
            jk iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfoEx = this.__Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfoEx;
            if (__Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGEStarfieldColorBlockTemplateInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A new object is made each time and bound to this loader on the following line.
            iterator = new jk();
            iterator.frl = this;
            iterator.fro = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for star group name records. An absent key gives null rather than an
        /// exception.
        /// </summary>
        public ConfigDataGEStarGroupNameInfo GetConfigDataGEStarGroupNameInfo(int key)
        {
            ConfigDataGEStarGroupNameInfo info;
            DelegateBridge __Hotfix_GetConfigDataGEStarGroupNameInfo = this.__Hotfix_GetConfigDataGEStarGroupNameInfo;
            if (__Hotfix_GetConfigDataGEStarGroupNameInfo != null)
            {
                // With a bridge installed, this is the only path taken, and the local dictionary
                // is ignored.
                return __Hotfix_GetConfigDataGEStarGroupNameInfo.__Gen_Delegate_Imp531(this, key);
            }
            if (this.m_ConfigDataGEStarGroupNameInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Hands out the live star group name dictionary. Writes through it are seen by
        /// GetConfigDataGEStarGroupNameInfo.
        /// </summary>
        public Dictionary<int, ConfigDataGEStarGroupNameInfo> GetAllConfigDataGEStarGroupNameInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGEStarGroupNameInfo = this.__Hotfix_GetAllConfigDataGEStarGroupNameInfo;
            if (__Hotfix_GetAllConfigDataGEStarGroupNameInfo != null)
            {
                return __Hotfix_GetAllConfigDataGEStarGroupNameInfo.__Gen_Delegate_Imp532(this);
            }
            return this.m_ConfigDataGEStarGroupNameInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the star group name records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGEStarGroupNameInfoEx()
        {
            jl iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGEStarGroupNameInfoEx = this.__Hotfix_GetAllConfigDataGEStarGroupNameInfoEx;
            if (__Hotfix_GetAllConfigDataGEStarGroupNameInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGEStarGroupNameInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A fresh object per call, receiving this loader and -2 on the next two lines.
            iterator = new jl();
            iterator.frr = this;
            iterator.fru = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for star res records. It returns the stored record for a known key and null
        /// for anything else.
        /// </summary>
        public ConfigDataGEStarResInfo GetConfigDataGEStarResInfo(int key)
        {
            ConfigDataGEStarResInfo info;
            DelegateBridge __Hotfix_GetConfigDataGEStarResInfo = this.__Hotfix_GetConfigDataGEStarResInfo;
            if (__Hotfix_GetConfigDataGEStarResInfo != null)
            {
                return __Hotfix_GetConfigDataGEStarResInfo.__Gen_Delegate_Imp533(this, key);
            }
            // One TryGetValue call settles both the existence check and the fetch.
            if (this.m_ConfigDataGEStarResInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the star res dictionary itself. Clearing it would make every later keyed lookup
        /// for this type return null.
        /// </summary>
        public Dictionary<int, ConfigDataGEStarResInfo> GetAllConfigDataGEStarResInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGEStarResInfo = this.__Hotfix_GetAllConfigDataGEStarResInfo;
            if (__Hotfix_GetAllConfigDataGEStarResInfo != null)
            {
                return __Hotfix_GetAllConfigDataGEStarResInfo.__Gen_Delegate_Imp534(this);
            }
            return this.m_ConfigDataGEStarResInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the star res records, typed as non-generic IEnumerable.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGEStarResInfoEx()
        {
            jm iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGEStarResInfoEx = this.__Hotfix_GetAllConfigDataGEStarResInfoEx;
            if (__Hotfix_GetAllConfigDataGEStarResInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGEStarResInfoEx.__Gen_Delegate_Imp346(this);
            }
            // Created only on the fallback path; a new object is made for each call.
            iterator = new jm();
            iterator.frx = this;
            iterator.fsa = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for string table records. A missing key returns null, so callers that
        /// display text from it must handle the null case.
        /// </summary>
        public ConfigDataGEStringTable GetConfigDataGEStringTable(int key)
        {
            ConfigDataGEStringTable table;
            DelegateBridge __Hotfix_GetConfigDataGEStringTable = this.__Hotfix_GetConfigDataGEStringTable;
            if (__Hotfix_GetConfigDataGEStringTable != null)
            {
                // The bridge receives the key and supplies the answer itself, bypassing the
                // dictionary.
                return __Hotfix_GetConfigDataGEStringTable.__Gen_Delegate_Imp535(this, key);
            }
            if (this.m_ConfigDataGEStringTableData.TryGetValue(key, out table))
            {
                return table;
            }
            return null;
        }

        /// <summary>
        /// Returns the string table dictionary by reference, so callers share one instance with the
        /// keyed lookup.
        /// </summary>
        public Dictionary<int, ConfigDataGEStringTable> GetAllConfigDataGEStringTable()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGEStringTable = this.__Hotfix_GetAllConfigDataGEStringTable;
            if (__Hotfix_GetAllConfigDataGEStringTable != null)
            {
                return __Hotfix_GetAllConfigDataGEStringTable.__Gen_Delegate_Imp536(this);
            }
            return this.m_ConfigDataGEStringTableData;
        }

        /// <summary>
        /// Enumerable accessor for the string table records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGEStringTableEx()
        {
            jn iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGEStringTableEx = this.__Hotfix_GetAllConfigDataGEStringTableEx;
            if (__Hotfix_GetAllConfigDataGEStringTableEx != null)
            {
                return __Hotfix_GetAllConfigDataGEStringTableEx.__Gen_Delegate_Imp346(this);
            }
            // Each call builds a separate object, bound to this loader below.
            iterator = new jn();
            iterator.fsd = this;
            iterator.fsg = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for sub spectrum data records. It returns null when the key is missing and
        /// the stored instance when it is present.
        /// </summary>
        public ConfigDataGESubSpectrumDataInfo GetConfigDataGESubSpectrumDataInfo(int key)
        {
            ConfigDataGESubSpectrumDataInfo info;
            DelegateBridge __Hotfix_GetConfigDataGESubSpectrumDataInfo = this.__Hotfix_GetConfigDataGESubSpectrumDataInfo;
            if (__Hotfix_GetConfigDataGESubSpectrumDataInfo != null)
            {
                return __Hotfix_GetConfigDataGESubSpectrumDataInfo.__Gen_Delegate_Imp537(this, key);
            }
            // A hit returns the same object every time for the same key, while the entry remains.
            if (this.m_ConfigDataGESubSpectrumDataInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Gives out the live sub spectrum dictionary rather than a copy.
        /// </summary>
        public Dictionary<int, ConfigDataGESubSpectrumDataInfo> GetAllConfigDataGESubSpectrumDataInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGESubSpectrumDataInfo = this.__Hotfix_GetAllConfigDataGESubSpectrumDataInfo;
            if (__Hotfix_GetAllConfigDataGESubSpectrumDataInfo != null)
            {
                return __Hotfix_GetAllConfigDataGESubSpectrumDataInfo.__Gen_Delegate_Imp538(this);
            }
            return this.m_ConfigDataGESubSpectrumDataInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the sub spectrum records, with the same bridge entry as the
        /// other Ex accessors.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGESubSpectrumDataInfoEx()
        {
            jo iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGESubSpectrumDataInfoEx = this.__Hotfix_GetAllConfigDataGESubSpectrumDataInfoEx;
            if (__Hotfix_GetAllConfigDataGESubSpectrumDataInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGESubSpectrumDataInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A new object per call; this loader is stored into it on the next line.
            iterator = new jo();
            iterator.fsj = this;
            iterator.fsn = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for gift CDKey records. For example, a key never loaded returns null, and a
        /// key loaded once returns its record on every call.
        /// </summary>
        public ConfigDataGiftCDKeyInfo GetConfigDataGiftCDKeyInfo(int key)
        {
            ConfigDataGiftCDKeyInfo info;
            DelegateBridge __Hotfix_GetConfigDataGiftCDKeyInfo = this.__Hotfix_GetConfigDataGiftCDKeyInfo;
            if (__Hotfix_GetConfigDataGiftCDKeyInfo != null)
            {
                // The bridge's answer, null included, is returned without touching the dictionary.
                return __Hotfix_GetConfigDataGiftCDKeyInfo.__Gen_Delegate_Imp539(this, key);
            }
            if (this.m_ConfigDataGiftCDKeyInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the gift CDKey dictionary by reference; edits through it change later lookups.
        /// </summary>
        public Dictionary<int, ConfigDataGiftCDKeyInfo> GetAllConfigDataGiftCDKeyInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGiftCDKeyInfo = this.__Hotfix_GetAllConfigDataGiftCDKeyInfo;
            if (__Hotfix_GetAllConfigDataGiftCDKeyInfo != null)
            {
                return __Hotfix_GetAllConfigDataGiftCDKeyInfo.__Gen_Delegate_Imp540(this);
            }
            return this.m_ConfigDataGiftCDKeyInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the gift CDKey records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGiftCDKeyInfoEx()
        {
            jp iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGiftCDKeyInfoEx = this.__Hotfix_GetAllConfigDataGiftCDKeyInfoEx;
            if (__Hotfix_GetAllConfigDataGiftCDKeyInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGiftCDKeyInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A fresh object is created and bound to this loader whenever no bridge is set.
            iterator = new jp();
            iterator.fsq = this;
            iterator.fst = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for gift package feature records. Absent keys give null, so callers must
        /// not dereference the result unchecked.
        /// </summary>
        public ConfigDataGiftPackageFeatureInfo GetConfigDataGiftPackageFeatureInfo(int key)
        {
            ConfigDataGiftPackageFeatureInfo info;
            DelegateBridge __Hotfix_GetConfigDataGiftPackageFeatureInfo = this.__Hotfix_GetConfigDataGiftPackageFeatureInfo;
            if (__Hotfix_GetConfigDataGiftPackageFeatureInfo != null)
            {
                return __Hotfix_GetConfigDataGiftPackageFeatureInfo.__Gen_Delegate_Imp541(this, key);
            }
            // A single TryGetValue call performs both the test and the fetch.
            if (this.m_ConfigDataGiftPackageFeatureInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the feature dictionary itself, shared with GetConfigDataGiftPackageFeatureInfo.
        /// </summary>
        public Dictionary<int, ConfigDataGiftPackageFeatureInfo> GetAllConfigDataGiftPackageFeatureInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGiftPackageFeatureInfo = this.__Hotfix_GetAllConfigDataGiftPackageFeatureInfo;
            if (__Hotfix_GetAllConfigDataGiftPackageFeatureInfo != null)
            {
                return __Hotfix_GetAllConfigDataGiftPackageFeatureInfo.__Gen_Delegate_Imp542(this);
            }
            return this.m_ConfigDataGiftPackageFeatureInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the gift package feature records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGiftPackageFeatureInfoEx()
        {
            jq iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGiftPackageFeatureInfoEx = this.__Hotfix_GetAllConfigDataGiftPackageFeatureInfoEx;
            if (__Hotfix_GetAllConfigDataGiftPackageFeatureInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGiftPackageFeatureInfoEx.__Gen_Delegate_Imp346(this);
            }
            // Each call yields a separate object, given this loader and -2 below.
            iterator = new jq();
            iterator.fsw = this;
            iterator.fsz = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for gift package records. It returns the stored record or null, and never
        /// throws for a missing key.
        /// </summary>
        public ConfigDataGiftPackageInfo GetConfigDataGiftPackageInfo(int key)
        {
            ConfigDataGiftPackageInfo info;
            DelegateBridge __Hotfix_GetConfigDataGiftPackageInfo = this.__Hotfix_GetConfigDataGiftPackageInfo;
            if (__Hotfix_GetConfigDataGiftPackageInfo != null)
            {
                // An installed bridge fully replaces the lookup, including for keys present
                // locally.
                return __Hotfix_GetConfigDataGiftPackageInfo.__Gen_Delegate_Imp543(this, key);
            }
            if (this.m_ConfigDataGiftPackageInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Hands out the live gift package dictionary, so additions through it become visible to
        /// the keyed lookup.
        /// </summary>
        public Dictionary<int, ConfigDataGiftPackageInfo> GetAllConfigDataGiftPackageInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGiftPackageInfo = this.__Hotfix_GetAllConfigDataGiftPackageInfo;
            if (__Hotfix_GetAllConfigDataGiftPackageInfo != null)
            {
                return __Hotfix_GetAllConfigDataGiftPackageInfo.__Gen_Delegate_Imp544(this);
            }
            return this.m_ConfigDataGiftPackageInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the gift package records, typed as non-generic IEnumerable.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGiftPackageInfoEx()
        {
            jr iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGiftPackageInfoEx = this.__Hotfix_GetAllConfigDataGiftPackageInfoEx;
            if (__Hotfix_GetAllConfigDataGiftPackageInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGiftPackageInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A new object per call, created only on the fallback path.
            iterator = new jr();
            iterator.ftc = this;
            iterator.ftf = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for gift package trigger records. A miss returns null.
        /// </summary>
        public ConfigDataGiftPackageTriggerInfo GetConfigDataGiftPackageTriggerInfo(int key)
        {
            ConfigDataGiftPackageTriggerInfo info;
            DelegateBridge __Hotfix_GetConfigDataGiftPackageTriggerInfo = this.__Hotfix_GetConfigDataGiftPackageTriggerInfo;
            if (__Hotfix_GetConfigDataGiftPackageTriggerInfo != null)
            {
                return __Hotfix_GetConfigDataGiftPackageTriggerInfo.__Gen_Delegate_Imp545(this, key);
            }
            // A hit returns the stored instance without removing or copying it.
            if (this.m_ConfigDataGiftPackageTriggerInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the trigger dictionary by reference, not a snapshot.
        /// </summary>
        public Dictionary<int, ConfigDataGiftPackageTriggerInfo> GetAllConfigDataGiftPackageTriggerInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGiftPackageTriggerInfo = this.__Hotfix_GetAllConfigDataGiftPackageTriggerInfo;
            if (__Hotfix_GetAllConfigDataGiftPackageTriggerInfo != null)
            {
                return __Hotfix_GetAllConfigDataGiftPackageTriggerInfo.__Gen_Delegate_Imp546(this);
            }
            return this.m_ConfigDataGiftPackageTriggerInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the gift package trigger records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGiftPackageTriggerInfoEx()
        {
            js iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGiftPackageTriggerInfoEx = this.__Hotfix_GetAllConfigDataGiftPackageTriggerInfoEx;
            if (__Hotfix_GetAllConfigDataGiftPackageTriggerInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGiftPackageTriggerInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A fresh object is built each call and bound to this loader on the next line.
            iterator = new js();
            iterator.fti = this;
            iterator.ftl = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for GMInfoList records. An unknown key returns null rather than raising an
        /// exception.
        /// </summary>
        public ConfigDataGMInfoList GetConfigDataGMInfoList(int key)
        {
            ConfigDataGMInfoList list;
            DelegateBridge __Hotfix_GetConfigDataGMInfoList = this.__Hotfix_GetConfigDataGMInfoList;
            if (__Hotfix_GetConfigDataGMInfoList != null)
            {
                // The bridge result is returned directly, and the dictionary is skipped.
                return __Hotfix_GetConfigDataGMInfoList.__Gen_Delegate_Imp547(this, key);
            }
            if (this.m_ConfigDataGMInfoListData.TryGetValue(key, out list))
            {
                return list;
            }
            return null;
        }

        /// <summary>
        /// Gives callers the GMInfoList dictionary itself; changes through it reach the keyed
        /// lookup.
        /// </summary>
        public Dictionary<int, ConfigDataGMInfoList> GetAllConfigDataGMInfoList()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGMInfoList = this.__Hotfix_GetAllConfigDataGMInfoList;
            if (__Hotfix_GetAllConfigDataGMInfoList != null)
            {
                return __Hotfix_GetAllConfigDataGMInfoList.__Gen_Delegate_Imp548(this);
            }
            return this.m_ConfigDataGMInfoListData;
        }

        /// <summary>
        /// Enumerable accessor for the GMInfoList records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGMInfoListEx()
        {
            jt iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGMInfoListEx = this.__Hotfix_GetAllConfigDataGMInfoListEx;
            if (__Hotfix_GetAllConfigDataGMInfoListEx != null)
            {
                return __Hotfix_GetAllConfigDataGMInfoListEx.__Gen_Delegate_Imp346(this);
            }
            // A separate object per call, receiving this loader and -2 right after.
            iterator = new jt();
            iterator.fto = this;
            iterator.ftr = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for grand faction feats pool records. It returns the record for a present
        /// key and null otherwise.
        /// </summary>
        public ConfigDataGrandFactionFeatsPoolInfo GetConfigDataGrandFactionFeatsPoolInfo(int key)
        {
            ConfigDataGrandFactionFeatsPoolInfo info;
            DelegateBridge __Hotfix_GetConfigDataGrandFactionFeatsPoolInfo = this.__Hotfix_GetConfigDataGrandFactionFeatsPoolInfo;
            if (__Hotfix_GetConfigDataGrandFactionFeatsPoolInfo != null)
            {
                return __Hotfix_GetConfigDataGrandFactionFeatsPoolInfo.__Gen_Delegate_Imp549(this, key);
            }
            // One TryGetValue call replaces a ContainsKey test followed by the indexer.
            if (this.m_ConfigDataGrandFactionFeatsPoolInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the feats pool dictionary by reference.
        /// </summary>
        public Dictionary<int, ConfigDataGrandFactionFeatsPoolInfo> GetAllConfigDataGrandFactionFeatsPoolInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfo = this.__Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfo;
            if (__Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfo != null)
            {
                return __Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfo.__Gen_Delegate_Imp550(this);
            }
            return this.m_ConfigDataGrandFactionFeatsPoolInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the feats pool records, sharing the common Ex bridge entry.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGrandFactionFeatsPoolInfoEx()
        {
            ju iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfoEx = this.__Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfoEx;
            if (__Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGrandFactionFeatsPoolInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A new object is created on each fallback call and bound to this loader below.
            iterator = new ju();
            iterator.ftu = this;
            iterator.ftx = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for grand faction records. For example, key 3 returns its record if it was
        /// loaded and null if it was not.
        /// </summary>
        public ConfigDataGrandFactionInfo GetConfigDataGrandFactionInfo(int key)
        {
            ConfigDataGrandFactionInfo info;
            DelegateBridge __Hotfix_GetConfigDataGrandFactionInfo = this.__Hotfix_GetConfigDataGrandFactionInfo;
            if (__Hotfix_GetConfigDataGrandFactionInfo != null)
            {
                // When a bridge is present, its answer is final and the dictionary is not read.
                return __Hotfix_GetConfigDataGrandFactionInfo.__Gen_Delegate_Imp551(this, key);
            }
            if (this.m_ConfigDataGrandFactionInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the live grand faction dictionary, shared with the keyed lookup above.
        /// </summary>
        public Dictionary<int, ConfigDataGrandFactionInfo> GetAllConfigDataGrandFactionInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGrandFactionInfo = this.__Hotfix_GetAllConfigDataGrandFactionInfo;
            if (__Hotfix_GetAllConfigDataGrandFactionInfo != null)
            {
                return __Hotfix_GetAllConfigDataGrandFactionInfo.__Gen_Delegate_Imp552(this);
            }
            return this.m_ConfigDataGrandFactionInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the grand faction records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGrandFactionInfoEx()
        {
            jv iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGrandFactionInfoEx = this.__Hotfix_GetAllConfigDataGrandFactionInfoEx;
            if (__Hotfix_GetAllConfigDataGrandFactionInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGrandFactionInfoEx.__Gen_Delegate_Imp346(this);
            }
            // Each call creates a separate object, then gives it this loader and -2.
            iterator = new jv();
            iterator.fua = this;
            iterator.fud = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for guild action addition reward records. A missing key returns null.
        /// </summary>
        public ConfigDataGuildActionAdditionRewardInfo GetConfigDataGuildActionAdditionRewardInfo(int key)
        {
            ConfigDataGuildActionAdditionRewardInfo info;
            DelegateBridge __Hotfix_GetConfigDataGuildActionAdditionRewardInfo = this.__Hotfix_GetConfigDataGuildActionAdditionRewardInfo;
            if (__Hotfix_GetConfigDataGuildActionAdditionRewardInfo != null)
            {
                return __Hotfix_GetConfigDataGuildActionAdditionRewardInfo.__Gen_Delegate_Imp553(this, key);
            }
            // A hit returns the stored instance; the same key gives the same object while the
            // entry exists.
            if (this.m_ConfigDataGuildActionAdditionRewardInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Hands out the addition reward dictionary by reference, not a copy.
        /// </summary>
        public Dictionary<int, ConfigDataGuildActionAdditionRewardInfo> GetAllConfigDataGuildActionAdditionRewardInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGuildActionAdditionRewardInfo = this.__Hotfix_GetAllConfigDataGuildActionAdditionRewardInfo;
            if (__Hotfix_GetAllConfigDataGuildActionAdditionRewardInfo != null)
            {
                return __Hotfix_GetAllConfigDataGuildActionAdditionRewardInfo.__Gen_Delegate_Imp554(this);
            }
            return this.m_ConfigDataGuildActionAdditionRewardInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the addition reward records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildActionAdditionRewardInfoEx()
        {
            jw iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGuildActionAdditionRewardInfoEx = this.__Hotfix_GetAllConfigDataGuildActionAdditionRewardInfoEx;
            if (__Hotfix_GetAllConfigDataGuildActionAdditionRewardInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGuildActionAdditionRewardInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A fresh object per call, created only when no bridge is set.
            iterator = new jw();
            iterator.fug = this;
            iterator.fuj = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for guild action addition reward list records. It returns null for absent
        /// keys, so callers should check before use.
        /// </summary>
        public ConfigDataGuildActionAdditionRewardListInfo GetConfigDataGuildActionAdditionRewardListInfo(int key)
        {
            ConfigDataGuildActionAdditionRewardListInfo info;
            DelegateBridge __Hotfix_GetConfigDataGuildActionAdditionRewardListInfo = this.__Hotfix_GetConfigDataGuildActionAdditionRewardListInfo;
            if (__Hotfix_GetConfigDataGuildActionAdditionRewardListInfo != null)
            {
                return __Hotfix_GetConfigDataGuildActionAdditionRewardListInfo.__Gen_Delegate_Imp555(this, key);
            }
            // A single TryGetValue call does both the check and the fetch.
            if (this.m_ConfigDataGuildActionAdditionRewardListInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the reward list dictionary itself; edits through it change later keyed lookups.
        /// </summary>
        public Dictionary<int, ConfigDataGuildActionAdditionRewardListInfo> GetAllConfigDataGuildActionAdditionRewardListInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfo = this.__Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfo;
            if (__Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfo != null)
            {
                return __Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfo.__Gen_Delegate_Imp556(this);
            }
            return this.m_ConfigDataGuildActionAdditionRewardListInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the reward list records, typed as non-generic IEnumerable.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildActionAdditionRewardListInfoEx()
        {
            jx iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfoEx = this.__Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfoEx;
            if (__Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGuildActionAdditionRewardListInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A new object is made each call and bound to this loader on the next line.
            iterator = new jx();
            iterator.fum = this;
            iterator.fuq = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for guild action records. It returns the stored record or null, without
        /// throwing for a missing key.
        /// </summary>
        public ConfigDataGuildActionInfo GetConfigDataGuildActionInfo(int key)
        {
            ConfigDataGuildActionInfo info;
            DelegateBridge __Hotfix_GetConfigDataGuildActionInfo = this.__Hotfix_GetConfigDataGuildActionInfo;
            if (__Hotfix_GetConfigDataGuildActionInfo != null)
            {
                // The bridge's return value, null included, replaces the dictionary lookup.
                return __Hotfix_GetConfigDataGuildActionInfo.__Gen_Delegate_Imp557(this, key);
            }
            if (this.m_ConfigDataGuildActionInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Gives out the live guild action dictionary, shared with the keyed lookup.
        /// </summary>
        public Dictionary<int, ConfigDataGuildActionInfo> GetAllConfigDataGuildActionInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGuildActionInfo = this.__Hotfix_GetAllConfigDataGuildActionInfo;
            if (__Hotfix_GetAllConfigDataGuildActionInfo != null)
            {
                return __Hotfix_GetAllConfigDataGuildActionInfo.__Gen_Delegate_Imp558(this);
            }
            return this.m_ConfigDataGuildActionInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the guild action records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildActionInfoEx()
        {
            jy iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGuildActionInfoEx = this.__Hotfix_GetAllConfigDataGuildActionInfoEx;
            if (__Hotfix_GetAllConfigDataGuildActionInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGuildActionInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A separate object per call, given this loader and -2 below.
            iterator = new jy();
            iterator.fut = this;
            iterator.fuw = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for guild alliance language type records. An absent key gives null.
        /// </summary>
        public ConfigDataGuildAllianceLanguageTypeInfo GetConfigDataGuildAllianceLanguageTypeInfo(int key)
        {
            ConfigDataGuildAllianceLanguageTypeInfo info;
            DelegateBridge __Hotfix_GetConfigDataGuildAllianceLanguageTypeInfo = this.__Hotfix_GetConfigDataGuildAllianceLanguageTypeInfo;
            if (__Hotfix_GetConfigDataGuildAllianceLanguageTypeInfo != null)
            {
                return __Hotfix_GetConfigDataGuildAllianceLanguageTypeInfo.__Gen_Delegate_Imp559(this, key);
            }
            // A hit returns the stored instance rather than a copy.
            if (this.m_ConfigDataGuildAllianceLanguageTypeInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Returns the language type dictionary by reference.
        /// </summary>
        public Dictionary<int, ConfigDataGuildAllianceLanguageTypeInfo> GetAllConfigDataGuildAllianceLanguageTypeInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfo = this.__Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfo;
            if (__Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfo != null)
            {
                return __Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfo.__Gen_Delegate_Imp560(this);
            }
            return this.m_ConfigDataGuildAllianceLanguageTypeInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the language type records.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildAllianceLanguageTypeInfoEx()
        {
            jz iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfoEx = this.__Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfoEx;
            if (__Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGuildAllianceLanguageTypeInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A fresh object is created on each fallback call.
            iterator = new jz();
            iterator.fuz = this;
            iterator.fvc = -2;
            return iterator;
        }

        /// <summary>
        /// Keyed lookup for guild benefits config records. For example, a key that was loaded
        /// returns its record, and any other key returns null.
        /// </summary>
        public ConfigDataGuildBenefitsConfigInfo GetConfigDataGuildBenefitsConfigInfo(int key)
        {
            ConfigDataGuildBenefitsConfigInfo info;
            DelegateBridge __Hotfix_GetConfigDataGuildBenefitsConfigInfo = this.__Hotfix_GetConfigDataGuildBenefitsConfigInfo;
            if (__Hotfix_GetConfigDataGuildBenefitsConfigInfo != null)
            {
                // The bridge receives the key and its answer is returned as is, bypassing the
                // dictionary.
                return __Hotfix_GetConfigDataGuildBenefitsConfigInfo.__Gen_Delegate_Imp561(this, key);
            }
            if (this.m_ConfigDataGuildBenefitsConfigInfoData.TryGetValue(key, out info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// Hands out the live guild benefits dictionary; changes through it are seen by
        /// GetConfigDataGuildBenefitsConfigInfo.
        /// </summary>
        public Dictionary<int, ConfigDataGuildBenefitsConfigInfo> GetAllConfigDataGuildBenefitsConfigInfo()
        {
            DelegateBridge __Hotfix_GetAllConfigDataGuildBenefitsConfigInfo = this.__Hotfix_GetAllConfigDataGuildBenefitsConfigInfo;
            if (__Hotfix_GetAllConfigDataGuildBenefitsConfigInfo != null)
            {
                return __Hotfix_GetAllConfigDataGuildBenefitsConfigInfo.__Gen_Delegate_Imp562(this);
            }
            return this.m_ConfigDataGuildBenefitsConfigInfoData;
        }

        /// <summary>
        /// Enumerable accessor for the guild benefits records, with the same bridge-then-fallback
        /// order as the other Ex accessors.
        /// </summary>
        [DebuggerHidden]
        public IEnumerable GetAllConfigDataGuildBenefitsConfigInfoEx()
        {
            ka iterator;
            DelegateBridge __Hotfix_GetAllConfigDataGuildBenefitsConfigInfoEx = this.__Hotfix_GetAllConfigDataGuildBenefitsConfigInfoEx;
            if (__Hotfix_GetAllConfigDataGuildBenefitsConfigInfoEx != null)
            {
                return __Hotfix_GetAllConfigDataGuildBenefitsConfigInfoEx.__Gen_Delegate_Imp346(this);
            }
            // A new object per call, bound to this loader and given -2 on the next two lines
            // before being returned.
            iterator = new ka();
            iterator.fvf = this;
            iterator.fvi = -2;
            return iterator;
        }
    }
}
