/*
 * Links three cross-scroll rects (horizontal, vertical and center) so that a drag gesture on one
 * of them is replayed on the others. OnInit assigns each rect its role and subscribes to its four
 * drag events. Each handler then replays the same PointerEventData on sibling rects, clearing
 * their IsCalDragCallback first so the replayed call scrolls them without raising their own events
 * back into this controller. Begin drag records in m_curDragType which rect leads, and every later
 * drag move uses that value to pick the one rect that mirrors it. OnInit must run before any drag,
 * since the handlers are only attached there.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI.CrossScroll
{
    public class CrossScrollController : MonoBehaviour
    {
        /// <summary>
        /// The three rects set by OnInit. Every handler dereferences them without a null check, so
        /// all three must be supplied.
        /// </summary>
        public ICrossScrollRect m_horSr;
        public ICrossScrollRect m_verSr;
        public ICrossScrollRect m_centerSr;
        /// <summary>
        /// Which rect started the current gesture, set only in the begin-drag handlers. It keeps
        /// its value after end drag until the next begin drag, and OnDrag does nothing for a value
        /// its switch does not cover.
        /// </summary>
        private DragType m_curDragType;
        /// <summary>
        /// Per-method bridge slots; a non-null slot replaces that handler's body.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_OnInit;
        private static IL.DelegateBridge __Hotfix_OnHorInitializePotentialDrag;
        private static IL.DelegateBridge __Hotfix_OnVerInitializePotentialDrag;
        private static IL.DelegateBridge __Hotfix_OnCenterInitializePotentialDrag;
        private static IL.DelegateBridge __Hotfix_OnHorizontalBeginDrag;
        private static IL.DelegateBridge __Hotfix_OnVerticalBeginDrag;
        private static IL.DelegateBridge __Hotfix_OnCenterBeginDrag;
        private static IL.DelegateBridge __Hotfix_OnVerticalDrag;
        private static IL.DelegateBridge __Hotfix_OnHorizontalDrag;
        private static IL.DelegateBridge __Hotfix_OnCenterDrag;
        private static IL.DelegateBridge __Hotfix_OnDrag;
        private static IL.DelegateBridge __Hotfix_OnCenterEndDrag;
        private static IL.DelegateBridge __Hotfix_OnHorEndDrag;
        private static IL.DelegateBridge __Hotfix_OnVerEndDrag;

        /// <summary>
        /// Registers one handler per event per rect, twelve in all. Calling it a second time on the
        /// same rects adds every handler again, so each event would then be handled twice.
        /// </summary>
        public void OnInit(ICrossScrollRect horSr, ICrossScrollRect verSr, ICrossScrollRect centerSr)
        {
            var hotfix = __Hotfix_OnInit;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp37(this, horSr, verSr, centerSr);
            }
            else
            {
                m_horSr = horSr;
                m_verSr = verSr;
                m_centerSr = centerSr;
                horSr.Init(CrossScrollRectType.Horizontal);
                m_verSr.Init(CrossScrollRectType.Vertical);
                m_centerSr.Init(CrossScrollRectType.Center);
                m_horSr.RegisterOnInitializePotentialDrag(OnHorInitializePotentialDrag);
                m_verSr.RegisterOnInitializePotentialDrag(OnVerInitializePotentialDrag);
                m_centerSr.RegisterOnInitializePotentialDrag(OnCenterInitializePotentialDrag);
                m_horSr.RegisterOnBeginDragEvent(OnHorizontalBeginDrag);
                m_verSr.RegisterOnBeginDragEvent(OnVerticalBeginDrag);
                m_centerSr.RegisterOnBeginDragEvent(OnCenterBeginDrag);
                m_horSr.RegisterOnDragEvent(OnHorizontalDrag);
                m_verSr.RegisterOnDragEvent(OnVerticalDrag);
                m_centerSr.RegisterOnDragEvent(OnCenterDrag);
                m_horSr.RegisterOnEndDragEvent(OnHorEndDrag);
                m_verSr.RegisterOnEndDragEvent(OnVerEndDrag);
                m_centerSr.RegisterOnEndDragEvent(OnCenterEndDrag);
            }
        }

        /// <summary>
        /// A press on the horizontal rect is replayed on the center and vertical rects. Each
        /// sibling's flag is cleared just before its own call, and that call resets it to true, so
        /// each pair of lines must stay together and in this order.
        /// </summary>
        void OnHorInitializePotentialDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnHorInitializePotentialDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_centerSr.IsCalDragCallback = false;
                m_centerSr.OnInitializePotentialDrag(eventData);
                m_verSr.IsCalDragCallback = false;
                m_verSr.OnInitializePotentialDrag(eventData);
            }
        }

        /// <summary>
        /// A press on the vertical rect is replayed on the center and horizontal rects, with the
        /// same clear-then-call pairing.
        /// </summary>
        void OnVerInitializePotentialDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnVerInitializePotentialDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_centerSr.IsCalDragCallback = false;
                m_centerSr.OnInitializePotentialDrag(eventData);
                m_horSr.IsCalDragCallback = false;
                m_horSr.OnInitializePotentialDrag(eventData);
            }
        }

        /// <summary>
        /// Also marks center as the trigger before replaying the press on the two outer rects.
        /// </summary>
        void OnCenterInitializePotentialDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnCenterInitializePotentialDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_centerSr.SetTriggerType(CrossScrollRectType.Center);
                m_horSr.IsCalDragCallback = false;
                m_horSr.OnInitializePotentialDrag(eventData);
                m_verSr.IsCalDragCallback = false;
                m_verSr.OnInitializePotentialDrag(eventData);
            }
        }

        /// <summary>
        /// At a horizontal drag start only the center rect follows, so the vertical rect is not
        /// moved by this gesture. Setting m_curDragType to Horizontal makes OnDrag keep mirroring
        /// moves into center.
        /// </summary>
        void OnHorizontalBeginDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnHorizontalBeginDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_centerSr.SetTriggerType(CrossScrollRectType.Horizontal);
                m_curDragType = DragType.Horizontal;
                m_centerSr.IsCalDragCallback = false;
                m_centerSr.OnBeginDrag(eventData);
            }
        }

        /// <summary>
        /// Vertical drag start: the center rect follows, and OnDrag keeps mirroring into center.
        /// </summary>
        void OnVerticalBeginDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnVerticalBeginDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_centerSr.SetTriggerType(CrossScrollRectType.Vertical);
                m_curDragType = DragType.Vertical;
                m_centerSr.IsCalDragCallback = false;
                m_centerSr.OnBeginDrag(eventData);
            }
        }

        /// <summary>
        /// Center drag start picks one outer rect by the center's IsMoveX. Example: IsMoveX true
        /// gives CenterHor, only the horizontal rect receives OnBeginDrag, and later moves go to it
        /// as well.
        /// </summary>
        void OnCenterBeginDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnCenterBeginDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_centerSr.SetTriggerType(CrossScrollRectType.Center);
                m_curDragType = m_centerSr.IsMoveX ? DragType.CenterHor : DragType.CenterVer;
                m_verSr.IsCalDragCallback = false;
                m_horSr.IsCalDragCallback = false;
                if (m_centerSr.IsMoveX)
                    m_horSr.OnBeginDrag(eventData);
                else
                    m_verSr.OnBeginDrag(eventData);
            }
        }

        /// <summary>
        /// All three per-rect drag handlers pass into OnDrag, so which rect reported the move does
        /// not matter; only m_curDragType decides the target.
        /// </summary>
        void OnVerticalDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnVerticalDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                OnDrag(eventData);
            }
        }

        void OnHorizontalDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnHorizontalDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                OnDrag(eventData);
            }
        }

        void OnCenterDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnCenterDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                OnDrag(eventData);
            }
        }

        /// <summary>
        /// Mirrors one drag step into the rect chosen at begin drag. Horizontal and Vertical both
        /// target center, while CenterHor and CenterVer target the outer rect picked by IsMoveX.
        /// The target's flag is cleared first so its OnDrag does not re-enter this method.
        /// </summary>
        void OnDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                switch (m_curDragType)
                {
                    case DragType.Horizontal:
                        m_centerSr.IsCalDragCallback = false;
                        m_centerSr.OnDrag(eventData);
                        break;
                    case DragType.Vertical:
                        m_centerSr.IsCalDragCallback = false;
                        m_centerSr.OnDrag(eventData);
                        break;
                    case DragType.CenterHor:
                        m_horSr.IsCalDragCallback = false;
                        m_horSr.OnDrag(eventData);
                        break;
                    case DragType.CenterVer:
                        m_verSr.IsCalDragCallback = false;
                        m_verSr.OnDrag(eventData);
                        break;
                }
            }
        }

        /// <summary>
        /// End of a center drag finishes both outer rects, including the one that did not begin
        /// dragging. Both flags are cleared up front, and each OnEndDrag call restores its own.
        /// </summary>
        void OnCenterEndDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnCenterEndDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_verSr.IsCalDragCallback = false;
                m_horSr.IsCalDragCallback = false;
                m_horSr.OnEndDrag(eventData);
                m_verSr.OnEndDrag(eventData);
            }
        }

        /// <summary>
        /// End of a horizontal drag ends the center and vertical rects.
        /// </summary>
        void OnHorEndDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnHorEndDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_verSr.IsCalDragCallback = false;
                m_centerSr.IsCalDragCallback = false;
                m_centerSr.OnEndDrag(eventData);
                m_verSr.OnEndDrag(eventData);
            }
        }

        /// <summary>
        /// End of a vertical drag ends the center and horizontal rects.
        /// </summary>
        void OnVerEndDrag(PointerEventData eventData)
        {
            var hotfix = __Hotfix_OnVerEndDrag;
            if (null != hotfix)
            {
                hotfix.__Gen_Delegate_Imp5(this, eventData);
            }
            else
            {
                m_centerSr.IsCalDragCallback = false;
                m_horSr.IsCalDragCallback = false;
                m_centerSr.OnEndDrag(eventData);
                m_horSr.OnEndDrag(eventData);
            }
        }
    }
}
