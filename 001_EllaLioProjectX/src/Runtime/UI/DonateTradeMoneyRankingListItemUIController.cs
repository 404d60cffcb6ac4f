using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A row of the guild's weekly donation ranking: the place (the first three with their own
    /// badge), the player's portrait and name, and what the player gave this week.
    /// </summary>
    public class DonateTradeMoneyRankingListItemUIController : UIControllerBase
    {
        // Places up to this one show a badge of their own; the others their number.
        private const int BadgeRankMax = 3;

        [AutoBind("./RankGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RankStateCtrl;
        [AutoBind("./RankGroup/RankText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RankText;
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image PlayerIconImage;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PlayerNameText;
        [AutoBind("./CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DonateCountText;

        /// <summary>
        /// index is the row's place from 0.
        /// </summary>
        public void UpdateRankingListItemUI(int index, long donateCountCurrWeek, ProPlayerSimplestInfo player, Dictionary<string, UnityEngine.Object> resDict)
        {
            gameObject.SetActive(true);
            int rank = index + 1;
            RankStateCtrl.SetToUIStateExtra(rank <= BadgeRankMax ? "Rank" + rank : "Normal", false, true);
            RankText.text = rank.ToString();
            PlayerNameText.text = player == null ? string.Empty : CharacterUIHelper.GetPlayerFullName(player.Name, player.GuildCodeName);
            if (player != null)
            {
                PlayerIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, CharacterUIHelper.GetCircularIconFromAvatarId(player.AvatarId));
            }
            DonateCountText.text = StringFormatUtil.ConvertCountToUnitString(donateCountCurrWeek);
        }
    }
}
