/*
 * Controls one row of the flagship operation-log filter list, which shows a check mark and a
 * label. Init binds the row to its scroll item controller. The two update methods fill the row
 * from either a log-type filter entry or a solar-system filter entry. In both, the entry's enable
 * flag picks between the "Check" and "NOCheck" states of the check group, and the entry's name
 * goes into the label. Both paths share the same two state names, which are looked up by name on
 * the bound CommonUIStateController.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipLogFilterItemUIController : UIControllerBase
    {
        // Auto bind from logic codes // start

        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public ScrollItemBaseUIController m_scrollItemCtrl;

        [AutoBind("./Item Label", AutoBindAttribute.InitState.NotInit)]
        public Text m_itemText;

        [AutoBind("./CheckGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_checkMarkStateCtrl;

        // Auto bind from logic codes // end

        #region 数据摘要

        private const string MarkStateCheck = "Check";
        /// <summary>
        /// These names must match the state names set up on the CheckGroup state controller.
        /// </summary>
        private const string MarkStateNoCheck = "NOCheck";

        #endregion 数据摘要

        #region Init Logic

        public void Init()
        {
            // This passes true as the second argument, while the log entry row passes false for
            // the same call.
            m_scrollItemCtrl.Init(this, true);
        }
        #endregion Init Logic

        #region View Refresh Logic

        /// <summary>
        /// 更新日志类型筛选条目UI
        /// </summary>
        /// <param name="info"></param>
        public void UpdateViewOfLogTypeFilter(GuildFlagShipOptLogUITask.GuildFlagShipLogTypeFilterItemInfo info)
        {
            // An enabled filter entry shows "Check" and a disabled one shows "NOCheck".
            var stateName = info.m_enable ? MarkStateCheck : MarkStateNoCheck;
            m_checkMarkStateCtrl.SetToUIStateExtra(stateName, true, false, null);
            m_itemText.text = info.m_typeName;
        }
        /// <summary>
        /// 更新行星系筛选条目UI
        /// </summary>
        /// <param name="info"></param>
        public void UpdateViewOfSolarSystemFilter(GuildFlagShipOptLogUITask.GuildFlagShipLogSolarSystemFilterItemInfo info)
        {
            // This uses the same mapping as the log-type filter; only the label source differs.
            var stateName = info.m_enable ? MarkStateCheck : MarkStateNoCheck;
            m_checkMarkStateCtrl.SetToUIStateExtra(stateName, true, false, null);
            m_itemText.text = info.m_solarSystemName;
        }

        #endregion View Refresh Logic
    }
}
