/*
 * Shows one guild member's row as a set of job cells, one cell for each configured guild job.
 * After field binding the code clones the template unit until there is one unit controller per
 * config job entry. Init then pairs each controller with a job type in config-dictionary order,
 * stores the pairs in m_unitStates and subscribes to each cell's button. UpdateView picks each
 * cell's state from edit mode, the viewer's permissions and the member's jobs. A cell click is
 * raised again through EventOnUnitClick together with this row's scroll index.
 * OnBindFiledsCompleted must come before Init, and Init may run only once, because Add throws on a
 * repeated key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using System.Linq;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildJobCtrlMemberJobItemController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        public ScrollItemBaseUIController m_scrollItem;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;
        [AutoBind("./Unit", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_unit;
        [SerializeField]
        public Dictionary<ConfigData.GuildJobType,GuildJobCtrlJobContentItemUnitController> m_unitStates = new Dictionary<ConfigData.GuildJobType, GuildJobCtrlJobContentItemUnitController>();
        /// <summary>
        /// Holds the template's controller at index 0, then the clones in creation order. Init
        /// reads it by position.
        /// </summary>
        public List<GuildJobCtrlJobContentItemUnitController> m_unitCtrlList = new List<GuildJobCtrlJobContentItemUnitController>();
        /// <summary>
        /// Carries this row's scroll index and the clicked cell's job type, so a listener can tell
        /// both the member and the job.
        /// </summary>
        public event Action<int, ConfigData.GuildJobType> EventOnUnitClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_scrollItem = base.GetComponent<ScrollItemBaseUIController>();
            // Runs on the template before it is cloned, so each clone is copied from the already
            // prepared template.
            PrefabControllerCreater.CreateAllControllers(m_unit);
            Dictionary<int, ConfigData.ConfigDataGuildJobInfo> allConfigDataGuildJobInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildJobInfo();
            GuildJobCtrlJobContentItemUnitController guildJobCtrlJobContentItemUnitController = m_unit.GetComponent<GuildJobCtrlJobContentItemUnitController>();
            m_unitCtrlList.Add(guildJobCtrlJobContentItemUnitController);
            // Makes Count-1 clones, which with the template gives one unit per config entry. For
            // example, 5 jobs give the template plus 4 clones. With no entries the loop does not
            // run and the list still holds the template.
            for (var i = 0 ; i < allConfigDataGuildJobInfo.Count-1;i++)
            {
                GameObject unit = GameObject.Instantiate(m_unit);
                // Passing false keeps the clone's local layout values, so it sits as a sibling of
                // the template under the same parent.
                unit.transform.SetParent(m_unit.transform.parent,false);
                m_unitCtrlList.Add(unit.GetComponent<GuildJobCtrlJobContentItemUnitController>());
            }
            
        }

        public void Init()
        {
            m_scrollItem.Init(this,true);
            Dictionary<int, ConfigData.ConfigDataGuildJobInfo> allConfigDataGuildJobInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildJobInfo();
            int i = 0;
            // The dictionary's enumeration order decides which cell shows which job. Index i stays
            // within m_unitCtrlList only while the loader returns the same count as it did in
            // OnBindFiledsCompleted.
            foreach (KeyValuePair<int, ConfigData.ConfigDataGuildJobInfo> job in allConfigDataGuildJobInfo)
            {
                GuildJobCtrlJobContentItemUnitController unitCtrl = m_unitCtrlList[i];
                // The config key is cast straight to the enum, so config job ids must equal the
                // GuildJobType values.
                ConfigData.GuildJobType jobType = (ConfigData.GuildJobType)job.Key;
                unitCtrl.Init(jobType);
                // Each cell's click goes to OnUnitItemClick, which adds this row's index before
                // raising it further.
                unitCtrl.EventOnBtnClick += OnUnitItemClick;
                m_unitStates.Add(jobType,unitCtrl);
                i++;
            }
        }

        /// <summary>
        /// perToJob gives the permission looked up for each job type, and selfPermissions is
        /// checked against it. For example, in edit mode a job whose mapped permission is missing
        /// from selfPermissions and that the member holds gets "CanNotOperateJob" with canOperate
        /// false.
        /// </summary>
        public void UpdateView(GuildMemberInfo info,List<ConfigData.GuildPermission> selfPermissions,Dictionary<ConfigData.GuildJobType,ConfigData.GuildPermission> perToJob, bool isTranslateLeaderTarget, bool isEdit)
        {
            List<ConfigData.GuildJobType> jobs = info.m_basicInfo.m_jobs;
            // canOperate and isIgnored are reset for each unit inside the loop, so a flag set by one
            // job type does not affect the units updated after it.
            bool canOperate = false;
            bool isIgnored = false;
            foreach (KeyValuePair<ConfigData.GuildJobType, GuildJobCtrlJobContentItemUnitController> unitState in m_unitStates)
            {
                string state = "";
                canOperate = false;
                isIgnored = false;
                if (isEdit)
                {
                    // In edit mode perToJob must contain every job type in m_unitStates, or the
                    // indexer throws KeyNotFoundException.
                    if (selfPermissions.Contains(perToJob[unitState.Key]))
                    {
                        canOperate = true;
                        // The leader check comes before the job check. So with
                        // isTranslateLeaderTarget set, the leader cell shows "CanOperateTime" and
                        // is ignored even when the member holds that job.
                        if (unitState.Key == ConfigData.GuildJobType.GuildJobType_Leader && isTranslateLeaderTarget)
                        {
                            state = "CanOperateTime";
                            isIgnored = true;
                        }
                        else if (jobs.Contains(unitState.Key))
                        {
                            state = "CanOperateJob";
                        }
                        else
                        {
                            state = "CanOperateNoJob";
                        }
                    }
                    else
                    {
                        if (jobs.Contains(unitState.Key))
                        {
                            state = "CanNotOperateJob";
                        }
                        else
                        {
                            state = "CanNotOperateNoJob";
                        }
                    }
                }
                else
                {
                    // Outside edit mode canOperate stays false for every cell, and only the state
                    // name and isIgnored vary.
                    if (unitState.Key == ConfigData.GuildJobType.GuildJobType_Leader && isTranslateLeaderTarget)
                    {
                        state = "CanNotOperateTime";
                        isIgnored = true;
                    }
                    else if (jobs.Contains(unitState.Key))
                    {
                        state = "CanNotOperateJob";
                    }
                    else
                    {
                        state = "CanNotOperateNoJob";
                    }
                }

                string st = isEdit ? "Choose" : "Nomal";
                // This is set inside the loop with the same value on each pass, so the row state
                // is applied only when m_unitStates has at least one cell.
                m_state.SetToUIStateExtra(st, false, true);
                
                // Indexing by the key being enumerated gives the same controller as
                // unitState.Value.
                m_unitStates[unitState.Key].UpdateView(state, isIgnored, canOperate);
            }
        }

        public void RegisterItemClickEvent(System.Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemClick += action;
        }

        public void UnregisterItemClickEvent(System.Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemClick -= action;
           
        }

        public void RegisterItemNeedFillEvent(System.Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(System.Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(System.Action<UIControllerBase> action)
        {
            m_scrollItem.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return m_scrollItem.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollItem.ItemIndex = index;
        }

        private void OnUnitItemClick(ConfigData.GuildJobType job)
        {
            if (this.EventOnUnitClick != null)
            {
                // GetItemIndex is read at click time, so the index reflects the row's current slot
                // in the scroll list.
                this.EventOnUnitClick(this.GetItemIndex(), job);
            }
        }
    }
}
