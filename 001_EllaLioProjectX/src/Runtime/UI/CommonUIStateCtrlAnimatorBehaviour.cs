/*
 * Animator state behaviour that logs an error-level message on every state exit, then passes the
 * animator, state info and layer index to EventOnStateExit subscribers.
 */
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonUIStateCtrlAnimatorBehaviour : StateMachineBehaviour
    {
        public event Action<Animator, AnimatorStateInfo, int> EventOnStateExit;

        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Debug.LogError("OnStateExit");
            if (EventOnStateExit != null)
                EventOnStateExit(animator, stateInfo, layerIndex);
        }
    }
}
