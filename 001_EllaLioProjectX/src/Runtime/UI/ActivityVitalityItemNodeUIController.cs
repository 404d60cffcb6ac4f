/*
 * Shows one node on a vitality reward track: the vitality it needs, the reward icon and count, and
 * one of three claim states. The state comes from the player's claim record and current vitality.
 * Clicking the node raises EventOnRewardNodeButtonClick with the stored reward config, its index
 * and the world position of the ItemSimpleInfoDummy anchor. UpdateRewardNodeInfo must run first;
 * before that the index is -1 and the reward info null.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ActivityVitalityItemNodeUIController : UIControllerBase
    {
        /// <summary>
        /// Stays -1 until UpdateRewardNodeInfo stores the node's index.
        /// </summary>
        protected int m_rewardIndex = -1;
        protected ConfigDataVitalityRewardInfo m_rewardInfo;
        /// <summary>
        /// Captured once by the field initializer when the object is created, not re-read on each
        /// update.
        /// </summary>
        protected ProjectXPlayerContext m_plyCtx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
        public const string NodeMode_Received = "Received";
        public const string NodeMode_CanReceive = "CanReceive";
        public const string NodeMode_CanNotReceive = "CanNotReceive";
        [AutoBind("./ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoDummy;
        [AutoBind("./RewardIcon/ItemIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ItemIconImage;
        [AutoBind("./RewardIcon/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemCountText;
        [AutoBind("./VitalityNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text VitalityNumberText;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NodeButton;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NodeUICtrl;

        public event Action<ConfigDataVitalityRewardInfo, int, Vector3> EventOnRewardNodeButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            base.SetButtonClickListener("NodeButton", new Action<UIControllerBase>(this.OnRewardNodeButtonClick));
        }

        /// <summary>
        /// Received is checked first, so a claimed reward shows Received even when vitality
        /// suffices. Otherwise current vitality 60 against NeedVitality 60 gives CanReceive, and 59
        /// gives CanNotReceive.
        /// </summary>
        public void UpdateRewardNodeInfo(ConfigDataVitalityRewardInfo rewardInfo, int vitalityCount, int rewardIndex, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_rewardIndex = rewardIndex;
            this.m_rewardInfo = rewardInfo;
            this.VitalityNumberText.text = rewardInfo.NeedVitality.ToString();
            string mode = string.Empty;
            if (this.m_plyCtx.GetLBActivity().CheckVitalityRewardGet(rewardIndex))
            {
                mode = "Received";
            }
            else if (this.m_plyCtx.GetLBActivity().GetVitality() >= rewardInfo.NeedVitality)
            {
                mode = "CanReceive";
            }
            else
            {
                mode = "CanNotReceive";
            }
            this.NodeUICtrl.SetToUIStateExtra(mode, false, true, null);
            // Currency rewards take their icon from the normal-item entry UIShowNormalConfigId;
            // all other types use their own ConfigId.
            string resPath = (rewardInfo.ItemType != StoreItemType.StoreItemType_Currency) ? ClientStoreItemBaseHelper.GetItemIconResFullPath(rewardInfo.ItemType, rewardInfo.ConfigId) : ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Normal, rewardInfo.UIShowNormalConfigId);
            this.ItemIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath, true);
            this.ItemCountText.text = rewardInfo.Count.ToString();
        }

        protected void OnRewardNodeButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnRewardNodeButtonClick != null)
            {
                // The anchor's world position is read at click time, so it reflects the node's
                // current placement.
                this.EventOnRewardNodeButtonClick(this.m_rewardInfo, this.m_rewardIndex, this.ItemSimpleInfoDummy.transform.position);
            }
        }
    }
}
