using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// LOD dispatch of station-like bodies (space stations, star gates): every level's object gets
    /// a SpaceStationLODController.
    /// </summary>
    public class SpaceStationControllerLODDispatch : ControllerLODDispatchBase
    {
        protected static readonly ControllerDesc[] s_stationLODCtrlsDesc = new ControllerDesc[]
        {
            new ControllerDesc()
            {
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceStationLODController"),
                m_ctrlName = "SpaceStationLODController"
            }
        };

        protected override IEnumerable<ControllerDesc> LOD0CtrlsDesc
        {
            get { return s_stationLODCtrlsDesc; }
        }

        protected override IEnumerable<ControllerDesc> LOD1CtrlsDesc
        {
            get { return s_stationLODCtrlsDesc; }
        }

        protected override IEnumerable<ControllerDesc> LOD2CtrlsDesc
        {
            get { return s_stationLODCtrlsDesc; }
        }
    }
}
