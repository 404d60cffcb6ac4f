/*
 * Turns a looping vertical scroll rect into one that commits each drag gesture to a single axis
 * and forwards initialize-potential-drag, begin, drag and end events to registered listeners. In
 * Center mode the axis is chosen in OnBeginDrag, either from the first pointer delta or from the
 * trigger type, and OnEndDrag unlocks it and re-enables both axes. Every event handler resets the
 * callback flag to true after running, so clearing it skips only the next listener invocation.
 * RefillCells freezes scrolling and inertia, and LateUpdate restores the axes allowed by the mode
 * 0.2 seconds of real time later.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace EllaLio.ProjectX.Runtime.UI.CrossScroll
{
    /// <summary>
    /// add event on end drag
    /// add ability to cancel dragging
    /// </summary>
    public class CrossScrollRect : LoopVerticalScrollRect, ICrossScrollRect, IBeginDragHandler, IEndDragHandler, IDragHandler, IInitializePotentialDragHandler, IEventSystemHandler
    {
        /// <summary>
        /// Axis chosen by the last locked gesture (true for horizontal). It keeps its old value
        /// when a Center-triggered drag starts with equal x and y deltas.
        /// </summary>
        bool m_moveX = true;
        /// <summary>
        /// One-shot suppression flag: setting it false skips the next listener call, and the
        /// handler that skips it sets it back to true.
        /// </summary>
        bool m_calDragCallback = true;
        public bool IsMoveX
        {
            get { return m_moveX; }
            set { m_moveX = value; }
        }

        public bool IsCalDragCallback
        {
            get { return m_calDragCallback; }
            set { m_calDragCallback = value; }
        }

        /// <summary>
        /// 开始拖拽
        /// </summary>
        private event Action<PointerEventData> EventOnInitializePotentialDrag;

        public override void OnInitializePotentialDrag(PointerEventData eventData)
        {
            base.OnInitializePotentialDrag(eventData);
            if (EventOnInitializePotentialDrag != null && IsCalDragCallback)
                EventOnInitializePotentialDrag(eventData);
            // Reset after the check, so a suppression request covers only the event currently
            // being handled.
            m_calDragCallback = true;
        }

        public void RegisterOnInitializePotentialDrag(Action<PointerEventData> initDrag)
        {
            EventOnInitializePotentialDrag += initDrag;
        }

        public void UnregisterOnInitializePotentialDrag(Action<PointerEventData> initDrag)
        {
            EventOnInitializePotentialDrag -= initDrag;
        }

        /// <summary>
        /// 开始拖拽
        /// </summary>
        private event Action<PointerEventData> EventOnBeginDrag;

        /// <summary>
        /// Only takes effect while m_type is Center, because OnBeginDrag ignores the trigger type
        /// in any other mode.
        /// </summary>
        public void SetTriggerType(CrossScrollRectType triggerType)
        {
            m_triggerType = triggerType;
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            // The axis is picked once per gesture; m_lockDir stays set until OnEndDrag, so later
            // drags in the same gesture cannot switch axis.
            if (!m_lockDir && m_type == CrossScrollRectType.Center)
            {
                switch (m_triggerType)
                {
                    case CrossScrollRectType.Center:
                        // The dominant delta component wins: a delta of (5, 2) locks horizontal
                        // and disables vertical, while (1, 4) locks vertical. Equal magnitudes
                        // lock nothing and leave both axes enabled.
                        if (System.Math.Abs(eventData.delta.x) > System.Math.Abs(eventData.delta.y))
                        {
                            m_lockDir = true;
                            vertical = false;
                            m_moveX = true;
                        }
                        else if (System.Math.Abs(eventData.delta.x) < System.Math.Abs(eventData.delta.y))
                        {
                            m_lockDir = true;
                            horizontal = false;
                            m_moveX = false;
                        }
                        break;
                    case CrossScrollRectType.Horizontal:
                        m_lockDir = true;
                        vertical = false;
                        m_moveX = true;
                        break;
                    case CrossScrollRectType.Vertical:
                        m_lockDir = true;
                        horizontal = false;
                        m_moveX = false;
                        break;
                }
            }

            // The axes are disabled before the base drag begins, so the base call starts with only
            // the chosen axis enabled.
            base.OnBeginDrag(eventData);
            if (EventOnBeginDrag != null && m_calDragCallback)
                EventOnBeginDrag(eventData);
            m_calDragCallback = true;
        }

        public void RegisterOnBeginDragEvent(Action<PointerEventData> beginDrag)
        {
            EventOnBeginDrag += beginDrag;
        }

        public void UnregisterOnBeginDragEvent(Action<PointerEventData> beginDrag)
        {
            EventOnBeginDrag -= beginDrag;
        }

        /// <summary>
        /// 带移动过程中插入回调
        /// </summary>
        private event Action<PointerEventData> EventOnDrag;

        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            if (EventOnDrag != null && m_calDragCallback)
                EventOnDrag(eventData);
            m_calDragCallback = true;
        }

        public void RegisterOnDragEvent(Action<PointerEventData> drag)
        {
            EventOnDrag += drag;
        }

        public void UnregisterOnDragEvent(Action<PointerEventData> drag)
        {
            EventOnDrag -= drag;
        }

        /// <summary>
        /// 结束拖拽
        /// </summary>
        private event Action<PointerEventData> EventOnEndDrag;

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);

            if (EventOnEndDrag != null && m_calDragCallback)
                EventOnEndDrag(eventData);
            m_calDragCallback = true;

            // Only Center mode unlocks here, which lets the next gesture choose its axis afresh;
            // fixed-axis modes keep their axis settings.
            if (m_type == CrossScrollRectType.Center)
            {
                vertical = true;
                horizontal = true;
                m_lockDir = false;
            }
        }

        public void RegisterOnEndDragEvent(Action<PointerEventData> endDrag)
        {
            EventOnEndDrag += endDrag;
        }

        public void UnregisterOnEndDragEvent(Action<PointerEventData> endDrag)
        {
            EventOnEndDrag -= endDrag;
        }

        /// <summary>
        /// Set in OnBeginDrag and cleared in OnEndDrag, and only in Center mode.
        /// </summary>
        bool m_lockDir;
        CrossScrollRectType m_type;
        CrossScrollRectType m_triggerType;


        /// <summary>
        /// Sets the mode that OnBeginDrag, OnEndDrag and LateUpdate switch on, so call it before
        /// the first drag.
        /// </summary>
        public void Init(CrossScrollRectType type)
        {
            m_type = type;
        }

        /// <summary>
        /// Freeze time after a refill, measured in seconds of Time.realtimeSinceStartup, so it does
        /// not depend on Time.timeScale.
        /// </summary>
        const float m_stopInertiaTimeLong = 0.2f;
        float m_stopInertiaMoment;
        /// <summary>
        /// Stops all scrolling and inertia and records the moment; LateUpdate then uses that moment
        /// to know when the freeze ends.
        /// </summary>
        public override void RefillCells(int startIdx = 0)
        {
            vertical = false;
            horizontal = false;
            m_Inertia = false;
            m_stopInertiaMoment = Time.realtimeSinceStartup;
            base.RefillCells(startIdx);
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();
            // m_Inertia doubles as a "freeze over" marker: while it is false, each frame checks
            // whether the freeze time has passed since the last refill.
            if (!m_Inertia)
            {
                // Example: a refill at 10.0 s restores the axes on the first LateUpdate after 10.2
                // s of real time.
                if ((m_stopInertiaMoment + m_stopInertiaTimeLong) < Time.realtimeSinceStartup)
                {
                    //1215 这里是好像是惯性结束需要重置连续滚动方向
                    if (m_type == CrossScrollRectType.Center)
                    {
                        vertical = true;
                        horizontal = true;
                    }
                    else if (m_type == CrossScrollRectType.Horizontal)
                    {
                        vertical = false;
                        horizontal = true;
                    }
                    else if (m_type == CrossScrollRectType.Vertical)
                    {
                        vertical = true;
                        horizontal = false;
                    }
                    // Setting this ends the check, so the axes are restored once per refill.
                    m_Inertia = true;
                }
            }
        }

    }
}
