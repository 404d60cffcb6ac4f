/*
 * Declares nested enums for ship camera watch distance, display performance and effect importance
 * on SolarSystemTask, plus a pipeline context type that carries per-update state. The context's
 * constructor allocates its lists once, and Clear resets the grid-change flag, messages and lists
 * so one instance can be reused between updates.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;
using ProtoBuf;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        
        protected enum SolarSystemShipCameraWatchState
        {
            Normal,
            MiddleDistance,
            LongDistance,
            /// <summary>
            /// Max comes after the three real states, so its underlying value, 3, equals how many
            /// states precede it.
            /// </summary>
            Max,
        }

        protected enum DisplayPerformance
        {
            Low,
            Medium,
            High
        }

        protected enum EffectImportantLevel
        {
            Low,
            Normal,
            High,
            Special,
            Urgent,
        }

        public partial class SolarSystemTaskUpdatePipeLineCtx : MapSceneUpdatePipeLineCtxBase
        {
            public enum CtxType
            {
                Init,
                SyncFromServer,
                GridChanged,
                SceneAnimation,
                Custom,
            }

            /// <summary>
            /// The lists are created here, so Clear can empty them in place rather than
            /// reallocating them.
            /// </summary>
            public SolarSystemTaskUpdatePipeLineCtx()
            {
                m_enterViewCelestialList = new List<ClientSpaceObject>();
                m_leaveViewCelestialList = new List<ClientSpaceObject>();

                m_customResList = new List<string>();
            }

            public override void Clear()
            {
                m_isCenterSpaceGridChanged = false;
                m_syncMsg = null;
                m_sceneAnimationMsg = null;
                m_enterViewCelestialList.Clear();
                m_leaveViewCelestialList.Clear();
                m_customResList.Clear();

                base.Clear();
                
                // Set after base.Clear, so FromSpace is the value left once the base reset has
                // run.
                m_enterType = EnterSolarSystemType.FromSpace;
            }
        }
    }
    
}
