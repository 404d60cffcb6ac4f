/*
 * Holds the bound views of the main menu bar and offers small setters that write to them: the
 * player block, the red points and counters, the button layout mode, and a process for the open or
 * close effect. Every view is found through an AutoBind path, so each path string must match the
 * prefab hierarchy exactly, and a renamed child leaves its field unbound. The class keeps no state
 * of its own beyond these references. Each setter therefore shows its effect at once, and nothing
 * is recomputed later.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The main menu panel: the player's portrait, name and level, the function buttons with their
    /// red points and counters, and the panel's open and close effect. The task wires the buttons
    /// by their field names.
    /// </summary>
    public class MenuPanelUIController : UIControllerBase
    {
        /// <summary>
        /// The member names double as state names. SetUIMode passes mode.ToString(), so
        /// WithoutMotherShip selects the state called "WithoutMotherShip" on the function button
        /// view. Renaming a member means renaming that state as well.
        /// </summary>
        public enum MenuPanelUIMode
        {
            WithMotherShip,
            WithoutMotherShip,
        }

        /// <summary>
        /// Names of the two states that GetPanelShowOrHideProcess plays on MenuStateCtrl; the root
        /// state controller must define both.
        /// </summary>
        private const string PanelOpenState = "PanelOpen";
        private const string PanelCloseState = "PanelClose";

        /// <summary>
        /// The path "." binds the panel root itself, and this controller plays the open and close
        /// states.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController MenuStateCtrl;
        /// <summary>
        /// Bound to the same FunctionButtonView object as the RectTransform below; this component
        /// switches between the mode layouts.
        /// </summary>
        [AutoBind("./FunctionButtonView", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_modeStateCtrl;
        [AutoBind("./FunctionButtonView", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_functionButtonViewTransform;

        [AutoBind("./PlayerInfo/CharacterButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CharacterButton;
        [AutoBind("./PlayerInfo/CharacterButton/HeadImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_headImage;
        [AutoBind("./PlayerInfo/ProfessionImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_professionImage;
        [AutoBind("./PlayerInfo/NameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_nameText;
        [AutoBind("./PlayerInfo/LevelText", AutoBindAttribute.InitState.NotInit)]
        public Text m_levelText;
        [AutoBind("./PlayerInfo/CharacterButton/RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_characterRedPoint;

        [AutoBind("./FunctionButtonView/ChatButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx ChatButton;
        [AutoBind("./FunctionButtonView/CommanderBagButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CommanderBagButton;
        /// <summary>
        /// The same commander bag button, under the name the function unlock uses.
        /// </summary>
        [AutoBind("./FunctionButtonView/CommanderBagButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx CommanderPacketButton;
        [AutoBind("./FunctionButtonView/WareHouseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx WareHouseButton;
        [AutoBind("./FunctionButtonView/StarMapButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx StarMapButton;
        [AutoBind("./FunctionButtonView/MailButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx MailButton;
        [AutoBind("./FunctionButtonView/TeamButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx TeamButton;
        [AutoBind("./FunctionButtonView/ActivityButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx ActivityButton;
        [AutoBind("./FunctionButtonView/GuildButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx GuildButton;
        [AutoBind("./FunctionButtonView/SettingButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx SettingButton;
        [AutoBind("./FunctionButtonView/TradeButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx TradeButton;
        [AutoBind("./FunctionButtonView/RelationButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx RelationButton;

        [AutoBind("./FunctionButtonView/MailButton/CountGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_mailCountGroup;
        [AutoBind("./FunctionButtonView/MailButton/CountGroup/CountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_mailCountText;
        [AutoBind("./FunctionButtonView/TeamButton/RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_teamRedPoint;
        [AutoBind("./FunctionButtonView/GuildButton/RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_guildRedPoint;
        [AutoBind("./FunctionButtonView/ActivityButton/RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_actionPlanRedPoint;
        [AutoBind("./FunctionButtonView/ActivityButton/CountGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_actionPlanCountGroup;
        [AutoBind("./FunctionButtonView/ActivityButton/CountGroup/CountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_actionPlanCountText;

        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }

        public void SetUIMode(MenuPanelUIMode mode)
        {
            // The layout state is picked by the enum's text, not its number, so reordering the
            // members does not change which state is shown.
            m_modeStateCtrl.SetToUIStateExtra(mode.ToString(), false, true, null);
        }

        /// <summary>
        /// The portrait, profession icon, name and level of the player; the icons come from the
        /// task's loaded resources.
        /// </summary>
        public void UpdatePlayerInfo(ProjectXPlayerContext playerCtx, Dictionary<string, Object> resDict)
        {
            // Without a player context nothing is written, so the previous portrait, icon, name
            // and level stay on screen.
            if (playerCtx == null)
            {
                return;
            }
            // Both sprites are looked up in resDict by path, so the caller must have loaded those
            // paths into it before this call.
            m_headImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, CharacterUIHelper.GetCircularIconFromAvatarId(playerCtx.m_avatarId));
            m_professionImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, NpcUIHelper.GetNpcProfessionIconResPath(playerCtx.m_profession));
            m_nameText.text = playerCtx.m_playerName;
            // The level comes from the character logic block and is shown as plain digits.
            m_levelText.text = playerCtx.GetLBCharacter().GetLevel().ToString();
        }

        /// <summary>
        /// The action plan button shows its counter when asked, else its red point, else neither.
        /// </summary>
        public void UpdateActionPlanInfo(bool showRedPoint, bool showRedCount, int count)
        {
            m_actionPlanCountGroup.SetActive(showRedCount);
            // The counter takes precedence. Traced: (true, true, 5) shows only the counter with
            // "5", (true, false, 5) shows only the red point, and (false, false, 5) shows neither.
            m_actionPlanRedPoint.SetActive(showRedPoint && !showRedCount);
            if (showRedCount)
            {
                // The text is written only while the counter is shown, so a hidden counter keeps
                // its last number.
                m_actionPlanCountText.text = count.ToString();
            }
        }

        /// <summary>
        /// The unread mail counter; hidden when there is no unread mail.
        /// </summary>
        public void UpdateMailNoticeInfo(int unreadCount)
        {
            // Traced: 3 shows the group with "3", while 0 hides the group but still writes "0"
            // into the text. A negative count also hides it.
            m_mailCountGroup.SetActive(unreadCount > 0);
            m_mailCountText.text = unreadCount.ToString();
        }

        public void SetTeamRedPoint(bool isShow)
        {
            m_teamRedPoint.SetActive(isShow);
        }

        public void SetCharacterPoint(bool isShow)
        {
            m_characterRedPoint.SetActive(isShow);
        }

        public void SetGuildRedPoint(bool isShow)
        {
            m_guildRedPoint.SetActive(isShow);
        }

        /// <summary>
        /// The panel's "PanelOpen" or "PanelClose" effect; with isImmediate it jumps to the end.
        /// </summary>
        public UIProcess GetPanelShowOrHideProcess(bool isShow, bool isImmediate)
        {
            // isShow picks the state: true plays PanelOpen and false plays PanelClose, both on the
            // panel root.
            var effectInfo = new UIPlayingEffectInfo(MenuStateCtrl, isShow ? PanelOpenState : PanelCloseState, false, isImmediate);
            // The effect is wrapped as a one-effect process, so the caller can play it and wait
            // for its end like any other UI process.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { effectInfo });
        }
    }
}
