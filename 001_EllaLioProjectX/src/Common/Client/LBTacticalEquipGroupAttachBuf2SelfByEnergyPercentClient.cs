using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches one buf while energy is low and another while it is high: when the server attaches either, listeners get the first property it changes and by how much.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient : LBTacticalEquipGroupBufWatchClientBase
    {
        /// <summary>
        /// Is shield (always false here: this equip watches energy), property value, property id.
        /// </summary>
        public event Action<bool, float, int> EventEffectChange;

        public LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        protected override bool IsWatchedBuf(LBBufBase buf)
        {
            return IsLessOrMoreBuf(buf);
        }

        /// <summary>
        /// The buf attached while the value is below the low mark: the first buf of the config.
        /// </summary>
        public int LessThanCheckAttachBufId
        {
            get { return GetConfBufId(0); }
        }

        /// <summary>
        /// The buf attached while the value is above the high mark: the second buf of the config.
        /// </summary>
        public int MoreThanCheckAttachBufId
        {
            get { return GetConfBufId(1); }
        }

        protected bool IsLessOrMoreBuf(LBBufBase buf)
        {
            int id = buf.GetConfInfo().ID;
            return id != 0 && (id == LessThanCheckAttachBufId || id == MoreThanCheckAttachBufId);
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
