using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that attaches one buf while energy is low and another while it is high: when the server attaches either, listeners get the first property it changes and by how much.
    /// </summary>
    public class LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient : LBTacticalEquipGroupBase
    {
        protected TacticalEquipBufWatcherClient m_bufWatcher;

        /// <summary>
        /// Is shield (always false here: this equip watches energy), property value, property id.
        /// </summary>
        public event Action<bool, float, int> EventEffectChange;

        public LBTacticalEquipGroupAttachBuf2SelfByEnergyPercentClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_bufWatcher = new TacticalEquipBufWatcherClient(ownerShip, IsLessOrMoreBuf);
            m_bufWatcher.EventOnWatchedBufAttach += OnBufAttach;
            m_bufWatcher.EventOnWatchedBufDetach += OnBufDetach;
        }

        /// <summary>
        /// The buf attached while the value is below the low mark: the first buf of the config.
        /// </summary>
        public int LessThanCheckAttachBufId
        {
            get { return (m_confInfo != null && m_confInfo.BufIdList.Count > 0) ? m_confInfo.BufIdList[0] : 0; }
        }

        /// <summary>
        /// The buf attached while the value is above the high mark: the second buf of the config.
        /// </summary>
        public int MoreThanCheckAttachBufId
        {
            get { return (m_confInfo != null && m_confInfo.BufIdList.Count > 1) ? m_confInfo.BufIdList[1] : 0; }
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

        public override void PostInitialize()
        {
            base.PostInitialize();
            m_bufWatcher.Start();
        }

        public override void Prepare4Remove()
        {
            m_bufWatcher.Stop();
            base.Prepare4Remove();
        }

        private void OnBufAttach(LBBufBase buf)
        {
            int propertyId;
            int value = GetBufFirstModifyPropertyValue(buf.GetConfInfo().ID, out propertyId);
            if (EventEffectChange != null)
            {
                EventEffectChange(false, value, propertyId);
            }
        }

        private void OnBufDetach(LBBufBase buf)
        {
            if (EventEffectChange != null)
            {
                EventEffectChange(false, 0f, 0);
            }
        }
    }
}
