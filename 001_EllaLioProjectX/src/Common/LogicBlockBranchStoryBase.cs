/*
 * Answers branch-story queries against the player's quest state: whether a configured quest list
 * may be started, judged by its visibility conditions, and which quest in the list the player is
 * on. Initialize must run first to cache the quest block. Both queries load the list config and
 * pass it through CheckConf, which rejects a missing or empty list.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
	public class LogicBlockBranchStoryBase
	{
		protected LogicBlockQuestBase m_lbQuest;
		protected ILBPlayerContext m_lbPlayerCtx;

		public LogicBlockBranchStoryBase ()
		{
		}

		public virtual bool Initialize(ILBPlayerContext playerCtx)
		{
            m_lbQuest = playerCtx.GetLBQuest();
            m_lbPlayerCtx = playerCtx;
			return true;
		}

		public virtual bool PostInitialize()
		{
			return true;
		}
		/// <summary>
		/// Returns true only if every visibility condition passes the quest block's accept check;
		/// conf is returned even on failure and is null when the id is unknown.
		/// </summary>
		public bool CheckBranchStoryQuestListStartable(int branchStoryQuestListId, out ConfigDataBranchStoryQuestListInfo conf, out int errCode)
		{
			 conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryQuestListInfo(branchStoryQuestListId);
			if (!CheckConf(conf, out errCode))
			{
				return false;
			} 
			foreach (var cond in conf.VisibleCondList)
			{
				if (!m_lbQuest.CheckSingleAcceptCond(cond))
				{
					errCode = (int)ErrorCodes.BranchQuestNotVisible;
					return false;
				}
			}
			errCode = (int)ErrorCodes.OK;
			return true;
		}

		public int? GetBranchStoryCurrentQuestId(int branchStoryQuestListId, out int errCode)
		{
            errCode = (int)ErrorCodes.OK;
            var conf = ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryQuestListInfo(branchStoryQuestListId);
            if (!CheckConf(conf, out errCode))
			{
                return null;
			} 
			// Returns 0 once the last quest of the list is completed, so a finished list is told
			// apart from the null returned for errors.
			if (m_lbQuest.IsQuestCompleted(conf.QuestList[conf.QuestList.Count-1]))
			{
				return 0;
			}

			// Otherwise the first quest not yet completed decides. With list [11,12,13] and 11
			// done, 12 is returned if it is in progress, and null if it is not.
			foreach (var questId in conf.QuestList)
			{
				if (!m_lbQuest.IsQuestCompleted(questId))
				{
					if (m_lbQuest.IsQuestInProcessingByConfigId(questId))
					{
						return questId;
					}
					else
					{
						return null;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Shared by both queries; sets errCode to OK on success.
		/// </summary>
		private bool CheckConf(ConfigDataBranchStoryQuestListInfo conf, out int errCode)
        {
            if (conf == null)
            {
                errCode = (int)ErrorCodes.BranchQuestListIdError;
                return false;
            }
            if (conf.QuestList.Count == 0)
            {
                errCode = (int)ErrorCodes.BranchQuestListIdDataErr;
                return false;
            }
            errCode = (int)ErrorCodes.OK;
            return true;
        }
	}
}
