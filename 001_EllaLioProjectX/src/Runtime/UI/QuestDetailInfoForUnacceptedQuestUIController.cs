using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The quest list's detail board for a quest the player has not accepted yet: the quest
    /// detail (name, level, conditions, rewards) with the contact and star map buttons and the
    /// loss warning of the quest's solar system.
    /// </summary>
    public class QuestDetailInfoForUnacceptedQuestUIController : QuestDetailUIController
    {
        [AutoBind("./ButtonGroup/ContactButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ContactButton;

        [AutoBind("./ButtonGroup/StarMapButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx StarMapButton;

        [AutoBind("./QuestItem/TargetInfo/LossWarningButton", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LossWarningButton;

        [AutoBind("./LossWarningWindowDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LossWarningWindowDummy;

        private LossWarningButtonUIController m_lossWarningButtonUICtrl;

        public event Action<bool> EventOnLossWarningButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            PrefabControllerCreater.CreateAllControllers(LossWarningButton);
            m_lossWarningButtonUICtrl = LossWarningButton.GetComponent<LossWarningButtonUIController>();
            m_lossWarningButtonUICtrl.RegistAllEvent();
            m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
        }

        public override void Clear()
        {
            EventOnLossWarningButtonClick = null;
            base.Clear();
        }

        public void SetSelectedUnacceptedQuestInfo(ConfigDataQuestInfo confQuestInfo, Dictionary<string, UnityEngine.Object> resDict, int level)
        {
            UpdateQuestDetail(confQuestInfo, resDict, level);
            m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(confQuestInfo);
        }

        /// <summary>
        /// Showing activates the board first, so the caller can tell a shown board by activeSelf.
        /// </summary>
        public CommonUIStateEffectProcess GetUnacceptedQuestDetailPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            if (isShow)
            {
                gameObject.SetActive(true);
            }
            return GetPanelShorOrHideUIProcess(isShow, isImmediate);
        }

        public Vector3 GetLossWarningWindowDummyPos()
        {
            return LossWarningWindowDummy.transform.position;
        }

        private void OnLossWarningButtonClick(bool isDanger)
        {
            Action<bool> action = EventOnLossWarningButtonClick;
            if (action != null)
            {
                action(isDanger);
            }
        }
    }
}
