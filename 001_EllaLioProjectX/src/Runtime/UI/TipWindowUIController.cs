/*
 * Keeps a fixed pool of tip text items, one for each child of DummyRoot, and places each item at
 * its matching dummy. After binding, one inactive item is created per dummy from the
 * "TipWindowTextItem" prefab. UpdateTipWindowInfo takes the item at the front of the list and
 * moves it to the back. It then sets the text, activates the item, applies the InSpace or
 * InStation state, restarts its tween and plays a sound for the tip type. Finally every item is
 * repositioned so list index i sits at dummy i: the newest tip lands on the last dummy and older
 * ones shift one slot toward index 0.
 */
namespace EllaLio.ProjectX.Runtime.UI {
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    internal class TipWindowUIController : UIControllerBase {
        /// <summary>
        /// List order is display order: the front item is the oldest and the next one reused.
        /// </summary>
        private List<KeyValuePair<Text, TweenMain>> m_tipItemList;
        private List<Transform> m_tipTextPosDummyList;
        [AutoBind("./DummyRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_dummyRoot;
        private const string TipStationMode = "InStation";
        private const string TipSpaceMode = "InSpace";

        public bool IsAnyTipItemEmpty() {
            // Only the front item is checked, because it is the one GetTipItem reuses next. If it
            // is inactive, a new tip will not overwrite a visible one. The call fails when the
            // pool is empty.
            return !m_tipItemList[0].Key.gameObject.activeInHierarchy;
        }

        protected override void OnBindFiledsCompleted() {
            base.OnBindFiledsCompleted();
            // The number of dummies fixes the pool size; with zero dummies, both lists stay empty.
            int dummyCount = this.m_dummyRoot.childCount;
            this.m_tipTextPosDummyList = new List<Transform>();
            for (int i = 0; i < dummyCount; i++) {
                this.m_tipTextPosDummyList.Add(this.m_dummyRoot.GetChild(i));
            }
            this.m_tipItemList = new List<KeyValuePair<Text, TweenMain>>();
            GameObject prefab = this.GetAssetInContainer<GameObject>("TipWindowTextItem");
            for (int j = 0; j < dummyCount; j++) {
                GameObject tipItemObj = UnityEngine.Object.Instantiate<GameObject>(prefab);
                tipItemObj.SetActive(false);
                tipItemObj.transform.SetParent(base.transform, false);
                // Passes true to include inactive objects, which is needed because the item was
                // deactivated just above.
                KeyValuePair<Text, TweenMain> item = new KeyValuePair<Text, TweenMain>(tipItemObj.GetComponentInChildren<Text>(true), tipItemObj.GetComponentInChildren<TweenMain>(true));
                this.m_tipItemList.Add(item);
            }
        }

        private KeyValuePair<Text, TweenMain> GetTipItem() {
            // Rotates the pool: with [A, B, C], this returns A and leaves [B, C, A].
            KeyValuePair<Text, TweenMain> item = this.m_tipItemList[0];
            this.m_tipItemList.RemoveAt(0);
            this.m_tipItemList.Add(item);
            return item;
        }

        public void UpdateTipWindowInfo(string tipInfo, TipWindowUITask.TipType tipType, bool isInSpace) {
            KeyValuePair<Text, TweenMain> tipItem = this.GetTipItem();
            tipItem.Key.text = tipInfo;
            TweenMain tween = tipItem.Value;
            UnityUtil.SetGameObjectActive(tween.gameObject, true);
            CommonUIStateController controller = tween.gameObject.GetComponent<CommonUIStateController>();
            if (controller != null) {
                if (isInSpace) {
                    controller.SetToUIStateExtra("InSpace", false, false, null);
                } else {
                    controller.SetToUIStateExtra("InStation", false, false, null);
                }
            }
            tween.ResetToBeginning();
            tween.Play();
            // Tip types other than these two cases play no sound.
            switch (tipType) {
                case TipWindowUITask.TipType.Normal:
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_UI_ClickNormal, null, 1f);
                    break;

                case TipWindowUITask.TipType.Error:
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_ErrorAudioResFullPath, null, 1f);
                    break;
            }
            this.UpdateUsedTipItemPosDummy();
        }

        private void UpdateUsedTipItemPosDummy() {
            for (int i = 0; i < this.m_tipItemList.Count; i++) {
                KeyValuePair<Text, TweenMain> item = this.m_tipItemList[i];
                TweenMain tipTextComponent = item.Value;
                // Indexes both lists in step, which works because both were built with dummyCount
                // entries. With three items, the one just rotated to index 2 moves to dummy 2.
                Vector3 worldPos = this.m_tipTextPosDummyList[i].position;
                tipTextComponent.transform.position = worldPos;
            }
        }
    }
}
