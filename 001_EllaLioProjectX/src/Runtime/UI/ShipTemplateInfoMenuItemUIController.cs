using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A ship template in the template menu (the leaf level): its name, whether it is the ship's
    /// current template (state CurrTemplete or Normal), and its toggle, which shares the leaf
    /// toggle group so that one template is chosen at a time. Turning it on is a click.
    /// </summary>
    public class ShipTemplateInfoMenuItemUIController : CommonMenuItemUIController
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_shipTemplateMenuItemToggle;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_templateNameText;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_shipTemplateMenuItemToggle.onValueChanged.AddListener(OnToggleValueChanged);
        }

        /// <summary>
        /// A template without a name is shown by its ship's name.
        /// </summary>
        protected override void OnMenuItemFill(object data, Dictionary<string, Object> assetDict)
        {
            base.OnMenuItemFill(data, assetDict);
            var templateInfo = data as ShipCustomTemplateInfo;
            if (templateInfo == null)
            {
                return;
            }
            m_templateNameText.text = string.IsNullOrEmpty(templateInfo.m_name)
                ? StoreItemUIHelper.GetShipConfName(templateInfo.m_shipConfId)
                : templateInfo.m_name;
        }

        private void OnToggleValueChanged(bool isOn)
        {
            if (isOn)
            {
                OnMenuItemClick();
            }
        }
    }
}
