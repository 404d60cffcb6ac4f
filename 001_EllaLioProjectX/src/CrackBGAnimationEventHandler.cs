/*
 * Relays animation events to C# subscribers. Unity animation events call methods by name on the
 * animated object's components, and each public method here logs a line and then raises its
 * matching event. Other scripts add handlers to these events and react when the clip reaches that
 * point. The class keeps no state beyond the handler lists.
 */
using UnityEngine;
using System;

/// <summary>
/// 保险箱动画器事件监听
/// </summary>
public class CrackBGAnimationEventHandler : MonoBehaviour
{
    /// <summary>
    /// Each event stays empty until another script adds a handler, and its handlers run
    /// synchronously in the order they were added.
    /// </summary>
    public event Action EventOnCrackBoxOpenBegin;
    public event Action EventOnPlatformMoveEnd;
    public event Action EventOnPlatformStartEnd;
    public event Action EventOnPlatformLodeEnd;
    public event Action EventOnCrackBoxEndStart;
    public event Action EventOnPlatformStartStart;
    public event Action EventOnPlatformLoadStart;


    public void OnCrackBoxEndStart()
    {
        Debug.Log("CrackBGAnimationEventHandler - Complete - OnCrackBoxEndStart");
        // With no subscribers the event is null, so this check skips the call that would otherwise
        // throw a NullReferenceException.
        if (EventOnCrackBoxEndStart != null)
        {
            EventOnCrackBoxEndStart();
        }
    }
    public void OnCrackBoxOpenBegin()
    {
        Debug.Log("CrackBGAnimationEventHandler - Complete - OnCrackBoxOpenBegin");
        if (EventOnCrackBoxOpenBegin != null)
        {
            EventOnCrackBoxOpenBegin();
        }
    }
    public void OnPlatformMoveEnd()
    {
        Debug.Log("CrackBGAnimationEventHandler - Complete - OnCrackBoxOpenEnd");
        if (EventOnPlatformMoveEnd != null)
        {
            EventOnPlatformMoveEnd();
        }
    }
    public void OnPlatformStartEnd()
    {
        Debug.Log("CrackBGAnimationEventHandler - Start - OnPlatformCrackStartEnd");
        if (EventOnPlatformStartEnd!= null)
        {
            EventOnPlatformStartEnd();
        }
    }
    public void OnPlatformStartStart()
    {
        Debug.Log("CrackBGAnimationEventHandler - Start - OnPlatformCrackStartStart");
        if (EventOnPlatformStartStart!= null)
        {
            EventOnPlatformStartStart();
        }
    }

    /// <summary>
    /// Raises EventOnPlatformLodeEnd, the event paired with this load-end point.
    /// </summary>
    public void OnPlatformLoadEnd()
    {
        Debug.Log("CrackBGAnimationEventHandler - Add - OnCrackBoxUpEnd");
        if (EventOnPlatformLodeEnd != null)
        {
            EventOnPlatformLodeEnd();
        }
    }

    public void OnPlatformLoadStart()
    {
        Debug.Log("CrackBGAnimationEventHandler - Add - OnCrackBoxUpStart");
        if (EventOnPlatformLoadStart != null)
        {
            EventOnPlatformLoadStart();
        }
    }
}
