/*
 * Station context that creates client NPC talkers and applies visibility updates to them. Dialog
 * start and dialog next both run the same context setup for the given NPC and dialog.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    [HotFix]
    public class LogicBlockStationContextClient : LogicBlockStationContextBase
    {
        protected override LBNpcTalkerBase CreateNpcTalker(ConfigDataNpcTalkerInfo npcTalkerInfo, bool isGlobalNpc)
        {
            LBNpcTalkerClient npcTalkerClient = new LBNpcTalkerClient(npcTalkerInfo, isGlobalNpc, this.m_lbCharacter.GetSolarSystemId(), this.m_gdbSpaceStationInfo.Id, this.m_lbPlayerCtx);
            // Static NPCs start visible; all others stay hidden until a state update shows them.
            npcTalkerClient.SetVisiable(npcTalkerClient.IsStatic());
            return npcTalkerClient;
        }

        public void OnStationDynamicNpcTalkerStateUpdate(List<StationDynamicNpcTalkerStateInfo> stateList)
        {
            foreach (var info in stateList)
            {
                // Ids with no talker, or with a talker of another type, are skipped.
                var npc = this.GetNpcTalker(info.m_npcId) as LBNpcTalkerClient;
                if (npc != null)
                {
                    npc.SetVisiable(info.m_isVisiable);
                }
            }
        }

        public void NpcDialogStart(int npcId, NpcDialogInfo dialog)
        {
            SetupNpcDailogRelativeContext(npcId, dialog);
        }

        public void NpcDialogNext(int npcId, NpcDialogInfo dialog)
        {
            SetupNpcDailogRelativeContext(npcId, dialog);
        }
    }
}
