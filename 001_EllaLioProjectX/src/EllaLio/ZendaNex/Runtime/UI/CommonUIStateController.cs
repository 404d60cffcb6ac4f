using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Switches a piece of UI between named states. Going to a state hides the objects of the
    /// other states, shows the state's own and plays its tweens; the state has finished when the
    /// longest tween (delay plus duration) is over, or at once when asked to complete immediately.
    /// </summary>
    public class CommonUIStateController : MonoBehaviour
    {
        public List<UIStateDesc> UIStateDescList = new List<UIStateDesc>();

        private UIStateDesc m_currState;
        private bool m_isCurrStatePlaying;
        private float m_currStateEndTime;
        private Action<bool> m_onCurrStateEnd;
        private readonly Dictionary<string, Action> m_stateFinishedActionDict = new Dictionary<string, Action>();

        /// <summary>
        /// Goes to the state, with an end callback of whatever type the caller holds: an
        /// Action&lt;bool&gt; gets the result, an Action is called when the state has finished, and
        /// anything else (a null of some type, most often) is no callback.
        /// </summary>
        public void SetToUIStateExtra(string stateName, bool immediateComplete, bool allowToRefreshSameState, object onEnd)
        {
            Action<bool> onEndWithResult = onEnd as Action<bool>;
            Action onEndAction = onEnd as Action;
            if (onEndWithResult == null && onEndAction != null)
            {
                onEndWithResult = (isComplete) =>
                {
                    if (isComplete)
                    {
                        onEndAction();
                    }
                };
            }
            SetToUIStateExtra(stateName, immediateComplete, allowToRefreshSameState, onEndWithResult);
        }

        /// <summary>
        /// Goes to the state. onEnd gets true when the state has finished, false when the state is
        /// unknown or another state is set before it finished. Setting the state the controller is
        /// in finishes at once unless allowToRefreshSameState plays it again.
        /// </summary>
        public void SetToUIStateExtra(string stateName, bool immediateComplete = false, bool allowToRefreshSameState = true, Action<bool> onEnd = null)
        {
            var desc = GetUIStateDescByName(stateName);
            if (desc == null)
            {
                Debug.LogError(string.Format("CommonUIStateController {0} has no state {1}", name, stateName));
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            if (desc == m_currState && !allowToRefreshSameState)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }
            InterruptCurrState();

            m_currState = desc;
            ApplyStateObjects(desc);
            foreach (var tween in desc.TweenAnimationList)
            {
                if (tween != null)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
            }

            m_onCurrStateEnd = onEnd;
            m_isCurrStatePlaying = true;
            float duration = GetMaxTweenDurationByUIState(stateName);
            // Tweens do not run on an inactive object, so its states finish at once too.
            if (immediateComplete || duration <= 0f || !isActiveAndEnabled)
            {
                FinishCurrState();
                return;
            }
            m_currStateEndTime = Time.unscaledTime + duration;
        }

        public UIStateDesc GetCurrentUIState()
        {
            return m_currState;
        }

        public bool CheckCurrentState(string stateName)
        {
            return m_currState != null && m_currState.StateName == stateName;
        }

        public UIStateDesc GetUIStateDescByName(string stateName)
        {
            return UIStateDescList.Find((desc) => desc != null && desc.StateName == stateName);
        }

        /// <summary>
        /// The seconds the state's longest tween takes, its delay included; 0 for an unknown
        /// state or one without tweens.
        /// </summary>
        public float GetMaxTweenDurationByUIState(string stateName)
        {
            var desc = GetUIStateDescByName(stateName);
            float max = 0f;
            if (desc == null)
            {
                return max;
            }
            foreach (var tween in desc.TweenAnimationList)
            {
                if (tween != null)
                {
                    max = Math.Max(max, tween.delay + tween.duration);
                }
            }
            return max;
        }

        /// <summary>
        /// The action runs every time the state finishes (after the onEnd of SetToUIStateExtra);
        /// null removes it.
        /// </summary>
        public void SetActionForUIStateFinshed(string stateName, Action action)
        {
            if (action == null)
            {
                m_stateFinishedActionDict.Remove(stateName);
                return;
            }
            m_stateFinishedActionDict[stateName] = action;
        }

        private void Update()
        {
            if (m_isCurrStatePlaying && Time.unscaledTime >= m_currStateEndTime)
            {
                FinishCurrState();
            }
        }

        private void ApplyStateObjects(UIStateDesc desc)
        {
            foreach (var other in UIStateDescList)
            {
                if (other == null || other == desc)
                {
                    continue;
                }
                foreach (var go in other.SetToShowGameObjectList)
                {
                    if (go != null && !desc.SetToShowGameObjectList.Contains(go))
                    {
                        go.SetActive(false);
                    }
                }
            }
            foreach (var go in desc.SetToShowGameObjectList)
            {
                if (go != null)
                {
                    go.SetActive(true);
                }
            }
        }

        private void InterruptCurrState()
        {
            if (!m_isCurrStatePlaying)
            {
                return;
            }
            m_isCurrStatePlaying = false;
            var onEnd = m_onCurrStateEnd;
            m_onCurrStateEnd = null;
            if (onEnd != null)
            {
                onEnd(false);
            }
        }

        private void FinishCurrState()
        {
            m_isCurrStatePlaying = false;
            var onEnd = m_onCurrStateEnd;
            m_onCurrStateEnd = null;
            if (onEnd != null)
            {
                onEnd(true);
            }
            Action finishedAction;
            if (m_currState != null && m_stateFinishedActionDict.TryGetValue(m_currState.StateName, out finishedAction))
            {
                finishedAction();
            }
        }
    }
}
