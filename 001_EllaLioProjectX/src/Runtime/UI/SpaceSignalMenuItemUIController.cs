using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A space signal (gravity, microwave or radiation) found by scanning, in the solar system
    /// star map's list: its kind, how precisely it is located, until when it lasts, the jump to
    /// it and the tip on its precision, with the loss warning of its solar system.
    /// </summary>
    public class SpaceSignalMenuItemUIController : LossWarningMenuItemUIControllerBase
    {
        // SignalInfo.m_params holds the precision (percent) of a space signal at this index.
        private const int PrecisenessParamIndex = 1;
        // Below this precision the signal is shown as only roughly located.
        private const int LowPreciseness = 100;

        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_signalNameText;
        [AutoBind("./TargetInfo/Info")]
        public CommonUIStateController m_signalTypeStateCtrl;
        [AutoBind("./Detail/PrecisenessTitleText/PrecisenessText")]
        public Text m_precisenessText;
        [AutoBind("./Detail/PrecisenessTitleText")]
        public CommonUIStateController m_precisenessStateCtrl;
        [AutoBind("./Detail/PrecisenessTitleText/PrecisenessButton")]
        public ButtonEx m_precisenessButton;
        [AutoBind("./Detail/PrecisenessTitleText/PrecisenessButton/TipDummy")]
        public Transform m_precisenessTipDummy;
        [AutoBind("./Detail/ExpiryTitleText/ExpiryTimeText")]
        public Text m_expiryTimeText;
        [AutoBind("./Detail/JumpButton")]
        public Button m_jumpButton;
        [AutoBind("./Detail/Reward")]
        public GameObject m_rewardObj;

        private SignalInfo m_signal;
        private CommonRewardUIController m_signalRewardCtrl;

        public event Action<CommonItemIconUIController> EventOnRewardItemClick;
        public event Action<CommonItemIconUIController> EventOnRewardItem3DTouch;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            if (m_signalRewardCtrl == null)
            {
                m_signalRewardCtrl = m_rewardObj.GetComponent<CommonRewardUIController>();
            }
        }

        public override void RegistAllEvent()
        {
            base.RegistAllEvent();
            if (m_signalRewardCtrl != null)
            {
                m_signalRewardCtrl.EventOnRewardItemClick -= OnRewardItemClick;
                m_signalRewardCtrl.EventOnRewardItemClick += OnRewardItemClick;
                m_signalRewardCtrl.EventOnRewardItem3DTouch -= OnRewardItem3DTouch;
                m_signalRewardCtrl.EventOnRewardItem3DTouch += OnRewardItem3DTouch;
            }
        }

        public override void Clear()
        {
            EventOnRewardItemClick = null;
            EventOnRewardItem3DTouch = null;
            if (m_signalRewardCtrl != null)
            {
                m_signalRewardCtrl.Clear();
            }
            base.Clear();
        }

        public void SetSpaceSignalItem(SignalInfo signal, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_signal = signal;
            SetInstanceId(signal.m_instanceId);
            // The kind of signal picks the icon and the name of the item's state.
            m_signalTypeStateCtrl.SetToUIStateExtra(signal.m_type.ToString());
            // Named by its row's scene, as a delegate signal is by its row.
            var confInfo = ((ClientConfigDataLoader)ConfigDataHelper.ConfigDataLoader).GetConfigDataSpaceSignalInfo(signal.m_configId);
            m_signalNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(confInfo.SceneId).NameStrKey);
            int preciseness = signal.m_params != null && signal.m_params.Count > PrecisenessParamIndex
                ? signal.m_params[PrecisenessParamIndex]
                : 0;
            m_precisenessText.text = string.Format("{0}%", preciseness);
            m_precisenessStateCtrl.SetToUIStateExtra(preciseness < LowPreciseness ? "Low" : "Normal");
            m_expiryTimeText.text = signal.m_expiryTime.ToString("HH:mm");
            if (m_lossWarningButtonUICtrl != null)
            {
                m_lossWarningButtonUICtrl.UpdateLossWarningButtonStateBySolarSystem(signal.m_solarSystemId);
            }
        }

        public SignalInfo GetSignal()
        {
            return m_signal;
        }

        /// <summary>
        /// Where the tip on the signal's precision opens.
        /// </summary>
        public Vector3 GetSpaceSignalPrecisenessTipDummy()
        {
            return m_precisenessTipDummy.position;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.SpaceSignal;
        }

        public override string GetMenuItemName()
        {
            return m_signalNameText.text;
        }

        private void OnRewardItemClick(CommonItemIconUIController ctrl)
        {
            if (EventOnRewardItemClick != null)
            {
                EventOnRewardItemClick(ctrl);
            }
        }

        private void OnRewardItem3DTouch(CommonItemIconUIController ctrl)
        {
            if (EventOnRewardItem3DTouch != null)
            {
                EventOnRewardItem3DTouch(ctrl);
            }
        }
    }
}
