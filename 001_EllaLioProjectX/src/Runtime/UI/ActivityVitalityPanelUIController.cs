/*
 * Drives a vitality reward panel made of five fixed reward nodes, a fill-image progress bar and a
 * count text. Once binding completes, a controller is created on each of the five node roots, and
 * every node's click event is routed through one handler that re-raises
 * EventOnRewardNodeButtonClick. UpdateRewardPanelInfo gives each reward entry to the node at the
 * same index. It then rebuilds the bar from config reward ids 1 to 5, which are read separately
 * from the list passed in, and writes the count. The node list is filled only by
 * InitRewardNodeInfo, so an update that runs before it finds no nodes and logs an error for every
 * entry.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ActivityVitalityPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Sets how many config reward ids the progress bar reads; the number of nodes comes
        /// separately from the five NodeRoot fields.
        /// </summary>
        protected const int RewardNodeCount = 5;

        #region 需要动态绑定的UI

        [AutoBind("./VitalityRewardPanel1", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NodeRoot1;
        [AutoBind("./VitalityRewardPanel2", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NodeRoot2;
        [AutoBind("./VitalityRewardPanel3", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NodeRoot3;
        [AutoBind("./VitalityRewardPanel4", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NodeRoot4;
        [AutoBind("./VitalityRewardPanel5", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NodeRoot5;

        [AutoBind("./VitalityProgressBar/VitalityProgressImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image VitalityProgressBar;
        [AutoBind("./NowVitality/VitalityNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text VitalityNumberText;
        #endregion

        /// <summary>
        /// Node controllers in panel order, appended by InitRewardNodeInfo; index i here receives
        /// rewardInfoList[i].
        /// </summary>
        protected List<ActivityVitalityItemNodeUIController> m_rewardNodeCtrlList = new List<ActivityVitalityItemNodeUIController>();

        #region Event

        /// <summary>
        /// Arguments are the node's reward config, its index and the position the node passes along
        /// for a detail popup.
        /// </summary>
        public event Action<ConfigDataVitalityRewardInfo, int, Vector3> EventOnRewardNodeButtonClick;
        #endregion

        #region override function

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            InitRewardNodeInfo();
        }
        #endregion

        #region public function
        /// <summary>
        /// A list longer than the node count logs one error per extra entry and skips it; a shorter
        /// list leaves the remaining nodes showing whatever they last received.
        /// </summary>
        public void UpdateRewardPanelInfo(List<ConfigDataVitalityRewardInfo> rewardInfoList, int playerVitalityCount, Dictionary<string,UnityEngine.Object> resDict)
        {
            for (int i = 0; i < rewardInfoList.Count; i++)
            {
                if(i<m_rewardNodeCtrlList.Count)
                {
                    m_rewardNodeCtrlList[i].UpdateRewardNodeInfo(rewardInfoList[i], playerVitalityCount, i, resDict);
                }
                else
                {
                    Debug.LogError("活动活跃度奖励信息配置数目高于节点数");
                }
            }
            UpdateVitalityProgressBar(playerVitalityCount);
            VitalityNumberText.text = playerVitalityCount.ToString();
        }
        #endregion

        #region intertial function

        /// <summary>
        /// Drops clicks that carry no reward config or a negative index before re-raising them to
        /// outside listeners.
        /// </summary>
        protected void OnRewardNodeButtonClick(ConfigDataVitalityRewardInfo rewardInfo, int rewardIndex, Vector3 simpleInfoPos)
        {
            if(rewardInfo !=null && rewardIndex>=0)
            {
                if (this.EventOnRewardNodeButtonClick!= null)
                {
                    this.EventOnRewardNodeButtonClick(rewardInfo, rewardIndex, simpleInfoPos);
                }
            }
        }
        /// <summary>
        /// Each root goes through the same steps: create its controllers, fetch the node controller
        /// on the root, subscribe to its click, then append it, so the order of the appends fixes
        /// each node's index.
        /// </summary>
        protected void InitRewardNodeInfo()
        {
            PrefabControllerCreater.CreateAllControllers(NodeRoot1);
            var nodeController1 = NodeRoot1.GetComponent<ActivityVitalityItemNodeUIController>();
            nodeController1.EventOnRewardNodeButtonClick += OnRewardNodeButtonClick;
            m_rewardNodeCtrlList.Add(nodeController1);

            PrefabControllerCreater.CreateAllControllers(NodeRoot2);
            var nodeController2 = NodeRoot2.GetComponent<ActivityVitalityItemNodeUIController>();
            nodeController2.EventOnRewardNodeButtonClick += OnRewardNodeButtonClick;
            m_rewardNodeCtrlList.Add(nodeController2);

            PrefabControllerCreater.CreateAllControllers(NodeRoot3);
            var nodeController3 = NodeRoot3.GetComponent<ActivityVitalityItemNodeUIController>();
            nodeController3.EventOnRewardNodeButtonClick += OnRewardNodeButtonClick;
            m_rewardNodeCtrlList.Add(nodeController3);

            PrefabControllerCreater.CreateAllControllers(NodeRoot4);
            var nodeController4 = NodeRoot4.GetComponent<ActivityVitalityItemNodeUIController>();
            nodeController4.EventOnRewardNodeButtonClick += OnRewardNodeButtonClick;
            m_rewardNodeCtrlList.Add(nodeController4);

            PrefabControllerCreater.CreateAllControllers(NodeRoot5);
            var nodeController5 = NodeRoot5.GetComponent<ActivityVitalityItemNodeUIController>();
            nodeController5.EventOnRewardNodeButtonClick += OnRewardNodeButtonClick;
            m_rewardNodeCtrlList.Add(nodeController5);
        }

        /// <summary>
        /// Splits the bar into five equal 0.2 segments, each filled linearly between the previous
        /// threshold and the next. For example, with thresholds 20/40/60/80/100 and currCnt 50, the
        /// first two segments are full (0.4), then (50-40)/(60-40)*0.2 adds 0.1, giving 0.5.
        /// </summary>
        protected void UpdateVitalityProgressBar(int currCnt)
        {
            float sumProgress = 0;
            int lastRewardCnt = 0;
            float eachNodeCnt = 0.2f;
            for (int i = 1;i<=RewardNodeCount; i++)
            {
                var rewardData = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataVitalityRewardInfo(i);

                int rewardNeedCnt = rewardData.NeedVitality;
                // The first threshold that is not yet reached adds a partial segment and ends the
                // loop; thresholds already reached add a full segment and become the new base.
                if (currCnt<rewardNeedCnt)
                {
                    sumProgress = sumProgress +((float)(currCnt-lastRewardCnt)/ (rewardNeedCnt - lastRewardCnt)) * eachNodeCnt;
                    break;
                }
                else
                {
                    sumProgress = sumProgress + eachNodeCnt;
                    lastRewardCnt = rewardNeedCnt;
                }
            }
            // Reaching every threshold leaves sumProgress at exactly 5 * 0.2, which fills the bar.
            VitalityProgressBar.fillAmount = sumProgress;
        }

        #endregion
    }
}
