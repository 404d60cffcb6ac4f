/*
 * Client NPC talker whose visibility is a plain stored flag: SetVisiable writes it and IsVisible
 * returns it, rather than working it out.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    [HotFix]
    public class LBNpcTalkerClient : LBNpcTalkerBase
    {
        /// <summary>
        /// Starts false, so a talker stays hidden until a caller sets it.
        /// </summary>
        protected bool m_visiable = false;

        public LBNpcTalkerClient(ConfigDataNpcTalkerInfo npcTalkerInfo, bool isGlobalNpc, int solarSystemId, int stationId, ILBPlayerContext lbPlayerCtx)
            : base(npcTalkerInfo, isGlobalNpc, solarSystemId, stationId, lbPlayerCtx)
        {
        }

        public override bool IsVisible()
        {
            return this.m_visiable;
        }

        public void SetVisiable(bool visiable)
        {
            this.m_visiable = visiable;
        }
    }
}
