/*
 * Fills a UI Dropdown once with guild alliance language names read from config data, and keeps a
 * map from each language type to its option index. UpdateResDict is the entry point that triggers
 * the one-time fill. Until that fill has run, GetIndexOfLanguageType returns -1 and
 * GetLanguageTypeOfIndex returns GuildAllianceLanguageType_Max. Update runs every frame and gives
 * the opened dropdown list a height whenever it has none.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using System.Collections.Generic;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildRegionController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_dropDown;
        /// <summary>
        /// Set after the first fill, so later UpdateResDict calls leave the options and the mapping
        /// untouched.
        /// </summary>
        private bool m_initialized;
        private readonly Dictionary<GuildAllianceLanguageType, int> m_languageTypeToIndex =
            new Dictionary<GuildAllianceLanguageType, int>(new CommonEnumComparerUtil.PlayerLanguageTypeComparer());
        
        private void Update()
        {
            // Unity's Dropdown creates a child named "Dropdown List" while the list is open. When
            // that child exists with zero height, it takes the height of its Viewport/Content.
            var dropDownInstance = transform.Find("Dropdown List");

            if (dropDownInstance != null)
            {
                var rect = dropDownInstance.GetComponent<RectTransform>();

                if (Math.Abs(rect.sizeDelta.y) < float.Epsilon)
                {
                    rect.sizeDelta = new Vector2(rect.sizeDelta.x,
                        dropDownInstance.transform.Find("Viewport/Content").GetComponent<RectTransform>().sizeDelta.y);
                }
            }
        }
        public void UpdateResDict(Dictionary<string, UnityEngine.Object> resDict)
        {
            SetOptions(resDict);
        }

        private void SetOptions(Dictionary<string, UnityEngine.Object> resDict)
        {
            
            if (!m_initialized)
            {
                m_dropDown.ClearOptions();

                var index = 0;
                // Only entries whose key is strictly between 0 and 9 become options.
                var list = ConfigDataLoader.GetAllConfigDataGuildAllianceLanguageTypeInfo().Where(
                    info => info.Key > 0 && info.Key < 9);
                
                foreach (var pair in list)
                {
                    m_dropDown.options.Add(new Dropdown.OptionData(
                        StringTableProvider.GetStringInDefaultStringTable(pair.Value.NameStrKey)));
                    // Indices follow the option order, so the first kept entry maps to 0, the
                    // second to 1, and so on, matching m_dropDown.value; a repeated ID makes
                    // Dictionary.Add throw.
                    m_languageTypeToIndex.Add((GuildAllianceLanguageType)pair.Value.ID, index++);
                }

                if ((m_dropDown.options.Count > 0))
                {
                    // Adding to options directly does not update the caption, so the first option
                    // is selected and the shown text is refreshed.
                    m_dropDown.value = 0;
                    m_dropDown.RefreshShownValue();
                }

                m_initialized = true;
            }
        }

        public int GetIndexOfLanguageType(GuildAllianceLanguageType languageType)
        {
            if (m_initialized && m_languageTypeToIndex.ContainsKey(languageType))
            {
                return m_languageTypeToIndex[languageType];
            }

            return -1;
        }

        public GuildAllianceLanguageType GetLanguageTypeOfIndex(int index)
        {
            if (m_initialized)
            {
                // The reverse lookup is a linear scan of the map; an index with no entry yields
                // GuildAllianceLanguageType_Max.
                foreach (var pair in m_languageTypeToIndex)
                {
                    if (m_languageTypeToIndex[pair.Key] == index)
                    {
                        return pair.Key;
                    }
                }
            }

            return GuildAllianceLanguageType.GuildAllianceLanguageType_Max;
        }
    }
}
