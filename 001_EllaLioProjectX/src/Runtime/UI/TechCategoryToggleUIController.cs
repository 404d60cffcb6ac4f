/*
 * Drives a collapsible category header in the tech screen: a toggle with icon and name, a root
 * holding child type items, and an upgrade badge. InitTechCategoryInfo records the category id and
 * its UI type list, sets the icon and name, and starts collapsed with the badge off. Each frame,
 * Update checks the tech ids of the listed types against the tech client and shows the badge only
 * while the children are collapsed.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechCategoryToggleUIController : UIControllerBase
    {
        public int TechCategoryId { get; set; }

        [AutoBind("./TitleToggle", InitState.NotInit)]
        public ToggleEx CategoryToggle;
        [AutoBind("./TitleToggle/IconImage", InitState.NotInit)]
        public Image CategoryIconImage;
        [AutoBind("/TitleToggle/UpgradeImage", InitState.NotInit)]
        public Image UpgradeImage;
        [AutoBind("./TitleToggle/Text", InitState.NotInit)]
        public Text CategoryNameText;

        [AutoBind("./TechTypeItemRoot", InitState.NotInit)]
        public GameObject TechTypeItemRoot;
        [AutoBind("./TitleToggle/EffectState", InitState.NotInit)]
        public CommonUIStateController ToggleShowStateEffectCtrl;

        private List<ConfigDataTechUITypeInfo> m_typeUIInfoList;

        /// <summary>
        /// Resolved through GameManager on each access rather than cached.
        /// </summary>
        private LogicBlockTechClient LBTechClient => ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBTech() as LogicBlockTechClient;

        public void InitTechCategoryInfo(ConfigDataTechTypeInfo techTypeInfo,
            List<ConfigDataTechUITypeInfo> typeUIInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            TechCategoryId = techTypeInfo.ID;
            m_typeUIInfoList = typeUIInfoList;

            string iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Tech/",
            techTypeInfo.IconRes);
            Sprite icon = CommonUIUtil.GetSpriteFromCache(resDict, iconPath);
            CategoryIconImage.sprite = icon;

            CategoryNameText.text = ConfigDataHelper.StringTableProvider
                .GetStringInDefaultStringTable(techTypeInfo.NameStrKey);
            
            SetToggleState(false);
            SetUpgradeState(false);
        }

        public void Update()
        {
            // Skips the scan when the header is hidden or has no type list yet.
            if (gameObject.activeInHierarchy == false || m_typeUIInfoList == null ||
                m_typeUIInfoList.Count == 0)
            {
                return;
            }

            // A non-null upgrade info for any tech id marks the category; the break leaves only
            // the inner loop, so the outer loop keeps going but isUpgrade cannot turn false again.
            bool isUpgrade = false;
            foreach (var info in m_typeUIInfoList)
            {
                foreach (var techId in info.TechIdList)
                {
                    var upgradeInfo = LBTechClient.GetUpgradeInfo(techId);
                    if (upgradeInfo != null)
                    {
                        isUpgrade = true;
                        break;
                    }
                }
            }

            // With the children expanded, the badge stays hidden even when an upgrade exists.
            SetUpgradeState(isUpgrade && TechTypeItemRoot.activeInHierarchy == false);
        }

        public void AddChildTechUITypeItem(GameObject typeItemGO)
        {
            if (typeItemGO == null)
            {
                return;
            }

            // worldPositionStays false keeps the item's local layout values under the new parent.
            typeItemGO.transform.SetParent(TechTypeItemRoot.transform, false);
        }

        public void SetToggleState(bool isOn)
        {
            // Toggle and child root change together, while ShowChildrenItems changes only
            // visibility and leaves isOn as it was.
            CategoryToggle.isOn = isOn;
            TechTypeItemRoot.SetActive(isOn);
        }

        public void SetUpgradeState(bool isUpgrade)
        {
            UpgradeImage.gameObject.SetActive(isUpgrade);
        }

        public void ShowChildrenItems(bool show)
        {
            TechTypeItemRoot.SetActive(show);
        }

        public void PlayToggleSelectEffect()
        {
            ToggleShowStateEffectCtrl.SetToUIStateExtra("Show");
        }
    }
}
