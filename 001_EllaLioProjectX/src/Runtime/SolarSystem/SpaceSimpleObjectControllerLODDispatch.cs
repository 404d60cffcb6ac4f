using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// LOD dispatch of simple space objects: every level's object gets
    /// a SpaceSimpleObjectLODController.
    /// </summary>
    public class SpaceSimpleObjectControllerLODDispatch : ControllerLODDispatchBase
    {
        protected static readonly ControllerDesc[] s_simpleObjectLODCtrlsDesc = new ControllerDesc[]
        {
            new ControllerDesc()
            {
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceSimpleObjectLODController"),
                m_ctrlName = "SpaceSimpleObjectLODController"
            }
        };

        protected override IEnumerable<ControllerDesc> LOD0CtrlsDesc
        {
            get { return s_simpleObjectLODCtrlsDesc; }
        }

        protected override IEnumerable<ControllerDesc> LOD1CtrlsDesc
        {
            get { return s_simpleObjectLODCtrlsDesc; }
        }

        protected override IEnumerable<ControllerDesc> LOD2CtrlsDesc
        {
            get { return s_simpleObjectLODCtrlsDesc; }
        }
    }
}
