/*
 * Drives one chip detail card: the item icon, name, type, rank and sub-rank images, the base
 * property rows, a suit section and a confirm button styled as either Exchange or Equip. A caller
 * fills the card through the Set methods after binding has finished. OnBindFiledsCompleted
 * collects the two property rows, finds the property sub-controllers and creates the item icon
 * that those setters rely on. A click on the confirm button in either style raises
 * EventOnExchangeChipButtonClick, and Clear drops its subscribers. CreatPanelAnimtionProcess wraps
 * the card's Show/Close state change in a UIProcess for the caller to run.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterChipInfoItemUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        
        [AutoBind("./ChipInfo/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_chipItemIconTrans;
        
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;
        
        /// <summary>
        /// The same ConfirmButton object is bound twice: once as ButtonEx to receive clicks, and
        /// once as a state controller that switches its Exchange/Equip look.
        /// </summary>
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_confirmButtonStateCtrl;
        
        [AutoBind("./ChipInfo/ChipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_chipNameText;
        
        [AutoBind("./ChipInfo/ChipTypeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_chipTypeText;
        
        [AutoBind("./ChipInfo/Tech/RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_chipRankImage;

        [AutoBind("./ChipInfo/Quality/SubRankBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_chipSubRankBgStateCtrl;

        [AutoBind("./ChipInfo/Quality/SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_chipSubRankImage;

        [AutoBind("./ChipInfo/PropertyInfo/BaseProperty1", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_basePropertyInfoObj1;

        [AutoBind("./ChipInfo/PropertyInfo/BaseProperty2", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_basePropertyInfoObj2;

        [AutoBind("./ChipInfo/PropertyInfo/ExtraProperty", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_extraPropertyInfoObj;
        /// <summary>
        /// This is not auto-bound; it is read from m_extraPropertyInfoObj in OnBindFiledsCompleted.
        /// </summary>
        private PropertyModifyInfoItemUIController m_extraPropertyModifyInfo;
        
        [AutoBind("./ChipInfo/PropertyInfo/ExtraPropertyTitleText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_extraPropertyTitle;

        
        [AutoBind("./ChipInfo/PropertyInfo/SuitInfoRoot", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_suitEffectCtrl;

        [AutoBind("./ChipInfo/PropertyInfo/SuitInfoRoot/SuitProperty", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_suitPropertyInfoCtrl;
        /// <summary>
        /// This is read from the m_suitPropertyInfoCtrl object in OnBindFiledsCompleted, so it is
        /// usable only after binding.
        /// </summary>
        private SuitPropertyModifyInfoItemUIController m_suitPropertyModifyInfo;

        [AutoBind("./ChipInfo/PropertyInfo/SuitInfoRoot/SuitNameTextGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_suitNameStateCtrl;

        [AutoBind("./ChipInfo/PropertyInfo/SuitInfoRoot/SuitNameTextGroup/SuitNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_suitNameText;

        [AutoBind("./ChipInfo/PropertyInfo/SuitInfoRoot/SuitNameTextGroup/SuitChipNumInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_chipNumText;

        [AutoBind("./AlreadyAssembleBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_alreadyEquippedObj;

        private CommonItemIconUIController m_chipItemIconCtrl;

        /// <summary>
        /// It starts with the two bound rows. SetBasePropertyModifyInfo appends clones and never
        /// removes any, so the list holds as many rows as the longest name list shown so far.
        /// </summary>
        private readonly List<PropertyModifyInfoItemUIController> m_basePropertyModifyInfoList = new List<PropertyModifyInfoItemUIController>();

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The order of these adds fixes the row order: BaseProperty1 is index 0 and
            // BaseProperty2 is index 1.
            m_basePropertyModifyInfoList.Add(m_basePropertyInfoObj1.GetComponent<PropertyModifyInfoItemUIController>());
            m_basePropertyModifyInfoList.Add(m_basePropertyInfoObj2.GetComponent<PropertyModifyInfoItemUIController>());
            m_extraPropertyModifyInfo = m_extraPropertyInfoObj.GetComponent<PropertyModifyInfoItemUIController>();
            m_suitPropertyModifyInfo = m_suitPropertyInfoCtrl.GetComponent<SuitPropertyModifyInfoItemUIController>();
            
            // The icon prefab is cloned from the controller's asset container.
            // CreateAllControllers runs before GetComponent so the CommonItemIconUIController is
            // already set up when it is fetched.
            var uiGO =  GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            var go=UnityEngine.Object.Instantiate(uiGO);
            PrefabControllerCreater.CreateAllControllers(go);
            // Passing false keeps the prefab's local position and scale under the dummy transform
            // instead of preserving its world placement.
            go.transform.SetParent(m_chipItemIconTrans,false);
            go.SetActive(true);
            m_chipItemIconCtrl = go.GetComponent<CommonItemIconUIController>();
            
            // The listener is registered by field name, and the handler only forwards the click to
            // EventOnExchangeChipButtonClick.
            SetButtonClickListener("m_confirmButton",OnExchangeChipButtonClick);
        }

        public void SetConfirmButtonState(bool isExchange)
        {
            // true selects the "Exchange" state and false selects "Equip". Only the look changes;
            // the same click event fires in both.
            m_confirmButtonStateCtrl.SetToUIStateExtra(isExchange?"Exchange":"Equip");
        }
        
        public void SetIsEquippedInfo(bool isEquipped)
        {
            m_alreadyEquippedObj.SetActive(isEquipped);
        }

        public void SetChipName(string name)
        {
            m_chipNameText.text = name;
        }

        public void SetChipType(string type)
        {
            m_chipTypeText.text = type;
        }

        public void SetChipRank(Sprite sprite)
        {
            m_chipRankImage.sprite = sprite;
        }

        public void SetChipSubRank(Sprite sprite, string state)
        {
            m_chipSubRankImage.sprite = sprite;
            // The state string comes from the caller and must name a state defined on the sub-rank
            // background controller.
            m_chipSubRankBgStateCtrl.SetToUIStateExtra(state, false, true, null);
        }

        public void SetChipItemIcon(object itemConfigData, bool isBind, bool isFreezing, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The item type is fixed to chip. m_chipItemIconCtrl exists only after
            // OnBindFiledsCompleted has instantiated the icon.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                StoreItemType.StoreItemType_Chip,
                itemConfigData,
                isBind,
                isFreezing,
                m_chipItemIconCtrl,
                resDict);
        }

        public void SetBasePropertyModifyInfo(List<string> propertyNameList, List<string> propertyModifyValueStrList)
        {
            // The first pass walks the existing rows: row i shows entry i when it exists and is
            // hidden otherwise. For example, one name fills row 0 and hides row 1. The value list
            // is indexed the same way, so it must be at least as long as the name list.
            for (int i = 0; i < m_basePropertyModifyInfoList.Count; i++)
            {
                var item = m_basePropertyModifyInfoList[i];
                if (i < propertyNameList.Count)
                {
                    item.SetPropertyName(propertyNameList[i]);
                    item.SetPropertyValue(propertyModifyValueStrList[i]);
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }

            // The second pass runs only when there are more names than rows. With four names and
            // two rows, clones are made for i=2 and i=3 at sibling indexes 3 and 4, then added to
            // the list so later calls reuse them.
            for (int i = m_basePropertyModifyInfoList.Count; i < propertyNameList.Count; i++)
            {
                var infoItemGO = UnityEngine.Object.Instantiate(m_basePropertyInfoObj1);
                infoItemGO.transform.SetParent(m_basePropertyInfoObj1.transform.parent, false);
                infoItemGO.transform.SetSiblingIndex(i+1);
                var pmInfoCtrl = infoItemGO.GetComponent<PropertyModifyInfoItemUIController>();
                // The clone copies BaseProperty1, which may be hidden by the first pass, so it is
                // activated explicitly.
                pmInfoCtrl.gameObject.SetActive(true);
                pmInfoCtrl.SetPropertyName(propertyNameList[i]);
                pmInfoCtrl.SetPropertyValue(propertyModifyValueStrList[i]);
                m_basePropertyModifyInfoList.Add(pmInfoCtrl);
                
            }
        }

        public void SetExtraPropertyModifyInfo(string propertyName, string propertyModifyValueStr)
        {
            m_extraPropertyTitle.SetActive(false);
            m_extraPropertyInfoObj.SetActive(false);
        }

        public void HideExtraPropertyModifyInfo()
        {
            // The title is hidden here, and the row's own hiding is left to the sub-controller's
            // HidePropertyInfo.
            m_extraPropertyTitle.SetActive(false);
            m_extraPropertyModifyInfo.HidePropertyInfo();
        }

        public void SetSuitEffectExist(bool isExistSuitEffect)
        {
            // true selects the "HasSuit" state and false selects "NoSuit" on the suit section
            // root.
            m_suitEffectCtrl.SetToUIStateExtra(isExistSuitEffect ? "HasSuit" : "NoSuit");
        }

        public void SetSuitNameInfo(string suitName)
        {
            m_suitNameText.text = suitName;
        }

        public void SetSuitEquippedCount(int currEquippedCount, int maxEquippedCount)
        {
            // A count of zero switches to "NoEquip" and leaves m_chipNumText unchanged. A count of
            // 2 of 4 selects "HasEquip" and writes "(2/4)", with the 2 wrapped in a rich-text
            // color tag.
            if (currEquippedCount != 0)
            {
                m_suitNameStateCtrl.SetToUIStateExtra("HasEquip");
                m_chipNumText.text = string.Format("(<color=#85b040ff>{0}</color>/{1})", currEquippedCount.ToString(), maxEquippedCount.ToString());
            }
            else
            {
                m_suitNameStateCtrl.SetToUIStateExtra("NoEquip");
            }
        }

        public void SetSuitPropertyModifyInfo(string propertyName, string propertyModifyValueStr, bool isActive)
        {
            m_suitPropertyModifyInfo.SetPropertyName(propertyName);
            m_suitPropertyModifyInfo.SetPropertyValue(propertyModifyValueStr);
            // isActive goes to SetItemState, which sets the suit row's active or inactive look.
            m_suitPropertyModifyInfo.SetItemState(isActive);
        }

        public UIProcess CreatPanelAnimtionProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState,UIProcess.ProcessExecMode mode=UIProcess.ProcessExecMode.Parallel)
        {
            // isShow picks the "Show" or "Close" state on the root state controller.
            // immediateComplete and allowToRefreshSameState are passed through unchanged, and the
            // process runs Parallel unless a mode is given.
            var parama = new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            return
                UIProcessFactory.CreateCommonUIStateEffectProcess(mode, parama);
        }

        
        public override void Clear()
        {
            // Subscribers are cleared before base.Clear, so later clicks on this controller reach
            // no earlier handler.
            EventOnExchangeChipButtonClick = null;
            base.Clear();
        }

        public event Action EventOnExchangeChipButtonClick;

        private void OnExchangeChipButtonClick(UIControllerBase ctrl)
        {
            // An event with no subscribers is null, and invoking it would throw a
            // NullReferenceException.
            if (EventOnExchangeChipButtonClick!=null)
            {
                EventOnExchangeChipButtonClick();
            }
        }
    }
}
