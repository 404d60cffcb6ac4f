/*
 * Relays an OnAnimatonFinished call to EventOnAnimationFinished subscribers; without any, nothing
 * happens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIAnimationEventHandler : MonoBehaviour
{
    public event Action EventOnAnimationFinished;
    public void OnAnimatonFinished()
    {
        if (EventOnAnimationFinished != null)
        {
            EventOnAnimationFinished();
        }
    }
}
