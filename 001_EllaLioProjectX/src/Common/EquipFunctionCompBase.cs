using System.Collections.Generic;
using EllaLio.PropertiesCalculater;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The working part of an equip whose effect lasts (such as invisibility): it keeps its owner
    /// group, the ship the group is fitted on, the group's properties calculator and the launch
    /// processes it is running.
    /// </summary>
    public abstract class EquipFunctionCompBase
    {
        protected IEquipFunctionCompOwner m_owner;
        protected ILBInSpaceShip m_ownerShip;
        protected PropertiesCalculaterBase m_propertiesCalc;
        protected List<LBSpaceProcess> m_processingList;

        protected EquipFunctionCompBase(IEquipFunctionCompOwner owner)
        {
            m_owner = owner;
            m_ownerShip = owner.GetOwnerShip();
        }
    }
}
