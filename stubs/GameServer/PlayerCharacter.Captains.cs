// Stand-in for the game server: the hired captains of one character.
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        public class HiredCaptain
        {
            public NpcCaptainInfo Info;
            // The captain's own data section version, as the client keeps one for each captain.
            public int Version = NewFirstVersion();
        }

        // In the order they were hired, as the client lists its data sections.
        public readonly List<HiredCaptain> HiredCaptains = new List<HiredCaptain>();
        public ulong LastCaptainInstanceId;
        // The captains in the three wingman slots (0 for an empty slot).
        public readonly ulong[] CaptainWingMen = new ulong[3];

        /// <summary>
        /// The captains the client holds an old version of, or does not hold (heldVersions is the
        /// client's list, one version a captain in hiring order); null when all are current.
        /// </summary>
        public DSHiredCaptainManagmentNtf BuildHiredCaptainNtf(List<int> heldVersions)
        {
            var ntf = new DSHiredCaptainManagmentNtf();
            for (var i = 0; i < HiredCaptains.Count; i++)
            {
                var captain = HiredCaptains[i];
                if (i >= heldVersions.Count || heldVersions[i] != captain.Version)
                {
                    ntf.CaptainList.Add(new ProHiredCaptainDSInfo { CaptainInfo = CommonLogicUtil.Convert2ProHiredCaptainInfo(captain.Info), Version = captain.Version });
                }
            }
            ntf.WingManList.AddRange(CaptainWingMen);
            return ntf.CaptainList.Count > 0 ? ntf : null;
        }
    }
}
