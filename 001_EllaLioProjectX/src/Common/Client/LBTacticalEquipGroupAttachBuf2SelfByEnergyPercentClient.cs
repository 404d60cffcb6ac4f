using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches one buf while energy is low and another while it is high: when the server attaches either, listeners get the first property it changes and by how much.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient : LBTacticalEquipGroupAttachBuf2SelfByPercentClientBase
    {
        /// <summary>
        /// Is shield (always false here: this equip watches energy), property value, property id.
        /// </summary>
        public event Action<bool, float, int> EventEffectChange;

        public LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        /// <summary>
        /// The first property the buf changes: its value, and its id through propertyId; 0 and 0
        /// for an unknown buf or one that changes nothing.
        /// </summary>
        public int GetBufFirstModifyPropertyValue(int bufConfId, out int propertyId)
        {
            propertyId = 0;
            EllaLio.ConfigData.ConfigDataBufInfo bufConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufConfId);
            if (bufConfInfo == null || bufConfInfo.PropertiesList.Count == 0)
            {
                return 0;
            }
            propertyId = bufConfInfo.PropertiesList[0].Id;
            return (int)bufConfInfo.PropertiesList[0].Value;
        }

        protected override void OnBufAttach(LBBufBase buf)
        {
            int propertyId;
            int value = GetBufFirstModifyPropertyValue(buf.GetConfInfo().ID, out propertyId);
            if (EventEffectChange != null)
            {
                EventEffectChange(false, value, propertyId);
            }
        }

        protected override void OnBufDetach(LBBufBase buf)
        {
            if (EventEffectChange != null)
            {
                EventEffectChange(false, 0f, 0);
            }
        }
    }
}
