/*
 * Adds a state controller to the property row so the whole item can be switched between the
 * "Active" and "Inactive" UI states.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    class SuitPropertyModifyInfoItemUIController: PropertyModifyInfoItemUIController
    {
        [AutoBind("")]
        public CommonUIStateController m_itemStateCtrl;

        public void SetItemState(bool isActive)
        { 
            m_itemStateCtrl.SetToUIStateExtra(isActive ? "Active" : "Inactive");
        }
    }
}
