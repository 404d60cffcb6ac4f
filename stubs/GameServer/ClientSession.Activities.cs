// Stand-in for the game server: activities, vitality rewards, gift packages, month card and recharge (issue 36).
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   PlayerInfoInitReq: DSPlayerActivityNtf (sent by ClientSession.Signals.cs) carries the
    ///       character's vitality, the activities played and the vitality rewards taken.
    ///   A played activity (a personal trade sold to a trader: ActivityType_PlayerTrade) adds its
    ///       ConfigDataActivityInfo.Vitality and is pushed as PlayerActivityInfoNtf.
    ///   ActivityVitalityGetRewardReq -> ActivityVitalityGetRewardAck: the reward at that place of
    ///       ConfigDataVitalityRewardInfo (-1550 for no such place) not taken yet and reached by
    ///       the vitality (-1551 otherwise); its item enters the item store, or its currency
    ///       (ConfigId as CurrencyType) is added.
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleActivities(object msg)
        {
            var character = m_store.GetCharacter(m_account);
            if (character == null)
            {
                return false;
            }
            if (msg is ActivityVitalityGetRewardReq vitalityReward)
            {
                OnActivityVitalityGetRewardReq(character, vitalityReward);
                return true;
            }
            return false;
        }

        private void FillPlayerActivityInfo(PlayerCharacter character, DSPlayerActivityNtf ntf)
        {
            ntf.Vitality = character.Vitality;
            ntf.PlayerVitalityRewardList.AddRange(character.VitalityRewardsGot);
            ntf.PlayerActivityList.AddRange(PlayedActivities(character));
        }

        private List<ProPlayerActivityInfo> PlayedActivities(PlayerCharacter character)
        {
            return character.ActivityPlayedCounts.Select(pair => new ProPlayerActivityInfo { Type = pair.Key, PlayedCount = pair.Value }).ToList();
        }

        private void OnActivityPlayed(PlayerCharacter character, ActivityType type)
        {
            var row = SignalsRows<ConfigDataActivityInfo>("ConfigDataActivityInfo.asset").Find(r => r.ActivityType == type && r.IsValid);
            if (row == null)
            {
                return;
            }
            int count;
            character.ActivityPlayedCounts.TryGetValue((int)type, out count);
            character.ActivityPlayedCounts[(int)type] = count + 1;
            character.Vitality += row.Vitality;
            character.ActivityVersion++;
            var ntf = new PlayerActivityInfoNtf { Vitality = character.Vitality, PlayerActivityList = PlayedActivities(character) };
            Send(ntf);
            m_log(string.Format("{0}: PlayerActivityInfoNtf {1} played {2}x, vitality {3}", m_name, type, count + 1, character.Vitality));
        }

        private void OnActivityVitalityGetRewardReq(PlayerCharacter character, ActivityVitalityGetRewardReq req)
        {
            var ack = new ActivityVitalityGetRewardAck { Index = req.Index };
            var rows = SignalsRows<ConfigDataVitalityRewardInfo>("ConfigDataVitalityRewardInfo.asset");
            var row = req.Index >= 0 && req.Index < rows.Count ? rows[req.Index] : null;
            if (row == null)
            {
                ack.Result = ErrorCode.ErrCodeVitalityGetRewardIndexError;
            }
            else if (character.VitalityRewardsGot.Contains(req.Index) || character.Vitality < row.NeedVitality)
            {
                ack.Result = ErrorCode.ErrCodeVitalityGetRewardIsEmpty;
            }
            else if (row.ItemType == StoreItemType.StoreItemType_Currency)
            {
                ack.UpdateCurrency = new ProCurrencyUpdateInfo { CurrencyType = row.ConfigId, ChangeValue = row.Count,
                    CurrencyNum = character.ChangeCurrency((CurrencyType)row.ConfigId, row.Count) };
            }
            else
            {
                ack.UpdateItem = character.ChangeItemCount(row.ItemType, row.ConfigId, row.Count).FirstOrDefault();
            }
            if (ack.Result == 0)
            {
                character.VitalityRewardsGot.Add(req.Index);
                character.ActivityVersion++;
            }
            m_log(string.Format("{0}: ActivityVitalityGetRewardReq reward {1} ({2} x{3} at vitality {4}) -> {5}, vitality {6}", m_name, req.Index,
                row != null ? row.ConfigId : 0, row != null ? row.Count : 0, row != null ? row.NeedVitality : 0, ack.Result, character.Vitality));
            Send(ack);
        }
    }
}
