/*
 * Sends the character's skill, chip-slot, chip-scheme and basic-property requests and handles the
 * matching acknowledgements. Each Send method logs its arguments and wraps them in a protocol
 * request. It passes the request to SendRequest with the method name as a tag and returns what
 * SendRequest returns. Each acknowledgement handler logs the result code, changes the skill, chip
 * or basic-properties logic block only when the result is 0, and then raises the matching event
 * with the server's code. Because the event comes after the logic block changes, subscribers read
 * the updated state, and they are told of failures as well.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The character's skills, chips and basic properties: the requests, the server's replies
    /// (applied to the character's logic blocks on success) and the events the character screens
    /// wait on, each with the reply's result.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Raised by OnCharSkillLearnAck with the server's result code, where 0 means success;
        /// every other event in this group follows the same rule for its own acknowledgement.
        /// </summary>
        public event Action<int> EventOnCharSkillLearnAck;

        public event Action<int> EventOnCharSkillForgetAck;

        public event Action<int> EventOnCharChipSetAck;

        public event Action<int> EventOnCharChipUnSetAck;

        public event Action<int> EventOnCharChipSchemeUnlockAck;

        public event Action<int> EventOnCharChipSchemeSwithAck;

        public event Action<int> EventOnCharBasicPropertiesAddAck;

        public event Action<int> EventOnCharBasicPropertiesClearAck;

        public bool SendCharSkillLearnReq(int skillId, int level)
        {
            Debug.Log(string.Format("SendMessage SendCharSkillLearnReq skillId: {0} level: {1}", skillId, level));
            return SendRequest(new CharSkillLearnReq { SkillId = skillId, Level = level }, "SendCharSkillLearnReq");
        }

        public bool SendCharSkillForgetReq(int skillId)
        {
            Debug.Log(string.Format("SendMessage SendCharSkillForgetReq skillId: {0}", skillId));
            return SendRequest(new CharSkillForgetReq { SkillId = skillId }, "SendCharSkillForgetReq");
        }

        /// <summary>
        /// itemStoreIndex picks the chip in the item store and slotIndex the chip slot it goes
        /// into; the local chip state changes only when OnCharChipSetAck reports success.
        /// </summary>
        public bool SendCharChipSetReq(int itemStoreIndex, int slotIndex)
        {
            Debug.Log(string.Format("SendMessage SendCharChipSetReq itemStoreIndex: {0} slotIndex: {1}", itemStoreIndex, slotIndex));
            return SendRequest(new CharChipSetReq { ItemStoreIndex = itemStoreIndex, SlotIndex = slotIndex }, "SendCharChipSetReq");
        }

        public bool SendCharChipUnSetReq(int slotIndex)
        {
            Debug.Log(string.Format("SendMessage SendCharChipUnSetReq slotIndex: {0}", slotIndex));
            return SendRequest(new CharChipUnSetReq { SlotIndex = slotIndex }, "SendCharChipUnSetReq");
        }

        /// <summary>
        /// Takes no arguments: the cost comes back in the acknowledgement as NeedTradeMoney and is
        /// charged in OnCharChipSchemeUnlockAck.
        /// </summary>
        public bool SendCharChipSchemeUnlockReq()
        {
            Debug.Log("SendMessage SendCharChipSchemeUnlockReq");
            return SendRequest(new CharChipSchemeUnlockReq(), "SendCharChipSchemeUnlockReq");
        }

        public bool SendCharChipSchemeSwithReq(int schemeIndex)
        {
            Debug.Log(string.Format("SendMessage SendCharChipSchemeSwithReq schemeIndex: {0}", schemeIndex));
            return SendRequest(new CharChipSchemeSwithReq { SchemeIndex = schemeIndex }, "SendCharChipSchemeSwithReq");
        }

        /// <summary>
        /// The two lists are matched by index: the property ids and the points spent on each.
        /// </summary>
        public bool SendCharBasicPropertiesAddReq(List<int> propertiesIdList, List<int> countList)
        {
            // Reading Count here means propertiesIdList must not be null; only the number of ids
            // is logged, not the points.
            Debug.Log(string.Format("SendMessage SendCharBasicPropertiesAddReq count: {0}", propertiesIdList.Count));
            var req = new CharBasicPropertiesAddReq();
            // Both lists are copied into the request element by element, so the caller's lists can
            // change after sending; for ids [1, 3] and counts [2, 5] the request asks for 2 points
            // on property 1 and 5 on property 3.
            req.PropertiesIdList.AddRange(propertiesIdList);
            req.CountList.AddRange(countList);
            return SendRequest(req, "SendCharBasicPropertiesAddReq");
        }

        public bool SendCharBasicPropertiesClearReq()
        {
            Debug.Log("SendMessage SendCharBasicPropertiesClearReq");
            return SendRequest(new CharBasicPropertiesClearReq(), "SendCharBasicPropertiesClearReq");
        }

        /// <summary>
        /// On success the skill is learnt at the level and its bound money cost paid.
        /// </summary>
        public void OnCharSkillLearnAck(CharSkillLearnAck ack)
        {
            Debug.Log(string.Format("OnCharSkillLearnAck result {0}", ack.Result));
            // Any non-zero result leaves the skill block untouched, and the code is still passed
            // on to the event below.
            if (ack.Result == 0)
            {
                m_lbSkill.LearnSkill(ack.SkillId, ack.Level);
            }
            EventOnCharSkillLearnAck?.Invoke(ack.Result);
        }

        public void OnCharSkillForgetAck(CharSkillForgetAck ack)
        {
            Debug.Log(string.Format("OnCharSkillForgetAck result {0}", ack.Result));
            int errCode;
            // The && short-circuits, so ForgetSkill runs only on a server success; if the local
            // block then refuses, its error code is logged, but the event still carries the
            // server's result 0.
            if (ack.Result == 0 && !m_lbSkill.ForgetSkill(ack.SkillId, out errCode))
            {
                Debug.LogError(string.Format("OnCharSkillForgetAck ForgetSkill fail skillId={0} errCode={1}", ack.SkillId, errCode));
            }
            EventOnCharSkillForgetAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// On success the chip leaves the item store and takes the slot as the server describes it.
        /// </summary>
        public void OnCharChipSetAck(CharChipSetAck ack)
        {
            Debug.Log(string.Format("OnCharChipSetAck result {0}", ack.Result));
            // A success that arrives without ChipSlotInfo changes nothing locally, yet it still
            // raises the event with 0.
            if (ack.Result == 0 && ack.ChipSlotInfo != null)
            {
                // Converts the protocol slot description into the logic block's CharChipSlotInfo,
                // carrying RandomBuf across as given.
                var chipSlotInfo = new CharChipSlotInfo
                {
                    m_index = ack.ChipSlotInfo.Index,
                    m_chipId = ack.ChipSlotInfo.ChipId,
                    m_randomBuf = ack.ChipSlotInfo.RandomBuf,
                };
                // SlotIndex and ItemStoreIndex come from the acknowledgement, not from the earlier
                // request, so the server's values decide which slot and store entry change.
                m_lbChip.ChipSet(ack.SlotIndex, ack.ItemStoreIndex, chipSlotInfo);
            }
            EventOnCharChipSetAck?.Invoke(ack.Result);
        }

        public void OnCharChipUnSetAck(CharChipUnSetAck ack)
        {
            Debug.Log(string.Format("OnCharChipUnSetAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbChip.ChipUnSet(ack.SlotIndex);
            }
            EventOnCharChipUnSetAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// On success the trade money the server names is paid and a scheme unlocked.
        /// </summary>
        public void OnCharChipSchemeUnlockAck(CharChipSchemeUnlockAck ack)
        {
            Debug.Log(string.Format("OnCharChipSchemeUnlockAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                // NeedTradeMoney is the amount the server states, not one computed on the client.
                m_lbChip.ChipSchemeUnlock(ack.NeedTradeMoney);
            }
            EventOnCharChipSchemeUnlockAck?.Invoke(ack.Result);
        }

        public void OnCharChipSchemeSwithAck(CharChipSchemeSwithAck ack)
        {
            Debug.Log(string.Format("OnCharChipSchemeSwithAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                // The scheme index is taken from the reply, so the scheme switched to is the one
                // the server confirms.
                m_lbChip.ChipSchemeSwitch(ack.SchemeIndex);
            }
            EventOnCharChipSchemeSwithAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// On success the points are spent as the server accepted them.
        /// </summary>
        public void OnCharBasicPropertiesAddAck(CharBasicPropertiesAddAck ack)
        {
            Debug.Log(string.Format("OnCharBasicPropertiesAddAck result {0}", ack.Result));
            int errCode;
            // The lists the server accepted go to AddBasicPropertiesById, which pairs them by
            // index as in the request; a local refusal is only logged.
            if (ack.Result == 0 && !m_lbBasicProperties.AddBasicPropertiesById(ack.PropertiesIdList, ack.CountList, out errCode))
            {
                Debug.LogError(string.Format("OnCharBasicPropertiesAddAck AddBasicPropertiesById fail errCode={0}", errCode));
            }
            EventOnCharBasicPropertiesAddAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// On success the points are reset (the item that pays for it is used up).
        /// </summary>
        public void OnCharBasicPropertiesClearAck(CharBasicPropertiesClearAck ack)
        {
            Debug.Log(string.Format("OnCharBasicPropertiesClearAck result {0}", ack.Result));
            int errCode;
            // The clear is applied only after a server success; if it fails locally, the failure
            // is logged and the event still fires with the server's result.
            if (ack.Result == 0 && !m_lbBasicProperties.ClearBasicProperties(out errCode))
            {
                Debug.LogError(string.Format("OnCharBasicPropertiesClearAck ClearBasicProperties fail errCode={0}", errCode));
            }
            EventOnCharBasicPropertiesClearAck?.Invoke(ack.Result);
        }
    }
}
