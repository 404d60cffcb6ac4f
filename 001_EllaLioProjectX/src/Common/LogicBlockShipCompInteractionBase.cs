/*
 * Holds the interaction a ship offers to player ships and decides whether a given player ship may
 * use it. SetInteraction stores the type, time, range, message id, flags, per-player count limit
 * and a template looked up by id. ClearInteraction returns every one of those fields to None, zero
 * or null. IsInteractionAvailable reads the type, flag and range together with the owner ship set
 * by Initialize, so Initialize must run before it.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [System.Serializable]
    public class LogicBlockShipCompInteractionBase
    {
        protected ILBInSpaceShip m_ownerShip;

        /// <summary>
        /// None means the ship offers no interaction, and IsInteractionAvailable rejects every
        /// request while it holds.
        /// </summary>
        protected SceneInteractionType m_interactionType;
        protected uint m_interactionTime;
        protected int m_interactionMsgId;
        protected uint m_interactionRange;
        protected SceneInteractionFlag m_interactionFlag;
        protected ConfigDataNpcInteractionTemplate m_interactionTemplateConfInfo;
        protected uint m_singlePlayerInteractionCountMax;

        public LogicBlockShipCompInteractionBase()
        {
        }

        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        /// <summary>
        /// Overwrites all interaction settings in one call, and looks the template up again from
        /// interactionTemplateId on every call.
        /// </summary>
        public virtual void SetInteraction(SceneInteractionType type, uint optTime, uint range, int message,
            SceneInteractionFlag flag, int interactionTemplateId = 0, uint singlePlayerInteractionCountMax = 0)
        {
            m_interactionType = type;
            m_interactionTime = optTime;
            m_interactionRange = range;
            m_interactionFlag = flag;
            m_interactionMsgId = message;
            m_interactionTemplateConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcInteractionTemplate(
                interactionTemplateId);
            m_singlePlayerInteractionCountMax = singlePlayerInteractionCountMax;
        }

        /// <summary>
        /// Puts every setting back to None, zero or null, so IsInteractionAvailable fails with
        /// TargetNotCanInteract until SetInteraction runs again.
        /// </summary>
        public virtual void ClearInteraction()
        {
            m_interactionType = SceneInteractionType.None;
            m_interactionTime = 0;
            m_interactionRange = 0;
            m_interactionFlag = SceneInteractionFlag.None;
            m_interactionMsgId = 0;
            m_interactionTemplateConfInfo = null;
            m_singlePlayerInteractionCountMax = 0;
        }

        public SceneInteractionType GetInteractionType()
        {
            return m_interactionType;
        }

        public uint GetInteractionTime()
        {
            return m_interactionTime;
        }

        public uint GetInteractionRange()
        {
            return m_interactionRange;
        }

        public SceneInteractionFlag GetInteractionFlag()
        {
            return m_interactionFlag;
        }

        public int GetInteractionMsgId()
        {
            return m_interactionMsgId;
        }

        public ConfigDataNpcInteractionTemplate GetInteractionTemplate()
        {
            return m_interactionTemplateConfInfo;
        }

        public uint GetSinglePlayerInteractionCountMax()
        {
            return m_singlePlayerInteractionCountMax;
        }

        public virtual bool IsInteractionAvailable(ILBInSpacePlayerShip playerShip, out int errorCode)
        {
            // Every return path below overwrites this placeholder, so callers only ever see 0 or a
            // negated ErrorCodes value.
            errorCode = int.MinValue;

            // 交互类型判断
            if (m_interactionType == SceneInteractionType.None)
            {
                // Failures are reported as negated ErrorCodes values, and 0 means success.
                errorCode = -(int) ErrorCodes.TargetNotCanInteract;
                return false;
            }

            // 战斗过程中交互行为打断判断，如采集物体
            if ((m_interactionFlag & SceneInteractionFlag.DisableInFight) != 0)
            {
                if (playerShip.GetLBFireControll().IsInFight())
                {
                    errorCode = -(int) ErrorCodes.InteractionLostBecauseOfInFight;
                    return false;
                }
            }

            // 交互距离判断
            var distance = m_ownerShip.CalcDistanceToTarget(playerShip, true);
            // The check is strictly greater-than, so a distance equal to the range still passes.
            // With the cleared range of 0, only a distance of 0 passes.
            if (distance > m_interactionRange)
            {
                errorCode = -(int) ErrorCodes.InteractionFailBecauseOfDistance;
                return false;
            }

            errorCode = 0;
            return true;
        }
    }
}
