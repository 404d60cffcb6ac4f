/*
 * Holds the shared launch gate and the process state for an equipment function component. The
 * component keeps a list of running space processes and uses a properties calculator taken from
 * its owner. Launch is refused while the owner's ship is jumping, blinking or already invisible.
 * The working and charging queries read only the process list, so whatever adds and removes
 * processes drives both answers.
 */
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public abstract class EquipFunctionCompInvisibleBase : EquipFunctionCompBase
    {
        protected EquipFunctionCompInvisibleBase(IEquipFunctionCompInvisibleOwnerBase owner)
            : base(owner)
        {
            m_processingList = new List<LBSpaceProcess>();

            m_propertiesCalc = owner.GetPropertiesCalc();
        }

        /// <summary>
        /// The checks run in the order jumping, blinking, invisible, so a ship in several states
        /// reports the first one: a ship that is both jumping and invisible gets -728.
        /// </summary>
        public virtual bool IsReadyForLaunch(out int errCode)
        {
            errCode = 0;
            var ship = m_ownerShip.GetLBSpaceObject();

            if (ship.IsInJumping())
            {
                errCode = -728;
                return false;
            }
            else if (ship.IsInBlinking())
            {
                errCode = -729;
                return false;
            }
            else if (ship.IsInvisible())
            {
                errCode = -730;
                return false;
            }
            return true;
        }

        protected bool IsCharging()
        {
            if (m_processingList.Count == 0)
            {
                return false;
            }

            // Only the first process is inspected, and it is expected to be a launch process.
            var process = m_processingList[0] as LBSpaceProcessEquipLaunchBase;
            Debug.Assert(process != null, "process != null");

            return process.IsCharging();
        }

        protected bool IsWorking()
        {
            return m_processingList.Count != 0;
        }

        public float CalcLoopEnergyCost()
        {
            return m_propertiesCalc.CalcPropertiesById(1503, null);
        }

        protected EllaLio.PropertiesCalculater.PropertiesCalculaterBase m_propertiesCalc;
        protected List<LBSpaceProcess> m_processingList;
    }
}
