/*
 * Drives a quest banner that shows a quest name with an "appear" clip and later a completion tip
 * with a "disappear" clip, taking both clips by name from the controller's asset container. When
 * the animation event handler on the same object reports a finished animation, the object is
 * deactivated. Callers open the banner with ShowQuestInfo, can check or stop the clip with
 * IsAnimationPlaying and StopAnimationPlaying, and end with either HideQuestInfo or
 * ShowQuestCompleteEffect.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonQuestInfoUIController : ZendaNex.Runtime.UI.UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public Animation QuestInfoAnimation;
        [AutoBind("./QuestTextGroup/MissionNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestNameText;
        [AutoBind("./QuestTextGroup/MissionDetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuestDetailText;
        [AutoBind("./MissionCompleteText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CompleteText;

        /// <summary>
        /// Subscribes once, when the bound fields are ready, so the banner deactivates itself
        /// whenever the handler raises its finished event.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            var eventHandler = this.gameObject.GetComponent<UIAnimationEventHandler>();
            eventHandler.EventOnAnimationFinished += this.OnDisappearAnimationEnd;
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// The appear clip restarts only when the banner is hidden or forcePlay is set, so repeated
        /// calls on a visible banner just swap the name text. The detail text is hidden on every
        /// call.
        /// </summary>
        public void ShowQuestInfo(string strQuestName, string strQuestDetail, bool forcePlay = false)
        {
            if (!this.gameObject.activeSelf || forcePlay)
            {
                this.gameObject.SetActive(true);
                var comAniContainer = this.GetAssetInContainer<UnityEngine.Object>("MissionAppear");
                var animationClip = comAniContainer as AnimationClip;
                // The appear clip is played explicitly here, so auto-play is turned off.
                // ShowQuestCompleteEffect turns it back on for the disappear clip.
                this.QuestInfoAnimation.playAutomatically = false;
                this.QuestInfoAnimation.clip = animationClip;
                this.QuestInfoAnimation.Play();
            }

            this.QuestNameText.text = strQuestName;
            this.QuestDetailText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns false while the banner is inactive, even if a clip is assigned.
        /// </summary>
        public bool IsAnimationPlaying()
        {
            return this.gameObject.activeSelf
                && null != QuestInfoAnimation
                && QuestInfoAnimation.isPlaying;
        }

        public void StopAnimationPlaying()
        {
            if (this.gameObject.activeSelf
                && null != QuestInfoAnimation
                && QuestInfoAnimation.isPlaying)
            {
                QuestInfoAnimation.Stop();
            }
        }

        public void HideQuestInfo()
        {
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the guild-action tip when isGuildAction is true, otherwise the delegate-quest
        /// success tip. The name is cleared and the detail hidden, so only the tip remains while
        /// the disappear clip plays.
        /// </summary>
        public void ShowQuestCompleteEffect(bool isGuildAction = false)
        {
            this.gameObject.SetActive(true);

            string commitTaskCompleteTip = StringFormatUtil.GetStringInStringTableWithId(
                EllaLio.ConfigData.StringTableId.StringTableId_GuildActionCompleteTip);

            string taskCompleteTip = StringFormatUtil.GetStringInStringTableWithId(
                EllaLio.ConfigData.StringTableId.StringTableId_DelegateQuest_Success);

            string strInfo = (isGuildAction ? commitTaskCompleteTip : taskCompleteTip);

            this.CompleteText.text = strInfo;
            this.QuestNameText.text = string.Empty;
            this.QuestDetailText.gameObject.SetActive(false);

            var comAniContainer = this.GetAssetInContainer<UnityEngine.Object>("MissionDisappear");
            var animationClip = comAniContainer as AnimationClip;

            QuestInfoAnimation.clip = animationClip;
            QuestInfoAnimation.playAutomatically = true;
            QuestInfoAnimation.Play();
        }

        /// <summary>
        /// Raised through the handler's finished event, so the banner hides after the disappear
        /// clip ends.
        /// </summary>
        protected void OnDisappearAnimationEnd()
        {
            this.gameObject.SetActive(false);
        }
    }
}
