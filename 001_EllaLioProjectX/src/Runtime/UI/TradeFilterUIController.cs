/*
 * Drives one entry of the trade filter list, showing its text and setting a state controller to
 * show sort direction and selection.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class TradeFilterUIController : UIControllerBase
    {
        /// <summary>
        /// Both this field and ScrollItemBaseCtrl bind to components on the root object.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateUICtrl;

        [AutoBind("./Item Label", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemText;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController ScrollItemBaseCtrl;

        public void Init(bool isCareClick)
        {
            // Registers this controller with the scroll item base on the same object.
            ScrollItemBaseCtrl.Init(this, true);
        }

        /// <summary>
        /// 刷新筛选
        /// </summary>
        /// <param name="itemInfo"></param>
        /// <param name="isSelect"></param>
        public void UpdateItemInfo(TradeUITask.TradeFilterInfo itemInfo, bool isSelect)
        {
            SetState(isSelect, itemInfo.IsUp);
            m_itemText.text = itemInfo.ShowText;
        }

        /// <summary>
        /// 取消选中
        /// </summary>
        public void UnSelect()
        {
            m_stateUICtrl.SetToUIStateExtra("NotSelect", false, true);
        }

        private void SetState(bool isSelect, bool isUp)
        {
            // The direction state is applied first and NotSelect is applied after it when not
            // selected; a selected "up" item ends in state UP.
            m_stateUICtrl.SetToUIStateExtra(isUp ? "UP" : "Down", false, true);
            if (!isSelect)
            {
                m_stateUICtrl.SetToUIStateExtra("NotSelect", false, true);
            }
        }
    }
}
