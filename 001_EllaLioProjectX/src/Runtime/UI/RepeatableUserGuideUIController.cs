/*
 * Handles a guide step with a pass-through background that reports whether the player's first
 * pointer action landed inside an operation rectangle. UpdateOperaArea starts each step: it clears
 * the latch and any pending event, places and sizes the rectangle and shows a notice at its
 * centre. Clicks and drag starts from PassEventCtrl are checked against the rectangle with the
 * stored camera and reported through EventOnOperateAreaClick. The event and its pass-through
 * action are kept so the owner can forward them with PassEventToBelow. After one report, further
 * input is ignored until UpdateOperaArea is called again.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using System;
    using System.Threading;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using IL;
    
    
    public class RepeatableUserGuideUIController : UIControllerBase
    {
        
        /// <summary>
        /// Each static DelegateBridge field, when non-null, takes over the matching member, which
        /// then runs the bridge instead of its own body.
        /// </summary>
        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;

        private static DelegateBridge __Hotfix_UpdateOperaArea;

        private static DelegateBridge __Hotfix_PassEventToBelow;

        private static DelegateBridge __Hotfix_SetRectTransformSize;

        private static DelegateBridge __Hotfix_ShowOperationNotice;

        private static DelegateBridge __Hotfix_OnPointClick;

        private static DelegateBridge __Hotfix_OnBeginDrag;

        private static DelegateBridge __Hotfix_add_EventOnOperateAreaClick;

        private static DelegateBridge __Hotfix_remove_EventOnOperateAreaClick;

        /// <summary>
        /// Latch set after the first reported pointer action; only UpdateOperaArea clears it, so
        /// every later click or drag is ignored until the next step.
        /// </summary>
        protected bool m_operateAreaHasClicked;

        /// <summary>
        /// Latest pointer event and its pass-through action, stored even when nothing is reported;
        /// PassEventToBelow consumes them once.
        /// </summary>
        protected PointerEventData m_currEventData;

        protected Action<PointerEventData> m_currPassAction;

        /// <summary>
        /// Camera for the screen-point test; Unity's RectangleContainsScreenPoint takes null for
        /// screen-space overlay canvases.
        /// </summary>
        protected Camera m_targetCamera;

        private Action<bool> m_eventOnOperateAreaClick;
        /// <summary>
        /// OnBindFiledsCompleted subscribes to this control's events, so it must be bound from
        /// "./BG" by then.
        /// </summary>
        [AutoBind("./BG", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController PassEventCtrl;
        [AutoBind("./OperationAreaRect", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform OperationAreaRect;
        [AutoBind("./OperationNotice", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject OperationNotice;

        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge __Hotfix_OnBindFiledsCompleted = RepeatableUserGuideUIController.__Hotfix_OnBindFiledsCompleted;
            if (__Hotfix_OnBindFiledsCompleted != null)
            {
                __Hotfix_OnBindFiledsCompleted.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.OnBindFiledsCompleted();
                this.PassEventCtrl.EventOnPointClick += this.OnPointClick;
                this.PassEventCtrl.EventOnBeginDrag += this.OnBeginDrag;
            }
        }

        /// <summary>
        /// Resets the per-step state before placing the area, for example center (0, 100) and size
        /// (200, 80) moves the rectangle and notice to (0, 100) and resizes the rectangle to 200 by
        /// 80.
        /// </summary>
        public void UpdateOperaArea(Vector2 center, Vector2 size, Camera camera)
        {
            DelegateBridge __Hotfix_UpdateOperaArea = RepeatableUserGuideUIController.__Hotfix_UpdateOperaArea;
            if (__Hotfix_UpdateOperaArea != null)
            {
                __Hotfix_UpdateOperaArea.__Gen_Delegate_Imp4977(this, center, size, camera);
            }
            else
            {
                this.m_operateAreaHasClicked = false;
                this.m_currEventData = null;
                this.m_currPassAction = null;
                this.m_targetCamera = camera;
                this.OperationAreaRect.anchoredPosition = center;
                this.SetRectTransformSize(this.OperationAreaRect, size);
                this.ShowOperationNotice(center);
            }
        }

        /// <summary>
        /// Does nothing when no event is pending; it clears the pending pair after forwarding so an
        /// event passes below at most once, but it leaves the latch set.
        /// </summary>
        public void PassEventToBelow()
        {
            DelegateBridge __Hotfix_PassEventToBelow = RepeatableUserGuideUIController.__Hotfix_PassEventToBelow;
            if (__Hotfix_PassEventToBelow != null)
            {
                __Hotfix_PassEventToBelow.__Gen_Delegate_Imp1(this);
            }
            else if (this.m_currPassAction != null)
            {
                this.m_currPassAction(this.m_currEventData);
                this.m_currPassAction = null;
                this.m_currEventData = null;
            }
        }

        /// <summary>
        /// Resizes through the offsets so the pivot point stays fixed: size (100, 50) to (200, 50)
        /// with pivot (0.5, 0.5) gives delta (100, 0), so offsetMin moves left by 50 and offsetMax
        /// moves right by 50; with pivot (0, 0) only offsetMax grows, by 100.
        /// </summary>
        protected void SetRectTransformSize(RectTransform trans, Vector2 newSize)
        {
            DelegateBridge __Hotfix_SetRectTransformSize = RepeatableUserGuideUIController.__Hotfix_SetRectTransformSize;
            if (__Hotfix_SetRectTransformSize != null)
            {
                __Hotfix_SetRectTransformSize.__Gen_Delegate_Imp253(this, trans, newSize);
            }
            else
            {
                Vector2 size = trans.rect.size;
                Vector2 vector = newSize - size;
                trans.offsetMin -= new Vector2(vector.x * trans.pivot.x, vector.y * trans.pivot.y);
                trans.offsetMax += new Vector2(vector.x * (1f - trans.pivot.x), vector.y * (1f - trans.pivot.y));
            }
        }

        /// <summary>
        /// Activates the notice, moves it to the same anchored position as the area and restarts
        /// its tween when an EffectPlayManager exists beneath it, including on inactive children.
        /// </summary>
        protected void ShowOperationNotice(Vector2 center)
        {
            DelegateBridge __Hotfix_ShowOperationNotice = RepeatableUserGuideUIController.__Hotfix_ShowOperationNotice;
            if (__Hotfix_ShowOperationNotice != null)
            {
                __Hotfix_ShowOperationNotice.__Gen_Delegate_Imp239(this, center);
            }
            else
            {
                this.OperationNotice.SetActive(true);
                RectTransform rectTransform = this.OperationNotice.transform as RectTransform;
                rectTransform.anchoredPosition = center;
                EffectPlayManager componentInChildren = this.OperationNotice.GetComponentInChildren<EffectPlayManager>(true);
                if (componentInChildren != null)
                {
                    componentInChildren.RePlayTween();
                }
            }
        }

        protected void OnPointClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            DelegateBridge __Hotfix_OnPointClick = RepeatableUserGuideUIController.__Hotfix_OnPointClick;
            if (__Hotfix_OnPointClick != null)
            {
                __Hotfix_OnPointClick.__Gen_Delegate_Imp26(this, eventData, passAction);
            }
            else
            {
                if (this.m_operateAreaHasClicked)
                {
                    return;
                }
                // Event and action are stored before the report, so a handler may call
                // PassEventToBelow from inside the callback; the latch is set even when no one is
                // subscribed.
                this.m_currEventData = eventData;
                this.m_currPassAction = passAction;
                bool isInOperationArea = RectTransformUtility.RectangleContainsScreenPoint(this.OperationAreaRect, eventData.position, this.m_targetCamera);
                if (this.m_eventOnOperateAreaClick != null)
                {
                    this.m_eventOnOperateAreaClick(isInOperationArea);
                }
                this.m_operateAreaHasClicked = true;
            }
        }

        /// <summary>
        /// A drag that starts inside the area is neither reported nor latched, but it still
        /// replaces the pending event, so PassEventToBelow forwards the drag; a drag outside is
        /// reported as false and latches only when a subscriber exists.
        /// </summary>
        protected void OnBeginDrag(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            DelegateBridge __Hotfix_OnBeginDrag = RepeatableUserGuideUIController.__Hotfix_OnBeginDrag;
            if (__Hotfix_OnBeginDrag != null)
            {
                __Hotfix_OnBeginDrag.__Gen_Delegate_Imp26(this, eventData, passAction);
            }
            else
            {
                if (this.m_operateAreaHasClicked)
                {
                    return;
                }
                this.m_currEventData = eventData;
                this.m_currPassAction = passAction;
                bool isInOperationArea = RectTransformUtility.RectangleContainsScreenPoint(this.OperationAreaRect, eventData.position, this.m_targetCamera);
                if (!isInOperationArea && this.m_eventOnOperateAreaClick != null)
                {
                    this.m_eventOnOperateAreaClick(isInOperationArea);
                    this.m_operateAreaHasClicked = true;
                }
            }
        }

        /// <summary>
        /// Both accessors read the delegate, build the combined or reduced one and retry the
        /// compare-exchange until no other thread has changed the field in between, so concurrent
        /// subscriptions are not lost; Delegate.Remove drops the last matching entry.
        /// </summary>
        public event Action<bool> EventOnOperateAreaClick
        {
            add
            {
                DelegateBridge __Hotfix_add_EventOnOperateAreaClick = RepeatableUserGuideUIController.__Hotfix_add_EventOnOperateAreaClick;
                if (__Hotfix_add_EventOnOperateAreaClick != null)
                {
                    __Hotfix_add_EventOnOperateAreaClick.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action<bool> action = this.m_eventOnOperateAreaClick;
                    Action<bool> action2;
                    do
                    {
                        action2 = action;
                        action = Interlocked.CompareExchange<Action<bool>>(ref this.m_eventOnOperateAreaClick, (Action<bool>)Delegate.Combine(action2, value), action);
                    }
                    while ((object)action != action2);
                }
            }
            remove
            {
                DelegateBridge __Hotfix_remove_EventOnOperateAreaClick = RepeatableUserGuideUIController.__Hotfix_remove_EventOnOperateAreaClick;
                if (__Hotfix_remove_EventOnOperateAreaClick != null)
                {
                    __Hotfix_remove_EventOnOperateAreaClick.__Gen_Delegate_Imp5(this, value);
                }
                else
                {
                    Action<bool> action = this.m_eventOnOperateAreaClick;
                    Action<bool> action2;
                    do
                    {
                        action2 = action;
                        action = Interlocked.CompareExchange<Action<bool>>(ref this.m_eventOnOperateAreaClick, (Action<bool>)Delegate.Remove(action2, value), action);
                    }
                    while ((object)action != action2);
                }
            }
        }
    }
}
