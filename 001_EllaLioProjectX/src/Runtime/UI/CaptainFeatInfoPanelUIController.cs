/*
 * Fills a detail panel for a single captain feat. ShowCaptainFeatInfo reads the feat's config and
 * sets the icon, name, level and type text. It then fills a reusable list of property rows:
 * non-ship feats get one row per buff property of the passive skill, and ship feats get one row
 * holding the description. Rows are cloned from the template when more are needed and hidden when
 * they are not, so the list only grows. ShowCaptainFeatInfo also resets the effect to "Normal", so
 * ShowNewFeatEffect has to be called after it. OnBindFiledsCompleted must run first, because it
 * puts the template into the row list.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainFeatInfoPanelUIController : UIControllerBase
    {
        public enum FeatInfoPanelState{
            Normal,
            Gray,
            New,
            Upgrade
        }

        [AutoBind(".")]
        public CommonUIStateController FeatTipsPanelCtrl;

        [AutoBind("./FeatIconImage")]
        public CommonUIStateController FeatIconCtrl;

        [AutoBind("./FeatIconImage")]
        public Image FeatIcon;

        [AutoBind("./FeatNameText")]
        public Text FeatName;

        [AutoBind("./LvGroup/LvTextGroup/LvText")]
        public Text FeatLevel;

        [AutoBind("./LvGroup/LeaveUpGroup/FirstLvTextGroup/LvText")]
        public Text LevelUpPreLevel;

        [AutoBind("./LvGroup/LeaveUpGroup/LastLvTextGroup/LvText")]
        public Text LevelUpNewLevel;

        [AutoBind("./FeatTypeText")]
        public Text FeatTypeText;

        [AutoBind("./FeatDetailGroup/ScrollView/Viewport/Content")]
        public GameObject FeatDetailGroup;

        [AutoBind("./FeatDetailGroup/ScrollView/Viewport/Content/FeatDetail1")]
        public GameObject FeatDetailItem;

        [AutoBind("./EffectGroup")]
        public CommonUIStateController EffectCtrl;

        /// <summary>
        /// This tip is visible only for feats of type BuffForPlayer.
        /// </summary>
        [AutoBind("./FeatDetailGroup/ScrollView/Viewport/Content/BuffForPlayer")]
        public GameObject m_onlyForCommanderTipGo;

        /// <summary>
        /// Row 0 is the template FeatDetailItem itself, and clones are appended after it. Rows are
        /// never removed, only hidden.
        /// </summary>
        private List<CaptainFeatPropertyInfoUIController> m_featPropertyList;

        private const string IconState_Init = "Init";
        private const string IconState_Addition = "Addition";

        #region Controller_Logic

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_featPropertyList = new List<CaptainFeatPropertyInfoUIController>();
            CaptainFeatPropertyInfoUIController firstItem = FeatDetailItem.gameObject.GetComponent<CaptainFeatPropertyInfoUIController>();
            // The template is added as row 0 so that both branches of ShowCaptainFeatInfo can
            // always index [0].
            m_featPropertyList.Add(firstItem);
        }

        public void ShowCaptainFeatInfo(LBNpcCaptainFeats featInfo, bool isInitFeat, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataNpcCaptainFeatsInfo featConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featInfo.GetFeatsId());
            string iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", featConfig.IconResPath);
            UnityEngine.Object iconRes = null;
            // When the icon is missing from resDict, the icon keeps whatever sprite was there
            // before.
            if (resDict.TryGetValue(iconPath, out iconRes))
            {
                FeatIcon.sprite = iconRes as Sprite;
            }
            FeatIconCtrl.SetToUIStateExtra(isInitFeat ? IconState_Init : IconState_Addition, false, true, null);
            FeatName.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featConfig.NameStrKey);
            FeatLevel.text = featInfo.GetLevel().ToString();
            FeatTypeText.text = isInitFeat
                ? ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(179).ValueStrKey)
                : ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(180).ValueStrKey);
            UnityUtil.SetGameObjectActive(m_onlyForCommanderTipGo, featConfig.FeatsType == NpcCaptainFeatsType.NpcCaptainFeatsType_BuffForPlayer);
            // Ship feats are described by text, and every other type is described by its buff
            // properties.
            if (featConfig.FeatsType != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                LBPassiveSkill passiveSkill = featInfo.GetPassiveSkill();
                // Non-ship feats are expected to have a passive skill with a buff config, because
                // neither is checked for null.
                ConfigDataBufInfo bufInfo = passiveSkill.GetBufConfigInfo();
                for (int i = 0; i < bufInfo.PropertiesList.Count; i++)
                {
                    // Example: 3 properties and only the template row means clones are made at i =
                    // 1 and i = 2, giving 3 rows. A later call with 2 properties reuses rows 0 and
                    // 1, and the loop below hides row 2.
                    if (i >= m_featPropertyList.Count)
                    {
                        GameObject newItem = UnityEngine.Object.Instantiate<GameObject>(FeatDetailItem);
                        // Passing false keeps the clone's local layout values instead of its world
                        // position, so it lays out inside the content like the template.
                        newItem.transform.SetParent(FeatDetailGroup.transform, false);
                        m_featPropertyList.Add(newItem.GetComponent<CaptainFeatPropertyInfoUIController>());
                    }
                    m_featPropertyList[i].gameObject.SetActive(true);
                    string propertyName = CommonPropertyUtil.GetPropertyNameById(bufInfo.PropertiesList[i].Id);
                    string propertyValue = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(bufInfo.PropertiesList[i].Id, bufInfo.PropertiesList[i].Value);
                    m_featPropertyList[i].SetFeatPropertyInfo(propertyName, propertyValue);
                }
                // This hides rows left over from a feat that had more properties.
                for (int i = bufInfo.PropertiesList.Count; i < m_featPropertyList.Count; i++)
                {
                    m_featPropertyList[i].gameObject.SetActive(false);
                }
            }
            else
            {
                m_featPropertyList[0].gameObject.SetActive(true);
                string desc = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featConfig.DescStrKey);
                // The description goes in the name column with an empty value.
                m_featPropertyList[0].SetFeatPropertyInfo(desc, string.Empty);
                for (int i = 1; i < m_featPropertyList.Count; i++)
                {
                    m_featPropertyList[i].gameObject.SetActive(false);
                }
            }
            // The effect is reset here, so the "Effect" state from ShowNewFeatEffect does not stay
            // on when another feat is shown.
            EffectCtrl.SetToUIStateExtra("Normal", false, true, null);
        }

        /// <summary>
        /// Each enum value selects the root state with the same name.
        /// </summary>
        public void SetFeatInfoPanelState(FeatInfoPanelState panelState)
        {
            switch (panelState)
            {
                case FeatInfoPanelState.Normal:
                    FeatTipsPanelCtrl.SetToUIStateExtra("Normal", false, true, null);
                    break;
                case FeatInfoPanelState.Gray:
                    FeatTipsPanelCtrl.SetToUIStateExtra("Gray", false, true, null);
                    break;
                case FeatInfoPanelState.New:
                    FeatTipsPanelCtrl.SetToUIStateExtra("New", false, true, null);
                    break;
                case FeatInfoPanelState.Upgrade:
                    FeatTipsPanelCtrl.SetToUIStateExtra("Upgrade", false, true, null);
                    break;
            }
        }

        public void ShowNewFeatEffect()
        {
            EffectCtrl.SetToUIStateExtra("Effect", false, true, null);
        }
         
        #endregion

    }
}
