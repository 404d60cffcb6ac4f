using System.Collections;
using System.Collections.Generic;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class StarMapForStarfieldUITask
    {
        /// <summary>
        /// Wormhole gates of a starfield: missing while its data version is still 0. Both the
        /// common and the rare gates are asked for, as both brushes draw from this data.
        /// </summary>
        public partial class StarfieldDataRequest4WormholeGate
        {
            protected override bool IsData4StarfieldViald(int starfieldId)
            {
                LogicBlockCompWormholeClient lbWormhole = PlayerCtx.GetLBWormhole();
                return lbWormhole.GetWormholeInfoDataVersion(starfieldId) != 0;
            }

            protected override IEnumerator RequestData4Starfield(HashSet<int> starfieldIdSet)
            {
                bool? isFinish = null;
                var task = new StarFieldWormholeGateInfoMultiReqNetTask(starfieldIdSet, true, true, false);
                task.EventOnStop += (t) => isFinish = true;
                task.Start();
                while (!isFinish.HasValue)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Guild battle state of a starfield: missing while its data version is still 0.
        /// </summary>
        public class StarfieldDataRequest4GuildBattleState : StarfieldDataRequestBase
        {
            protected override bool IsData4StarfieldViald(int starfieldId)
            {
                LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
                return lbGuild != null && lbGuild.GetStarfieldGuildBattleStatusDataVersion(starfieldId) != 0;
            }

            protected override IEnumerator RequestData4Starfield(HashSet<int> starfieldIdSet)
            {
                bool? isFinish = null;
                var task = new StarfieldGuildBattleInfoMultiReqNetTask(starfieldIdSet, false);
                task.EventOnStop += (t) => isFinish = true;
                task.Start();
                while (!isFinish.HasValue)
                {
                    yield return null;
                }
            }
        }
    }
}
