/*
 * Drives a single NPC speech panel. The caller passes an icon path, name, text and options to the
 * public ShowNPCChatInfo. It resolves the sprite from a resource cache, plays an opening sound and
 * hands off to a private overload that fills the widgets, picks the panel and detail states and
 * starts an optional countdown. The owner must call Tick each frame: it runs the countdown,
 * scrolls long text toward the bottom as time runs out, and on expiry moves the panel to its close
 * state, clears IsBusy and raises EventOnNPChatEnd. HideAndClear removes the panel at once without
 * raising that event. Each member first checks its static DelegateBridge field; when one is set,
 * it forwards the call there and skips its own body.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using IL;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using UnityEngine;
    using UnityEngine.UI;
    /// <summary>
    /// When this component is added, Unity adds a CanvasGroup to the object if one is missing, and
    /// it will not let that CanvasGroup be removed while this component is present.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class NPCChatUIController : UIControllerBase
    {
        [AutoBind("./NpcFaceImages/NPCImage", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image NpcImage;
        [AutoBind("./ChatDetail/NPCNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NPCNameText;
        [AutoBind("./ChatDetail/ChatDetailText", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect ChatDetailTextScrollView;
        [AutoBind("./ChatDetail/ChatDetailText/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Text ChatDetailText;
        [AutoBind("./ChatDetail/ClickEffectImagesRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ClickEffectImagesRoot;
        /// <summary>
        /// "./" binds to this object itself, so NPCChatStateCtrl drives the whole panel, while
        /// NPCChatDetailStateCtrl below drives only the ChatDetail child.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NPCChatStateCtrl;
        [AutoBind("./ChatDetail", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NPCChatDetailStateCtrl;
        /// <summary>
        /// Time left before the panel closes itself; zero means no countdown, and Tick then does
        /// nothing at all.
        /// </summary>
        protected float m_leftLifeTime;
        /// <summary>
        /// The length the countdown started from, kept so SetChatScrollViewPos can tell how far
        /// through the countdown the panel is.
        /// </summary>
        protected float m_totalLifeTime;
        /// <summary>
        /// Speaker of the last shown line. It starts empty, so the first named speaker gets the
        /// open animation. HideAndClear does not reset it.
        /// </summary>
        private string m_currentNPCName = string.Empty;
        /// <summary>
        /// State names passed to the two CommonUIStateController fields; they must match the states
        /// defined on those controllers.
        /// </summary>
        private string UIState_PanelOpen = "PanelOpen";
        private string UIState_PanelDetail = "PanelDetail";
        private string UIState_PanelClose = "PanelClose";
        private string UIState_DetailRight = "Right";
        private string UIState_DeatilLeft = "Left";
        private Material m_noiseMat;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action m_eventOnNPChatEnd;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_isBusy;
        private bool m_canInterrupt;
        /// <summary>
        /// Static per-member hooks; when one is non-null, the matching member forwards its call to
        /// it instead of running its own body.
        /// </summary>
        private static DelegateBridge __Hotfix_Tick;
        private static DelegateBridge __Hotfix_ShowNPCChatInfo_1;
        private static DelegateBridge __Hotfix_HideAndClear;
        private static DelegateBridge __Hotfix_SetPos;
        private static DelegateBridge __Hotfix_NPCChatAudioClear;
        private static DelegateBridge __Hotfix_ShowNPCChatInfo_0;
        private static DelegateBridge __Hotfix_DelayClose;
        private static DelegateBridge __Hotfix_SetChatScrollViewPos;
        private static DelegateBridge __Hotfix_SetRemoteNpcMode;
        private static DelegateBridge __Hotfix_add_EventOnNPChatEnd;
        private static DelegateBridge __Hotfix_remove_EventOnNPChatEnd;
        private static DelegateBridge __Hotfix_get_IsBusy;
        private static DelegateBridge __Hotfix_set_IsBusy;
        private static DelegateBridge __Hotfix_get_CanInterrupt;
        private static DelegateBridge __Hotfix_set_CanInterrupt;

        /// <summary>
        /// Hides the panel at once, with no close state and without raising EventOnNPChatEnd.
        /// Zeroing the timer stops Tick from closing or scrolling it later.
        /// </summary>
        public void HideAndClear()
        {
            DelegateBridge bridge = __Hotfix_HideAndClear;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
                return;
            }
            this.m_leftLifeTime = 0f;
            this.NPCChatStateCtrl.gameObject.SetActive(false);
            this.ClickEffectImagesRoot.gameObject.SetActive(false);
            this.NPCChatAudioClear();
            this.IsBusy = false;
        }

        private void NPCChatAudioClear()
        {
            DelegateBridge bridge = __Hotfix_NPCChatAudioClear;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
        }

        /// <summary>
        /// Moves the panel to the given x and y and keeps its own current z, ignoring the z of the
        /// argument.
        /// </summary>
        public void SetPos(Vector3 pos)
        {
            DelegateBridge bridge = __Hotfix_SetPos;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp3616(this, pos);
                return;
            }
            Vector3 current = base.transform.position;
            base.transform.position = new Vector3(pos.x, pos.y, current.z);
        }

        /// <summary>
        /// Entry point for showing one line. It works out whether the open tween is needed, records
        /// the speaker and interrupt flag, marks the panel busy and resolves the icon, then
        /// delegates the widget work to the private overload.
        /// </summary>
        public void ShowNPCChatInfo(string npcIconPath, string npcName, string chatStr, bool canInterrupt, Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict, bool isRemoteNpc = false, bool detailInRight = true, bool showNextPage = true, bool posIsChange = false, string audioPath = "", float durationTime = 0f)
        {
            DelegateBridge bridge = __Hotfix_ShowNPCChatInfo_1;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp4890(this, npcIconPath, npcName, chatStr, canInterrupt, m_dynamicResCacheDict, isRemoteNpc, detailInRight, showNextPage, posIsChange, audioPath, durationTime);
                return;
            }
            bool needPlayNPCTween = false;
            // Example: two lines in a row from the same NPC at an unchanged position give false
            // here, so the second line goes straight to PanelDetail instead of replaying
            // PanelOpen.
            if (posIsChange || npcName != this.m_currentNPCName)
            {
                needPlayNPCTween = true;
            }
            this.m_currentNPCName = npcName;
            this.m_canInterrupt = canInterrupt;
            // Marked busy before any display work, so a caller checking IsBusy sees the line as
            // active straight away.
            this.IsBusy = true;
            // The icon is looked up in the caller's resource cache dictionary, not loaded here.
            Sprite npcIcon = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, npcIconPath, true);
            // The opening sound plays on every call, even when the open tween is skipped.
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_NPCChatOpenAudioResFullPath, null, 1f);
            this.ShowNPCChatInfo(npcIcon, npcName, chatStr, detailInRight, showNextPage, audioPath, durationTime, needPlayNPCTween, isRemoteNpc);
        }

        private void ShowNPCChatInfo(Sprite npcIcon, string npcName, string chatStr, bool detailIsRight, bool isShowNextPage, string audioAssetPath, float durationTime, bool needPlayNPCTween, bool isRemoteNpc = false)
        {
            DelegateBridge bridge = __Hotfix_ShowNPCChatInfo_0;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp4891(this, npcIcon, npcName, chatStr, detailIsRight, isShowNextPage, audioAssetPath, durationTime, needPlayNPCTween, isRemoteNpc);
                return;
            }
            // Reset to the top first, so a new line never starts at the previous line's scroll
            // offset.
            this.ChatDetailTextScrollView.verticalNormalizedPosition = 1f;
            this.NpcImage.sprite = npcIcon;
            this.NPCNameText.text = npcName;
            this.ChatDetailText.text = chatStr;
            this.SetRemoteNpcMode(isRemoteNpc);
            this.NPCChatAudioClear();
            // The root object is reactivated here because HideAndClear deactivates it.
            this.NPCChatStateCtrl.gameObject.SetActive(true);
            if (needPlayNPCTween)
            {
                this.NPCChatStateCtrl.SetToUIStateExtra(this.UIState_PanelOpen, false, true, null);
            }
            else
            {
                this.NPCChatStateCtrl.SetToUIStateExtra(this.UIState_PanelDetail, false, true, null);
            }
            if (detailIsRight)
            {
                this.NPCChatDetailStateCtrl.SetToUIStateExtra(this.UIState_DetailRight, false, true, null);
            }
            else
            {
                this.NPCChatDetailStateCtrl.SetToUIStateExtra(this.UIState_DeatilLeft, false, true, null);
            }
            this.ClickEffectImagesRoot.gameObject.SetActive(isShowNextPage);
            // A positive durationTime starts the countdown. With speech audio, the countdown is
            // stretched to at least the cue length plus one: durationTime 3 and a cue of 4.2 give
            // max(3, 5.2) = 5.2. Zero or less leaves the panel up with no timer until HideAndClear
            // or another line replaces it.
            if (durationTime > 0f)
            {
                if (!string.IsNullOrEmpty(audioAssetPath))
                {
                    float audioDuration = AudioManager4CRI.Instance.GetCueLength(audioAssetPath) + 1f;
                    durationTime = Mathf.Max(durationTime, audioDuration);
                }
                this.m_leftLifeTime = durationTime;
                this.m_totalLifeTime = durationTime;
            }
            else
            {
                this.m_leftLifeTime = 0f;
                this.m_totalLifeTime = 0f;
            }
            // Speech plays whether or not a countdown was started.
            if (!string.IsNullOrEmpty(audioAssetPath))
            {
                AudioManager4CRI.Instance.PlaySpeech(audioAssetPath, 1f);
            }
        }

        /// <summary>
        /// Ends a timed line. It switches the panel to its close state rather than deactivating it,
        /// then clears IsBusy before invoking the handlers, so a handler that checks IsBusy already
        /// sees the panel as free.
        /// </summary>
        private void DelayClose()
        {
            DelegateBridge bridge = __Hotfix_DelayClose;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
                return;
            }
            this.NPCChatStateCtrl.SetToUIStateExtra(this.UIState_PanelClose, false, true, null);
            this.IsBusy = false;
            if (this.m_eventOnNPChatEnd != null)
            {
                this.m_eventOnNPChatEnd();
            }
        }

        public void Tick()
        {
            DelegateBridge bridge = __Hotfix_Tick;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
                return;
            }
            // Only a running timer is advanced. DelayClose fires once, on the frame the timer
            // reaches zero, and then the timer is pinned at zero so it does not fire again.
            if (this.m_leftLifeTime > 0f)
            {
                this.m_leftLifeTime -= Time.deltaTime;
                if (this.m_leftLifeTime <= 0f)
                {
                    this.m_leftLifeTime = 0f;
                    this.DelayClose();
                }
                // This also runs on the frame the timer hits zero; with no time left the view
                // lands at the bottom.
                this.SetChatScrollViewPos();
            }
        }

        /// <summary>
        /// Scrolls overflowing text from top to bottom during the last part of the countdown,
        /// finishing 0.5 before it ends. Example: text 300 high in a 100 high viewport gives
        /// scrollRatio 1 - 100/300 = 2/3. With a total of 6 the window is 4, so nothing moves while
        /// more than 4.5 is left. At 2.5 left the position is (2.5 - 0.5) / 4 = 0.5, and from 0.5
        /// left onward it stays at 0.
        /// </summary>
        private void SetChatScrollViewPos()
        {
            DelegateBridge bridge = __Hotfix_SetChatScrollViewPos;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
                return;
            }
            float textHeight = this.ChatDetailText.rectTransform.rect.height;
            float viewportHeight = this.ChatDetailTextScrollView.viewport.rect.height;
            // Text that fits the viewport stays at the top, where ShowNPCChatInfo placed it.
            if (textHeight <= viewportHeight)
            {
                return;
            }
            float scrollRatio = 1f - viewportHeight / textHeight;
            // Before the scroll window begins, the view is left at the top.
            if (this.m_leftLifeTime - 0.5f > scrollRatio * this.m_totalLifeTime)
            {
                return;
            }
            this.ChatDetailTextScrollView.verticalNormalizedPosition = Mathf.Max(0f, (this.m_leftLifeTime - 0.5f) / (scrollRatio * this.m_totalLifeTime));
        }

        /// <summary>
        /// Remote speakers get a noise material on the icon. It is copied from the NoiseMaterial
        /// asset once, on first use, and the copy is reused for every later remote line. Local
        /// speakers get null, which makes the Image use its default material.
        /// </summary>
        private void SetRemoteNpcMode(bool isRemote)
        {
            DelegateBridge bridge = __Hotfix_SetRemoteNpcMode;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp18(this, isRemote);
                return;
            }
            if (isRemote)
            {
                if (this.m_noiseMat == null)
                {
                    Material noiseMatAsset = this.GetAssetInContainer<Material>("NoiseMaterial");
                    this.m_noiseMat = UnityEngine.Object.Instantiate<Material>(noiseMatAsset);
                }
                this.NpcImage.material = this.m_noiseMat;
            }
            else
            {
                this.NpcImage.material = null;
            }
        }

        /// <summary>
        /// Subscription reads the current handler list, builds the combined list and retries if
        /// another thread replaced the field in between, so no concurrent subscription is lost.
        /// Removal below uses the same loop.
        /// </summary>
        public event Action EventOnNPChatEnd
        {
            add
            {
                DelegateBridge bridge = __Hotfix_add_EventOnNPChatEnd;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action action2;
                    Action handler = this.m_eventOnNPChatEnd;
                    do
                    {
                        action2 = handler;
                        Action action3 = (Action) Delegate.Combine(action2, value);
                        handler = Interlocked.CompareExchange<Action>(ref this.m_eventOnNPChatEnd, action3, action2);
                    }
                    while (handler != action2);
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnNPChatEnd;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action action2;
                    Action handler = this.m_eventOnNPChatEnd;
                    do
                    {
                        action2 = handler;
                        Action action3 = (Action) Delegate.Remove(action2, value);
                        handler = Interlocked.CompareExchange<Action>(ref this.m_eventOnNPChatEnd, action3, action2);
                    }
                    while (handler != action2);
                }
            }
        }

        public bool IsBusy
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_IsBusy;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp9(this);
                }
                return this.m_isBusy;
            }
            set
            {
                DelegateBridge bridge = __Hotfix_set_IsBusy;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp18(this, value);
                }
                else
                {
                    this.m_isBusy = value;
                }
            }
        }

        /// <summary>
        /// Reports the canInterrupt flag of the last ShowNPCChatInfo call, which writes the backing
        /// field directly.
        /// </summary>
        public bool CanInterrupt
        {
            get
            {
                DelegateBridge bridge = __Hotfix_get_CanInterrupt;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp9(this);
                }
                return this.m_canInterrupt;
            }
            private set
            {
                DelegateBridge bridge = __Hotfix_set_CanInterrupt;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp18(this, value);
                }
            }
        }
    }
}
