using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A second-level node of the development tree: its icon and name, whether it is chosen and
    /// whether it is still locked.
    /// </summary>
    public sealed class DevelopmentSecondaryNodeUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_nodeStateCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_nodeClickButton;
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_iconImage;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nameText;
        [AutoBind("./ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_chooseStateCtrl;
        [AutoBind("./GrayImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_disableStateCtrl;

        /// <summary>
        /// The icon is looked up in resDict by its full path, so the caller loads it beforehand.
        /// </summary>
        public void UpdateViewOnNode(ConfigDataDevelopmentNodeDescInfo nodeInfo, string chooseStateName, string disableStateName,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            NodeInfo = nodeInfo;
            m_nodeStateCtrl.SetToUIStateExtra(nodeInfo.NodeType.ToString(), true, true, null);
            string iconSpriteRes = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/", nodeInfo.NameIcon);
            m_iconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconSpriteRes, true);
            m_nameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(nodeInfo.NameStrKey);
            m_chooseStateCtrl.SetToUIStateExtra(chooseStateName, true, true, null);
            m_disableStateCtrl.SetToUIStateExtra(disableStateName, true, true, null);
        }

        public ConfigDataDevelopmentNodeDescInfo NodeInfo { get; private set; }
    }
}
