/*
 * Recomputes the three rescue signal button counts from the player context and passes each to
 * UpdateRescueButton: emergency signals, the guild's rescues and the player's own rescues.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class RescueSignalButtonUIControllerBase
    {
        /// <summary>
        /// Counts the emergency signals, the guild's rescues and the player's own again from the
        /// player context.
        /// </summary>
        public void UpdateRescueButtonCounts(ProjectXPlayerContext playerCtx)
        {
            LogicBlockPVPInvadeRescueBase lbInvadeRescue = playerCtx.GetLBPVPInvadeRescue();
            int selfCount = lbInvadeRescue.GetSelfInvadeRescueCount();
            // The guild count is whatever in the rescue list is not the player's own. For example,
            // 5 entries with 2 of the player's own give 3.
            int guildCount = lbInvadeRescue.GetInvadeRescueList().Count - selfCount;
            int emergencyCount = playerCtx.GetSignalDC().GetEmergencySignalInfoList().Count;
            UpdateRescueButton(RescueSignalType.Emergency, emergencyCount);
            UpdateRescueButton(RescueSignalType.GuildRescue, guildCount);
            UpdateRescueButton(RescueSignalType.SelfRescue, selfCount);
        }
    }
}
