/*
 * Fleet list: fleets are addressed by index; creation takes a name and modification passes a list
 * of ship instance ids.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IFleetListDataContainer
    {
        List<FleetInfo> GetFleetList();
        FleetInfo GetFleetByIndex(int fleetIndex);

        void CreateFleet(string name);
        void DeleteFleet(int fleetIndex);
        void ModifyFleet(int fleetIndex, List<ulong> shipInstanceIdList);
    }
}
