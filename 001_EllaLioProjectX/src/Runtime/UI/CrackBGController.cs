/*
 * Drives the background scene of a box-cracking screen, made of a platform Animator bound from the
 * scene and a box model cloned from a prefab and hung under a dummy bone. SetCrackState turns a
 * PlatformAnimMode into a timed sequence of values for the platform's integer parameter, plus a
 * BoxAnimMode for the box, and stops the previous platform sounds first. Animation events from
 * CrackBGAnimationEventHandler on the platform and from UIAnimationEventHandler on the box come
 * back through the On... handlers. These play sounds and raise this class's events, two of them
 * only when the current platform mode matches. The wanted box mode is stored, because the model is
 * cloned a frame later in a coroutine and the mode must be applied once its Animator exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CrackBGController : UIControllerBase
    {
        /// <summary>
        /// SetBoxState maps these to the box Animator's integer as follows: Closed to 0,
        /// CloseToWillOpen to 0 then 1, WillOpen to -1 then 2, and Open to 3.
        /// </summary>
        public enum BoxAnimMode
        {
            Closed,
            CloseToWillOpen,
            WillOpen,
            Open,
        }

        /// <summary>
        /// SetCrackState maps each value to a sequence of platform state integers, for example
        /// StandToCracked to 0, 3, 5; OpenBox changes only the box.
        /// </summary>
        public enum PlatformAnimMode
        {
            NoBox,
            StartCrack,
            Cracking,
            StandToCracked,
            Cracked,
            OpenBox,
            EmptyToWait,
            WaitForCrack
        }

        /// <summary>
        /// Looked up with LayerMask.NameToLayer and applied to the cloned model and all its
        /// descendants.
        /// </summary>
        public static string UIModelViewLayerMask = "UIModelViewLayer";

        /// <summary>
        /// Name of the integer parameter on the box model's Animator.
        /// </summary>
        const string BoxAnimatorState = "BoxState";

        /// <summary>
        /// Name of the integer parameter on the platform Animator.
        /// </summary>
        const string PlatformAnimatorState = "State";

        public event Action EventOnPlatformMoveEnd;
        public event Action EventOnStartCrackEnd;
        public event Action EventOnEmptyToWaitEnd;
        public event Action EventOnBoxOpenAnimationEnd;

        /// <summary>
        /// Taken from the cloned model and null until a model has been instantiated; while it is
        /// null, SetBoxState only records the wanted mode.
        /// </summary>
        Animator m_boxModelAnimator;

        protected bool m_isBlockInupt = false;
        /// <summary>
        /// Every SetCrackState call resets this to false; only StandToCracked and animated Cracked
        /// set it, letting the platform's open-begin event crack the box.
        /// </summary>
        bool m_isOPenBoxWithPlatInfo = false;
        /// <summary>
        /// Read by OnPlatformStartEnd and OnPlatformLodeEnd so that their events fire only for
        /// StartCrack and EmptyToWait respectively.
        /// </summary>
        PlatformAnimMode m_currPlatFormAnimMode = PlatformAnimMode.NoBox;
        /// <summary>
        /// Last requested box mode, applied again right after a new model is cloned.
        /// </summary>
        BoxAnimMode m_wantedBoxAnimMode = BoxAnimMode.Closed;

        /// <summary>
        /// Parent transform for the cloned box model.
        /// </summary>
        [AutoBind("./SceneRender/Root/Bone01/BoxDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BoxModelDummyRoot;

        [AutoBind("./SceneRender", AutoBindAttribute.InitState.NotInit, false)]
        public Animator PlatformAnimator;


        /// <summary>
        /// Clone owned by this controller, destroyed by Clear3DModel or when a new prefab replaces
        /// it.
        /// </summary>
        protected GameObject m_modelViewGameObject;

        /// <summary>
        /// Assumes a CrackBGAnimationEventHandler sits on the PlatformAnimator's GameObject; its
        /// events are wired to the handlers below.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            CrackBGAnimationEventHandler platFormAnim = PlatformAnimator.gameObject.GetComponent<CrackBGAnimationEventHandler>();
            platFormAnim.EventOnCrackBoxOpenBegin += OnPlatformReadyForOpenBox;
            platFormAnim.EventOnPlatformMoveEnd += OnPlatformMoveEnd;
            platFormAnim.EventOnPlatformStartEnd += OnPlatformStartEnd;
            platFormAnim.EventOnPlatformLodeEnd += OnPlatformLodeEnd;
            platFormAnim.EventOnPlatformLoadStart += OnPlatformLodeStart;
            platFormAnim.EventOnCrackBoxEndStart += OnCrackBoxEndStart;
            platFormAnim.EventOnPlatformStartStart += OnPlatformStartStart;
        }

        /// <summary>
        /// 界面关闭 停止动画播放声音
        /// </summary>
        public void StopSound()
        {
            StopAllPlatFormSound();
            StopAllBoxSound();
        }

        public void BlockInput(bool isBlock)
        {
            m_isBlockInupt = isBlock;
        }


        /// <summary>
        /// When a model already exists, StopAllCoroutines also cancels any pending platform and box
        /// state sequences; the old model is only hidden here and is destroyed one frame later
        /// inside the coroutine.
        /// </summary>
        public void InitWith3DModelPrefab(GameObject modelCloneSource)
        {
            if (m_modelViewGameObject != null)
            {
                StopAllCoroutines();
                m_modelViewGameObject.SetActive(false);
            }
            StartCoroutine(InitWith3DModelPrefabImpl(modelCloneSource));
        }

        /// <summary>
        /// The wanted box mode is kept, so a later InitWith3DModelPrefab applies it again to the
        /// new model.
        /// </summary>
        public void Clear3DModel()
        {
            if (m_modelViewGameObject != null)
            {
                GameObject.Destroy(m_modelViewGameObject);
                m_modelViewGameObject = null;
            }
        }


        /// <summary>
        /// Each case builds two parallel lists, holding the state values and the wait before each
        /// one. Waits add up: StandToCracked sets 0 at once, 3 after 0.2 s, then 5 after 1 s more,
        /// about 1.2 s in all.
        /// </summary>
        public void SetCrackState(PlatformAnimMode animMode, bool isShowPaltFormChangeAnimation = false)
        {
            Debug.Log($"SetCrackState PlatAnim:{animMode}, PlatChangeAnim:{isShowPaltFormChangeAnimation}");
            StopAllPlatFormSound();
            m_currPlatFormAnimMode = animMode;
            // Cleared first so that only the modes below which set it can open the box from the
            // platform event.
            m_isOPenBoxWithPlatInfo = false;
            switch (animMode)
            {
                case PlatformAnimMode.NoBox:
                    {
                        List<int> statesIndex = new List<int>() { 0 };
                        List<float> stateDuration = new List<float>() { 0f };

                        StartCoroutine(SetPlatformStateWithDelay(statesIndex, stateDuration));
                        SetBoxState(BoxAnimMode.Closed);
                    }
                    break;
                case PlatformAnimMode.StartCrack:
                    {
                        List<int> statesIndex = new List<int>() { 0, 3 };
                        List<float> stateDuration = new List<float>() { 0f, 0.2f };
                        StartCoroutine(SetPlatformStateWithDelay(statesIndex, stateDuration));
                    }
                    {
                        SetBoxState(BoxAnimMode.Closed);
                    }
                    break;
                case PlatformAnimMode.Cracking:
                    {
                        List<int> statesIndex = new List<int>() { 4 };
                        List<float> stateDuration = new List<float>() { 0.1f };

                        StartCoroutine(SetPlatformStateWithDelay(statesIndex, stateDuration));
                    }
                    {
                        SetBoxState(BoxAnimMode.Closed);
                        // Cracking plays its sound at once, while StartCrack gets the same sound
                        // later from OnPlatformStartEnd.
                        PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Crack_Cracking);
                    }
                    break;
                case PlatformAnimMode.StandToCracked:
                    {
                        List<int> statesIndex = new List<int>() { 0, 3, 5 };
                        List<float> stateDuration = new List<float>() { 0f, 0.2f, 1f };
                        StartCoroutine(SetPlatformStateWithDelay(statesIndex, stateDuration));
                    }
                    {
                        SetBoxState(BoxAnimMode.Closed);
                        // The box stays closed until the platform raises its open-begin event,
                        // which reaches OnPlatformReadyForOpenBox and moves the box to
                        // CloseToWillOpen.
                        m_isOPenBoxWithPlatInfo = true;
                    }
                    break;
                case PlatformAnimMode.Cracked:
                    // With animation, the platform goes to 4 after 0.1 s and then straight to 5.
                    // Without it, the platform jumps to 6 and the box goes directly to WillOpen.
                    if (isShowPaltFormChangeAnimation)
                    {
                        List<int> statesIndex = new List<int>() { 4, 5 };
                        List<float> stateDuration = new List<float>() { 0.1f, 0f };
                        StartCoroutine(SetPlatformStateWithDelay(statesIndex, stateDuration));
                        SetBoxState(BoxAnimMode.Closed);
                        m_isOPenBoxWithPlatInfo = true;
                    }
                    else
                    {
                        List<int> statesIndex = new List<int>() { 6 };
                        List<float> stateDuration = new List<float>() { 0f };
                        StartCoroutine(SetPlatformStateWithDelay(statesIndex, stateDuration));
                        SetBoxState(BoxAnimMode.WillOpen);
                    }
                    break;
                // OpenBox leaves the platform's State parameter untouched.
                case PlatformAnimMode.OpenBox:
                    {
                        SetBoxState(BoxAnimMode.Open);
                    }
                    break;
                case PlatformAnimMode.WaitForCrack:
                    {
                        List<int> statesIndex = new List<int>() { 2 };
                        List<float> stateDuration = new List<float>() { 0f };

                        StartCoroutine(SetPlatformStateWithDelay(statesIndex, stateDuration));
                        SetBoxState(BoxAnimMode.Closed);
                    }
                    break;
                case PlatformAnimMode.EmptyToWait:
                    {
                        List<int> statesIndex = new List<int>() { 0, 1 };
                        List<float> stateDuration = new List<float>() { 0f, 0f };

                        StartCoroutine(SetPlatformStateWithDelay(statesIndex, stateDuration));
                        SetBoxState(BoxAnimMode.Closed);
                    }
                    break;

            }
        }

        protected IEnumerator SetPlatformStateWithDelay(List<int> stateList, List<float> stateDruation)
        {
            // Both lists are read by the same index, so they need equal lengths. Each wait counts
            // from the previous set, not from the start of the sequence.
            for (int i = 0; i < stateDruation.Count; i++)
            {
                yield return new WaitForSeconds(stateDruation[i]);
                // A box's lasting state (WaitForCrack 2, Cracking 4, Cracked 6) that the platform
                // stands in already is not entered again, so no clip ends its move: it ends now.
                if (stateList.Count == 1 && stateList[i] > 0 && PlatformAnimator.GetInteger(PlatformAnimatorState) == stateList[i])
                {
                    OnPlatformMoveEnd();
                }
                PlatformAnimator.SetInteger(PlatformAnimatorState, stateList[i]);
            }
        }

        /// <summary>
        /// Called at the start of every SetCrackState so that sounds from the previous mode do not
        /// overlap the new one.
        /// </summary>
        protected void StopAllPlatFormSound()
        {
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Crack_AddToCrackList);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Crack_StartCraking);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Crack_Cracking);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Crack_CrackEnd);
        }

        /// <summary>
        /// The mode is recorded before the null check, so a request made before the model exists is
        /// not lost. Box sounds are stopped only when an animator is present.
        /// </summary>
        public void SetBoxState(BoxAnimMode animMode)
        {
            m_wantedBoxAnimMode = animMode;
            if (m_boxModelAnimator == null)
            {
                return;
            }
            StopAllBoxSound();
            switch (animMode)
            {
                case BoxAnimMode.Closed:
                    m_boxModelAnimator.SetInteger(BoxAnimatorState, 0);
                    break;
                case BoxAnimMode.WillOpen:
                    StartCoroutine(SetBoxStateWithDelay(-1, 2, 0.1f)); // 避免 -->2 直接连接
                    break;
                case BoxAnimMode.CloseToWillOpen:
                    // The state is reset to 0 before 1 is set 0.1 s later; the cracked sound
                    // starts immediately, not after the delay.
                    StartCoroutine(SetBoxStateWithDelay(0, 1, 0.1f));
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Crack_BoxCracked);
                    break;
                case BoxAnimMode.Open:
                    m_boxModelAnimator.SetInteger(BoxAnimatorState, 3);
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Crack_BoxOpen);
                    break;
            }
        }

        /// <summary>
        /// Sets the first value at once and the second after delayTime; replacing an existing model
        /// stops this coroutine through StopAllCoroutines.
        /// </summary>
        protected IEnumerator SetBoxStateWithDelay(int fristState, int scenodState, float delayTime)
        {
            m_boxModelAnimator.SetInteger(BoxAnimatorState, fristState);
            yield return new WaitForSeconds(delayTime);
            m_boxModelAnimator.SetInteger(BoxAnimatorState, scenodState);
        }

        /// <summary>
        /// Called by every SetBoxState that has a live animator, and by StopSound.
        /// </summary>
        protected void StopAllBoxSound()
        {
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Crack_BoxCracked);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_Crack_BoxOpen);
        }

        /// <summary>
        /// Only these two events lose their subscribers here; EventOnStartCrackEnd and
        /// EventOnEmptyToWaitEnd keep theirs.
        /// </summary>
        public override void Clear()
        {
            EventOnPlatformMoveEnd = null;
            EventOnBoxOpenAnimationEnd = null;
            base.Clear();
        }

        /// <summary>
        /// Unsubscribes and destroys any previous model, then clones the new one. A null source
        /// leaves no model. The prefab root must carry an Animator and a UIAnimationEventHandler.
        /// </summary>
        protected IEnumerator InitWith3DModelPrefabImpl(GameObject modelCloneSource)
        {
            // 确保一帧只跑一个
            yield return null;

            if (m_modelViewGameObject != null)
            {
                UIAnimationEventHandler uiAnimEvent = m_modelViewGameObject.GetComponent<UIAnimationEventHandler>();
                uiAnimEvent.EventOnAnimationFinished -= OnBoxOpenAnimationEnd;
                GameObject.Destroy(m_modelViewGameObject);
                m_modelViewGameObject = null;
            }

            if (modelCloneSource != null)
            {
                m_modelViewGameObject = GameObject.Instantiate(modelCloneSource);
                m_boxModelAnimator = m_modelViewGameObject.GetComponent<Animator>();
                // Applies the mode recorded while no animator existed; for example, a Cracked
                // request made before cloning ends here as WillOpen.
                SetBoxState(m_wantedBoxAnimMode);

                UIAnimationEventHandler uiAnimEvent = m_modelViewGameObject.GetComponent<UIAnimationEventHandler>();
                uiAnimEvent.EventOnAnimationFinished += OnBoxOpenAnimationEnd;

                // worldPositionStays is false, so the prefab's local position, rotation and scale
                // are kept relative to the dummy bone.
                m_modelViewGameObject.transform.SetParent(BoxModelDummyRoot.transform, false);

                // Runs after the model is built, so every descendant of the clone gets the UI
                // model layer.
                SetViewModelLayerMask();
            }
        }

        private void SetViewModelLayerMask()
        {
            int uiLayer = LayerMask.NameToLayer(UIModelViewLayerMask);
            SetGameObjectLayerMask(m_modelViewGameObject, uiLayer);
        }

        /// <summary>
        /// Depth-first recursion over the whole hierarchy under go.
        /// </summary>
        private void SetGameObjectLayerMask(GameObject go, int layer)
        {
            go.layer = layer;
            for (int i = 0; i < go.transform.childCount; ++i)
            {
                GameObject child = go.transform.GetChild(i).gameObject;
                SetGameObjectLayerMask(child, layer);
            }
        }

        /// <summary>
        /// Platform open-begin event; it cracks the box only when the current mode asked for it.
        /// </summary>
        public void OnPlatformReadyForOpenBox()
        {
            if (m_isOPenBoxWithPlatInfo)
            {
                SetBoxState(BoxAnimMode.CloseToWillOpen);
            }
        }

        /// <summary>
        /// Raised by the platform's move-end event, and also directly by SetPlatformStateWithDelay
        /// when the target state is already active.
        /// </summary>
        public void OnPlatformMoveEnd()
        {
            if (EventOnPlatformMoveEnd != null)
            {
                EventOnPlatformMoveEnd();
            }
        }

        /// <summary>
        /// Platform event handler that only plays the crack-end sound.
        /// </summary>
        public void OnCrackBoxEndStart()
        {
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Crack_CrackEnd);
        }

        /// <summary>
        /// The cracking sound plays on every start-end event, but EventOnStartCrackEnd is raised
        /// only while the mode is StartCrack.
        /// </summary>
        public void OnPlatformStartEnd()
        {
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Crack_Cracking);
            if (EventOnStartCrackEnd != null && m_currPlatFormAnimMode == PlatformAnimMode.StartCrack)
            {
                EventOnStartCrackEnd();
            }
        }

        /// <summary>
        /// Platform event handler that only plays the start-cracking sound.
        /// </summary>
        public void OnPlatformStartStart()
        {
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Crack_StartCraking);
        }

        /// <summary>
        /// Load-end event; its public event is raised only in EmptyToWait mode.
        /// </summary>
        public void OnPlatformLodeEnd()
        {
            if (EventOnEmptyToWaitEnd != null && m_currPlatFormAnimMode == PlatformAnimMode.EmptyToWait)
            {
                EventOnEmptyToWaitEnd();
            }
        }

        /// <summary>
        /// Load-start event, which plays the add-to-list sound.
        /// </summary>
        public void OnPlatformLodeStart()
        {
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Crack_AddToCrackList);
        }

        /// <summary>
        /// Subscribed to the box model's EventOnAnimationFinished in InitWith3DModelPrefabImpl.
        /// </summary>
        public void OnBoxOpenAnimationEnd()
        {
            if (EventOnBoxOpenAnimationEnd != null)
            {
                EventOnBoxOpenAnimationEnd();
            }
        }
    }
}
