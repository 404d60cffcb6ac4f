/*
 * Drives one row of a guild fleet position list. Init binds the row to a FleetPosition and wires
 * its three buttons. UpdateGuildFleetJobSetItemUI switches the row between a filled look and an
 * empty look from member data, and UpdateSetPositionButtons shows or hides the buttons by
 * permission. Clicks are not acted on here: they are forwarded through EventOnFleetJobSetItemClick
 * with the stored position and a flag, so the owner decides what happens. Init must run before any
 * click can report a position.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    [AutoBindFields]
    public sealed class GuildFleetJobSetItemUIController : UIControllerBase
    {
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;
        [AutoBind("./ButtonGroup/ReplaceButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ReplaceButton;
        [AutoBind("./ButtonGroup/SettingButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button SettingButton;
        [AutoBind("./ButtonGroup/DeleteButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button DeleteButton;
        [AutoBind("./PositionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PositionText;
        [AutoBind("./CharacterImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CharacterImage;

        /// <summary>
        /// Bound to the row's own root, so this one controller switches the whole prefab between
        /// the "Normal" and "Empty" states.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildFleetJobSetItemUIPrefabCommonUIStateController;

        /// <summary>
        /// Set only by Init, and every event this row raises carries it.
        /// </summary>
        private FleetPosition m_position;

        /// <summary>
        /// The bool is true for the replace and setting buttons and false for delete, so a listener
        /// cannot tell replace from setting by this event alone.
        /// </summary>
        public event Action<FleetPosition, bool> EventOnFleetJobSetItemClick;

        private int mIndex;

        public void Init(FleetPosition position)
        {
            // Listeners are added and never removed, so calling Init twice on the same row makes
            // each click raise the event twice.
            ReplaceButton.onClick.AddListener(OnItemClick);
            SettingButton.onClick.AddListener(OnItemClick);
            DeleteButton.onClick.AddListener(OnDischargePosition);

            m_position = position;
            PositionText.text = GuildUIHelper.GetGuildFleetPositionName(m_position);
        }

        public void UpdateGuildFleetJobSetItemUI(GuildFleetDetailsUITask.GuildFleetMemberDetailInfo info, Dictionary<string, UnityEngine.Object> resDic)
        {
            if (info != null)
            {
                GuildFleetJobSetItemUIPrefabCommonUIStateController.SetToUIStateExtra("Normal");
                // The sprite is looked up in resDic under the icon key built from the avatar id,
                // and this method loads nothing itself.
                CharacterImage.sprite = CommonUIUtil.GetSpriteFromCache(resDic, CharacterUIHelper.GetCircularIconFromAvatarId(info.RuntimeInfo.m_avatarId));
                NameText.text = info.RuntimeInfo.m_name;
            }
            else
            {
                // With null info only the state changes, and the sprite and name text keep
                // whatever the last filled update set.
                GuildFleetJobSetItemUIPrefabCommonUIStateController.SetToUIStateExtra("Empty");
            }
        }

        /// <summary>
        /// Each flag drives one button: canRetire drives delete, canReplace drives replace and
        /// canSet drives setting.
        /// </summary>
        public void UpdateSetPositionButtons(bool canRetire, bool canReplace, bool canSet)
        {
            UnityUtil.SetGameObjectActive(DeleteButton.gameObject, canRetire);
            UnityUtil.SetGameObjectActive(ReplaceButton.gameObject, canReplace);
            UnityUtil.SetGameObjectActive(SettingButton.gameObject, canSet);
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already on when the base completion step
            // runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        void OnItemClick()
        {
            // With no subscriber the click is dropped.
            if (EventOnFleetJobSetItemClick != null)
                EventOnFleetJobSetItemClick(m_position, true);
        }

        void OnDischargePosition()
        {
            if (EventOnFleetJobSetItemClick != null)
                EventOnFleetJobSetItemClick(m_position, false);
        }

        /// <summary>
        /// Only stored for callers, since nothing in this class reads it.
        /// </summary>
        public int Index
        {
            get
            {
                return mIndex;
            }
            set
            {
                mIndex = value;
            }
        }
    }
}
