/*
 * Fills one guild's kill/loss panel: two abbreviated bind-money totals, a bar showing the killing
 * total's share, a ratio text, and the guild's logo, name and code. OnBindFiledsCompleted builds
 * the logo at bind time by creating a prefab from the asset container under the sign-group button.
 * Init must then be called to hook the whole-item button, whose clicks raise EventOnGuildIconClick
 * with this controller. UpdateWarGuildLostItemUI expects the info and its guild info to be
 * non-null, and it makes the panel visible each time it runs.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WarGuildKillLostItemUIController : UIControllerBase
    {
        public GuildLogoController m_guildLogoUICtrl;

        [AutoBind("./RecordGroup/LossNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_lossNumberText;
        [AutoBind("./RecordGroup/KillNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_killNumberText;
        [AutoBind("./RecordGroup/GraphGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_numberText;
        [AutoBind("./RecordGroup/GraphGroup/KillBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_killBarImage;


        [AutoBind("./GuildNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildNameText;
        [AutoBind("./GuildNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildNumberText;
        [AutoBind("./SignGroupDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_signGroupButton;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemButton;

        private const string ItemAssetPath = "GuildLogoUIPrefab";

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base method runs, so the base binding step already sees the flag as
            // true.
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            var asset = this.GetAssetInContainer<GameObject>(ItemAssetPath);
            var go = UnityEngine.Object.Instantiate(asset);
            PrefabControllerCreater.CreateAllControllers(go);
            // Passing false keeps the logo's local position, rotation and scale, so it is placed
            // relative to the button rather than keeping its world placement.
            go.transform.SetParent(m_signGroupButton.transform, false);
            // Taken from the new instance after CreateAllControllers has run on it. SetLogo in the
            // update depends on this reference.
            m_guildLogoUICtrl = go.GetComponent<GuildLogoController>();
        }

        public void Init()
        {
            // The listener goes on the ButtonEx bound to the root, so a click anywhere on the
            // panel counts as an icon click.
            ItemButton.onClick.AddListener(OnGuildLogoButtonClick);
        }

        public void UpdateWarGuildLostItemUI(GuildBattleGuildKillLostStatInfo lossInfo,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            // Turns the panel back on, which undoes the hide that the group controller applies
            // when a side has no data.
            UnityUtil.SetGameObjectActive(this.gameObject, true);
            
            m_lossNumberText.text = StringFormatUtil.ConvertCountToUnitString((ulong)lossInfo.m_selfLostBindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_killNumberText.text = StringFormatUtil.ConvertCountToUnitString((ulong)lossInfo.m_killingLostBindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            // When the total is zero, the bar is set full and the division is skipped, so a zero
            // total is never divided.
            if (Math.Abs(lossInfo.m_killingLostBindMoney + lossInfo.m_selfLostBindMoney) < 1e-05)
            {
                m_killBarImage.fillAmount = 1f;
            }
            else
            {
                // Example: a killing total of 300 and a self total of 100 give 300 / 400 = 0.75,
                // so three quarters of the bar is filled.
                var killRate = (float)(lossInfo.m_killingLostBindMoney/(lossInfo.m_killingLostBindMoney + lossInfo.m_selfLostBindMoney));
                m_killBarImage.fillAmount = killRate;
            }


            // The ratio text comes from the same two totals, with GuildUIHelper doing the
            // formatting.
            m_numberText.text = GuildUIHelper.GetKill2DestoryRate(lossInfo.m_killingLostBindMoney, lossInfo.m_selfLostBindMoney);
            m_guildLogoUICtrl.SetLogo(lossInfo.m_guildInfo.m_logoInfo, resDict, false);
            m_guildNameText.text = lossInfo.m_guildInfo.m_name;
            
            // The code name is shown through GuildUIHelper's formatting, not as the raw value.
            m_guildNumberText.text = GuildUIHelper.GetGuildCodeNameShowStr(lossInfo.m_guildInfo.m_codeName);
        }

        private void OnGuildLogoButtonClick()
        {
            if (EventOnGuildIconClick != null)
            {
                EventOnGuildIconClick(this);
            }
        }

        public event Action<UIControllerBase> EventOnGuildIconClick;
    }
}
