/*
 * Manages a player's fleet list: it creates, deletes and re-crews fleets after checking names,
 * fleet count, fleet size and ship state. Initialize must run first, because it fetches the fleet
 * and hangar data containers and the tech block that the other methods read. Each operation
 * reports a negative error code through an out parameter and changes the data container only after
 * its checks pass.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.SensitiveWords;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LogicBlockFleetList
    {
        protected IFleetListDataContainer m_fleetListDC = null;
        protected IShipHangarListDataContainer m_hangarDC = null;
        protected LogicBlockTechBase m_lbTech = null;

        public LogicBlockFleetList() : base()
        {            
        }

        public bool Initialize(ILBPlayerContext playerCtx)
        {
            m_fleetListDC = playerCtx.GetFleetListDC();
            m_hangarDC = playerCtx.GetShipHangarListDC();
            m_lbTech = playerCtx.GetLBTech();
            return true;
        }

        /// <summary>
        /// Checks run in this order: duplicate name (-501), empty or over-long name (-505), then a
        /// full list of 10 fleets (also -505). errorCode stays 0 on success.
        /// </summary>
        public bool CreateFleet(string name, out int errorCode)
        {           
            var fleetList = m_fleetListDC.GetFleetList();
            FleetInfo fleetInfo = fleetList.Find(c => c.m_name == name);
            errorCode = 0;
            if (fleetInfo != null)
            {
                errorCode = -501;
                return false;
            }
            // This is a UTF-16 byte count, so 50 bytes allows 25 basic characters; a 26-character
            // name is 52 bytes and is rejected.
            if (string.IsNullOrEmpty(name)
                || Encoding.Unicode.GetByteCount(name) > 50)
            {
                errorCode = -505;
                return false;
            }            
            if (fleetList.Count >= 10)
            {
                errorCode = -505;
                return false;
            }
            m_fleetListDC.CreateFleet(name);
            return true;
        }

        public bool DeleteFleet(int fleetIndex, out int errorCode)
        {
            // Valid indexes run from 0 to count minus 1; any other index gives -502 and leaves the
            // list unchanged.
            if(fleetIndex < 0 || fleetIndex >= m_fleetListDC.GetFleetList().Count)
            {
                errorCode = -502;
                return false;
            }
            errorCode = 0;
            m_fleetListDC.DeleteFleet(fleetIndex);
            return true;
        }

        public bool ModifyFleet(int fleetIndex, List<ulong> shipInstanceIdList, out int errorCode)
        {
            errorCode = CheckModifyFleet(fleetIndex, shipInstanceIdList);
            if (errorCode != 0)
                return false;            
            m_fleetListDC.ModifyFleet(fleetIndex, shipInstanceIdList);
            return true;
        }

        /// <summary>
        /// Returns 0 when the fleet exists, the list fits the size cap and every nonzero ship id
        /// resolves to a ship in the hangar; otherwise returns -502, -504 or -503.
        /// </summary>
        protected int CheckModifyFleet(int fleetIndex, List<ulong> shipInstanceIdList)
        {
            FleetInfo fleetInfo = m_fleetListDC.GetFleetByIndex(fleetIndex);
            if (fleetInfo == null)
                return -502;
            // Zero entries count toward the cap as well: with a cap of 5, six ids that include one
            // zero give -504.
            if (shipInstanceIdList.Count > CalcFleetShipCountMax())
                return -504;        
            foreach(ulong shipInstanceId in shipInstanceIdList)
            {
                if (shipInstanceId == 0)
                    continue;
                var shipAgent = m_hangarDC.GetShipDataContainer(shipInstanceId);
                if (shipAgent == null || shipAgent.GetInstanceId() == 0
                    || shipAgent.GetShipState() != ShipState.InHangar)
                    return -503;
            }
            return 0;
        }

        /// <summary>
        /// Takes the config base value plus a tech bonus and clamps the sum to at most 5: a base of
        /// 3 yields 3, and a base of 7 yields 5.
        /// </summary>
        public int CalcFleetShipCountMax()
        {            
            int baseValue = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_FleetShipCountInit).Value;
            int maxValue = 5;
            PropertiesCalculaterTiny pc = m_lbTech.AllocTempPropertiesCalc4InStation(false);
            int techAdd = 0;
            m_lbTech.FreeTempPropertiesCalc4InStation();
            int ret = baseValue + techAdd;
            if (ret >= maxValue)
                ret = maxValue;
            return ret;
        }
    }
}
