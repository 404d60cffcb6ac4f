/*
 * Fills one row of a guild member list: the captain avatar, name, up to three job icons, solar
 * system name, score, abbreviated contribution, online or offline text, a top-contributor badge
 * and an overall visual state. OnBindFiledsCompleted caches the scroll-item base, the job image
 * list and the avatar controller. It therefore has to run before Init, the event registration
 * methods or UpdateView, because they all use those fields. Index and click, double-click and
 * need-fill subscriptions are forwarded to the ScrollItemBaseUIController on the same GameObject.
 * Every sprite is taken from the resData dictionary the caller passes in, keyed by resource path.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.PlayerContext;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildMemberItemUIController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        /// <summary>
        /// Fetched with GetComponent in OnBindFiledsCompleted rather than bound by path, and null
        /// until then.
        /// </summary>
        public ScrollItemBaseUIController m_scrollItemBase;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_state;
        [AutoBind("./Grade", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_textGrade;
        [AutoBind("./Contribution", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_textContribution;
        [AutoBind("./Galaxy", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_textGalaxy;
        [AutoBind("./Name", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_textName;
        [AutoBind("./State", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_textState;
        [AutoBind("./CommonCaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_headDummy;
        [AutoBind("./CommonCaptainDummy/CommonCaptainUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_headObj;
        [AutoBind("./ContributionRankingImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_contributionRankImage;
        [AutoBind("./JobGroup/Job1", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_imageJob1;
        [AutoBind("./JobGroup/Job2", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_imageJob2;
        [AutoBind("./JobGroup/Job3", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_imageJob3;
        /// <summary>
        /// Built in Job1, Job2, Job3 order; SetGuildJob matches jobs to slots by their position in
        /// this list.
        /// </summary>
        public List<Image> m_jobImages;
        public CommonCaptainIconUIController m_headCtrl;

        public int GetItemIndex()
        {
            return this.m_scrollItemBase.ItemIndex;
        }

        public void Init()
        {
            this.m_scrollItemBase.Init(this, true);
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the flag is already on while the base class completes
            // its binding.
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            this.m_scrollItemBase = base.GetComponent<ScrollItemBaseUIController>();
            this.m_jobImages = new List<Image> { this.m_imageJob1, this.m_imageJob2, this.m_imageJob3 };
            // Done before the CommonCaptainIconUIController lookup on the next line, which reads a
            // component of the same prefab.
            PrefabControllerCreater.CreateAllControllers(this.m_headObj);
            this.m_headCtrl = this.m_headObj.GetComponent<CommonCaptainIconUIController>();
            this.m_headCtrl.Init(false);
            // The avatar's Button and state controller are switched off, so the avatar inside the
            // row is display only and does not react to clicks.
            this.m_headCtrl.GetComponent<Button>().enabled = false;
            this.m_headCtrl.GetComponent<CommonUIStateController>().enabled = false;
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItemBase.EventOnUIItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItemBase.EventOnUIItemDoubleClick += action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItemBase.EventOnUIItemNeedFill += action;
        }

        private void SetGuildJob(List<GuildJobType> jobs, Dictionary<string, UnityEngine.Object> resData)
        {
            // Resolves each job to an icon path in job order; a job whose path is null or empty
            // keeps its slot hidden below.
            List<string> resPathList = new List<string>();
            foreach (GuildJobType type in jobs)
            {
                string resPath = GuildUIHelper.GetGuildJobResPathByJob(type);
                resPathList.Add(resPath);
            }
            // Fills only as many slots as there are both jobs and images. With two jobs and three
            // images, slots 0 and 1 are set and the second loop hides slot 2; a fourth job would
            // be ignored.
            int count = Math.Min(this.m_jobImages.Count, resPathList.Count);
            for (int i = 0; i < count; i++)
            {
                if (string.IsNullOrEmpty(resPathList[i]))
                {
                    this.m_jobImages[i].gameObject.SetActive(false);
                }
                else
                {
                    this.m_jobImages[i].gameObject.SetActive(true);
                    this.m_jobImages[i].sprite = CommonUIUtil.GetSpriteFromCache(resData, resPathList[i], true);
                }
            }
            // Hides slots past the job count, so an icon set by an earlier UpdateView call does
            // not stay visible.
            for (int j = count; j < this.m_jobImages.Count; j++)
            {
                this.m_jobImages[j].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Online shows a fixed string; offline shows how long ago the member was last online,
        /// measured against the player context's current server time.
        /// </summary>
        private void SetOnLineState(bool isOnLine, DateTime lastOnlineTime)
        {
            if (isOnLine)
            {
                StringTableId stringTableId = StringTableId.StringTableId_Online;
                string stringTableInStringIdKey = CommonLogicUtil.GetStringKeyInStringTableWithId(stringTableId);
                this.m_textState.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(stringTableInStringIdKey);
            }
            else
            {
                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                DateTime currServerTime = playerContext.GetCurrServerTime();
                TimeSpan span = currServerTime - lastOnlineTime;
                string offlineTimeText = string.Empty;
                StringTableId strId = StringTableId.StringTableId_Before;
                string beforeKey = CommonLogicUtil.GetStringKeyInStringTableWithId(strId);
                string beforeText = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(beforeKey);
                // An empty result falls back to the just-time string. Otherwise the unit text is
                // followed directly by the before text, with no separator added by the format.
                offlineTimeText = StringFormatUtil.GetTimeSpanMaxUnitString(span);
                if (string.IsNullOrEmpty(offlineTimeText))
                {
                    StringTableId justTimeId = StringTableId.StringTableId_JustTime;
                    string justTimeKey = CommonLogicUtil.GetStringKeyInStringTableWithId(justTimeId);
                    offlineTimeText = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(justTimeKey);
                }
                else
                {
                    offlineTimeText = string.Format("{0}{1}", offlineTimeText, beforeText);
                }
                this.m_textState.text = offlineTimeText;
            }
        }

        public void SetItemIndex(int index)
        {
            this.m_scrollItemBase.ItemIndex = index;
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItemBase.EventOnUIItemClick -= action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            this.m_scrollItemBase.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The top-contributor badge depends on finding info itself, by reference, in
        /// mostThreeContribute; an equal but separate GuildMemberInfo object gets no badge.
        /// </summary>
        public void UpdateView(GuildMemberInfo info, bool isSelf, GuildMemberInfo[] mostThreeContribute, Dictionary<string, UnityEngine.Object> resData)
        {
            GuildMemberInfo memberInfo = info;
            this.m_headCtrl.SetCommanderInfo(memberInfo.m_runtimeInfo.m_avatarId, memberInfo.m_runtimeInfo.m_profession, memberInfo.m_runtimeInfo.m_level, resData, DiplomacyState.Neutral, true);
            this.m_textName.text = memberInfo.m_runtimeInfo.m_name;
            this.SetGuildJob(memberInfo.m_basicInfo.m_jobs, resData);
            this.m_textGalaxy.text = CommonLogicUtil.GetSolarSystemName(memberInfo.m_runtimeInfo.m_locateSolorSystem);
            this.m_textGrade.text = memberInfo.m_runtimeInfo.m_evaluateScore.ToString();
            long contribution = memberInfo.m_dynamicInfo.m_contribution;
            // contribution is passed by ref, so the positive-contribution test for the badge below
            // reads this variable as it stands after the call.
            this.m_textContribution.text = DigitFormatUtil.GetDigitFormatResult(DigitFormatUtil.DigitFormatType.Abbreviation, ref contribution);
            this.SetOnLineState(memberInfo.m_runtimeInfo.m_isOnline, memberInfo.m_runtimeInfo.m_lastOnlineTime);
            int index = 0;
            // Linear search by identity: index stops at the match or ends at Length. If info is
            // the second entry, index is 1 and GetGuildContributionByRank(1) picks its badge.
            while (index < mostThreeContribute.Length)
            {
                if (ReferenceEquals(mostThreeContribute[index], info))
                {
                    break;
                }
                index++;
            }
            // A member listed in the top three with zero contribution still gets no badge.
            if ((index < mostThreeContribute.Length) && (contribution > 0L))
            {
                this.m_contributionRankImage.gameObject.SetActive(true);
                string guildContributionByRank = GuildUIHelper.GetGuildContributionByRank(index);
                this.m_contributionRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resData, guildContributionByRank, true);
            }
            else
            {
                this.m_contributionRankImage.gameObject.SetActive(false);
            }
            // Own is used for the viewing player whether online or not; other members get OnLine
            // or Offline by their online flag.
            string stateName = "Own";
            if (!isSelf)
            {
                stateName = !memberInfo.m_runtimeInfo.m_isOnline ? "Offline" : "OnLine";
            }
            this.m_state.SetToUIStateExtra(stateName, true, true, null);
        }
    }
}
