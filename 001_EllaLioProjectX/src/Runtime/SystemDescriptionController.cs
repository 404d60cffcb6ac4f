/*
 * Makes the Button on this GameObject open a guide for a configured system function. A click
 * checks m_uiModuledType, looks up its description in config data and, only when one exists,
 * starts CustomUserGuideUITask with that type and the path list given to SetDynamicCopyPathList.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime
{
    public class SystemDescriptionController : MonoBehaviour
    {
        [Header("UI模块的id")]
        public SystemFuncDescType m_uiModuledType;

        /// <summary>
        /// Holds the caller's list reference as given; it stays null until SetDynamicCopyPathList
        /// is called and is then passed on unchanged.
        /// </summary>
        List<string> m_dynamicCopyPathList;
        void Awake()
        {
            var button = GetComponent<Button>();
            // Without a Button the listener is never added, so clicks on this object do nothing.
            if (button == null)
            {
                Debug.LogError("WebDescriptionController error: must have a button, not find button");
                return;
            }
            button.onClick.AddListener(OnDescriptionButtonClick);
        }

        protected void OnDescriptionButtonClick()
        {
            if(m_uiModuledType == 0)
            {
                Debug.LogError("WebDescriptionController error: m_uiModuledId == 0");
                return;
            }

            var systemFuncDesc = ConfigDataHelper.
                ConfigDataLoader.GetConfigDataSystemFunctionDescription((int)m_uiModuledType);
            // A missing description entry opens nothing and logs nothing.
            if (systemFuncDesc != null)
            {
                CustomUserGuideUITask.StartCustomUserGuideUITask(
                    m_uiModuledType,
                    m_dynamicCopyPathList,
                    null);
            }
        }


        public void SetCurrSystemFuncDescType(SystemFuncDescType funcType)
        {

            m_uiModuledType = funcType;
            
            // Setting the invalid type also hides the button, and any other type shows it; a later
            // ShowOrHideButton call can still override this.
            UnityUtil.SetGameObjectActive(gameObject, funcType != SystemFuncDescType.SystemFuncDescType_Invalid);
        }

        public void SetDynamicCopyPathList(List<string> pathList)
        {
            m_dynamicCopyPathList = pathList;
        }

        public void ShowOrHideButton(bool isShow)
        {
            UnityUtil.SetGameObjectActive(gameObject, isShow);
        }
    }
}
