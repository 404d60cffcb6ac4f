/*
 * Manages a row of grand-faction toggles built from one template toggle bound in the prefab. After
 * binding, the template itself becomes the first list entry. CreateAllToggles clones the template
 * until there are enough entries, fills them in faction order from config data and the resource
 * dictionary, and hides the rest. Every item's selection event is routed through OnToggleSelected
 * and raised again as this controller's EventOnToggleSelected. ResetToggleSelected selects a
 * faction's toggle again to start that chain once more.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingToggleListUIController : UIControllerBase
    {
        /// <summary>
        /// Entries stay in creation order, with index 0 being the template; hidden entries are kept
        /// for reuse rather than removed.
        /// </summary>
        public List<DrivingToggleItemUIController> m_ToggleList =
                 new List<DrivingToggleItemUIController>();

        [AutoBind("./Viewport/Content/GrandFactionToggle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ToggleItem;

        protected override void OnBindFiledsCompleted()
        {

            if(ToggleItem!=null)
            {
                // Controllers on the template are created and initialised here before it joins the
                // list, so the template is both the first visible toggle and the source that
                // CreateAllToggles clones.
                PrefabControllerCreater.CreateAllControllers(ToggleItem);
                DrivingToggleItemUIController  item=ToggleItem.GetComponent<DrivingToggleItemUIController>();
                item.Init();
                item.EventOnToggleSelected += OnToggleSelected;
                m_ToggleList.Add(item);
            }
           
            base.OnBindFiledsCompleted();
        }

        public void CreateAllToggles(List<GrandFaction> grandFactionList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Clones only cover the shortfall, and the count includes GrandFaction_Invalid
            // entries, so it can exceed what is shown. Example: 1 toggle and 3 factions, one of
            // them invalid, gives 2 clones, 2 filled toggles and 1 hidden toggle.
            if (m_ToggleList.Count < grandFactionList.Count)
            {
                int count = grandFactionList.Count - m_ToggleList.Count;
                for (int i = 0; i < count; i++)
                {
                    GameObject item = GameObject.Instantiate(ToggleItem);
                    item.transform.SetParent(ToggleItem.transform.parent, false);
                    DrivingToggleItemUIController toggle = item.GetComponent<DrivingToggleItemUIController>();
                    toggle.Init();
                    toggle.EventOnToggleSelected += OnToggleSelected;
                    m_ToggleList.Add(toggle);
                }
            }
            // index advances only for valid factions, so each shown toggle matches the next valid
            // faction in list order.
            int index = 0;
            foreach (GrandFaction grandFaction in grandFactionList)
            {
                if (grandFaction == GrandFaction.GrandFaction_Invalid)
                {
                    continue;
                }
                ConfigDataGrandFactionInfo grandFactionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGrandFactionInfo((int)grandFaction);
                Sprite sprite = CommonUIUtil.GetSpriteFromCache(resDict, CommonUIUtil.GetFactionIconInDriving(grandFaction), true);
                DrivingToggleItemUIController toggle = m_ToggleList[index];
                toggle.SetToggleGranFaction(grandFaction);
                toggle.SetToggleBasicInfo(sprite, ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(grandFactionInfo.AbbreviateNameStrKey));
                // Passes false only for GrandFaction_USG and true for every other faction.
                toggle.SetToggleState(grandFaction != GrandFaction.GrandFaction_USG);
                toggle.gameObject.SetActive(true);
                index++;
            }
            // Toggles left over from a longer earlier list are hidden, not destroyed.
            for (; index < m_ToggleList.Count; index++)
            {
                m_ToggleList[index].gameObject.SetActive(false);
            }
        }
        public void SetProcessBar(List<float> valueList)
        {
            for (int i = 0;i < m_ToggleList.Count;i ++)
            {
                // valueList is read by toggle position, hidden toggles included, so it needs at
                // least m_ToggleList.Count entries.
                m_ToggleList[i].SetProcessBar(valueList[i]);
            }
        }

        public void ResetToggleSelected(GrandFaction faction)
        {
            if (m_ToggleList == null)return;
            if (m_ToggleList.Count == 0) return;
            foreach (var t in m_ToggleList)
            {
                if (t.m_grandFaction == faction)
                {
                    // Turning the toggle off and back on makes Unity's Toggle report a change even
                    // when it was already on, so the selection is announced again.
                    t.GranFactionToggle.isOn = false;
                    t.GranFactionToggle.isOn = true;
                    return;
                }
            }

            // When no toggle carries the faction, the first entry is selected again instead.
            m_ToggleList[0].GranFactionToggle.isOn = false;
            m_ToggleList[0].GranFactionToggle.isOn = true;
            return;
        }
        public event Action<GrandFaction> EventOnToggleSelected;

        protected void OnToggleSelected(GrandFaction grandFaction)
        {
            if (EventOnToggleSelected != null)
            {
                EventOnToggleSelected(grandFaction);
            }
        }
    }

}
