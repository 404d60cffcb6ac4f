/*
 * Uses the ship's view events to track which nearby drop boxes the ship's player may pick, and
 * which box is being picked. Initialize must come before PostInitialize, because PostInitialize
 * subscribes to the view component that Initialize fetches. Each change to the list stamps the
 * space context time, so callers can tell when it last changed.
 */
namespace EllaLio.ProjectX.Common
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class LogicBlockShipCompPickDropBoxBase
    {
        protected ILBInSpacePlayerShip m_ownerShip;
        protected ILogicBlockShipCompAOI m_lbAOI;
        protected List<uint> m_dropBoxObjIdList;
        /// <summary>
        /// Space context time of the last change to the list.
        /// </summary>
        protected uint m_dropBoxListLastUpdateTime;
        /// <summary>
        /// Zero means that no box is being picked.
        /// </summary>
        protected uint m_currPickingDropBoxObjId;
        protected uint m_pickStartTime;
        protected uint m_pickEndTime;

        public LogicBlockShipCompPickDropBoxBase()
        {
            this.m_dropBoxObjIdList = new List<uint>();
        }

        public bool PostInitialize()
        {
            this.m_lbAOI.EventOnDropBoxEnterView += new Action<ILBSpaceDropBox>(this.OnDropBoxEnterView);
            this.m_lbAOI.EventOnDropBoxLeaveView += new Action<ILBSpaceDropBox>(this.OnDropBoxLeaveView);
            return true;
        }

        /// <summary>
        /// Returns a fixed value that does not depend on the ship or the box.
        /// </summary>
        protected uint CalcPickTime() => 
            0x7d0;

        public List<uint> GetDropBoxList() => 
            this.m_dropBoxObjIdList;

        public ILBSpaceDropBox GetCurrPickingDropBox() => 
            this.m_ownerShip.GetSpaceCtx().GetSpaceDropBoxById(this.m_currPickingDropBoxObjId);

        public uint GetDropBoxListLastUpdateTime() => 
            this.m_dropBoxListLastUpdateTime;

        public virtual bool Initialize(ILBInSpacePlayerShip ownerShip)
        {
            this.m_ownerShip = ownerShip;
            this.m_lbAOI = this.m_ownerShip.GetLBAOI();
            return true;
        }

        /// <summary>
        /// Boxes not available to this ship's player are ignored, and the timestamp is left
        /// unchanged.
        /// </summary>
        protected void OnDropBoxEnterView(ILBSpaceDropBox dropBox)
        {
            if (dropBox.IsAvailable4Player(this.m_ownerShip.GetLBPlayerInfo().GetPlayerGameUserId()))
            {
                this.m_dropBoxObjIdList.Add(dropBox.GetObjId());
                this.m_dropBoxListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            }
        }

        /// <summary>
        /// Removing an id that is not in the list does nothing, but the timestamp is still updated.
        /// If the box being picked leaves view, picking is cancelled by zeroing its id and end
        /// time.
        /// </summary>
        protected void OnDropBoxLeaveView(ILBSpaceDropBox dropBox)
        {
            this.m_dropBoxObjIdList.Remove(dropBox.GetObjId());
            this.m_dropBoxListLastUpdateTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            if ((this.m_currPickingDropBoxObjId != 0) && (this.m_currPickingDropBoxObjId == dropBox.GetObjId()))
            {
                this.m_currPickingDropBoxObjId = 0;
                this.m_pickEndTime = 0;
            }
        }
    }
}
