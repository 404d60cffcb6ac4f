/*
 * Keeps a reference to an owning in-space ship and publishes kill-related notifications through
 * six events. Only the protected Fire methods raise these events, and nothing in this class calls
 * them, so derived classes decide when they fire. Each Fire method first checks for subscribers,
 * so firing with none attached does nothing. The owner ship field stays null until Initialize sets
 * it.
 */
namespace EllaLio.ProjectX.Common
{
    using System;

    [Serializable]
    public class LogicBlockShipCompKillRecordBase
    {
        /// <summary>
        /// Assigned only in Initialize and null before that call.
        /// </summary>
        protected ILBInSpaceShip m_ownerShip;
        
        /// <summary>
        /// Stores the given ship without a null check and always returns true.
        /// </summary>
        public virtual bool Initialize(ILBInSpaceShip ownerShip)
        {
            this.m_ownerShip = ownerShip;
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        /// <summary>
        /// The bool argument is always true when raised through
        /// FireEventOnKillRecordCreate4Winnner, so one handler type can serve both record events
        /// and tell them apart.
        /// </summary>
        public event Action<KillRecordInfo, ILBInSpaceShip, string, bool> EventOnKillRecordCreate4Winnner;

        public event Action<KillRecordInfo, ILBInSpaceShip, string, bool> EventOnKillRecordCreate4Losser;

        public event Action<ILBInSpaceNpcShip> EventOnKillNpcShip;

        public event Action<ILBInSpaceNpcShip> EventOnKillHiredCaptainShip;

        public event Action<KillRecordInfo> EventOnSendAnnouncementPlayerKilled;

        public event Action<KillRecordInfo> EventOnOperateLogShipDestoryed;

        protected void FireEventOnKillRecordCreate4Winnner(KillRecordInfo info, ILBInSpaceShip killedShip, string playerGameUserId)
        {
            if (this.EventOnKillRecordCreate4Winnner != null)
            {
                this.EventOnKillRecordCreate4Winnner(info, killedShip, playerGameUserId, true);
            }
        }

        /// <summary>
        /// Takes the same arguments as the winner path but passes false as the flag.
        /// </summary>
        protected void FireEventOnKillRecordCreate4Losser(KillRecordInfo info, ILBInSpaceShip killedShip, string playerGameUserId)
        {
            if (this.EventOnKillRecordCreate4Losser != null)
            {
                this.EventOnKillRecordCreate4Losser(info, killedShip, playerGameUserId, false);
            }
        }

        protected void FireEventOnSendAnnouncementPlayerKilled(KillRecordInfo info)
        {
            if (this.EventOnSendAnnouncementPlayerKilled != null)
            {
                this.EventOnSendAnnouncementPlayerKilled(info);
            }
        }

        protected void FireEventOnKillNpcShip(ILBInSpaceNpcShip killedShip)
        {
            if (this.EventOnKillNpcShip != null)
            {
                this.EventOnKillNpcShip(killedShip);
            }
        }

        protected void FireEventOnKillHiredCaptainShip(ILBInSpaceNpcShip killedShip)
        {
            if (this.EventOnKillHiredCaptainShip != null)
            {
                this.EventOnKillHiredCaptainShip(killedShip);
            }
        }

        protected void FireEventOnOperateLogShipDestoryed(KillRecordInfo info)
        {
            if (this.EventOnOperateLogShipDestoryed != null)
            {
                this.EventOnOperateLogShipDestoryed(info);
            }
        }
    }
}
