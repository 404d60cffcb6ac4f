/*
 * Drives one selectable tech type entry under a category, showing the type name, a selected state
 * and an upgrade state. Each frame, Update asks the tech client for upgrade info on the type's
 * tech ids and sets "Upgrade" when any of them returns non-null.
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

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechTypeToggleUIController : UIControllerBase
    {
        public int TechUITypeId { get; set; }

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public Button TechUITypeButton;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UpgradeStateCtrl;
        [AutoBind("./Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text TechUITypeNameText;
        [AutoBind("./ClickImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SelectStateCtrl;

        /// <summary>
        /// Starts empty, so Update returns early until InitTechUITypeInfo assigns the configured
        /// list.
        /// </summary>
        private List<int> m_techIdList = new List<int>();

        private LogicBlockTechClient LBTechClient => ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBTech() as LogicBlockTechClient;

        public void InitTechUITypeInfo(ConfigDataTechUITypeInfo techUITypeInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            TechUITypeId = techUITypeInfo.ID;
            m_techIdList = techUITypeInfo.TechIdList;

            TechUITypeNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(techUITypeInfo.NameStrKey);
        }

        public void SetSelectedState(bool isOn)
        {
            // Selection is drawn on the ClickImage state controller, separate from the root's
            // upgrade state.
            SelectStateCtrl.SetToUIStateExtra(isOn ? "Selected" : "Unselected");
        }

        public void SetUpgradeState(bool isUpgrade)
        {
            UpgradeStateCtrl.SetToUIStateExtra(isUpgrade ? "Upgrade" : "NotUpgrade");
        }

        public void Update()
        {
            // Unlike the category header, the upgrade state here does not depend on whether
            // anything is expanded.
            if (gameObject.activeInHierarchy == false || m_techIdList.Count == 0)
            {
                return;
            }

            bool isUpgrade = false;
            // Stops at the first tech id with upgrade info; with none, the entry returns to
            // "NotUpgrade".
            foreach (var techId in m_techIdList)
            {
                var upgradeInfo = LBTechClient.GetUpgradeInfo(techId);
                if (upgradeInfo != null)
                {
                    isUpgrade = true;
                    break;
                }
            }
            SetUpgradeState(isUpgrade);
        }
    }
}
