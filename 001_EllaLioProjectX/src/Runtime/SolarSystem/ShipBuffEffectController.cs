/*
 * Drives the visual effects of the buffs on one ship: each attached buff instance gets its own
 * ShipBuffEffect, started on attach and stopped on detach or clear. Buffs whose effect config has
 * a nonzero group id and a continue effect also join a per-group stack, so that only the newest
 * live buff in a group plays its loop effect. Attaching pauses the member below it, and detaching
 * the top member resumes the next buff still present in the ship's buff container. Init must set
 * the owner ship before any other call, because every method reaches effects and buffs through it.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using ConfigData = EllaLio.ConfigData;
using System.Collections.Generic;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipBuffEffectController : PrefabControllerBase
    {
        protected SpaceShipController m_ownerShip = null;
        /// <summary>
        /// Keyed by buff instance id, with one effect per instance; AttachShipBuff rejects a
        /// duplicate id with a warning.
        /// </summary>
        protected Dictionary<uint, ShipBuffEffect> m_buffEffctDict = new Dictionary<uint, ShipBuffEffect>();
        /// <summary>
        /// Per group id, the loop-effect stack in attach order; the last entry is the one meant to
        /// play. Entries whose buff has left the container are pruned lazily by the two Try
        /// methods.
        /// </summary>
        protected Dictionary<int, List<KeyValuePair<uint, ShipBuffEffect>>> m_groupId2BuffEffectDict = new Dictionary<int, List<KeyValuePair<uint, ShipBuffEffect>>>();
        /// <summary>
        /// Reverse lookup from instance id to group id, holding only instances that were pushed
        /// onto a group stack.
        /// </summary>
        protected Dictionary<uint, int> m_bufInsId2GroupIdDict = new Dictionary<uint, int>();

        public ShipBuffEffectController()
        {

        }

        public void Init(SpaceShipController ownerShip)
        {
            m_ownerShip = ownerShip;
        }

        /// <summary>
        /// Appends to resList the resource paths for the attach, continue and channel effects named
        /// by the buff's effect config, in that order. A missing buff config or effect config adds
        /// nothing.
        /// </summary>
        public void CollectAllDynamicResPathByBuffInfo(LBBufBase buf, List<string> resList)
        {
            ConfigData.ConfigDataBufInfo confInfo = buf.GetConfInfo();
            if (confInfo == null)
                return;

            ConfigData.ConfigDataBufEffectInfo effectConf = ConfigDataLoader.GetConfigDataBufEffectInfo(confInfo.BufEffectID);
            if (effectConf == null)
                return;

            if (!string.IsNullOrEmpty(effectConf.AttachEffect))
                m_ownerShip.GetShipEffectCtrl().CollectAllDynamicResPathByEffectName(effectConf.AttachEffect, resList);
            if (!string.IsNullOrEmpty(effectConf.ContinueEffect))
                m_ownerShip.GetShipEffectCtrl().CollectAllDynamicResPathByEffectName(effectConf.ContinueEffect, resList);
            if (!string.IsNullOrEmpty(effectConf.ChannelEffect))
                m_ownerShip.GetShipEffectCtrl().CollectAllDynamicResPathByEffectName(effectConf.ChannelEffect, resList);
        }

        public void AttachShipBuff(LBBufBase buf, SpaceShipController buffSourceShip)
        {
            if (m_buffEffctDict.ContainsKey(buf.InstanceId))
            {
                Debug.LogWarning(string.Format("AttachShipBuff: m_buffEffctDict already contains key {0}", buf.InstanceId));
                return;
            }

            int bufEffectGroupId = 0;
            // Must run before the new effect starts, so that the previous group member is already
            // paused and the group list exists for the add below; the method creates the list if
            // it is absent.
            bool isLoopEffectInGroup = TryStopLastSameGroupBufLoopEffect(buf, out bufEffectGroupId);

            ShipBuffEffect buffEffct = new ShipBuffEffect(m_ownerShip);
            buffEffct.Start(buf, buffSourceShip);
            m_buffEffctDict[buf.InstanceId] = buffEffct;

            if (isLoopEffectInGroup)
            {
                // The indexer cannot miss here, because a true result means the group's list was
                // found or created just above.
                var lst = m_groupId2BuffEffectDict[bufEffectGroupId];
                lst.Add(new KeyValuePair<uint, ShipBuffEffect>(buf.InstanceId, buffEffct));
                m_bufInsId2GroupIdDict[buf.InstanceId] = bufEffectGroupId;
            }
        }

        public void DetachShipBuff(uint bufInsId)
        {
            ShipBuffEffect buffEffct = null;
            if (m_buffEffctDict.TryGetValue(bufInsId, out buffEffct) == true)
            {
                buffEffct.Stop();
                m_buffEffctDict.Remove(bufInsId);
                // Has to run before the mapping below is removed, since it reads the group id from
                // m_bufInsId2GroupIdDict.
                TryStartLastSameGroupBufLoopEffect(bufInsId);
                if (m_bufInsId2GroupIdDict.ContainsKey(bufInsId))
                    m_bufInsId2GroupIdDict.Remove(bufInsId);
            }
            else
            {
                Debug.Log(string.Format("DetachShipBuff: not find buff insId = {0}", bufInsId));
            }
        }

        public void ClearShipBuff()
        {
            foreach (var pair in m_buffEffctDict)
            {
                if (pair.Value != null)
                    pair.Value.Stop();
            }

            m_buffEffctDict.Clear();
            m_groupId2BuffEffectDict.Clear();
            m_bufInsId2GroupIdDict.Clear();
        }

        /// <summary>
        /// Returns true only when the buff has a nonzero group and a continue effect, and outputs
        /// that group id; otherwise it returns false with the id left at 0.
        /// </summary>
        protected bool TryStopLastSameGroupBufLoopEffect(LBBufBase buf, out int bufEffectGroupId)
        {
            bufEffectGroupId = 0;
            ConfigData.ConfigDataBufInfo confInfo = buf.GetConfInfo();
            ConfigData.ConfigDataBufEffectInfo bufEffectConf = ConfigDataLoader.GetConfigDataBufEffectInfo(confInfo.BufEffectID);
            if (bufEffectConf == null)
            {
                Debug.Log(string.Format("ShipBuffEffectController::IsSameGroupLoopEffect: not bufEffectConf with bufId = {0}", buf.ConfId));
                return false;
            }

            int groupId = bufEffectConf.GroupId;
            string effectName = bufEffectConf.ContinueEffect;
            if (groupId == 0 || string.IsNullOrEmpty(effectName))
                return false;

            bufEffectGroupId = groupId;
            List<KeyValuePair<uint, ShipBuffEffect>> subEffectLst = null;
            if (m_groupId2BuffEffectDict.TryGetValue(groupId, out subEffectLst))
            {
                if(subEffectLst != null && subEffectLst.Count > 0)
                {
                    // Walks from newest to oldest, pausing the first entry whose buff is still in
                    // the container and dropping dead entries above it. For example, with [1,2,3]
                    // where buff 3 is gone and buff 2 is live, 3 is removed and 2 is paused.
                    for(int i=subEffectLst.Count - 1;i >= 0; --i)
                    {
                        var insIdAndBuffEffctPair = subEffectLst[i];
                        uint oldBufInsId = insIdAndBuffEffctPair.Key;
                        var buffEffectPair = subEffectLst[i];
                        var buffEffect = buffEffectPair.Value;
                        LBBufBase buffIns = m_ownerShip.ClientSpaceObject.GetLBBufContainer().GetBufByInstanceId(oldBufInsId);
                        if (buffIns != null)
                        {
                            buffEffect.PauseLoopEffect();
                            break;
                        }
                        else
                        {
                            subEffectLst.RemoveAt(i);
                        }
                    }
                }
            }
            else
            {
                subEffectLst = new List<KeyValuePair<uint, ShipBuffEffect>>();
                m_groupId2BuffEffectDict.Add(groupId, subEffectLst);
            }

            return true;
        }

        protected bool TryStartLastSameGroupBufLoopEffect(uint bufInsId)
        {
            int bufEffectGroupId = 0;
            if (m_bufInsId2GroupIdDict.TryGetValue(bufInsId, out bufEffectGroupId) == false)
                return false;

            List<KeyValuePair<uint, ShipBuffEffect>> subEffectLst = null;
            if (m_groupId2BuffEffectDict.TryGetValue(bufEffectGroupId, out subEffectLst) == false
                || subEffectLst == null || subEffectLst.Count == 0)
                return false;

            KeyValuePair<uint, ShipBuffEffect> bufIdAndEffectPair = subEffectLst[subEffectLst.Count - 1];
            // Only the top of the stack hands playback down. A detached buff lower in the list
            // stays as an entry until a later walk finds its buff gone from the container and
            // removes it.
            if (bufIdAndEffectPair.Key != bufInsId)
            {
                return false;
            }

            subEffectLst.Remove(bufIdAndEffectPair);
            // Uses the same newest-first walk as the pause loop, resuming the first live entry and
            // pruning dead ones. For example, with [1,2] where buff 2 is detached and buff 1 is
            // still live, 2 is removed and 1 resumes.
            for(int i = subEffectLst.Count - 1;i >= 0; --i)
            {
                uint hisBufInsId = subEffectLst[i].Key;
                var buffEffectPair = subEffectLst[i];
                ShipBuffEffect buffEfect = buffEffectPair.Value;
                LBBufBase hisBufIns = m_ownerShip.ClientSpaceObject.GetLBBufContainer().GetBufByInstanceId(hisBufInsId);
                if (hisBufIns != null)
                {
                    buffEfect.ResumeLoopEffect();
                    break;
                }
                else
                {
                    subEffectLst.RemoveAt(i);
                }
            }
            return false;
        }
    }
}
