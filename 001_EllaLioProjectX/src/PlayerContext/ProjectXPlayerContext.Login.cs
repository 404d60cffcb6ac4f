using System;
using EllaLio.ProjectX.Protocol;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// What the login needs of the player context on its way into the world: the enter notices
    /// that end WorldEnterReq (the player arrives in a station or in space) and the team request
    /// sent once the player is in.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The player is in the space station the notice names; the station context is set up
        /// before it is raised.
        /// </summary>
        public event Action<SpaceStationEnterNtf> EventOnSpaceStationEnterNtf;

        /// <summary>
        /// The player's ship is in space; true when it has just left a station. Raised by the
        /// handler of SpaceEnterNtf once it has taken the ship's state into the context.
        /// </summary>
        public event Action<bool> EventOnSpaceEnterNtf;

        private void OnSpaceStationEnterNtf(SpaceStationEnterNtf msg)
        {
            Debug.Log(string.Format("OnSpaceStationEnterNtf SpaceStationId:{0}", msg.SpaceStationId));
            EnterSpaceStationContext(msg.SpaceStationId);
            EventOnSpaceStationEnterNtf?.Invoke(msg);
            ClearSolarSystemContext();
        }

        /// <summary>
        /// Asks for the player's team; the answer is TeamInfoNtf.
        /// </summary>
        public bool SendTeamInfoReq()
        {
            var req = new TeamInfoReq();
            Debug.Log("SendMessage Send TeamInfoReq");
            return m_networkClient.SendMessage(req);
        }
    }
}
