/*
 * Fills and animates the tactical-equipment info panel. UpdateTacticalEquipInfo writes the
 * equipment's localized name, and its description computed against a given target, into the scroll
 * view. GetShowOrHidePaneUIProcess returns a process that plays the panel's Show or Close state.
 * The open flag is only stored here; nothing in this class sets it, so callers keep it in step
 * with the processes they run.
 */
namespace EllaLio.ProjectX.Runtime.UI {
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.ConfigData;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    
    public class SolarSystemTacticalEquipInfoUIController : UIControllerBase {
        protected bool m_isPanelOpen;
        
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelStateCtrl;
        
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        
        [AutoBind("./Scroll View/Viewport/Content/NameTitle/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        
        [AutoBind("./Scroll View/Viewport/Content/ExplainText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DescText;
        
        /// <summary>
        /// The name comes from the default string table, looked up by the config's name key. The
        /// description is built by CommonPropertyUtil from the equipment and the target, so it can
        /// differ per target.
        /// </summary>
        public virtual void UpdateTacticalEquipInfo(LBTacticalEquipGroupBase tacticalEquip, Dictionary<string, UnityEngine.Object> resDict, ILBSpaceTarget target) {
            StringTableManagerBase StringTableManager;
            
            StringTableManager = GameManager.Instance.StringTableManager;
            this.NameText.text = StringTableManager.GetStringInDefaultStringTable(tacticalEquip.GetConfInfo().NameStrKey);
            this.DescText.text = CommonPropertyUtil.GetTacticalEquipDescDynamicPropertyString(tacticalEquip, target);
        }
        
        /// <summary>
        /// Builds the process but does not start it. The caller runs it, in serial mode, to play
        /// Show or Close on the panel's state controller.
        /// </summary>
        public virtual CommonUIStateEffectProcess GetShowOrHidePaneUIProcess(bool isShow) {
            UIPlayingEffectInfo EffectInfo;
            EffectInfo = new UIPlayingEffectInfo(this.PanelStateCtrl, (isShow ? "Show" : "Close"), false, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, EffectInfo);
        }
        
        public virtual bool IsPanelOpen {
            get {
                return this.m_isPanelOpen;
            }
            set {
                this.m_isPanelOpen = value;
            }
        }
    }
}
