// Stand-in for the game server: one character's faction credit, action plan activities, delegate signals and missions.
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class PlayerCharacter
    {
        // The credit the character holds with each faction (ConfigDataFactionInfo id), filled
        // from the factions' defaults the first time the section is sent.
        public readonly Dictionary<int, float> FactionCredits = new Dictionary<int, float>();
        public int FactionVersion = NewFirstVersion();
        public int ActivityVersion = NewFirstVersion();
        // The level rewards (contracts) signed with each faction: faction id -> reward ids.
        public readonly Dictionary<int, HashSet<int>> FactionLevelRewardsGot = new Dictionary<int, HashSet<int>>();

        // The delegate signals found for the character (its signal data section), and the
        // missions its captains fly on them, keyed by the signal's instance id. A mission stays
        // until its rewards are taken; then it joins the record.
        public readonly List<ProSignalInfo> DelegateSignals = new List<ProSignalInfo>();
        public int SignalVersion = NewFirstVersion();
        public ulong LastSignalInstanceId;
        public DateTime DelegateSignalsFoundTime;
        // The delegate scan probes left (-1 before the first count) and when the one being
        // recharged began (MinValue while full), as the client's LBScanProbe keeps them.
        public int DelegateScanProbeCount = -1;
        public DateTime DelegateScanProbeCDStartTime = DateTime.MinValue;
        // The quest signals of the last manual scan, and the manual scan probes, kept the same way.
        public readonly List<ProSignalInfo> ManualSignals = new List<ProSignalInfo>();
        public int ManualScanProbeCount = -1;
        public DateTime ManualScanProbeCDStartTime = DateTime.MinValue;
        // The space signals the scanners found, by solar system and signal type (solar system id
        // * 100 + type), and the signal the ship is struck for until it enters its scene.
        public readonly Dictionary<int, SpaceSignalResult> SpaceSignalResults = new Dictionary<int, SpaceSignalResult>();
        public ProSignalInfo SpaceSignalStrike;
        public int SpaceSignalVersion = NewFirstVersion();
        public readonly List<ProDelegateMissionInfo> DelegateMissions = new List<ProDelegateMissionInfo>();
        public readonly List<ProDelegateMissionInfo> DelegateMissionHistory = new List<ProDelegateMissionInfo>();
        public int DelegateMissionVersion = NewFirstVersion();

        public class SpaceSignalResult
        {
            public int SolarSystemId;
            public EllaLio.ConfigData.SignalType Type;
            public DateTime ExpiryTime;
            public readonly List<ProSignalInfo> Signals = new List<ProSignalInfo>();
        }
    }
}
