/*
 * Extends the Unity UI ScrollRect so that each of its four drag handlers (initialize potential
 * drag, begin drag, drag and end drag) first runs the normal scrolling behaviour and then notifies
 * subscribers added through the Register/Unregister methods. The IsCalDragCallback flag lets a
 * coordinator replay an event into this rect without the subscriber callback firing again. Setting
 * it false suppresses the callback for exactly one incoming call, after which the override sets it
 * back to true. Init and SetTriggerType only store a role and a trigger kind, and IsMoveX is a
 * flag that other code writes and reads. Every member first checks a static bridge field and, if
 * one is set, hands the whole call to it instead of running its own body.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI.CrossScroll
{     
    /// <summary>
    /// Implements ICrossScrollRect, so a CrossScrollController can hold it in any of its three
    /// slots and drive it through the interface. The role it plays is decided by the argument to
    /// Init, not by the class itself.
    /// </summary>
    public class CrossHorScrollRect : ScrollRect, ICrossScrollRect
    {
        /// <summary>
        /// Backing value for IsMoveX. Only the setter writes it, and the controller reads it at
        /// center begin drag to choose whether the gesture is forwarded to the horizontal or the
        /// vertical rect.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool m_isMoveX;
        /// <summary>
        /// Backing value for IsCalDragCallback. While it is false, the next drag override still
        /// scrolls but skips its subscriber event, and each override sets it back to true once it
        /// has run.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        bool m_isCalDragCallback;
        /// <summary>
        /// Role given by Init (Horizontal, Vertical or Center in the controller's setup); it is
        /// only stored here.
        /// </summary>
        private CrossScrollRectType m_type;
        /// <summary>
        /// Which rect started the current gesture, as set by the controller through SetTriggerType;
        /// it is only stored here.
        /// </summary>
        private CrossScrollRectType m_triggerType;
        /// <summary>
        /// Subscriber list behind EventOnInitializePotentialDrag, invoked after the base handler
        /// when IsCalDragCallback allows it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action<PointerEventData> m_eventOnInitializePotentialDrag;
        /// <summary>
        /// Subscriber list behind EventOnBeginDrag, invoked after base begin drag when
        /// IsCalDragCallback allows it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action<PointerEventData> m_eventOnBeginDrag;
        /// <summary>
        /// Subscriber list behind EventOnEndDrag, invoked after base end drag when
        /// IsCalDragCallback allows it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action<PointerEventData> m_eventOnEndDrag;
        /// <summary>
        /// Subscriber list behind EventOnDrag, invoked after every base drag move when
        /// IsCalDragCallback allows it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Action<PointerEventData> m_eventOnDrag;
        /// <summary>
        /// Static bridge slots, one per member. When a slot is non-null, the matching member passes
        /// its arguments to it and skips its own body entirely, including base calls and flag
        /// resets.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_SetTriggerType;
        private static IL.DelegateBridge __Hotfix_get_IsMoveX;
        private static IL.DelegateBridge __Hotfix_set_IsMoveX;
        private static IL.DelegateBridge __Hotfix_get_IsCalDragCallback;
        private static IL.DelegateBridge __Hotfix_set_IsCalDragCallback;
        private static IL.DelegateBridge __Hotfix_OnInitializePotentialDrag;
        private static IL.DelegateBridge __Hotfix_OnBeginDrag;
        private static IL.DelegateBridge __Hotfix_OnDrag;
        private static IL.DelegateBridge __Hotfix_OnEndDrag;
        private static IL.DelegateBridge __Hotfix_RegisterOnInitializePotentialDrag;
        private static IL.DelegateBridge __Hotfix_RegisterOnBeginDragEvent;
        private static IL.DelegateBridge __Hotfix_RegisterOnDragEvent;
        private static IL.DelegateBridge __Hotfix_RegisterOnEndDragEvent;
        private static IL.DelegateBridge __Hotfix_UnregisterOnInitializePotentialDrag;
        private static IL.DelegateBridge __Hotfix_UnregisterOnBeginDragEvent;
        private static IL.DelegateBridge __Hotfix_UnregisterOnDragEvent;
        private static IL.DelegateBridge __Hotfix_UnregisterOnEndDragEvent;
        private static IL.DelegateBridge __Hotfix_Init;
        private static IL.DelegateBridge __Hotfix_add_EventOnInitializePotentialDrag;
        private static IL.DelegateBridge __Hotfix_remove_EventOnInitializePotentialDrag;
        private static IL.DelegateBridge __Hotfix_add_EventOnBeginDrag;
        private static IL.DelegateBridge __Hotfix_remove_EventOnBeginDrag;
        private static IL.DelegateBridge __Hotfix_add_EventOnEndDrag;
        private static IL.DelegateBridge __Hotfix_remove_EventOnEndDrag;
        private static IL.DelegateBridge __Hotfix_add_EventOnDrag;
        private static IL.DelegateBridge __Hotfix_remove_EventOnDrag;

        /// <summary>
        /// Records the trigger kind. If a bridge is set, it replaces the assignment, as in every
        /// other member here.
        /// </summary>
        public void SetTriggerType(CrossScrollRectType triggerType)
        {
            var hotfix = __Hotfix_SetTriggerType;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp4753(this, triggerType);
            }
            else
            {
                m_triggerType = triggerType;
            }
        }
        /// <summary>
        /// Axis flag read by the controller's center begin-drag handler: true routes the gesture to
        /// the horizontal rect, and false routes it to the vertical one.
        /// </summary>
        public bool IsMoveX
        {
            get
            {
                var hotfix = __Hotfix_get_IsMoveX;
                return (null != hotfix) ? hotfix.__Gen_Delegate_Imp9(this) : m_isMoveX;
            }
            set
            {
                var hotfix = __Hotfix_set_IsMoveX;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp18(this, value);
                }
                else
                {
                    m_isMoveX = value;
                }
            }
        }
        /// <summary>
        /// Gate for subscriber callbacks. The controller sets this false right before it forwards
        /// an event into this rect, so the forwarded call moves the content but does not call back
        /// into the controller. Without that, the controller would forward the event again to the
        /// sibling rects and they would keep calling each other.
        /// </summary>
        public bool IsCalDragCallback
        {
            get
            {
                var hotfix = __Hotfix_get_IsCalDragCallback;
                return (null != hotfix) ? hotfix.__Gen_Delegate_Imp9(this) : m_isCalDragCallback;
            }
            set
            {
                var hotfix = __Hotfix_set_IsCalDragCallback;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp18(this, value);
                }
                else
                {
                    m_isCalDragCallback = value;
                }
            }
        }

        /// <summary>
        /// Runs ScrollRect's own press handling first, so the scroll state is updated even when the
        /// callback is suppressed. Example: the controller sets IsCalDragCallback false and calls
        /// this; base runs, the subscriber check fails, the flag becomes true, and the next real
        /// press on this rect notifies subscribers again.
        /// </summary>
        public override void OnInitializePotentialDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnInitializePotentialDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                base.OnInitializePotentialDrag(eventData);
                if (m_eventOnInitializePotentialDrag != null && IsCalDragCallback)
                {
                    m_eventOnInitializePotentialDrag(eventData);
                }
                // The flag is reset after the check, not before, so the suppression covers this
                // call only.
                IsCalDragCallback = true;
            }
        }

        /// <summary>
        /// Same order as OnInitializePotentialDrag: base begin drag, then the optional callback,
        /// then the flag is restored to true.
        /// </summary>
        public override void OnBeginDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnBeginDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                base.OnBeginDrag(eventData);
                if (m_eventOnBeginDrag != null && IsCalDragCallback)
                {
                    m_eventOnBeginDrag(eventData);
                }
                IsCalDragCallback = true;
            }
        }

        /// <summary>
        /// Runs for every pointer move during a drag. When this rect is the one being dragged its
        /// subscriber runs; when the controller mirrors the move into it, the flag is false and
        /// only the base scroll happens.
        /// </summary>
        public override void OnDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                base.OnDrag(eventData);
                if (m_eventOnDrag != null && IsCalDragCallback)
                {
                    m_eventOnDrag(eventData);
                }
                IsCalDragCallback = true;
            }
        }

        /// <summary>
        /// Ends the base drag before notifying subscribers. The flag reset here leaves the rect
        /// ready to report the next gesture.
        /// </summary>
        public override void OnEndDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnEndDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                base.OnEndDrag(eventData);
                if (m_eventOnEndDrag != null && IsCalDragCallback)
                {
                    m_eventOnEndDrag(eventData);
                }
                IsCalDragCallback = true;
            }
        }

        /// <summary>
        /// Adds the handler to EventOnInitializePotentialDrag. Registering the same handler twice
        /// adds it twice, so it would then run twice per event, and each unregister removes one
        /// occurrence.
        /// </summary>
        public void RegisterOnInitializePotentialDrag(Action<PointerEventData> initDrag)
        {
            var hotfix = __Hotfix_RegisterOnInitializePotentialDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, initDrag);
            }
            else
            {
                EventOnInitializePotentialDrag += initDrag;
            }
        }

        /// <summary>
        /// Adds the handler to EventOnBeginDrag; duplicates are kept, as with the other Register
        /// methods.
        /// </summary>
        public void RegisterOnBeginDragEvent(Action<PointerEventData> beginDrag)
        {
            var hotfix = __Hotfix_RegisterOnBeginDragEvent;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, beginDrag);
            }
            else
            {
                EventOnBeginDrag += beginDrag;
            }
        }

        /// <summary>
        /// Adds the handler to EventOnDrag, which fires on every move of a drag this rect reports
        /// itself.
        /// </summary>
        public void RegisterOnDragEvent(Action<PointerEventData> drag)
        {
            var hotfix = __Hotfix_RegisterOnDragEvent;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, drag);
            }
            else
            {
                EventOnDrag += drag;
            }
        }

        /// <summary>
        /// Adds the handler to EventOnEndDrag.
        /// </summary>
        public void RegisterOnEndDragEvent(Action<PointerEventData> endDrag)
        {
            var hotfix = __Hotfix_RegisterOnEndDragEvent;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, endDrag);
            }
            else
            {
                EventOnEndDrag += endDrag;
            }
        }

        /// <summary>
        /// Removes a handler. Removing one that was never added leaves the list unchanged.
        /// </summary>
        public void UnregisterOnInitializePotentialDrag(Action<PointerEventData> initDrag)
        {
            var hotfix = __Hotfix_UnregisterOnInitializePotentialDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, initDrag);
            }
            else
            {
                EventOnInitializePotentialDrag -= initDrag;
            }
        }

        /// <summary>
        /// Removes one occurrence of the handler from EventOnBeginDrag.
        /// </summary>
        public void UnregisterOnBeginDragEvent(Action<PointerEventData> beginDrag)
        {
            var hotfix = __Hotfix_UnregisterOnBeginDragEvent;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, beginDrag);
            }
            else
            {
                EventOnBeginDrag -= beginDrag;
            }
        }

        /// <summary>
        /// Removes one occurrence of the handler from EventOnDrag.
        /// </summary>
        public void UnregisterOnDragEvent(Action<PointerEventData> drag)
        {
            var hotfix = __Hotfix_UnregisterOnDragEvent;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, drag);
            }
            else
            {
                EventOnDrag -= drag;
            }
        }

        /// <summary>
        /// Removes one occurrence of the handler from EventOnEndDrag.
        /// </summary>
        public void UnregisterOnEndDragEvent(Action<PointerEventData> endDrag)
        {
            var hotfix = __Hotfix_UnregisterOnEndDragEvent;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, endDrag);
            }
            else
            {
                EventOnEndDrag -= endDrag;
            }
        }

        /// <summary>
        /// Stores the role the controller assigns; it does not touch layout, axis settings or
        /// subscriptions.
        /// </summary>
        public void Init(CrossScrollRectType type)
        {
            var hotfix = __Hotfix_Init;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp4753(this, type);
            }
            else
            {
                m_type = type;
            }
        }

        /// <summary>
        /// Custom accessors around m_eventOnInitializePotentialDrag, so the Register/Unregister
        /// methods and outside subscribers share one list.
        /// </summary>
        public event Action<PointerEventData> EventOnInitializePotentialDrag
        {
            add
            {
                var hotfix = __Hotfix_add_EventOnInitializePotentialDrag;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    // Lock-free update: read the current list, build a new combined delegate, and
                    // publish it only if the field still holds the list that was read. If another
                    // thread swapped it in between, CompareExchange returns the newer value and
                    // the loop retries with it. Delegates are immutable, so a list being invoked
                    // elsewhere is not altered.
                    Action<PointerEventData> action = m_eventOnInitializePotentialDrag;
                    Action<PointerEventData> action2;
                    do
                    {
                        action2 = action;
                        Action<PointerEventData> value2 = (Action<PointerEventData>)Delegate.Combine(action2, value);
                        action = Interlocked.CompareExchange<Action<PointerEventData>>(ref m_eventOnInitializePotentialDrag, value2, action2);
                    }
                    while (action != action2);
                }
            }
            remove
            {
                var hotfix = __Hotfix_remove_EventOnInitializePotentialDrag;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    // Same retry loop as add, but with Delegate.Remove. When the last handler is
                    // removed the field becomes null, which the overrides treat as having no
                    // subscribers.
                    Action<PointerEventData> action = m_eventOnInitializePotentialDrag;
                    Action<PointerEventData> action2;
                    do
                    {
                        action2 = action;
                        Action<PointerEventData> value2 = (Action<PointerEventData>)Delegate.Remove(action2, value);
                        action = Interlocked.CompareExchange<Action<PointerEventData>>(ref m_eventOnInitializePotentialDrag, value2, action2);
                    }
                    while (action != action2);
                }
            }
        }

        /// <summary>
        /// Subscriber event for begin drag, updated with the same compare-and-swap loop as
        /// EventOnInitializePotentialDrag.
        /// </summary>
        public event Action<PointerEventData> EventOnBeginDrag
        {
            add
            {
                var hotfix = __Hotfix_add_EventOnBeginDrag;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action<PointerEventData> action = m_eventOnBeginDrag;
                    Action<PointerEventData> action2;
                    do
                    {
                        action2 = action;
                        Action<PointerEventData> value2 = (Action<PointerEventData>)Delegate.Combine(action2, value);
                        action = Interlocked.CompareExchange<Action<PointerEventData>>(ref m_eventOnBeginDrag, value2, action2);
                    }
                    while (action != action2);
                }
            }
            remove
            {
                var hotfix = __Hotfix_remove_EventOnBeginDrag;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action<PointerEventData> action = m_eventOnBeginDrag;
                    Action<PointerEventData> action2;
                    do
                    {
                        action2 = action;
                        Action<PointerEventData> value2 = (Action<PointerEventData>)Delegate.Remove(action2, value);
                        action = Interlocked.CompareExchange<Action<PointerEventData>>(ref m_eventOnBeginDrag, value2, action2);
                    }
                    while (action != action2);
                }
            }
        }

        /// <summary>
        /// Subscriber event for end drag, using the same compare-and-swap add and remove.
        /// </summary>
        public event Action<PointerEventData> EventOnEndDrag
        {
            add
            {
                var hotfix = __Hotfix_add_EventOnEndDrag;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action<PointerEventData> action = m_eventOnEndDrag;
                    Action<PointerEventData> action2;
                    do
                    {
                        action2 = action;
                        Action<PointerEventData> value2 = (Action<PointerEventData>)Delegate.Combine(action2, value);
                        action = Interlocked.CompareExchange<Action<PointerEventData>>(ref m_eventOnEndDrag, value2, action2);
                    }
                    while (action != action2);
                }
            }
            remove
            {
                var hotfix = __Hotfix_remove_EventOnEndDrag;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action<PointerEventData> action = m_eventOnEndDrag;
                    Action<PointerEventData> action2;
                    do
                    {
                        action2 = action;
                        Action<PointerEventData> value2 = (Action<PointerEventData>)Delegate.Remove(action2, value);
                        action = Interlocked.CompareExchange<Action<PointerEventData>>(ref m_eventOnEndDrag, value2, action2);
                    }
                    while (action != action2);
                }
            }
        }

        /// <summary>
        /// Subscriber event for each drag move, using the same compare-and-swap add and remove.
        /// </summary>
        public event Action<PointerEventData> EventOnDrag
        {
            add
            {
                var hotfix = __Hotfix_add_EventOnDrag;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action<PointerEventData> action = m_eventOnDrag;
                    Action<PointerEventData> action2;
                    do
                    {
                        action2 = action;
                        Action<PointerEventData> value2 = (Action<PointerEventData>)Delegate.Combine(action2, value);
                        action = Interlocked.CompareExchange<Action<PointerEventData>>(ref m_eventOnDrag, value2, action2);
                    }
                    while (action != action2);
                }
            }
            remove
            {
                var hotfix = __Hotfix_remove_EventOnDrag;
                if (null != hotfix)
                {
                    hotfix.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action<PointerEventData> action = m_eventOnDrag;
                    Action<PointerEventData> action2;
                    do
                    {
                        action2 = action;
                        Action<PointerEventData> value2 = (Action<PointerEventData>)Delegate.Remove(action2, value);
                        action = Interlocked.CompareExchange<Action<PointerEventData>>(ref m_eventOnDrag, value2, action2);
                    }
                    while (action != action2);
                }
            }
        }
    }
}
