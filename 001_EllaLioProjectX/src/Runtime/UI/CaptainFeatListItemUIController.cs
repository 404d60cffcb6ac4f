/*
 * Fills one row of a scrolling captain-feat list. SetCaptainFeatInfo reads the feat's config and
 * takes the icon from a preloaded resource dictionary. It sets the name, level and a type label,
 * then either lists the active buff's properties as name/value rows or, for ship feats, shows the
 * description in a single row. Rows are children of PropertyGroup, reused by index through
 * GetPropertyInfoItem, and leftover rows are hidden. The scroll-list methods forward to the
 * ScrollItemBaseUIController on the same GameObject.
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
    public class CaptainFeatListItemUIController : UIControllerBase
    {
        public ScrollItemBaseUIController ScrollCtrl;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStateCtrl;

        [AutoBind("./FeatGroup/Feat/IconImage",
            AutoBindAttribute.InitState.NotInit, false)]
        public Image FeatIconImage;
        [AutoBind("./FeatGroup/NameText",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatNameText;
        [AutoBind("./FeatGroup/LvNumberText",
           AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatLevelText;
        [AutoBind("./FeatGroup/LvTypeText",
            AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatTypeText;
        [AutoBind("./PropertyGroup",
            AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropertyGroup;
        [AutoBind("./PropertyGroup/PropertyInfo",
           AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropertyInfoItemProto;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Taken from this GameObject after binding, so Init and the event methods below must
            // not run before OnBindFiledsCompleted.
            ScrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
        }

        // 设置技能
        public void SetCaptainFeatInfo(LBNpcCaptainFeats featInfo, bool isInitFeat, bool isUseful,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            // Every later lookup (icon path, name key, description key and feat type) comes from
            // this config entry.
            ConfigDataNpcCaptainFeatsInfo configDataNpcCaptainFeatsInfo = ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featInfo.GetFeatsId());
            string resFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", configDataNpcCaptainFeatsInfo.IconResPath);

            UnityEngine.Object featIconUnityObject = null;
            // When the sprite is missing from the dictionary, the image keeps whatever sprite it
            // already had.
            if (resDict.TryGetValue(resFullPath, out featIconUnityObject))
            {
                FeatIconImage.sprite = featIconUnityObject as Sprite;
            }

            FeatNameText.text = StringTableProvider.GetStringInDefaultStringTable(configDataNpcCaptainFeatsInfo.NameStrKey);
            FeatLevelText.text = featInfo.GetLevel().ToString();

            // String-table entry 179 is used when isInitFeat is true and entry 180 otherwise; that
            // entry's ValueStrKey is then resolved in the default table.
            FeatTypeText.text = isInitFeat == true ?
                StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(179).ValueStrKey) :
                StringTableProvider.GetStringInDefaultStringTable(ConfigDataLoader.GetConfigDataStringTable(180).ValueStrKey);

            if(configDataNpcCaptainFeatsInfo.FeatsType != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                LBPassiveSkill passiveSkill = featInfo.GetPassiveSkill();
                ConfigDataBufInfo bufConfInfo = passiveSkill.GetActiveBuf().GetConfInfo();

                // i is declared outside the loop so the second loop starts hiding right after the
                // last filled row; for 3 properties and 5 existing children, rows 0-2 are filled
                // and rows 3-4 hidden.
                int i = 0;
                for (; i < bufConfInfo.PropertiesList.Count; i++)
                {
                    string name = CommonPropertyUtil.GetPropertyNameById(bufConfInfo.PropertiesList[i].Id);
                    string value = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(bufConfInfo.PropertiesList[i].Id, bufConfInfo.PropertiesList[i].Value);

                    GameObject item = GetPropertyInfoItem(i);
                    Text nameText = item.transform.Find("NameText").gameObject.GetComponent<Text>();
                    // Both texts are re-activated because the ship-feat branch hides NumberText,
                    // and the same child may have been filled by that branch earlier.
                    nameText.gameObject.SetActive(true);
                    nameText.text = name;
                    Text numberText = item.transform.Find("NumberText").gameObject.GetComponent<Text>();
                    numberText.gameObject.SetActive(true);
                    numberText.text = value;
                }

                for (; i < PropertyGroup.transform.childCount; i++)
                {
                    PropertyGroup.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else
            {
                // Row 0 is the first child, which is the bound prototype itself since PropertyInfo
                // sits under PropertyGroup; it shows the description with the value text hidden.
                GameObject item = GetPropertyInfoItem(0);
                Text nameText = item.transform.Find("NameText").gameObject.GetComponent<Text>();
                nameText.text = StringTableProvider.GetStringInDefaultStringTable(configDataNpcCaptainFeatsInfo.DescStrKey);
                GameObject valueText = item.transform.Find("NumberText").gameObject;
                valueText.SetActive(false);

                for (int i = 1; i < PropertyGroup.transform.childCount; i++)
                {
                    PropertyGroup.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            ItemStateCtrl.SetToUIStateExtra(isUseful == true? "Normal" : "Gray");
        }

        /// <summary>
        /// Returns row idx, activating an existing child, or, when idx is not below the child
        /// count, cloning the prototype as PropertyGroup's last child. Callers ask for indices in
        /// ascending order from 0, so a clone appended at the end lands at index idx.
        /// </summary>
        private GameObject GetPropertyInfoItem(int idx)
        {
            if (idx < PropertyGroup.transform.childCount)
            {
                GameObject child = PropertyGroup.transform.GetChild(idx).gameObject;
                child.SetActive(true);
                return child;
            }
            else
            {
                GameObject go = UnityEngine.Object.Instantiate(PropertyInfoItemProto);
                go.transform.SetParent(PropertyGroup.transform, false);
                go.transform.SetAsLastSibling();
                return go;
            }
        }

        #region 滑动框接口

        public void Init()
        {
            ScrollCtrl.Init(this);
        }

        /// <summary>
        /// Handlers go straight onto the scroll item's event, so each must be removed with the same
        /// delegate instance.
        /// </summary>
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            ScrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return ScrollCtrl.ItemIndex;
        }
        public void SetItemIndex(int itemIndex)
        {
            ScrollCtrl.ItemIndex = itemIndex;
        }

        #endregion
    }
}
