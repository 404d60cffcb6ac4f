/*
 * Records whether the station NPC with this id is visible.
 */
namespace EllaLio.ProjectX.Common
{
	public class StationDynamicNpcTalkerStateInfo
	{
		public int m_npcId;
		public bool m_isVisiable;
	}
}
