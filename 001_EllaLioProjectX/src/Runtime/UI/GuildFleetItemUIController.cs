/*
 * A row of the fleet list that is reused from one fleet to the next. UpdateFleetInfo stores the
 * index and fleet it was given and fills the texts, and the detail button later reports that same
 * pair through EventOnDetailClick. Whether the fleet has a commander's game user id picks one of
 * two states for the commander part.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// One fleet of the guild fleet list: its name, member count and commander (name and
    /// portrait); its detail button reports the fleet with the item's index.
    /// </summary>
    public class GuildFleetItemUIController : UIControllerBase
    {
        /// <summary>
        /// Names of the commander group's states, passed as they stand to its state controller.
        /// </summary>
        private const string StateNormal = "Normal";
        private const string StateNoCommander = "Empty";

        /// <summary>
        /// Both are set by UpdateFleetInfo and read back by the click handler. m_fleetInfo stays
        /// null until the first update, so until then the button reports nothing.
        /// </summary>
        private int m_index;
        private GuildFleetSimpleInfo m_fleetInfo;

        [AutoBind("./FleetNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FleetNameText;
        [AutoBind("./MemberCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MemberCountText;
        [AutoBind("./CommanderGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CommanderStateCtrl;
        [AutoBind("./CommanderGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CommanderNameText;
        [AutoBind("./CommanderGroup/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CommanderIconImage;
        [AutoBind("./DetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button DetailButton;

        public event Action<int, GuildFleetSimpleInfo> EventOnDetailClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The listener only forwards; the index and fleet it reports come from the last
            // UpdateFleetInfo.
            DetailButton.onClick.AddListener(OnDetailButtonClick);
        }

        /// <summary>
        /// A fleet without a commander shows its commander group empty.
        /// </summary>
        public void UpdateFleetInfo(int index, GuildFleetSimpleInfo fleetInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_index = index;
            m_fleetInfo = fleetInfo;
            FleetNameText.text = GuildUIHelper.GetGuildFleetName(fleetInfo.m_fleetCustomName, fleetInfo.m_fleetSeqId);
            MemberCountText.text = fleetInfo.m_fleetMemberCount.ToString();
            // A null or empty commander id means no commander, whatever name or avatar id the info
            // carries.
            if (string.IsNullOrEmpty(fleetInfo.m_fleetCommanderGameUserId))
            {
                // Returning here leaves the commander name and icon as an earlier fleet of this
                // reused row set them.
                CommanderStateCtrl.SetToUIStateExtra(StateNoCommander, false, true);
                return;
            }
            CommanderStateCtrl.SetToUIStateExtra(StateNormal, false, true);
            CommanderNameText.text = fleetInfo.m_fleetCommanderName;
            // The portrait is taken from resDict by the circular icon of the commander's avatar
            // id, so the caller loads it into resDict first.
            CommanderIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict,
                CharacterUIHelper.GetCircularIconFromAvatarId(fleetInfo.m_fleetCommanderAvatarId));
        }

        public RectTransform GetItemRectTransform()
        {
            // Null if the transform is not a RectTransform; the fleet management panel reads its
            // position to place its popup.
            return transform as RectTransform;
        }

        private void OnDetailButtonClick()
        {
            if (EventOnDetailClick != null && m_fleetInfo != null)
            {
                EventOnDetailClick(m_index, m_fleetInfo);
            }
        }
    }
}
