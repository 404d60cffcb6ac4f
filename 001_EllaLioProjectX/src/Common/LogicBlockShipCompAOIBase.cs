/*
 * Base class for a ship's area-of-interest component. Subclasses decide what is in view and supply
 * the sets of targets and drop boxes, while this class holds the owner ship and the eight
 * notification events. Subclasses raise enter and leave events through the protected Fire methods,
 * which report whether anyone was subscribed. Outside callers relay blink, jump and invisibility
 * events through the public On methods. Initialize must run before subclasses use m_ownerShip.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LogicBlockShipCompAOIBase : ILogicBlockShipCompAOI
    {
        protected ILBInSpaceShip m_ownerShip;

        protected LogicBlockShipCompAOIBase()
        {
        }

        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;

            return true;
        }

        /// <summary>
        /// Not virtual, so subclasses cannot add a post-initialization step through this method.
        /// </summary>
        public bool PostInitialize()
        {
            return true;
        }

        public abstract bool IsObjectInView(uint objId);

        public abstract ILBInSpacePlayerShip GetPlayerShipInView(string gameUserId);

        public abstract HashSet<ILBSpaceTarget> GetCurrInterestTargetList();

        public abstract HashSet<ILBSpaceDropBox> GetCurrInterestDropBoxList();

        public abstract void EnableAccurateAOI(bool enable);

        #region Event Handlers

        /// <summary>
        /// These four public relays let code outside the class raise events that only this class
        /// could otherwise invoke; when there are no subscribers, each call does nothing.
        /// </summary>
        public void OnOtherTargetBlink(ILBSpaceTarget target)
        {
            if (this.EventOnOtherTargetBlink != null)
            {
                this.EventOnOtherTargetBlink(target);
            }
        }

        public void OnOtherTargetJump(ILBSpaceTarget target)
        {
            if (this.EventOnOtherTargetJump != null)
            {
                this.EventOnOtherTargetJump(target);
            }
        }

        public void OnOtherTargetInvisibleStart(ILBSpaceTarget target)
        {
            if (this.EventOnOtherTargetInvisibleStart != null)
            {
                this.EventOnOtherTargetInvisibleStart(target);
            }
        }

        public void OnOtherTargetInvisibleEnd(ILBSpaceTarget target)
        {
            if (this.EventOnOtherTargetInvisibleEnd != null)
            {
                this.EventOnOtherTargetInvisibleEnd(target);
            }
        }

        #endregion

        #region ILogicBlockShipCompAOI

        /// <summary>
        /// A C# event can be invoked only inside its declaring class, so subclasses signal view
        /// changes through the Fire methods below instead of invoking these events directly.
        /// </summary>
        public event Action<ILBSpaceTarget> EventOnTargetEnterView;

        public event Action<ILBSpaceTarget> EventOnTargetLeaveView;

        public event Action<ILBSpaceTarget> EventOnOtherTargetBlink;

        public event Action<ILBSpaceTarget> EventOnOtherTargetJump;

        public event Action<ILBSpaceTarget> EventOnOtherTargetInvisibleStart;

        public event Action<ILBSpaceTarget> EventOnOtherTargetInvisibleEnd;

        public event Action<ILBSpaceDropBox> EventOnDropBoxEnterView;

        public event Action<ILBSpaceDropBox> EventOnDropBoxLeaveView;

        #endregion

        #region protected method

        /// <summary>
        /// Returns true only when at least one handler was attached and invoked, so the caller can
        /// tell whether the notification had a listener; the other three Fire methods follow the
        /// same rule for their events.
        /// </summary>
        protected bool FireEventOnTargetEnterView(ILBSpaceTarget target)
        {
            if (this.EventOnTargetEnterView != null)
            {
                this.EventOnTargetEnterView(target);

                return true;
            }
            else
            {
                return false;
            }
        }

        protected bool FireEventOnTargetLeaveView(ILBSpaceTarget target)
        {
            if (this.EventOnTargetLeaveView != null)
            {
                this.EventOnTargetLeaveView(target);

                return true;
            }
            else
            {
                return false;
            }
        }

        protected bool FireEventOnDropBoxEnterView(ILBSpaceDropBox dropBox)
        {
            if (this.EventOnDropBoxEnterView != null)
            {
                this.EventOnDropBoxEnterView(dropBox);

                return true;
            }
            else
            {
                return false;
            }
        }

        protected bool FireEventOnDropBoxLeaveView(ILBSpaceDropBox dropBox)
        {
            if (this.EventOnDropBoxLeaveView != null)
            {
                this.EventOnDropBoxLeaveView(dropBox);

                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
