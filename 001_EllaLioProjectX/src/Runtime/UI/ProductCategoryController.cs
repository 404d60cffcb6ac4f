/*
 * Builds one collapsible category entry of a product menu, with a submenu of item-type toggles
 * cloned from a template child. SetToUse shows or hides the entry and, when given a type list,
 * reuses or clones toggles to match it, hides spare ones, and sets the icon and name from category
 * config. The button handler raises WillOpen before opening and then flips the open state, and
 * choosing a toggle reports its type through OnSelectetType. IsOpen and IsSelected share one
 * visual rule: the Open state appears only while the entry is selected and collapsed.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProductCategoryController : UIControllerBase
    {
        private const string Open = "Open";
        private const string Close = "Close";

        public Transform m_subMenuRoot;
        /// <summary>
        /// Found lazily under the submenu root and kept as element 0 of m_subMenues, so the
        /// template itself is the first toggle used.
        /// </summary>
        private ProductTypeController m_subMenuTemplate;
        public List<ProductTypeController> m_subMenues;
        /// <summary>
        /// The type list last given to SetToUse; CheckIsSelected searches it.
        /// </summary>
        private List<int> m_types;
        private bool m_isSelected;
        private bool m_isOpen;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_statCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_btn;
        [AutoBind("./ToggleImageDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_icon;
        [AutoBind("./CategoryNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nameText;

        public event Action<int> OnSelectetType;
        public event Action<ProductCategoryController> WillOpen;

        public void SetToUse(bool isUse, NpcShopItemCategory category, List<int> typeList = null, Dictionary<string, UnityEngine.Object> resDict = null, int selectedType = 0)
        {
            IsUse = isUse;
            if (!isUse)
            {
                // Hiding an entry also collapses its submenu.
                this.SetOpen(false);
            }
            if (gameObject.activeSelf != isUse)
            {
                gameObject.SetActive(isUse);
            }

            // Listeners are cleared on every call so repeated calls don't stack handlers; with a
            // null typeList the button is left with no click handler.
            m_btn.onClick.RemoveAllListeners();
            if (typeList != null)
            {
                m_types = typeList;
                if(m_subMenuTemplate == null)
                {
                    m_subMenuTemplate = m_subMenuRoot.Find("ItemTypeToggle").GetComponent<ProductTypeController>();
                    m_subMenues = new List<ProductTypeController>() { m_subMenuTemplate.GetComponent<ProductTypeController>() };
                }

                int i = 0;
                foreach (int type in m_types)
                {
                    // Grows the pool until index i exists. With three types and only the template
                    // in the list, two clones are added, each renamed to the template's name.
                    while (m_subMenues.Count <= i)
                    {
                        GameObject itemGo = GameObject.Instantiate(m_subMenuTemplate.gameObject);
                        itemGo.name = m_subMenuTemplate.name;
                        itemGo.transform.SetParent(m_subMenuRoot, false);
                        itemGo.transform.localScale = Vector3.one;
                        m_subMenues.Add(itemGo.GetComponent<ProductTypeController>());
                    }
                    m_subMenues[i].m_typeId = type;
                    // SetListener replaces the toggle's earlier handler, so a reused toggle
                    // reports only to this entry. The lambda reads OnSelectetType when it runs, so
                    // a later SetOnSelectListener still takes effect.
                    m_subMenues[i].SetListener((t) =>
                        {
                            if (OnSelectetType != null)
                            {
                                OnSelectetType(t);
                            }
                        });
                    m_subMenues[i].gameObject.SetActive(true);
                    m_subMenues[i].m_name.text = StringFormatUtil.GetNpcShopItemTypeName(type);

                    i++;
                }
                // Toggles left over from a longer earlier list are hidden. For example, two types
                // after an earlier four hide indexes 2 and 3.
                for (int j = i; j < m_subMenues.Count; j++)
                {
                    m_subMenues[j].gameObject.SetActive(false);
                }

                ConfigDataNpcShopItemCategoryInfo categpryInfo = ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)category);
                // The sprite path joins a fixed folder with the config's IconRes, and the sprite
                // is taken from the resource dictionary cache.
                string iconInResPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", categpryInfo.IconRes);
                Sprite icon = CommonUIUtil.GetSpriteFromCache(resDict, iconInResPath, true);
                m_icon.sprite = icon;
                m_nameText.text = StringFormatUtil.GetNpcShopItemCategoryName(category); 
                m_btn.onClick.AddListener(() =>
                    {
                        // WillOpen fires only when opening and before the state flips, so its
                        // listener still sees this entry closed.
                        if (!IsOpen && WillOpen != null)
                        {
                            WillOpen(this);
                        }
                        this.SetOpen(!IsOpen);
                    });
            }
        }

        public void SetOpen(bool isOpen)
        {
            IsOpen = isOpen;
            m_subMenuRoot.gameObject.SetActive(isOpen);
        }

        public void SetOnSelectListener(Action<int> listener)
        {
            // Assignment replaces every existing subscriber instead of adding one.
            this.OnSelectetType = listener;
        }

        public void SetWillOpenListener(Action<ProductCategoryController> listener)
        {
            this.WillOpen = listener;
        }

        public void CheckIsSelected(int selectedType)
        {
            // False whenever no type list has been set yet.
            IsSelected = m_types != null && m_types.Contains(selectedType);
        }

        public bool IsSelected 
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                m_isSelected = value;
                // For example selected with the submenu collapsed gives Open; after opening, or
                // when not selected, it gives Close.
                m_statCtrl.SetToUIStateExtra(!m_isOpen && m_isSelected ? Open : Close, false, true, null);
            }
        }

        public bool IsOpen
        {
            get
            {
                return m_isOpen;
            }
            set
            {
                m_isOpen = value;
                m_statCtrl.SetToUIStateExtra(!m_isOpen && m_isSelected ? Open : Close, false, true, null);
            }
        }

        public bool IsUse { get; set; }
    }

    public class ProductTypeController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_toggle;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_name;
        public int m_typeId;

        protected void Awake()
        {
            // Only a change to on is reported, so switching a toggle off sends nothing; m_typeId
            // is read when the change happens.
            m_toggle.onValueChanged.AddListener((bool value) =>
            {
                if (value && OnValueChanged != null)
                {
                    OnValueChanged(m_typeId);
                }
            }); 
        }

        public void SetListener(Action<int> listener)
        {
            // Clearing before adding leaves exactly one listener.
            OnValueChanged = null;
            OnValueChanged += listener;
        }

        private event Action<int> OnValueChanged;

    }
}
