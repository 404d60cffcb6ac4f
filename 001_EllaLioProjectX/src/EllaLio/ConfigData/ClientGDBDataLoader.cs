/*
 * Holds the client's galaxy map data and answers lookups by solar-system id. At startup two byte
 * assets, the galaxy info and the list of starfields, are deserialized with protobuf-net into
 * tables keyed by solar-system id, plus an adjacency list built from the link lists in both
 * assets. Full solar-system detail is not loaded up front. GetGDBSolarSystemInfo and its async
 * twin load the asset of the starfield that owns a system, cache every system in it and return the
 * one asked for. The stargate, wormhole and NPC lookups all go through that lazy fetch. That fetch
 * relies on the system-to-starfield map filled by the starfields deserializer; while that map is
 * empty, every such lookup logs an error and yields null.
 */
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.Common;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EllaLio.ConfigData
{
    /// <summary>
    /// Serves as the galaxy data source for the client, built on the shared config loader base,
    /// which supplies m_deserializFuncDict, m_assetMD5Dict and m_gameClientSetting.
    /// </summary>
    public class ClientGDBDataLoader : ClientConfigDataLoaderBase, IGDBDataLoader
    {
        /// <summary>
        /// Assigned only by DeserializFunc4GDBGalaxyInfo, so it stays null until the galaxy asset
        /// has been deserialized.
        /// </summary>
        private GDBGalaxyInfo m_GDBGalaxyInfo;
        /// <summary>
        /// Maps a starfield id to its starfield, one entry per starfield in the starfields asset.
        /// </summary>
        private Dictionary<int, GDBStarfieldsInfo> m_GDBStarfieldsInfoData;
        /// <summary>
        /// Cache of full solar-system records, filled lazily; it holds every system from each
        /// starfield asset loaded so far, not only the ids that were requested.
        /// </summary>
        private Dictionary<int, GDBSolarSystemInfo> m_GDBSolarSystemsInfoData;
        /// <summary>
        /// The three maps keyed by solar-system id are filled together by the starfields
        /// deserializer, so a system id is either in all three or in none.
        /// </summary>
        private Dictionary<int, GDBStargroupInfo> m_GDBSolarSystemId2StargroupData;
        private Dictionary<int, GDBStarfieldsInfo> m_GDBSolarSystemId2StarfieldData;
        /// <summary>
        /// Summary record for each solar system, as nested under its stargroup in the starfields
        /// asset.
        /// </summary>
        private Dictionary<int, GDBSolarSystemSimpleInfo> m_GDBSolarSystemSimpleInfo;
        /// <summary>
        /// Undirected adjacency list: each link is stored under both of its ends, and repeated
        /// links are kept as repeated entries.
        /// </summary>
        private Dictionary<int, List<int>> m_GDBSolarSystemLinkListDict;

        /// <summary>
        /// Allocates every table except the galaxy info, so lookups before initialization find
        /// nothing rather than throwing.
        /// </summary>
        public ClientGDBDataLoader()
            : base(null)
        {
            this.m_GDBStarfieldsInfoData = new Dictionary<int, GDBStarfieldsInfo>();
            this.m_GDBSolarSystemsInfoData = new Dictionary<int, GDBSolarSystemInfo>();
            this.m_GDBSolarSystemId2StargroupData = new Dictionary<int, GDBStargroupInfo>();
            this.m_GDBSolarSystemId2StarfieldData = new Dictionary<int, GDBStarfieldsInfo>();
            this.m_GDBSolarSystemSimpleInfo = new Dictionary<int, GDBSolarSystemSimpleInfo>();
            this.m_GDBSolarSystemLinkListDict = new Dictionary<int, List<int>>();
            Debug.Log("ClientGDBDataLoader constructor");
        }

        /// <summary>
        /// Adds nothing to the base behaviour beyond the log line; the result and initLoadDataCount
        /// come straight from the base call.
        /// </summary>
        public override bool StartInitializeFromAsset(Action<bool> onEnd, out int initLoadDataCount)
        {
            Debug.Log("ClientGDBDataLoader.StartInitializeFromAsset");
            if (!base.StartInitializeFromAsset(onEnd, out initLoadDataCount))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The two keys are the same base names as the two asset paths listed in
        /// GetAllInitLoadConfigDataAssetPath.
        /// </summary>
        protected override void InitDeserializFunc4ConfigData()
        {
            this.m_deserializFuncDict["GDBGalaxyInfo"] = new Action<BytesScriptableObjectMD5, bool>(this.DeserializFunc4GDBGalaxyInfo);
            this.m_deserializFuncDict["GDBStarfieldsInfo"] = new Action<BytesScriptableObjectMD5, bool>(this.DeserializFunc4GDBStarfieldsInfo);
        }

        private void DeserializFunc4GDBGalaxyInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                // The galaxy asset holds a single GDBGalaxyInfo, unlike the starfields asset,
                // which holds a list.
                this.m_GDBGalaxyInfo = (RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(GDBGalaxyInfo), null) as GDBGalaxyInfo);
                // Each link is recorded in both directions, so a link from 5 to 9 yields the
                // entries 5: [9] and 9: [5].
                foreach (GDBLinkInfo current in this.m_GDBGalaxyInfo.LinkList)
                {
                    this.AddSolarSystemLinkInfoRecord(current.FromSolarSystemID, current.ToSolarSystemID);
                    this.AddSolarSystemLinkInfoRecord(current.ToSolarSystemID, current.FromSolarSystemID);
                }
                Debug.Log("ClientGDBDataLoader Init GDBGalaxyInfo ok");
            }
        }

        private void DeserializFunc4GDBStarfieldsInfo(BytesScriptableObjectMD5 asset, bool inThreading)
        {
            using (MemoryStream memoryStream = new MemoryStream(asset.GetBytes()))
            {
                // The starfields asset deserializes as a list; every starfield in it is indexed
                // below.
                List<GDBStarfieldsInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<GDBStarfieldsInfo>), null) as List<GDBStarfieldsInfo>;
                foreach (GDBStarfieldsInfo current in list)
                {
                    // Dictionary.Add throws on a repeated key, so each starfield id must appear
                    // only once in the asset.
                    this.m_GDBStarfieldsInfoData.Add(current.Id, current);
                    foreach (GDBStargroupInfo current2 in current.Stargroups)
                    {
                        foreach (GDBSolarSystemSimpleInfo current3 in current2.SolarSystems)
                        {
                            // A system id that appears in two stargroups or starfields makes these
                            // Add calls throw, so each system id must be unique across the whole
                            // asset.
                            this.m_GDBSolarSystemId2StarfieldData.Add(current3.Id, current);
                            this.m_GDBSolarSystemId2StargroupData.Add(current3.Id, current2);
                            this.m_GDBSolarSystemSimpleInfo.Add(current3.Id, current3);
                        }
                    }
                    // Starfield links go into the same adjacency list as the galaxy links; a link
                    // present in both assets is listed twice for each end.
                    foreach (GDBLinkInfo current4 in current.LinkList)
                    {
                        this.AddSolarSystemLinkInfoRecord(current4.FromSolarSystemID, current4.ToSolarSystemID);
                        this.AddSolarSystemLinkInfoRecord(current4.ToSolarSystemID, current4.FromSolarSystemID);
                    }
                }
                Debug.Log("ClientGDBDataLoader Init GDBStarfieldsInfoData ok");
            }
        }

        /// <summary>
        /// Only these two assets are loaded at initialization; the per-starfield solar-system lists
        /// are loaded later, on demand.
        /// </summary>
        protected override HashSet<string> GetAllInitLoadConfigDataAssetPath()
        {
            return new HashSet<string>
            {
                string.Format("{0}/GDBGalaxyInfo.asset", this.m_gameClientSetting.ConfigDataSetting.GetConfigDataAssetTargetPath()),
                string.Format("{0}/GDBStarfieldsInfo.asset", this.m_gameClientSetting.ConfigDataSetting.GetConfigDataAssetTargetPath())
            };
        }

        /// <summary>
        /// Appends to the existing list or creates one. For example, the calls (1, 2) and then (1,
        /// 3) leave 1: [2, 3]. Calling (1, 2) twice leaves [2, 2], since nothing removes
        /// duplicates.
        /// </summary>
        protected void AddSolarSystemLinkInfoRecord(int srcId, int destId)
        {
            if (this.m_GDBSolarSystemLinkListDict.TryGetValue(srcId, out List<int> list))
            {
                list.Add(destId);
                return;
            }
            list = new List<int>
            {
                destId
            };
            this.m_GDBSolarSystemLinkListDict.Add(srcId, list);
        }

        /// <summary>
        /// Returns null if the galaxy asset has not been deserialized yet.
        /// </summary>
        public GDBGalaxyInfo GetGDBGalaxyInfo()
        {
            return this.m_GDBGalaxyInfo;
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public GDBStarfieldsInfo GetGDBStarfieldsInfo(int id)
        {
            GDBStarfieldsInfo result;
            if (this.m_GDBStarfieldsInfoData.TryGetValue(id, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Resolves in three steps: the cache, then the owning starfield, then a synchronous load
        /// of that starfield's solar-system list. A cache hit returns at once without touching
        /// resources.
        /// </summary>
        public GDBSolarSystemInfo GetGDBSolarSystemInfo(int solarSystemId)
        {
            if (this.m_GDBSolarSystemsInfoData.TryGetValue(solarSystemId, out GDBSolarSystemInfo result))
            {
                return result;
            }
            GDBStarfieldsInfo gDBStarfieldsInfo = null;
            if (!this.m_GDBSolarSystemId2StarfieldData.TryGetValue(solarSystemId, out gDBStarfieldsInfo))
            {
                Debug.LogError("ClientGDBConfigDataLoader.GetGDBSolarSystemInfo failed! can not find starfield from solarSystemid = " + solarSystemId.ToString());
                return null;
            }
            // For a system in starfield 7, the path ends in GDBSolarSystemInfoList_7.asset, one
            // asset per starfield.
            string text = string.Format("{0}/GDBSolarSystemInfoList_{1}.asset", this.m_gameClientSetting.ConfigDataSetting.GetConfigDataAssetTargetPath(), gDBStarfieldsInfo.Id);
            // Blocks until the asset is loaded, so a cache miss here costs a full load on the
            // calling thread.
            UnityEngine.Object obj = ResourceManager.Instance.LoadAssetSync<UnityEngine.Object>(text, false);
            if (obj != null)
            {
                BytesScriptableObjectMD5 bytesScriptableObjectMD = obj as BytesScriptableObjectMD5;
                if (bytesScriptableObjectMD != null)
                {
                    if (bytesScriptableObjectMD.GetBytes() != null)
                    {
                        // The MD5 key is the file name without its extension, with .bin added and
                        // lowercased; for starfield 7 it is gdbsolarsysteminfolist_7.bin.
                        string key = string.Format("{0}.bin", Path.GetFileNameWithoutExtension(text)).ToLower();
                        this.m_assetMD5Dict[key] = bytesScriptableObjectMD.m_MD5;
                        using (MemoryStream memoryStream = new MemoryStream(bytesScriptableObjectMD.GetBytes()))
                        {
                            List<GDBSolarSystemInfo> list = RuntimeTypeModel.Default.Deserialize(memoryStream, null, typeof(List<GDBSolarSystemInfo>), null) as List<GDBSolarSystemInfo>;
                            // Every system in the starfield is cached, so a later request for a
                            // sibling system is a cache hit with no further load.
                            foreach (GDBSolarSystemInfo current in list)
                            {
                                // The indexer replaces an entry already in the cache, so a
                                // starfield's list can be merged here again.
                                this.m_GDBSolarSystemsInfoData[current.Id] = current;
                                if (current.Id == solarSystemId)
                                {
                                    result = current;
                                }
                            }
                            Debug.Log("ClientGDBDataLoader.GetGDBSolarSystemInfo loadAsset ok");
                        }
                        // The asset loaded but did not contain the id, even though the starfield
                        // map places the system in this starfield.
                        if (result == null)
                        {
                            Debug.LogError(string.Format("ClientGDBDataLoader.GetGDBSolarSystemInfo fail, can not find solarSystem id = {0} on starfield id = {1}", solarSystemId.ToString(), gDBStarfieldsInfo.Id.ToString()));
                        }
                    }
                    else
                    {
                        Debug.LogError("ClientGDBDataLoader.GetGDBSolarSystemInfo loadAsset successed, but asset data is not correct, path= " + text);
                    }
                }
                // The asset is unloaded once it has been handled; the deserialized records stay in
                // the cache. An asset of another type is unloaded without an error being logged,
                // and the method then returns null.
                ResourceManager.Instance.UnloadAsset(obj);
            }
            else
            {
                Debug.LogError("ClientGDBDataLoader.GetGDBSolarSystemInfo loadAsset fail, path = " + text);
            }
            // Every failure path leaves result null, so null is the only failure signal for
            // callers.
            return result;
        }

        /// <summary>
        /// Reads only the summary table, so it never triggers a load; it knows only the systems
        /// listed in the starfields asset.
        /// </summary>
        public GDBSolarSystemSimpleInfo GetGDBSolarSystemSimpleInfo(int solarSystemId)
        {
            GDBSolarSystemSimpleInfo result = null;
            if (this.m_GDBSolarSystemSimpleInfo.TryGetValue(solarSystemId, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Scans the station list one entry at a time; returns null for a null system or when no
        /// station has the id.
        /// </summary>
        public GDBSpaceStationInfo GetGDBSpaceStationInfo(GDBSolarSystemInfo solarSystemInfo, int spaceStationId)
        {
            if (solarSystemInfo == null)
            {
                return null;
            }
            foreach (GDBSpaceStationInfo current in solarSystemInfo.SpaceStations)
            {
                if (current.Id == spaceStationId)
                {
                    return current;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the stargroup that lists this system in the starfields asset, or null.
        /// </summary>
        public GDBStargroupInfo GetOwnerStargroupBySolarSystemId(int solarSystemId)
        {
            if (this.m_GDBSolarSystemId2StargroupData.TryGetValue(solarSystemId, out GDBStargroupInfo result))
            {
                return result;
            }
            return null;
        }

        public GDBStarfieldsInfo GetOwnerStarfieldBySolarSystemId(int solarSystemId)
        {
            if (this.m_GDBSolarSystemId2StarfieldData.TryGetValue(solarSystemId, out GDBStarfieldsInfo result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a caller that changes it changes the
        /// adjacency data. Returns null when a system has no links.
        /// </summary>
        public List<int> GetAllLinkedSolarSystemIdListBySolarSystemId(int srcSolarSystemId)
        {
            List<int> result;
            if (this.m_GDBSolarSystemLinkListDict.TryGetValue(srcSolarSystemId, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Returns the live dictionary, so callers see and can alter the loader's own table.
        /// </summary>
        public Dictionary<int, GDBSolarSystemSimpleInfo> GetAllGDBSolarSystemSimpleInfo()
        {
            return this.m_GDBSolarSystemSimpleInfo;
        }

        /// <summary>
        /// May load a starfield asset synchronously through GetGDBSolarSystemInfo. A result of 0
        /// means either that the source system could not be loaded or that it has no stargate to
        /// the destination.
        /// </summary>
        public int GetStargateGDBIdBetweenSolarSystem(int srcSolarsystemId, int destSolarsystemId)
        {
            GDBSolarSystemInfo gDBSolarSystemInfo = this.GetGDBSolarSystemInfo(srcSolarsystemId);
            if (gDBSolarSystemInfo == null)
            {
                return 0;
            }
            // The first stargate whose destination matches wins; the gates are not checked in the
            // other direction.
            foreach (GDBStargateInfo current in gDBSolarSystemInfo.StarGates)
            {
                if (current.DestSolarSystemId == destSolarsystemId)
                {
                    return current.Id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same search as the stargate lookup, but returns the whole gate record, and null when
        /// none matches.
        /// </summary>
        public GDBWormholeGateInfo GetWormholeGateBetweenSolarSystem(int srcSolarsystemId, int destSolarsystemId)
        {
            GDBSolarSystemInfo gDBSolarSystemInfo = this.GetGDBSolarSystemInfo(srcSolarsystemId);
            if (gDBSolarSystemInfo == null)
            {
                return null;
            }
            foreach (GDBWormholeGateInfo current in gDBSolarSystemInfo.WormholeGates)
            {
                if (current.DestSolarSystemId == destSolarsystemId)
                {
                    return current;
                }
            }
            return null;
        }
        /// <summary>
        /// Descends system, then station, then NPC, using the three ids carried in npcId. An error
        /// is logged only when the station is found but holds no matching NPC.
        /// </summary>
        public ConfigDataNpcTalkerInfo GetNpcTalkerInfoWithNpcDNId(NpcDNId npcId)
        {
            GDBSolarSystemInfo gDBSolarSystemInfo = this.GetGDBSolarSystemInfo(npcId.SolarSystemId);
            if (gDBSolarSystemInfo == null)
            {
                return null;
            }
            GDBSpaceStationInfo gDBSpaceStationInfo = null;
            using (List<GDBSpaceStationInfo>.Enumerator enumerator = gDBSolarSystemInfo.SpaceStations.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GDBSpaceStationInfo current = enumerator.Current;
                    if (current.Id == npcId.SpaceStationId)
                    {
                        gDBSpaceStationInfo = current;
                        break;
                    }
                }
            }
            if (gDBSpaceStationInfo == null)
            {
                return null;
            }
            using (List<GDBSpaceStationNpcTalkerInfo>.Enumerator enumerator2 = gDBSpaceStationInfo.NpcList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    GDBSpaceStationNpcTalkerInfo current2 = enumerator2.Current;
                    if (current2.ID == npcId.NpcId)
                    {
                        // The NPC record is converted together with its station's GrandFaction, so
                        // the result depends on the station as well as on the NPC entry.
                        return LogicBlockStationContextBase.Convert2ConfigDataNpcTalkerInfo(current2, gDBSpaceStationInfo.GrandFaction);
                    }
                }
            }
            Debug.LogError("NocDNId config error, not found in GDB info!");
            return null;
        }

        public void GetGDBSolarSystemInfoAsync(int solarSystemId, Action<GDBSolarSystemInfo> onEnd)
        {
            // This checks the cache first and invokes onEnd at once on a hit. As on the
            // synchronous path, the callback result below overwrites any cache entry with the same
            // id.
            GDBSolarSystemInfo solarSystem;
            if (this.m_GDBSolarSystemsInfoData.TryGetValue(solarSystemId, out solarSystem))
            {
                onEnd(solarSystem);
                return;
            }
            GDBStarfieldsInfo gDBStarfieldsInfo;
            // A system missing from the starfield map fails at once, and onEnd still runs before
            // the method returns.
            if (m_GDBSolarSystemId2StarfieldData.TryGetValue(solarSystemId, out gDBStarfieldsInfo) == false)
            {
                Debug.LogError("ClientGDBConfigDataLoader.GetGDBSolarSystemInfoAsync failed! can not find starfield from solarSystemid = " + solarSystemId.ToString());
                onEnd(null);
                return;
            }
            int starFieldId = gDBStarfieldsInfo.Id;
            string solarSystemResPath = string.Format("{0}/GDBSolarSystemInfoList_{1}.asset", this.m_gameClientSetting.ConfigDataSetting.GetConfigDataAssetTargetPath(), starFieldId);
            // ResourceManager invokes the callback later, when the load completes. The lambda
            // writes into the captured solarSystem, which is still null after the cache miss, so
            // it serves as the result holder.
            ResourceManager.Instance.StartLoadAssetCorutine(solarSystemResPath, (lpath, lasset) =>
            {
                if (lasset != null)
                {
                    BytesScriptableObjectMD5 bso = lasset as BytesScriptableObjectMD5;
                    if (bso != null)
                    {
                        if (bso.GetBytes() != null)
                        {
                            // Uses the same MD5 key form as the synchronous path, so both paths
                            // share one entry per starfield asset.
                            string key = string.Format("{0}.bin", Path.GetFileNameWithoutExtension(solarSystemResPath)).ToLower();
                            m_assetMD5Dict[key] = bso.m_MD5;
                            using (MemoryStream stream = new MemoryStream(bso.GetBytes()))
                            {
                                List<GDBSolarSystemInfo> solarSystemInfos = RuntimeTypeModel.Default.Deserialize(stream, null, typeof(List<GDBSolarSystemInfo>), null) as List<GDBSolarSystemInfo>;
                                // As on the synchronous path, every system in the starfield is
                                // cached, not just the requested one.
                                foreach (GDBSolarSystemInfo solarSystemInfoTmp in solarSystemInfos)
                                {
                                    m_GDBSolarSystemsInfoData[solarSystemInfoTmp.Id] = solarSystemInfoTmp;
                                    if (solarSystemInfoTmp.Id == solarSystemId)
                                    {
                                        solarSystem = solarSystemInfoTmp;
                                    }
                                }
                                Debug.Log("ClientGDBDataLoader.GetGDBSolarSystemInfoAsync loadAsset ok");
                            }
                            // Within the callback, each branch calls onEnd exactly once, either
                            // with the system or with null.
                            if (solarSystem == null)
                            {
                                Debug.LogError(string.Format("ClientGDBDataLoader.GetGDBSolarSystemInfoAsync fail, can not find solarSystem id = {0} on starfield id = {1}", solarSystemId.ToString(), starFieldId.ToString()));
                                onEnd(null);
                            }
                            else
                            {
                                onEnd(solarSystem);
                            }
                        }
                        else
                        {
                            Debug.LogError("ClientGDBDataLoader.GetGDBSolarSystemInfoAsync loadAsset successed, but asset data is not correct, path= " + lpath);
                            onEnd(null);
                        }
                    }
                    else
                    {
                        // Unlike the synchronous path, an asset of the wrong type is logged as an
                        // error here.
                        Debug.LogError("ClientGDBDataLoader.GetGDBSolarSystemInfoAsync loadAsset successed, but asset type is not correct, path= " + lpath);
                        onEnd(null);
                    }
                    // Runs after onEnd has been called, so the asset is still loaded while the
                    // callback runs.
                    ResourceManager.Instance.UnloadAsset(lasset);
                }
                else
                {
                    Debug.LogError("ClientGDBDataLoader.GetGDBSolarSystemInfoAsync loadAsset fail, path = " + lpath);
                    // A failed load still completes the request, with null, so callers are never
                    // left waiting.
                    onEnd(null);
                }
            });
        }
    }
}
