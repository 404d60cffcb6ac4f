/*
 * Drives one category header in a produce item store list: it shows a name, an icon and an
 * optional count, keeps a category id, and opens or closes a child root of item type toggles. Its
 * own toggle's value changes are passed to one registered handler. The type toggles are read from
 * m_itemTypeToggleList, which this class never adds to. Selecting a type with
 * SetProduceTypeToggleSelectState, or through SwitchToggleState while opening, goes through each
 * toggle's SetToggleState, so no type toggle event fires.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceItemStoreCategoryToggleUIController : UIControllerBase
    {
        /// <summary>
        /// Holds at most one handler, because RegEventOnToggleSelected assigns it with = and Clear
        /// sets it to null.
        /// </summary>
        public event Action<ProduceItemStoreCategoryToggleUIController> EventOnToggleSelected;

        [AutoBind("./CategoryTitle/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;
        [AutoBind("./CategoryTitle/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text ToggleText;
        [AutoBind("./CategoryTitle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx CategoryToggle;
        [AutoBind("./ItemTypeToggleRoot/ItemTypePrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemTypePrefab;
        [AutoBind("./ItemTypeToggleRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemTypeToggleRoot;

        [AutoBind("./CategoryTitle/NumberGroup/MumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NumberText;
        [AutoBind("./CategoryTitle/NumberGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NumberGroup;

        /// <summary>
        /// Walked by SetProduceTypeToggleSelectState to mark one type as selected.
        /// </summary>
        public List<ProduceItemStoreTypeToggleUIController> m_itemTypeToggleList =
            new List<ProduceItemStoreTypeToggleUIController>();

        private int m_category;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // OnToggleClick runs on every value change of CategoryToggle, both when it turns on
            // and when it turns off.
            SetToggleValueChangedListener("CategoryToggle", OnToggleClick);
        }

        public void SetToggleName(string name)
        {
            ToggleText.text = name;
        }

        public void SetItemNumber(int count)
        {
            // A negative count hides the badge, so -1 hides it, while 0 still shows "0".
            if (count >= 0)
            {
                UnityUtil.SetGameObjectActive(NumberGroup, true);
                NumberText.text = count.ToString();
            }
            else
            {
                UnityUtil.SetGameObjectActive(NumberGroup, false);
            }
        }

        public void SetToggleIcon(Sprite sprite)
        {
            IconImage.sprite = sprite;
        }

        public void SetBlueprintCategory(int category)
        {
            m_category = category;
        }

        public void RegEventOnToggleSelected(Action<ProduceItemStoreCategoryToggleUIController> action)
        {
            // Assigning here replaces any handler registered earlier instead of adding another.
            EventOnToggleSelected = action;
        }

        public void SwitchToggleState(int type = 0)
        {
            // The open state comes from activeInHierarchy, so if a parent is inactive the root
            // counts as closed and this call sets it active.
            if (ItemTypeToggleRoot.activeInHierarchy)
            {
                ItemTypeToggleRoot.SetActive(false);
            }
            else
            {
                // A type of 0 leaves the current selection alone, and a type is only applied when
                // the root is being opened.
                if (type != 0)
                {
                    SetProduceTypeToggleSelectState(type);
                }

                ItemTypeToggleRoot.SetActive(true);
            }
        }

        public void SetProduceTypeToggleSelectState(int type)
        {
            foreach (ProduceItemStoreTypeToggleUIController toggle in m_itemTypeToggleList)
            {
                // Only toggles whose m_type equals type end up on. If no toggle matches, all of
                // them are turned off.
                toggle.SetToggleState(toggle.m_type == type);
            }
        }

        public bool IsToggleOpen()
        {
            return ItemTypeToggleRoot.activeInHierarchy;
        }

        public override void Clear()
        {
            // The handler is dropped before the base clear runs, so a cleared controller no longer
            // reports clicks.
            EventOnToggleSelected = null;
            base.Clear();
        }

        public int Category
        {
            get { return m_category; }
        }

        void OnToggleClick(UIControllerBase ctrl, bool isSelected)
        {
            // isSelected is not checked, so the handler also runs on deselect. The as cast gives
            // null if ctrl is not this controller type.
            if (EventOnToggleSelected != null)
            {
                EventOnToggleSelected(ctrl as ProduceItemStoreCategoryToggleUIController);
            }
        }
    }
}
