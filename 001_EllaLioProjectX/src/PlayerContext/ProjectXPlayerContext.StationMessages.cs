using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// What the station screen asks for when it opens: the players in the solar system and which
    /// dynamic NPC talkers are present.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<SolarSystemPlayerListAck> EventOnGetSolarSystemPlayerListAck;

        public event Action EventOnStationDynamicNpcTalkerStateAck;

        public bool SendStationDynamicNpcTalkerStateReq()
        {
            Debug.Log("SendMessage SendStationDynamicNpcTalkerStateReq");
            return SendRequest(new StationDynamicNpcTalkerStateReq(), "SendStationDynamicNpcTalkerStateReq");
        }

        /// <summary>
        /// The reply is handed whole to the screen that asked for the page of players.
        /// </summary>
        public void OnGetSloarSystemPlayerListAck(SolarSystemPlayerListAck ack)
        {
            if (ack == null)
            {
                return;
            }
            Debug.Log(string.Format("OnGetSloarSystemPlayerListAck result {0} count {1}", ack.Result, ack.SolarSystemPlayerCount));
            EventOnGetSolarSystemPlayerListAck?.Invoke(ack);
        }

        /// <summary>
        /// Shows or hides each dynamic NPC talker of the station as the server says.
        /// </summary>
        public void OnStationDynamicNpcTalkerStateAck(StationDynamicNpcTalkerStateAck ack)
        {
            Debug.Log(string.Format("OnStationDynamicNpcTalkerStateAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                var stateList = new List<StationDynamicNpcTalkerStateInfo>();
                foreach (ProStationDynamicNpcTalkerStateInfo proInfo in ack.StateList)
                {
                    stateList.Add(new StationDynamicNpcTalkerStateInfo
                    {
                        m_npcId = proInfo.NpcId,
                        m_isVisiable = proInfo.IsVisiable,
                    });
                }
                m_lbStationContext.OnStationDynamicNpcTalkerStateUpdate(stateList);
            }
            EventOnStationDynamicNpcTalkerStateAck?.Invoke();
        }
    }
}
