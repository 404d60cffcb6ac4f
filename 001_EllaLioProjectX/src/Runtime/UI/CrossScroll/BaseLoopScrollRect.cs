/*
 * Types for a scroll rect whose drag can run across two axes: a mode enum, a drag-kind enum, and
 * an interface that joins Unity's drag handler interfaces with setup, an axis flag and callback
 * registration.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI.CrossScroll
{
    public enum CrossScrollRectType
    {
        Horizontal,
        Center,
        Vertical,
    }

    /// <summary>
    /// Inherits four UnityEngine.EventSystems handler interfaces, so an implementer on a GameObject
    /// receives those pointer events from the EventSystem. Each of the four Register calls has a
    /// matching Unregister.
    /// </summary>
    public interface ICrossScrollRect : IBeginDragHandler, IEndDragHandler, IDragHandler, IInitializePotentialDragHandler
    {
        void Init(CrossScrollRectType type);
        void SetTriggerType(CrossScrollRectType triggerType);
        bool IsMoveX { get; set; }
        bool IsCalDragCallback { get; set; }
        void StopMovement();
        void RegisterOnInitializePotentialDrag(Action<PointerEventData> initDrag);
        void RegisterOnBeginDragEvent(Action<PointerEventData> beginDrag);
        void RegisterOnDragEvent(Action<PointerEventData> drag);
        void RegisterOnEndDragEvent(Action<PointerEventData> endDrag);

        void UnregisterOnInitializePotentialDrag(Action<PointerEventData> initDrag);
        void UnregisterOnBeginDragEvent(Action<PointerEventData> beginDrag);
        void UnregisterOnDragEvent(Action<PointerEventData> drag);
        void UnregisterOnEndDragEvent(Action<PointerEventData> endDrag);
    }

    public enum DragType
    {
        /// <summary>
        /// Values 0 to 4 are given explicitly; None is 0, so a default DragType reads as None.
        /// </summary>
        None = 0,
        Horizontal = 1,
        Vertical = 2,
        CenterHor = 3,
        CenterVer = 4,
    }
}
