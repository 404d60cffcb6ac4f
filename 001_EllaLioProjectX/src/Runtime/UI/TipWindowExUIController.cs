/*
 * Shows short tip prompts in a fixed set of slots, reusing one prompt instance per slot. After
 * binding, it clones the CommonPromptItem asset once under each child transform and hides it. Each
 * UpdateWindow call takes the prompt at the head of the list by rotating it to the end, fills and
 * shows it, then re-parents every prompt's state controller to the slot at its new list index.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    internal class TipWindowExUIController : UIControllerBase
    {
        private List<KeyValuePair<Text, CommonUIStateController>> m_promptList;
        private List<Transform> m_dummyList;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            m_dummyList = new List<Transform>();
            for (var i = 0; i < transform.childCount; ++i)
            {
                m_dummyList.Add(transform.GetChild(i));
            }
            m_promptList = new List<KeyValuePair<Text,CommonUIStateController>>();
            var promptItemPrefab = GetAssetInContainer<GameObject>("CommonPromptItem");
            for (var i = 0; i < m_dummyList.Count; ++i)
            {
                // Each clone is created inside its slot, and its position is reset to the slot
                // origin.
                var go = UnityEngine.Object.Instantiate(promptItemPrefab, m_dummyList[i], false);
                go.transform.localPosition = Vector3.zero;
                go.SetActive(false);
                // True is needed because the clone was just deactivated, and the search must still
                // find components on inactive objects.
                var text = go.GetComponentInChildren<Text>(true);
                var controller = go.GetComponentInChildren<CommonUIStateController>(true);
                m_promptList.Add(new KeyValuePair<Text, CommonUIStateController>(text, controller));
            }
        }

        public void UpdateWindow(string info, TipWindowExUITask.PromptType promptType)
        {
            var prompt = GetPromptItem();
            prompt.Key.text = info;
            var controller = prompt.Value;
            controller.gameObject.SetActive(true);
            controller.SetToUIStateExtra("Show", false, true);
            // Only the Normal type plays a sound; other types show silently.
            switch (promptType)
            {
                case TipWindowExUITask.PromptType.Normal:
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_UI_ClickNormal);
                    break;
            }
            // After the rotation, index i maps to slot i. With slots 0–2 holding [A,B,C], the list
            // becomes [B,C,A], so the newest prompt A moves to the last slot and B and C shift
            // down one.
            for (var i = 0; i < m_promptList.Count; ++i)
            {
                var promptItem = m_promptList[i];
                var dummy = promptItem.Value;
                dummy.transform.SetParent(m_dummyList[i]);
                dummy.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Round-robin reuse: the head is moved to the end and returned. With no child slots the
        /// list is empty, and reading index 0 throws.
        /// </summary>
        private KeyValuePair<Text,CommonUIStateController> GetPromptItem()
        {
            var item = this.m_promptList[0];
            this.m_promptList.RemoveAt(0);
            this.m_promptList.Add(item);
            return item;
        }

        /// <summary>
        /// The head is the next prompt to be reused, so this reports whether it is currently
        /// hidden.
        /// </summary>
        public bool HasEmptyItem()
        {
            var item = this.m_promptList[0];
            return !item.Value.gameObject.activeSelf;            
        }
    }
}
