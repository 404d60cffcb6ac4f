/*
 * Shows a tip window with a hangar ship's driving-license title, the license level and license
 * bonuses, plus the ship's special buff properties. OnBindFiledsCompleted builds one hidden
 * template row. ShowOrHideShipFeatureTipWnd either closes an open window or refreshes the content
 * through UpdateShipFeatureInfo and opens it. UpdateShipFeatureInfo turns config property lists
 * into name/value string pairs and hands each list to CreateCharacteristicItemListWithInfo, which
 * reuses or clones rows under a given root. The last rendered ship is remembered, so reopening for
 * the same ship skips the rebuild.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipFeaturesTipWndUIController : UIControllerBase
    {
        /// <summary>
        /// Hidden template row, created once after binding. It is parented directly to this
        /// controller's transform, not under the LevelUp or AddEffect roots, so row searches under
        /// those roots never return it.
        /// </summary>
        private GameObject m_shipCharacteristicItemGoInstance = null;
        /// <summary>
        /// Last rendered ship, compared by reference in UpdateShipFeatureInfo so the same ship is
        /// not rebuilt.
        /// </summary>
        private ILBStaticPlayerShip m_lastShip = null;
        private string m_characteristicItemAssetName = "CharacteristicItemUIPrefab";
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_shipFeatureInfoStateCtrl = null;
        [AutoBind("./InfoGroup/TitleTextGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LicenseTitleGroup = null;
        [AutoBind("./InfoGroup/TitleTextGroup/DriveText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipInfoTitleText = null;
        [AutoBind("./InfoGroup/TitleTextGroup/LvGroup/LVText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DiverLisenceLevelText = null;
        [AutoBind("./InfoGroup/LevelUp", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform LicenseUpgradeProfit = null;
        [AutoBind("./InfoGroup/AddEffect", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform SpecialBuf = null;
        [AutoBind("./InfoGroup/TitleTextGroup/LvGroup/ToDriverLicenseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ToDriverLicenseButton = null;

        protected override void OnBindFiledsCompleted()
        {
            // The flag is assigned before the base call, so it is already true while the base
            // binding logic runs.
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            UnityEngine.Object characteristicItemPrefabAsset = base.GetAssetInContainer(m_characteristicItemAssetName);
            // The template is cloned from the asset, so parenting, hiding and adding controllers
            // act on the copy rather than on the loaded asset.
            m_shipCharacteristicItemGoInstance = GameObject.Instantiate(characteristicItemPrefabAsset as GameObject);
            m_shipCharacteristicItemGoInstance.transform.SetParent(base.transform, false);
            m_shipCharacteristicItemGoInstance.SetActive(false);
            // Controllers are created on the template before any clone is made, so each later
            // clone copies whatever components this adds.
            PrefabControllerCreater.CreateAllControllers(m_shipCharacteristicItemGoInstance);
        }

        /// <summary>
        /// Acts as a toggle keyed on activeInHierarchy. An active window gets a close process,
        /// showTip is false and the content is not touched. An inactive window is first refreshed
        /// for staticShip, then gets an open process, and showTip is true.
        /// </summary>
        public UIProcess ShowOrHideShipFeatureTipWnd(ILBStaticPlayerShip staticShip, bool showToDriverLicenseButton, Dictionary<string, UnityEngine.Object> dynamicResCacheDict, out bool showTip)
        {
            if (base.gameObject.activeInHierarchy)
            {
                showTip = false;
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_shipFeatureInfoStateCtrl, "PanelClose", false, true));
            }

            showTip = true;
            UpdateShipFeatureInfo(staticShip, showToDriverLicenseButton);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_shipFeatureInfoStateCtrl, "PanelOpen", false, true));
        }

        void UpdateShipFeatureInfo(ILBStaticPlayerShip staticShip, bool showToDriverLicenseButton)
        {
            // Reference equality: asking again for the same ship keeps the earlier content,
            // including the button visibility chosen by the earlier showToDriverLicenseButton
            // value.
            if (m_lastShip == staticShip)
            {
                return;
            }
            m_lastShip = staticShip;
            ConfigDataSpaceShipInfo cfg = staticShip.GetShipConfInfo();
            ConfigDataDrivingLicenseInfo driveingLicenseInfo = ClientStoreItemShipHelper.GetDriveingLicenseInfo(StoreItemType.StoreItemType_Ship, cfg);

            // A null license info hides both the title group and the LevelUp list; the special
            // buff list below is still built.
            if (driveingLicenseInfo != null)
            {
                UnityUtil.SetGameObjectActive(LicenseTitleGroup, true);
                ShipInfoTitleText.text = "[" + ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(driveingLicenseInfo.NameStrKey) + "]";
                LBPassiveSkill skill = PlayerCtx.GetLBCharacterSkill().GetPassiveSkill(driveingLicenseInfo.ID, 0);
                // A null skill, meaning the license has no learned passive skill, counts as level
                // 0.
                var level = skill == null ? 0 : skill.GetLevel();
                DiverLisenceLevelText.text = $"LV.{level}";
                // The button needs both the caller's flag and room to level up. With MaxLevel 5
                // and the flag true, level 3 shows it and level 5 hides it.
                ToDriverLicenseButton.gameObject.SetActive(showToDriverLicenseButton && level < driveingLicenseInfo.MaxLevel);

                var propertyList = ClientStoreItemShipHelper.GetShipDrivingLicensePropertyList(StoreItemType.StoreItemType_Ship, cfg);
                var propertyListStrArr = CommonPropertyUtil.GetPropertyStrListByProperyInfoList(propertyList, 1);

                // A null or empty string list hides the LevelUp root, so no rows are left visible
                // from an earlier ship.
                if (propertyListStrArr != null && propertyListStrArr.Count > 0)
                {
                    UnityUtil.SetGameObjectActive(LicenseUpgradeProfit.gameObject, true);
                    CreateCharacteristicItemListWithInfo(propertyListStrArr, LicenseUpgradeProfit);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(LicenseUpgradeProfit.gameObject, false);
                }
            }
            else
            {
                UnityUtil.SetGameObjectActive(LicenseTitleGroup, false);
                UnityUtil.SetGameObjectActive(LicenseUpgradeProfit.gameObject, false);
            }

            List<CommonPropertyInfo> commonSpecialBufPropertyInfo = ClientStoreItemShipHelper.GetShipSpecialBufPropertyList(StoreItemType.StoreItemType_Ship, cfg);
            List<PropertyValueStringPair> commonSpecialBufPropertyInfoStrArr = CommonPropertyUtil.GetPropertyStrListByProperyInfoList(commonSpecialBufPropertyInfo, 1);

            if (commonSpecialBufPropertyInfoStrArr != null && commonSpecialBufPropertyInfoStrArr.Count > 0)
            {
                SpecialBuf.gameObject.SetActive(true);
                CreateCharacteristicItemListWithInfo(commonSpecialBufPropertyInfoStrArr, SpecialBuf);
            }
            else
            {
                SpecialBuf.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills rootTrans with one row per entry, reusing existing rows in order before cloning
        /// the template. Passing true to GetComponentsInChildren also returns inactive rows, so
        /// rows hidden by an earlier call are found again. Example: with 3 existing rows, 5 entries
        /// reuse 3 and clone 2, while 2 entries reuse 2 and hide the third.
        /// </summary>
        private void CreateCharacteristicItemListWithInfo(List<PropertyValueStringPair> infoList, Transform rootTrans)
        {
            var childCharacteristicItemCtrlList = rootTrans.gameObject.GetComponentsInChildren<CharacteristicItemUIController>(true);

            int i = 0;
            for (; i < infoList.Count; i++)
            {
                CharacteristicItemUIController itemCtrl = null;
                if (i < childCharacteristicItemCtrlList.Length)
                {
                    itemCtrl = childCharacteristicItemCtrlList[i];
                    itemCtrl.gameObject.SetActive(true);
                    // Sibling index i + 1 leaves index 0 to whichever child already sits first
                    // under the root, and puts reused rows after it in list order.
                    itemCtrl.transform.SetSiblingIndex(i + 1);
                }
                else
                {
                    var instanceObj = GameObject.Instantiate(m_shipCharacteristicItemGoInstance);
                    instanceObj.transform.SetParent(rootTrans, false);
                    instanceObj.SetActive(true);
                    instanceObj.transform.SetAsLastSibling();
                    itemCtrl = instanceObj.GetComponent<CharacteristicItemUIController>();
                }

                var info = infoList[i];
                var value = info.Value;

                // 加特效颜色
                if (value.StartsWith("+"))
                {
                    // Only values starting with "+" are wrapped in a rich-text color tag; other
                    // values are shown unchanged.
                    value = $"<color=#85c342ff>{value}</color>";
                }
                itemCtrl.SetCharacteristicProfitValue($"{value}");
                itemCtrl.SetCharacteristicName(info.PropertyName);

            }

            // i carries on from the end of the first loop, so only rows past infoList.Count are
            // deactivated. They stay in the hierarchy for reuse.
            for (; i < childCharacteristicItemCtrlList.Length; i++)
            {
                childCharacteristicItemCtrlList[i].gameObject.SetActive(false);
            }
        }

        public UIProcess Close()
        {
            // Unlike ShowOrHideShipFeatureTipWnd, this always returns a close process. The third
            // effect argument is true only when the window is already inactive in the hierarchy.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_shipFeatureInfoStateCtrl, "PanelClose", !base.gameObject.activeInHierarchy, true));
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // The as cast yields null when the game's player context is not a
                // ProjectXPlayerContext.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}
