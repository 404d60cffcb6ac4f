using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// LOD dispatch of station-like bodies (space stations, star gates): every level's object gets
    /// a SpaceStationLODController.
    /// </summary>
    public class SpaceStationControllerLODDispatch : ControllerLODDispatchBase
    {
        protected static readonly ControllerDesc[] s_stationLODCtrlsDesc =
        {
            CreateCtrlDesc("SpaceStationLODController", "SpaceStationLODController")
        };

        protected override IEnumerable<ControllerDesc> GetLODCtrlsDesc(int LODLevel)
        {
            return s_stationLODCtrlsDesc;
        }
    }
}
