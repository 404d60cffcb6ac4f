using System;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        public const string TaskName = "UserGuideUITask";
        public const string UIMode_Prepare = "Prepare";
        public const string UIMode_ExecuteStep = "ExecuteStep";

        // Side of the square operation area that a step uses when no UI element gives its size.
        private const float DefaultClickRadious = 100f;

        private UITaskBase.LayerDesc[] m_layerDescArray;
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
        private UserGuideUIController m_mainCtrl;
        private CustomUserGuideUIController m_customCtrl;
        private CanvasGroup m_canvasGroup;

        // DateTime.MinValue while no step waits to be stopped by time.
        private DateTime m_autoStopOutTime;
        private Vector2 m_dragBeginStartPosition;

        // Backing fields of the current group, step and notify-wait properties.
        private int two;
        private int twp;
        private ConfigDataUserGuideStepInfo twq;
        private ConfigDataUserGuideGroupInfo twr;
        private string tws;
        private string twt;
        private UserGuideStepInfo twu;
    }
}
