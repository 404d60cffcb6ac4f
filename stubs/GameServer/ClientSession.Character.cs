// Stand-in for the game server: the character screens' requests on one client connection.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    public partial class ClientSession
    {
        /// <summary>
        /// ResetCharactorInfoReq -> ResetCharactorInfoAck with the character as it now stands;
        /// once it is taken, its properties section and the character enters its station
        /// (SpaceStationEnterNtf), after the sections of its base when a new faction moved it.
        /// </summary>
        private void OnResetCharactorInfoReq(ResetCharactorInfoReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var stationBefore = character != null ? character.SpaceStationId : 0;
            var ack = new ResetCharactorInfoAck { Result = m_store.ResetCharacter(m_account, req) };
            if (ack.Result == 0)
            {
                ack.PlayerName = character.Name;
                ack.GrandFaction = character.GrandFaction;
                ack.Profession = character.Profession;
                ack.Gender = character.Gender;
                ack.AvatarId = character.AvatarId;
            }
            m_log(string.Format("{0}: ResetCharactorInfoReq \"{1}\" faction {2} profession {3} avatar {4} -> {5}",
                m_name, req.PlayerName, req.GrandFaction, req.Profession, req.AvatarId, ack.Result));
            Send(ack);
            if (ack.Result != 0)
            {
                return;
            }
            // The client starts the profession's properties again on the ack (no free points); the
            // section gives it the points of the character's level.
            Send(character.BuildPropertiesNtf());
            if (character.SpaceStationId != stationBefore)
            {
                Send(character.BuildSpaceBasicNtf());
                Send(character.BuildMotherShipBasicNtf());
            }
            Send(new SpaceStationEnterNtf { SpaceStationId = character.SpaceStationId });
        }
    
        /// <summary>
        /// CharBasicPropertiesAddReq -> CharBasicPropertiesAddAck: the free points spent on the
        /// properties as asked (the client's rules), or its error code and nothing spent.
        /// </summary>
        private void OnCharBasicPropertiesAddReq(CharBasicPropertiesAddReq req)
        {
            var ack = new CharBasicPropertiesAddAck { Result = m_store.AddBasicProperties(m_account, req) };
            if (ack.Result == 0)
            {
                ack.PropertiesIdList.AddRange(req.PropertiesIdList);
                ack.CountList.AddRange(req.CountList);
            }
            var character = m_store.GetCharacter(m_account);
            m_log(string.Format("{0}: CharBasicPropertiesAddReq ids [{1}] counts [{2}] -> {3}, free points {4}",
                m_name, string.Join(",", req.PropertiesIdList), string.Join(",", req.CountList), ack.Result,
                character != null ? character.FreeBasicProperties : 0));
            Send(ack);
        }

        /// <summary>
        /// CharSkillLearnReq -> CharSkillLearnAck: the skill's level learnt and its bind money
        /// paid (AccountStore.LearnSkill), or the client's error code and nothing changed.
        /// </summary>
        private void OnCharSkillLearnReq(CharSkillLearnReq req)
        {
            var ack = new CharSkillLearnAck { Result = m_store.LearnSkill(m_account, req.SkillId, req.Level), SkillId = req.SkillId, Level = req.Level };
            var character = m_store.GetCharacter(m_account);
            m_log(string.Format("{0}: CharSkillLearnReq skill {1} level {2} -> {3}, bind money {4}",
                m_name, req.SkillId, req.Level, ack.Result, character != null ? character.BindMoney : 0));
            Send(ack);
        }

        /// <summary>
        /// DrivingAssessmentStartReq -> DrivingAssessmentStartAck, by the client's
        /// LogicBlockDrivingLicenseBase.CheckDrivingAssessmentStart: the level learnable
        /// (AccountStore.LearnSkill's checks and codes, nothing learnt), a licence skill (10001),
        /// a level of its exam quests (10002) and of the licence (10003); then the level's exam
        /// quest is taken and comes with the ack, which the client's exam strikes for.
        /// </summary>
        private void OnDrivingAssessmentStartReq(DrivingAssessmentStartReq req, DateTime now)
        {
            var ack = new DrivingAssessmentStartAck { Result = m_store.LearnSkill(m_account, req.SkillId, req.Level, false), SkillId = req.SkillId, Level = req.Level };
            var character = m_store.GetCharacter(m_account);
            var skill = ConfigDataFiles.ReadRows<ConfigDataPassiveSkillInfo>(m_settings.FindDataRoot(), "ConfigDataPassiveSkillInfo.asset", m_log).Find(r => r.ID == req.SkillId);
            var levelInfo = ack.Result != 0 ? null : ConfigDataFiles.ReadRows<ConfigDataPassiveSkillLevelInfo>(m_settings.FindDataRoot(), "ConfigDataPassiveSkillLevelInfo.asset", m_log)
                .Find(r => r.ID == skill.LevelInfoIdList[req.Level - 1]);
            var licence = levelInfo == null ? null : ConfigDataFiles.ReadRows<ConfigDataDrivingLicenseInfo>(m_settings.FindDataRoot(), "ConfigDataDrivingLicenseInfo.asset", m_log)
                .Find(r => r.ID == levelInfo.BufId);
            ConfigDataQuestInfo quest = null;
            if (ack.Result == 0 && (skill.Flag & (int)SkillFlag.IsDrivingLicense) == 0)
            {
                ack.Result = (int)CommonErrCodeEnum.DrivingLicenseSkillTypeIsIncorect;
            }
            else if (ack.Result == 0 && skill.DrivingLicenseQuestIdList.Count < req.Level)
            {
                ack.Result = (int)CommonErrCodeEnum.DrivingLicenseLevelMaxErr;
            }
            else if (ack.Result == 0 && (licence == null || licence.MaxLevel < req.Level))
            {
                ack.Result = (int)CommonErrCodeEnum.DrivingLicenseLevelOutofRange;
            }
            else if (ack.Result == 0 && QuestConfigs.TryGetValue(skill.DrivingLicenseQuestIdList[req.Level - 1], out quest))
            {
                ack.QuestInfo = StartQuest(character, quest, quest.Level, quest.DefaultFactionId, quest.QuestSceneSolarSystemId, now);
                character.DrivingExams[ack.QuestInfo.InstanceId] = new KeyValuePair<int, int>(req.SkillId, req.Level);
            }
            m_log(string.Format("{0}: DrivingAssessmentStartReq skill {1} level {2} -> {3}{4}", m_name, req.SkillId, req.Level, ack.Result,
                ack.QuestInfo != null ? string.Format(", exam quest {0}, instance {1}", ack.QuestInfo.QuestId, ack.QuestInfo.InstanceId) : ""));
            Send(ack);
        }

        /// <summary>
        /// A driving licence's exam quest completed: its licence skill reaches the exam's level
        /// (AccountStore.LearnSkill), which DrivingLicenseUpgradeNtf tells the client.
        /// </summary>
        private void PassDrivingLicenseExam(PlayerCharacter character, int questInstanceId)
        {
            KeyValuePair<int, int> exam;
            if (!character.DrivingExams.TryGetValue(questInstanceId, out exam))
            {
                return;
            }
            character.DrivingExams.Remove(questInstanceId);
            var result = m_store.LearnSkill(m_account, exam.Key, exam.Value);
            m_log(string.Format("{0}: driving licence skill {1} exam passed -> {2}{3}", m_name, exam.Key, result,
                result == 0 ? string.Format(", level {0}", exam.Value) : ""));
            if (result == 0)
            {
                Send(new DrivingLicenseUpgradeNtf { SkillId = exam.Key, Level = exam.Value });
            }
        }

        /// <summary>
        /// CharChipSchemeUnlockReq -> CharChipSchemeUnlockAck: the first locked chip scheme
        /// unlocked for its trade money (AccountStore.UnlockChipScheme), or the client's code.
        /// </summary>
        private void OnCharChipSchemeUnlockReq()
        {
            int needTradeMoney;
            var ack = new CharChipSchemeUnlockAck { Result = m_store.UnlockChipScheme(m_account, out needTradeMoney) };
            ack.NeedTradeMoney = needTradeMoney;
            var character = m_store.GetCharacter(m_account);
            m_log(string.Format("{0}: CharChipSchemeUnlockReq -> {1}, trade money {2} paid, {3} left",
                m_name, ack.Result, needTradeMoney, character != null ? character.TradeMoney : 0));
            Send(ack);
        }

        /// <summary>
        /// CharChipSchemeSwithReq -> CharChipSchemeSwithAck: an unlocked scheme other than the
        /// current one becomes current (AccountStore.SwitchChipScheme), or the client's code.
        /// </summary>
        private void OnCharChipSchemeSwithReq(CharChipSchemeSwithReq req)
        {
            var ack = new CharChipSchemeSwithAck { Result = m_store.SwitchChipScheme(m_account, req.SchemeIndex), SchemeIndex = req.SchemeIndex };
            m_log(string.Format("{0}: CharChipSchemeSwithReq scheme {1} -> {2}", m_name, req.SchemeIndex, ack.Result));
            Send(ack);
        }

        /// <summary>
        /// CharChipSetReq -> CharChipSetAck: the chip of an item store slot goes into the chip slot
        /// (AccountStore.SetChip); a chip it replaces goes back to the store, which the client
        /// learns from StoreItemUpdateNtf (it takes the set chip out of its store itself).
        /// </summary>
        private void OnCharChipSetReq(CharChipSetReq req)
        {
            var returned = new List<ProStoreItemUpdateInfo>();
            ProCharChipSlotInfo slot;
            var ack = new CharChipSetAck { Result = m_store.SetChip(m_account, req.SlotIndex, req.ItemStoreIndex, returned, out slot), SlotIndex = req.SlotIndex, ItemStoreIndex = req.ItemStoreIndex };
            ack.ChipSlotInfo = slot;
            m_log(string.Format("{0}: CharChipSetReq store slot {1} into chip slot {2} -> {3}, chip {4}",
                m_name, req.ItemStoreIndex, req.SlotIndex, ack.Result, slot != null ? slot.ChipId : 0));
            Send(ack);
            SendItemUpdates(returned);
        }

        /// <summary>
        /// CharChipUnSetReq -> CharChipUnSetAck: the slot's chip back into the item store
        /// (StoreItemUpdateNtf), or the client's code.
        /// </summary>
        private void OnCharChipUnSetReq(CharChipUnSetReq req)
        {
            var returned = new List<ProStoreItemUpdateInfo>();
            var ack = new CharChipUnSetAck { Result = m_store.UnSetChip(m_account, req.SlotIndex, returned), SlotIndex = req.SlotIndex };
            m_log(string.Format("{0}: CharChipUnSetReq chip slot {1} -> {2}", m_name, req.SlotIndex, ack.Result));
            Send(ack);
            SendItemUpdates(returned);
        }

        private void OnCharBasicPropertiesClearReq()
        {
            var ack = new CharBasicPropertiesClearAck { Result = m_store.ClearBasicProperties(m_account) };
            var character = m_store.GetCharacter(m_account);
            m_log(string.Format("{0}: CharBasicPropertiesClearReq -> {1}{2}", m_name, ack.Result,
                ack.Result == 0 ? ", free points " + character.FreeBasicProperties + ", bind money " + character.BindMoney : ""));
            Send(ack);
        }

        /// <summary>
        /// A ship destroyed in the character's fight: the kill record of the NPC ship its ship
        /// destroyed (the character the winner), or of its own ship that an NPC ship destroyed (the
        /// character the loser; the record names the lost hangar ship); kept in the kill records
        /// section and sent (KillRecordInfoNtf).
        /// </summary>
        private void AddKillRecord(PlayerCharacter character, SimSpaceShip ownShip, FlightGalaxy.NpcShip npc, bool ownShipLost, DateTime now)
        {
            var own = new ProKillRecordOpponentInfo
            {
                PlayerGameUserId = character.GameUserId,
                PlayerName = character.Name,
                Level = character.Level,
                PlayerAvatarId = character.AvatarId,
                Profession = character.Profession,
                ShipId = ownShip.GetConfInfo().ID,
            };
            var opponent = new ProKillRecordOpponentInfo { ShipId = npc.Ship.GetConfInfo().ID };
            var record = new ProKillRecordInfo
            {
                InstanceId = (ulong)character.KillRecords.Count + 1,
                WinnerInfo = ownShipLost ? opponent : own,
                LosserInfo = ownShipLost ? own : opponent,
                LostShipInstanceId = ownShipLost ? character.CurrShipInstanceId : 0,
                SolarSystemId = character.SolarSystemId,
                Time = now.Ticks,
            };
            character.KillRecords.Add(record);
            character.KillRecordVersion++;
            m_log(string.Format("{0}: KillRecordInfoNtf record {1}: ship {2} of {3} destroyed by ship {4} of {5}", m_name, record.InstanceId,
                record.LosserInfo.ShipId, ownShipLost ? character.Name : "npc monster " + npc.Monster.ID, record.WinnerInfo.ShipId, ownShipLost ? "npc monster " + npc.Monster.ID : character.Name));
            Send(new KillRecordInfoNtf { KillRecordInfo = record });
        }
    }
}
