/*
 * A development-tree node cell that shows a config entry through three state controllers. The
 * node's type picks the main look, and the caller supplies the state names for selection and
 * greying. The config entry is kept on the cell so callers can read it back later.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    
    public sealed class DevelopmentTertiaryNodeUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_nodeStateCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_nodeClickButton;
        [AutoBind("./ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_chooseStateCtrl;
        [AutoBind("./GrayImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_disableStateCtrl;
        
        public void UpdateViewOnNode(ConfigDataDevelopmentNodeDescInfo nodeInfo, string chooseStateName, string disableStateName)
        {
            // NodeInfo is assigned before use, so a null entry is stored and then throws on the
            // next line.
            this.NodeInfo = nodeInfo;
            // The enum member name is used as the state name, so the state controller needs one
            // state named after each node type.
            this.m_nodeStateCtrl.SetToUIStateExtra(nodeInfo.NodeType.ToString(), true, true, null);
            this.m_chooseStateCtrl.SetToUIStateExtra(chooseStateName, true, true, null);
            this.m_disableStateCtrl.SetToUIStateExtra(disableStateName, true, true, null);
        }
        
        public ConfigDataDevelopmentNodeDescInfo NodeInfo { get; private set; }
    }
}
