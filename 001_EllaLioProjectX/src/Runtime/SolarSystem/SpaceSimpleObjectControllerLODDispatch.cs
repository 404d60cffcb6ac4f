using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// LOD dispatch of simple space objects: every level's object gets
    /// a SpaceSimpleObjectLODController.
    /// </summary>
    public class SpaceSimpleObjectControllerLODDispatch : ControllerLODDispatchBase
    {
        protected static readonly ControllerDesc[] s_simpleObjectLODCtrlsDesc =
        {
            CreateCtrlDesc("SpaceSimpleObjectLODController", "SpaceSimpleObjectLODController")
        };

        protected override IEnumerable<ControllerDesc> GetLODCtrlsDesc(int LODLevel)
        {
            return s_simpleObjectLODCtrlsDesc;
        }
    }
}
