/*
 * Shows one collapsible solar-system group that lists the guild action instances in that system.
 * After binding, a quest-item template is loaded and instantiated; UpdateView clones it into a
 * pool that only grows, hides every pooled row, then shows either the non-failed actions or all of
 * them. It also sets the visible count, the system name and the jump distance from the player. A
 * row click is mapped from the row's stored index back into m_infos and raised as an instance id.
 * The header button, wired by Init, raises the solar system id taken from the first info.
 */
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildActionSolarSysItemUIController : UIControllerBase
    {
        /// <summary>
        /// Receives the m_instanceId of the clicked row.
        /// </summary>
        public System.Action<ulong> EventOnQuestItemClick;
        /// <summary>
        /// Receives the id from GetGalaxyId.
        /// </summary>
        public System.Action<int> EventOnGalaxyClick;

        /// <summary>
        /// Pooled rows are added but never removed; spare rows stay hidden.
        /// </summary>
        private List<GuildActionQuestItemUIController> m_questCtrls = new List<GuildActionQuestItemUIController>();

        /// <summary>
        /// The list from the last UpdateView; row item indices are positions in this list, so
        /// clicks map through it.
        /// </summary>
        private List<GuildActionInfo> m_infos;

        /// <summary>
        /// Inactive template copy made at bind time; every visible row is cloned from it.
        /// </summary>
        public GameObject m_questItemObj;

        [AutoBind("./Galaxy/NumberText")]
        public Text NumberText;

        [AutoBind("./Galaxy/NameText")]
        public Text NameText;

        [AutoBind("./Galaxy/PointGroup/CornerImage/QuestCountText")]
        public Text QuestCountText;

        [AutoBind("./Galaxy/PointGroup")]
        public CommonUIStateController PointState;

        [AutoBind("./Galaxy")]
        public CommonUIStateController GalaxyState;

        [AutoBind("./Galaxy")]
        public ButtonEx GalaxyButton;

        [AutoBind("./QuestGroup")]
        public RectTransform QuestRoot;

        [AutoBind("./QuestItemRoot")]
        public Transform QuestItemRoot;

        public void Init()
        {
            GalaxyButton.onClick.AddListener(OnGalaxyClick);
        }

        public int GetGalaxyId()
        {
            // The id comes from the first entry; it is 0 when no infos are set.
            if (m_infos != null && m_infos.Count > 0)
            {
                return m_infos[0].m_solarSystemId;
            }

            return 0;
        }

        public void Fold(bool fold)
        {
            string stateName = fold ? "UnOpen" : "Open";
            GalaxyState.SetToUIStateExtra(stateName);
        }

        public void ChangeFoldState()
        {
            var state = GalaxyState.GetCurrentUIState();
            string stateName = "Open";
            // A null state counts as Open, so the group becomes UnOpen; any other state name opens
            // it.
            if (state == null || state.StateName == "Open")
            {
                stateName = "UnOpen";
            }

            GalaxyState.SetToUIStateExtra(stateName);
        }

        public void SetSelected(ulong instanceId)
        {
            foreach (var ctrl in m_questCtrls)
            {
                // Hidden rows are skipped, so their selection state is left unchanged.
                if (ctrl.gameObject.activeSelf)
                {
                    ctrl.SetUnderwaySelected(ctrl.GetInstanceId() == instanceId);
                }
            }
        }

        public void UpdateView(List<GuildActionInfo> infos, ulong selectedInstancedId, string mode, Dictionary<string, Object> resDict)
        {
            m_infos = infos;
            // With 5 infos and 3 pooled rows, 2 clones are made; a zero or negative difference
            // creates none.
            int cvtCnt = m_infos.Count - m_questCtrls.Count;
            for (int i = 0; i < cvtCnt; i++)
            {
                GameObject obj = GameObject.Instantiate(m_questItemObj);
                obj.transform.SetParent(QuestRoot, false);
                GuildActionQuestItemUIController ctrl = obj.GetComponent<GuildActionQuestItemUIController>();
                ctrl.Init();
                ctrl.RegisterItemClickEvent(OnQuestItemClick);
                m_questCtrls.Add(ctrl);
            }

            // Hides every row first, so rows from a longer earlier list do not stay visible.
            for (int i = 0; i < m_questCtrls.Count; i++)
            {
                m_questCtrls[i].gameObject.SetActive(false);
            }

            int showCnt = 0;
            // Failed actions are skipped. Visible rows pack to the front while each keeps its
            // m_infos position as its index. For example, infos [A failed, B, C] give row0 B with
            // index 1 and row1 C with index 2, and the count is 2.
            if (mode == "ModeInGuildManager")
            {
                for (int i = 0; i < m_infos.Count; i++)
                {
                    var data = m_infos[i];
                    if (GuildActionUITask.IsActionFailed(data))
                    {
                        continue;
                    }

                    m_questCtrls[showCnt].gameObject.SetActive(true);
                    m_questCtrls[showCnt].SetItemIndex(i);
                    m_questCtrls[showCnt].UpdateView(data, data.m_instanceId == selectedInstancedId, resDict);
                    showCnt++;
                }
            }
            else
            {
                // Every info is shown, with row i showing info i at index i.
                for (int i = 0; i < m_infos.Count; i++)
                {
                    var data = m_infos[i];
                    m_questCtrls[i].gameObject.SetActive(true);
                    m_questCtrls[i].SetItemIndex(i);
                    m_questCtrls[i].UpdateView(data, data.m_instanceId == selectedInstancedId, resDict);
                }
                showCnt = m_infos.Count;
            }

            QuestCountText.text = showCnt.ToString();
            // Hides the rows past the shown count.
            for (int i = showCnt; i < m_questCtrls.Count; i++)
            {
                UnityUtil.SetGameObjectActive(m_questCtrls[i].gameObject, false);
            }

            // The name uses the first info, which is the same system GetGalaxyId returns.
            NameText.text = CommonLogicUtil.GetSolarSystemName(infos[0].m_solarSystemId);
            NumberText.text = GetQuestDistance(GetGalaxyId());
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            var itemObj = GetAssetInContainer("GuildActionQuestItemPrefab");
            // The template is parented under QuestItemRoot, apart from QuestRoot, where the
            // visible clones go, and gets its controllers before any clone is made.
            m_questItemObj = GameObject.Instantiate(itemObj) as GameObject;
            PrefabControllerCreater.CreateAllControllers(m_questItemObj);
            m_questItemObj.transform.SetParent(QuestItemRoot, false);
        }

        private string GetQuestDistance(int solarSystemId)
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The jump count runs from the player's current solar system to this one, so 3 jumps
            // gives "3" followed by the suffix from string-table entry 117.
            int distance = ctx.GetGDBHelper().CalcSolarSystemJumpDistance(ctx.GetLBCharacter().GetSolarSystemId(), solarSystemId);
            var strMgr = GameManager.Instance.StringTableManager;
            var loader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            string strJumpSuffix = strMgr.GetStringInDefaultStringTable(loader.GetConfigDataStringTable(117).ValueStrKey);
            return distance + strJumpSuffix;
        }

        private void OnQuestItemClick(UIControllerBase ctrl)
        {
            // The click is ignored when no one is subscribed; an index outside m_infos is logged
            // and dropped.
            var questCtrl = ctrl.GetComponent<GuildActionQuestItemUIController>();
            if (EventOnQuestItemClick != null)
            {
                int index = questCtrl.GetItemIndex();
                if (m_infos.Count <= index || index < 0)
                {
                    Debug.LogError("GuildActionSolarSysItemUIController.OnQuestItemClick:Index=" + index);
                    return;
                }

                var data = m_infos[index];
                EventOnQuestItemClick(data.m_instanceId);
            }
        }

        private void OnGalaxyClick()
        {
            // The id is logged as a warning before the event is raised.
            Debug.LogWarning("OnGalaxyClick:" + GetGalaxyId());
            if (EventOnGalaxyClick != null)
            {
                EventOnGalaxyClick(GetGalaxyId());
            }
        }
    }
}
