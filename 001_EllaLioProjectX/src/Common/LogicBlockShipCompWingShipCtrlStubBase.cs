/*
 * Abstract base for the wing ship's side of the link: it stores the ship it is attached to and
 * returns that ship as the wing ship, while subclasses supply the master player ship.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public abstract class LogicBlockShipCompWingShipCtrlStubBase
    {
        protected ILBInSpaceShip m_ownerShip;

        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;

            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        public abstract ILBInSpacePlayerShip GetMasterShip();

        public ILBInSpaceShip GetWingShip()
        {
            return m_ownerShip;
        }
    }
}
