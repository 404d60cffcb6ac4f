/*
 * Shows one guild join application as a recycled scroll-list row: the applicant's name, evaluation
 * score, time since applying, and a commander head icon. The head icon comes from a separate
 * prefab that is instantiated once when fields are bound. After that, Init must be called to
 * register the row with its ScrollItemBaseUIController and to wire the ratify and cancel buttons.
 * Those button clicks are re-raised as events that carry only the row's current scroll index, so
 * the owner maps the index back to its own data. UpdateView refreshes the content each time the
 * scroll view fills the row.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildApplyForItemContorller : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        /// <summary>
        /// Has no AutoBind attribute and is assigned in OnBindFiledsCompleted from the instantiated
        /// head prefab.
        /// </summary>
        public CommonCaptainIconUIController m_headCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController m_srollItem;
        [AutoBind("./RatifyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_ratifyBtn;
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelBtn;
        [AutoBind("./Name", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_name;
        [AutoBind("./Score", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_score;
        [AutoBind("./RegTime", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_regTime;
        [AutoBind("./CommonCaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_headDummy;

        /// <summary>
        /// Both events pass the row's scroll index, not applicant data.
        /// </summary>
        public event Action<int> EventOnRatifyBtnClick;

        public event Action<int> EventOnCancelBtnClick;

        protected override void OnBindFiledsCompleted()
        {
            // Set ahead of the base call so the flag is already in place while the base completion
            // runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_srollItem = GetComponent<ScrollItemBaseUIController>();
            GameObject headPrefab = this.GetAssetInContainer<GameObject>("CommonCaptainUIPrefab");
            // Parenting with worldPositionStays false makes the icon take its local layout from
            // the dummy image rather than keep a world position.
            GameObject headGo = UnityEngine.Object.Instantiate<GameObject>(headPrefab);
            headGo.transform.SetParent(m_headDummy.transform, false);
            // Controllers are created on the new instance before GetComponent, so the
            // CommonCaptainIconUIController lookup below can find one.
            PrefabControllerCreater.CreateAllControllers(headGo);
            m_headCtrl = headGo.GetComponent<CommonCaptainIconUIController>();
            m_headCtrl.Init(false);
            // Disabling the icon's Button and state controller makes the head a display-only
            // element inside the row.
            m_headCtrl.GetComponent<Button>().enabled = false;
            m_headCtrl.GetComponent<CommonUIStateController>().enabled = false;
        }

        /// <summary>
        /// Meant to run once per row after binding, because each call adds another listener and a
        /// second call would raise each click event twice.
        /// </summary>
        public void Init()
        {
            m_srollItem.Init(this, true);
            m_ratifyBtn.onClick.AddListener(() =>
            {
                if (EventOnRatifyBtnClick != null)
                {
                    // ItemIndex is read at click time, so a row recycled to another position
                    // reports the index it currently shows.
                    EventOnRatifyBtnClick(m_srollItem.ItemIndex);
                }
            });
            m_cancelBtn.onClick.AddListener(() =>
            {
                if (EventOnCancelBtnClick != null)
                {
                    EventOnCancelBtnClick(m_srollItem.ItemIndex);
                }
            });
        }

        public void UpdateView(GuildJoinApplyViewInfo info, Dictionary<string, UnityEngine.Object> resData)
        {
            m_name.text = info.m_playerSimplestInfo.m_name;
            m_score.text = info.m_playerSimplestInfo.m_evaluateScore.ToString();
            SetRegTime(info.m_basicInfo.m_time);
            // The diplomacy state is always Neutral here, and resData is passed through for the
            // icon's assets.
            m_headCtrl.SetCommanderInfo(info.m_playerSimplestInfo.m_avatarId, info.m_playerSimplestInfo.m_profession, info.m_playerSimplestInfo.m_level, resData, DiplomacyState.Neutral, true);
        }

        /// <summary>
        /// Elapsed time is current server time minus the application time. Without a
        /// ProjectXPlayerContext it returns early, and a recycled row keeps its previous text.
        /// </summary>
        private void SetRegTime(DateTime regTime)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext == null)
            {
                return;
            }
            TimeSpan elapsed = playerContext.GetCurrServerTime() - regTime;
            string timeStr = StringFormatUtil.GetTimeSpanMaxUnitString(elapsed);
            string applyTimeText;
            // An empty formatter result selects the localized "just time" entry. Otherwise the
            // formatted span is followed by the localized "before" text; for example, a returned
            // "2h" becomes "2h" plus that suffix.
            if (string.IsNullOrEmpty(timeStr))
            {
                string justTimeKey = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_JustTime);
                applyTimeText = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(justTimeKey);
            }
            else
            {
                string beforeKey = CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_Before);
                string before = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(beforeKey);
                applyTimeText = string.Format("{0}{1}", timeStr, before);
            }
            m_regTime.text = applyTimeText;
        }

        /// <summary>
        /// This method and the double-click one have empty bodies, so handlers registered through
        /// them are never called by this row.
        /// </summary>
        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
        }

        /// <summary>
        /// Need-fill handlers are attached to the scroll item controller, which raises the event
        /// when the scroll view wants this row filled.
        /// </summary>
        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_srollItem.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_srollItem.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return m_srollItem.ItemIndex;
        }

        /// <summary>
        /// The index lives on the scroll item controller, which is the same value the button events
        /// and GetItemIndex read.
        /// </summary>
        public void SetItemIndex(int index)
        {
            m_srollItem.ItemIndex = index;
        }
    }
}
