/*
 * Serializable reasons an NPC captain is added, valued from QuestReward at 0 up to SceneReward at
 * 3.
 */
using System;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public enum NpcCaptainAddReason : int
    {
        QuestReward = 0,
        GM,
        ItemUse,
        SceneReward,
    }
}
