/*
 * Exposes the raw entries of fifteen config tables as untyped sequences, with one iterator method
 * per table. Each method takes the collection from its table's GetRawDataDictionary and yields the
 * entries one by one as object, so a caller can walk every table in the same way without knowing
 * its element type. Because the methods are iterators, no table is read when a method is called,
 * only when the result is enumerated. Each new enumeration calls GetRawDataDictionary again. The
 * methods keep no state of their own.
 */
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.ConfigData;
namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ZendaNex.Runtime.ConfigData.ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// The element type is erased to object, so value-type entries are boxed on each yield and
        /// consumers must cast back to the table's entry type.
        /// </summary>
        public IEnumerable<object> ConfigDataGERockyPlanetTemperatureInfoLoader()
        {
            // GetRawDataDictionary runs on the caller's first MoveNext, not at this call, so any
            // exception it throws surfaces there; an empty collection gives an empty sequence.
            foreach (var item in ConfigDataGERockyPlanetTemperatureInfoFakeTable.GetRawDataDictionary())
            {
                // Entries pass through unfiltered, in whatever order the raw collection enumerates
                // them, so the output matches that collection entry for entry.
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGESolarSystemBGMusicInfoLoader()
        {
            foreach (var item in ConfigDataGESolarSystemBGMusicInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGESolarSystemNameInfoLoader()
        {
            foreach (var item in ConfigDataGESolarSystemNameInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGESolarSystemStarGateCountWeightLoader()
        {
            foreach (var item in ConfigDataGESolarSystemStarGateCountWeightFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGESolarSystemTemplateInfoLoader()
        {
            foreach (var item in ConfigDataGESolarSystemTemplateInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGESpectrumDataInfoLoader()
        {
            foreach (var item in ConfigDataGESpectrumDataInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        /// <summary>
        /// Same pass-through as the other loaders; a caller that stops early leaves the rest of the
        /// table unread, because the loop only advances when the consumer asks for the next item.
        /// </summary>
        public IEnumerable<object> ConfigDataGEStarfieldColorBlockTemplateInfoLoader()
        {
            foreach (var item in ConfigDataGEStarfieldColorBlockTemplateInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGEStarGroupNameInfoLoader()
        {
            foreach (var item in ConfigDataGEStarGroupNameInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGEStarResInfoLoader()
        {
            foreach (var item in ConfigDataGEStarResInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGEStringTableLoader()
        {
            foreach (var item in ConfigDataGEStringTableFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGESubSpectrumDataInfoLoader()
        {
            foreach (var item in ConfigDataGESubSpectrumDataInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGiftCDKeyInfoLoader()
        {
            foreach (var item in ConfigDataGiftCDKeyInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGiftPackageFeatureInfoLoader()
        {
            foreach (var item in ConfigDataGiftPackageFeatureInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        public IEnumerable<object> ConfigDataGiftPackageInfoLoader()
        {
            foreach (var item in ConfigDataGiftPackageInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }

        /// <summary>
        /// Like every loader here, calling this twice and enumerating both results reads the table
        /// twice rather than sharing one pass.
        /// </summary>
        public IEnumerable<object> ConfigDataGiftPackageTriggerInfoLoader()
        {
            foreach (var item in ConfigDataGiftPackageTriggerInfoFakeTable.GetRawDataDictionary())
            {
                yield return item;
            }
        }
    }
}
