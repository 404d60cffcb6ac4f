/*
 * Fills the solar-system panel for the currently selected space object and decides which action
 * buttons it offers. UpdateCurrentSelectedTargetUI is the entry point. A null target hides the
 * panel's children. Otherwise the object type and IsOutOfMinJumpRange pick one mode routine (or
 * the ship routine), and then the name, buff and debuff icons, crime flag, HUD icon, relation
 * state and guild fleet fire-focus and protect buttons are refreshed. Every mode routine sets the
 * same nine action buttons and both guild-member buttons, so no visibility carries over from the
 * previous target.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemSelectedTargetUIController : UIControllerBase
    {
        /// <summary>
        /// Written with the type of each non-null target passed to UpdateCurrentSelectedTargetUI; a
        /// null target leaves the previous value in place.
        /// </summary>
        private SpaceObjectType m_currSelectedSpaceObjectType;
        
        public CommonCaptainIconUIController m_captainIconUICtrl;
        /// <summary>
        /// This is a direct child of this object, so ShowOrHideSelectedUI toggles it along with the
        /// rest. The null-target path turns it back on by itself when the own ship is a guild
        /// flagship.
        /// </summary>
        [AutoBind("./ActiveButtons", AutoBindAttribute.InitState.NotInit)]
        public Transform m_buttonsTrans; // 主动交互按钮层
        
        /// <summary>
        /// This button and WatchToTargetButtonStateCtrl below bind to the same WatchButton object.
        /// SetWatchButtonState drives its look through that controller, while the mode routines
        /// only switch the object on or off.
        /// </summary>
        [AutoBind("./ActiveButtons/WatchButton",AutoBindAttribute.InitState.NotInit)]
        public Button WatchToTargetButton;
        [AutoBind("./ActiveButtons/WatchButton",AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController WatchToTargetButtonStateCtrl;
        [AutoBind("./ActiveButtons/JumpButton",AutoBindAttribute.InitState.NotInit)]
        public Button JumpToTargetButton;
        [AutoBind("./ActiveButtons/EnterStationButton",AutoBindAttribute.InitState.NotInit)]
        public Button EnterStationButton;
        [AutoBind("./ActiveButtons/TeleportButton",AutoBindAttribute.InitState.NotInit)]
        public Button TeleportButton;
        [AutoBind("./ActiveButtons/CloseToTargetButton",AutoBindAttribute.InitState.NotInit)]
        public Button CloseToTargetButton;
        [AutoBind("./ActiveButtons/LeaveFromTargetButton",AutoBindAttribute.InitState.NotInit)]
        public Button LeaveFromTargetButton;
        [AutoBind("./ActiveButtons/AroundToTargetButton",AutoBindAttribute.InitState.NotInit)]
        public Button AroundToTargetButton;
        [AutoBind("./ActiveButtons/GuildFleetMemberJumpToTargetButton",AutoBindAttribute.InitState.NotInit)]
        public Button GuildFleetMemberJumpToTargetButton;
        [AutoBind("./ActiveButtons/GuildFleetMemberTeleportButton",AutoBindAttribute.InitState.NotInit)]
        public Button GuildFleetMemberTeleportButton;
        [AutoBind("./ActiveButtons/GuildFleetFireFocusTargetButton",AutoBindAttribute.InitState.NotInit)]
        public Button GuildFleetFireFocusTargetButton;
        [AutoBind("./ActiveButtons/GuildFleetProtectTargetButton",AutoBindAttribute.InitState.NotInit)]
        public Button GuildFleetProtectTargetButton;
        [AutoBind("./ActiveButtons/TalkToTargetButton",AutoBindAttribute.InitState.NotInit)]
        public Button TalkToTargetButton;
        /// <summary>
        /// Lives on the Valid child of the talk button and receives Valid or NotValid from the
        /// interaction-range test in ShowShpTargetButtonModeFromTargetInfo; the inverstigate
        /// controller below works the same way.
        /// </summary>
        [AutoBind("./ActiveButtons/TalkToTargetButton/Valid",AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController TalkToTargetButtonStateCtrl;
        [AutoBind("./ActiveButtons/InverstigateTargetButton",AutoBindAttribute.InitState.NotInit)]
        public Button InverstigateTargetButton;
        [AutoBind("./ActiveButtons/InverstigateTargetButton/Valid",AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController InverstigateTargetButtonStateCtrl;
        
        /// <summary>
        /// Gets the full name built from the target name and its guild code name on every non-null
        /// update.
        /// </summary>
        [AutoBind("./TargetInfo/NameAndBuffGroup/TargetNameInfo/TargetNameGroup/TargetNameText", AutoBindAttribute.InitState.NotInit)]
        public Text TargetNameText; // 选中物名称文本
        /// <summary>
        /// The eight buff and debuff objects are each shown or hidden on every non-null update by
        /// UpdateCurrentSelectedShipBuffUIInfo, one per category and direction.
        /// </summary>
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/Buffs/AttackBuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject AttackBuffObj; // 增益-攻击(红)
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/Buffs/DefenseBuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject DefenseBuffObj; // 增益-防御(蓝)
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/Buffs/ElectricBuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject ElectricBuffObj; // 增益-电磁(紫)
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/Buffs/MoveBuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject MoveBuffObj; // 增益-速度(红蓝紫)
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/Debuffs/AttackDebuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject AttackDebuffObj; // 减益-攻击(红)
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/Debuffs/DefenseDebuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject DefenseDebuffObj; // 减益-防御(蓝)
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/Debuffs/ElectricDebuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject ElectricDebuffObj; // 减益-电磁(紫)
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/Debuffs/MoveDebuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject MoveDebuffObj; // 减益-速度(红蓝紫)
        [AutoBind("./TargetInfo/NameAndBuffGroup/BuffAndDebuff/BGImage", AutoBindAttribute.InitState.NotInit)]
        public Button BuffInfoButton; // Buff按钮
        [AutoBind("./SolarSystemShipBuffDetailInfoUIPrefabDummy", AutoBindAttribute.InitState.NotInit)]
        public Transform m_shipBuffDetailInfoTrans; // Buff详情预制Dummy
        
        /// <summary>
        /// Set to the crime state name from SolarSystemUIHelper, or to Normal when that name is
        /// null or empty.
        /// </summary>
        [AutoBind("./TargetInfo/NameAndBuffGroup/TargetNameInfo/TargetNameGroup/PVPFlag", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_shipPVPFlagCtrl; // 被选中目标犯罪旗帜的状态控制
        [AutoBind("./TargetInfo/NameAndBuffGroup/TargetNameInfo/TargetNameGroup/PVPFlag/ClickButton", AutoBindAttribute.InitState.NotInit)]
        public Button PVPFlagInfoButton; // 犯罪旗帜查看详情按钮
        [AutoBind("./TargetPVPFlagInfoDummy", AutoBindAttribute.InitState.NotInit)]
        public Transform PVPFlagInfoPanelDummy; // 被选中目标的犯罪旗数值详情
        
        /// <summary>
        /// Receives a relation state such as EnemyNpc or GuildPlayer from
        /// UpdateCurrentSelectedObjTypeState; non-ship targets get Normal.
        /// </summary>
        [AutoBind("./TargetInfo/TargetItem", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController PlayerTypeUIStateCtrl; 

        /// <summary>
        /// Gets the subscript state in SetHudIcon; it is set before the color checks on the sign
        /// controllers below.
        /// </summary>
        [AutoBind("./TargetInfo/TargetItem/TargetGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_targetGroupStateCtrl; // 选中物显示组

        /// <summary>
        /// Same TargetImage object as m_targetImage: the Image takes the sprite and this controller
        /// takes the color state, but only while the object is active.
        /// </summary>
        [AutoBind("./TargetInfo/TargetItem/TargetGroup/TargetImage", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_targetImageStateCtrl; // 选中物形状显示

        [AutoBind("./TargetInfo/TargetItem/TargetGroup/TargetImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_targetImage; // 选中物图标

        /// <summary>
        /// This and the two sign controllers below are colored in SetHudIcon only when their
        /// GameObject is activeSelf, so an inactive sign keeps whatever color state it last had.
        /// </summary>
        [AutoBind("./TargetInfo/TargetItem/TargetGroup/TeamImage-", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_teamImageSubtractionSignCtrl; // 选中物是队友的前方小图标"-"
        [AutoBind("./TargetInfo/TargetItem/TargetGroup/ShipImage=", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_teamImageequalSignCtrl; // 选中物是玩家自己的前方小图标"="
        [AutoBind("./TargetInfo/TargetItem/TargetGroup/CaptainImage+", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_teamImageAddSignCtrl; // 选中物是受雇的NPC的前方小图标"+"


        /// <summary>
        /// Looked up again on every access instead of cached, so guild checks always use the guild
        /// block of the context GameManager holds at that moment.
        /// </summary>
        private LogicBlockGuildClient LBGuild
        {
            get
            {
                return this.PlayerCtx.GetLBGuild();
            }
        }
        /// <summary>
        /// The as cast yields null, not an exception, when GameManager's context is some other
        /// type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Resets seven of the action buttons to the Normal state with no tween and without
        /// forcing. Each GetComponent call expects a CommonUIStateController on the button object
        /// itself. The talk, inverstigate and guild fleet buttons are not reset here.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            //设置到初始状态color和圆环缩放
            WatchToTargetButton.GetComponent<CommonUIStateController>().SetToUIStateExtra("Normal", false, false);
            JumpToTargetButton.GetComponent<CommonUIStateController>().SetToUIStateExtra("Normal", false, false);
            EnterStationButton.GetComponent<CommonUIStateController>().SetToUIStateExtra("Normal", false, false);
            TeleportButton.GetComponent<CommonUIStateController>().SetToUIStateExtra("Normal", false, false);
            CloseToTargetButton.GetComponent<CommonUIStateController>().SetToUIStateExtra("Normal", false, false);
            LeaveFromTargetButton.GetComponent<CommonUIStateController>().SetToUIStateExtra("Normal", false, false);
            AroundToTargetButton.GetComponent<CommonUIStateController>().SetToUIStateExtra("Normal", false, false);
            // The resets run before base.OnBindFiledsCompleted, so the base hook sees the seven
            // buttons already in Normal.
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Toggles only the direct children, not this object or deeper descendants, so this object
        /// itself stays active. Nothing in UpdateCurrentSelectedTargetUI turns the children back
        /// on. After a null target, this must be called with true before the next target can show.
        /// </summary>
        internal void ShowOrHideSelectedUI(bool isShow)
        {
            for (int i = 0; i < transform.childCount; ++i)
            {
                UnityUtil.SetGameObjectActive(transform.GetChild(i).gameObject, isShow);
            }
        }
        
        /// <summary>
        /// The mode routine decides the nine action buttons and the guild-member buttons. The
        /// fire-focus and protect buttons are decided at the end from the guild checks.
        /// dynamicResCacheDict is used only for the sprite lookup in
        /// UpdateCurrentSelectedTargetIcon.
        /// </summary>
        public void UpdateCurrentSelectedTargetUI(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Null means nothing is selected: all children are hidden first. For a guild flagship,
            // the button layer is then shown again with every button this class manages switched
            // off.
            if (targetItemUIInfo == null)
            {
                this.ShowOrHideSelectedUI(false);
                // Example: a flagship with no target gets an active ActiveButtons layer that holds
                // no visible managed button; a non-flagship keeps the layer hidden.
                if (this.PlayerCtx.SelfShip.IsGuildFlagShip())
                {
                    UnityUtil.SetGameObjectActive(m_buttonsTrans.gameObject, true);
                    ShowOtherCelestialCloseMode();
                    UnityUtil.SetGameObjectActive(this.GuildFleetFireFocusTargetButton.gameObject, false);
                    UnityUtil.SetGameObjectActive(this.GuildFleetProtectTargetButton.gameObject, false);
                }
                return;
            }

            m_currSelectedSpaceObjectType = targetItemUIInfo.SpaceObjType;

            // Ships take the distance-based ship routine with its interaction buttons; every other
            // type goes through the per-type branch chain.
            if (targetItemUIInfo.TargetTypeIsShip)
            {
                SetUIStateForShipTargetAndDistance(targetItemUIInfo);
            }
            else
            {
                SetUIStateForJumpTargetTypeAndDistance(targetItemUIInfo);
            }
            // GetPlayerFullName combines the raw target name with the guild code name from the
            // info object; the same call is used for non-ship targets.
            this.TargetNameText.text = CharacterUIHelper.GetPlayerFullName(
                targetItemUIInfo.TargetName,
                targetItemUIInfo.GetTargetGuildCodeName());
            // These two run for every non-null target, not only ships.
            UpdateCurrentSelectedShipBuffUIInfo(targetItemUIInfo);
            UpdateCurrentSelectedShipCrimeFlag(targetItemUIInfo);

            // The sprite comes from dynamicResCacheDict under the name GetUITypeIconForItemType
            // returns.
            UpdateCurrentSelectedTargetIcon(targetItemUIInfo, dynamicResCacheDict);
           
            UpdateCurrentSelectedObjTypeState(targetItemUIInfo);
            
            // Fire-focus and protect are decided after the mode routine because no mode routine
            // touches them. They depend only on the guild checks for this target.
            UpdateGuildFleetFireFocusTargetButtonState(targetItemUIInfo);
            
            UpdateGuildFleetProtectTargetButtonState(targetItemUIInfo);
        }

        /// <summary>
        /// 播放按钮点击特效
        /// </summary>
        /// <param name="button"></param>
        public void PlayButtonClickEffect(Button button)
        {
            // Buttons without a CommonUIStateController are left untouched.
            CommonUIStateController cc = button.GetComponent<CommonUIStateController>();
            if (cc != null)
            {
                // Applied without a tween and with isForce set, unlike the Normal reset in
                // OnBindFiledsCompleted, which is not forced.
                cc.SetToUIStateExtra("Click", isPlayTween: false, isForce: true);
            }
        }
        
        /// <summary>
        ///  设置观察按钮特效
        /// </summary>
        /// <param name="watched">Watched.</param>
        public void SetWatchButtonState(bool watched)
        {
            // true gives Show and false gives Normal. The state is forced and has no tween, the
            // same as the click effect.
            WatchToTargetButtonStateCtrl.SetToUIStateExtra(watched?"Show":"Normal", false, true); 
        }

        /// <summary>
        /// 刷新上方的Buff信息
        /// </summary>
        /// <param name="targetItemUIInfo"></param>
        private void UpdateCurrentSelectedShipBuffUIInfo(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo)
        {
            // Each of the four categories (attack, defense, electric, move) is checked twice, with
            // true for buff and false for debuff. An icon shows when either a real buf or an
            // equipment-effect virtual buf matches. Example: a target whose only effect is an
            // equipment-driven attack debuff shows AttackDebuffObj and hides AttackBuffObj.
            bool hasBuffAtt = targetItemUIInfo.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Attack,true)
                              ||targetItemUIInfo.IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType.ShipFightBufType_Attack,true);
            UnityUtil.SetGameObjectActive(AttackBuffObj, hasBuffAtt);

            bool hasDebuffAtt = targetItemUIInfo.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Attack,false)
                               ||targetItemUIInfo.IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType.ShipFightBufType_Attack,false);
            UnityUtil.SetGameObjectActive(AttackDebuffObj, hasDebuffAtt);

            bool hasBuffDef = targetItemUIInfo.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Defense, true)
                              || targetItemUIInfo.IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType.ShipFightBufType_Defense,true);
            UnityUtil.SetGameObjectActive(DefenseBuffObj, hasBuffDef);
            
            bool hasDebuffDef = targetItemUIInfo.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Defense, false)
                                || targetItemUIInfo.IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType.ShipFightBufType_Defense,false);
            UnityUtil.SetGameObjectActive(DefenseDebuffObj, hasDebuffDef);

            bool hasBuffElec = targetItemUIInfo.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Electric, true)
                               || targetItemUIInfo.IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType.ShipFightBufType_Electric,true);
            UnityUtil.SetGameObjectActive(ElectricBuffObj, hasBuffElec);
            
            bool hasDebuffElec = targetItemUIInfo.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Electric, false)
                                 || targetItemUIInfo.IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType.ShipFightBufType_Electric,false);
            UnityUtil.SetGameObjectActive(ElectricDebuffObj, hasDebuffElec);

            bool hasBuffMove = targetItemUIInfo.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Move, true)
                               || targetItemUIInfo.IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType.ShipFightBufType_Move,true);
            UnityUtil.SetGameObjectActive(MoveBuffObj, hasBuffMove);
            
            bool hasDebuffMove = targetItemUIInfo.IsExistBufForShipTarget(ShipFightBufType.ShipFightBufType_Move, false)
                                 || targetItemUIInfo.IsExistEquipEffectVirtualBufForShipTarget(ShipFightBufType.ShipFightBufType_Move,false);
            UnityUtil.SetGameObjectActive(MoveDebuffObj, hasDebuffMove);
        }
        
        /// <summary>
        /// 刷新上方的犯罪旗信息
        /// </summary>
        /// <param name="targetItemUIInfo"></param>
        private void UpdateCurrentSelectedShipCrimeFlag(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo)
        {
            // ShipInfo can be null (the ship routine tests for it), and the value goes to the
            // helper as is.
            string selectedShipCrimeFlagStateName = SolarSystemUIHelper.GetCrimeStateName(targetItemUIInfo.ShipInfo);
            // A null or empty name maps to Normal; the state is set without tween and not forced.
            m_shipPVPFlagCtrl.SetToUIStateExtra(string.IsNullOrEmpty(selectedShipCrimeFlagStateName)?"Normal":selectedShipCrimeFlagStateName, false, false);
        }
        
        /// <summary>
        /// 刷新当前被选中物的头像和标识
        /// </summary>
        /// <param name="targetItemUIInfo"></param>
        /// <param name="resDict"></param>
        private void UpdateCurrentSelectedTargetIcon(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo, Dictionary<string,UnityEngine.Object> resDict)
        {
            // The icon name depends on the item type. GetSpriteFromCache looks it up in the
            // dictionary passed down from UpdateCurrentSelectedTargetUI, with its third argument
            // set to true.
            string imgName = targetItemUIInfo.GetUITypeIconForItemType();
            Sprite bubbleSprite = CommonUIUtil.GetSpriteFromCache(resDict, imgName, true);
           
            string subscriptState, colorState;
            // The helper turns ship info, object type, view state, team, guild and hired-captain
            // flags into two state names: subscriptState for the group controller and colorState
            // for the image and sign controllers.
            SolarSystemUIHelper.GetHudTargetIconUIState(
                targetItemUIInfo.ShipInfo,
                targetItemUIInfo.SpaceObjType,
                targetItemUIInfo.ViewState,
                targetItemUIInfo.IsSameTeamToSelfShip,
                targetItemUIInfo.IsSameGuildToSelfShip,
                SolarSystemUIHelper.IsMyHiredCaptain(targetItemUIInfo.ShipInfo), 
                out subscriptState, out colorState);
            this.SetHudIcon(bubbleSprite,subscriptState,colorState);
        }
        /// <summary>
        /// Public, so it can be called directly with a sprite and two state names. The group state
        /// is set first and activeSelf is read afterwards. So if that state changes which children
        /// are active, the color goes to the new set. Inactive controllers are skipped rather than
        /// colored.
        /// </summary>
        public void SetHudIcon(Sprite sprite, string HudSubscriptState,string HudColorState)
        {
            m_targetImage.sprite = sprite;
            // Forced and without tween, like all four color calls below.
            m_targetGroupStateCtrl.SetToUIStateExtra(HudSubscriptState, false, true);
            if (m_targetImageStateCtrl.gameObject.activeSelf) m_targetImageStateCtrl.SetToUIStateExtra(HudColorState, false, true);
            if (m_teamImageSubtractionSignCtrl.gameObject.activeSelf) m_teamImageSubtractionSignCtrl.SetToUIStateExtra(HudColorState, false, true);
            if (m_teamImageequalSignCtrl.gameObject.activeSelf) m_teamImageequalSignCtrl.SetToUIStateExtra(HudColorState, false, true);
            if (m_teamImageAddSignCtrl.gameObject.activeSelf) m_teamImageAddSignCtrl.SetToUIStateExtra(HudColorState, false, true);
            
        }

        /// <summary>
        /// Maps a ship target to a relation state. Only player, NPC and hired-captain ships get a
        /// relation; any other type gets Normal. The checks run in this order: enemy view state,
        /// then same team, then same guild, then the diplomacy view states.
        /// </summary>
        private void UpdateCurrentSelectedObjTypeState(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo)
        {
            if (targetItemUIInfo.SpaceObjType != SpaceObjectType.SpaceObjectType_PlayerShip &&
                targetItemUIInfo.SpaceObjType != SpaceObjectType.SpaceObjectType_NpcShip && 
                targetItemUIInfo.SpaceObjType != SpaceObjectType.SpaceObjectType_HiredCaptainShip)
            {
                PlayerTypeUIStateCtrl.SetToUIStateExtra("Normal", false, false);
            }
            else
            {
                // Enemy wins over team and guild membership: an enemy hired-captain ship gives
                // EnemyNpc even if it is flagged as in the own team.
                if (targetItemUIInfo.ViewState == TargetListViewState.Enemy)
                {
                    if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_NpcShip)
                    {
                        PlayerTypeUIStateCtrl.SetToUIStateExtra("EnemyNpc", false, false);
                    }
                    else if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_HiredCaptainShip)
                    {
                        PlayerTypeUIStateCtrl.SetToUIStateExtra("EnemyNpc", false, false);
                    }
                    else
                    {
                        PlayerTypeUIStateCtrl.SetToUIStateExtra("EnemyPlayer", false, false);
                    }
                }
                else
                {
                    // Team and guild only separate hired captains from the rest. A hired captain
                    // gives TeamNpc or GuildNpc, while player ships and NPC ships both give
                    // TeamPlayer or GuildPlayer.
                    if (targetItemUIInfo.IsSameTeamToSelfShip)
                    {
                        if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_HiredCaptainShip)
                        {
                            PlayerTypeUIStateCtrl.SetToUIStateExtra("TeamNpc", false, false);
                        }
                        else
                        {
                            PlayerTypeUIStateCtrl.SetToUIStateExtra("TeamPlayer", false, false);
                        }
                    }
                    else if (targetItemUIInfo.IsSameGuildToSelfShip)
                    {
                        // Reached only when the target is not in the own team, so a target in both
                        // team and guild gets a Team state.
                        if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_HiredCaptainShip)
                        {
                            PlayerTypeUIStateCtrl.SetToUIStateExtra("GuildNpc", false, false);
                        }
                        else
                        {
                            PlayerTypeUIStateCtrl.SetToUIStateExtra("GuildPlayer", false, false);
                        }
                    }
                    else
                    {
                        // Outside team and guild, DiplomacyFriendly maps to the NeutralFriend
                        // states and DiplomacyNeutral to the Neutral states. NPC and hired-captain
                        // ships share the Npc variant.
                        if (targetItemUIInfo.ViewState == TargetListViewState.DiplomacyFriendly)
                        {
                            if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_NpcShip)
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("NeutralFriendNpc", false, false);
                            }
                            else if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_HiredCaptainShip)
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("NeutralFriendNpc", false, false);
                            }
                            else
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("NeutralFriendPlayer", false, false);
                            }
                        }
                        else if (targetItemUIInfo.ViewState == TargetListViewState.DiplomacyNeutral)
                        {
                            if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_NpcShip)
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("NeutralNpc", false, false);
                            }
                            else if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_HiredCaptainShip)
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("NeutralNpc", false, false);
                            }
                            else
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("NeutralPlayer", false, false);
                            }
                        }
                        else
                        {
                            // Any other non-enemy view state falls here. Example: a player ship
                            // with such a view state, outside team and guild, gives FriendPlayer.
                            if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_NpcShip)
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("FriendNpc", false, false);
                            }
                            else if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_HiredCaptainShip)
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("FriendNpc", false, false);
                            }
                            else
                            {
                                PlayerTypeUIStateCtrl.SetToUIStateExtra("FriendPlayer", false, false);
                            }
                        }
                    }              
                }
            }
        }

        /// <summary>
        /// Ship targets have no per-type split, only the range split inside
        /// ShowShpTargetButtonModeFromTargetInfo.
        /// </summary>
        private void SetUIStateForShipTargetAndDistance(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo)
        {         
            ShowShpTargetButtonModeFromTargetInfo(targetItemUIInfo);
                
        }

        /// <summary>
        /// Picks a mode routine from the object type, then from IsOutOfMinJumpRange: out of range
        /// gives the Far routine, otherwise Close. Types other than stargate, station, planet-like
        /// building, drop box and scene use the other-celestial pair. Example: a station out of
        /// range goes to ShowSpaceStationFarMode, which shows the jump button.
        /// </summary>
        private void SetUIStateForJumpTargetTypeAndDistance(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo)
        {
            if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_StarGate)
            {
                if (targetItemUIInfo.IsOutOfMinJumpRange())
                {
                    ShowStartgateFarMode();
                }
                else
                {
                    ShowStartgateCloseMode();
                }
            }else if(targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_SpaceStation)
            {
                if (targetItemUIInfo.IsOutOfMinJumpRange())
                {
                    ShowSpaceStationFarMode();
                }
                else
                {
                    ShowSpaceStationCloseMode();
                }
            }else if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_PlanetLikeBuilding)
            {
                if (targetItemUIInfo.IsOutOfMinJumpRange())
                {
                    ShowPlanetLikeBuildingFarMode();
                }
                else
                {
                    ShowPlanetLikeBuildingCloseMode();
                }
            }else if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_DropBox)
            {
                if (targetItemUIInfo.IsOutOfMinJumpRange())
                {
                    ShowDropBoxFarMode();
                }
                else
                {
                    ShowDropBoxCloseMode();
                }
            }else if (targetItemUIInfo.SpaceObjType == SpaceObjectType.SpaceObjectType_Scene)
            {
                if (targetItemUIInfo.IsOutOfMinJumpRange())
                {
                    ShowSceneFarMode();
                }
                else
                {
                    ShowSceneCloseMode();
                }
            }
            else
            {
                if (targetItemUIInfo.IsOutOfMinJumpRange())
                {
                    ShowOtherCelestialFarMode();
                }
                else
                {
                    ShowOtherCelestialCloseMode();
                }
            }
        }
        
        
        
        
        
        /// <summary>
        /// Shown only when isShow is true, the own ship is not a guild flagship and the guild check
        /// for the current fleet id passes. The &amp;&amp; chain stops at the first false, so the
        /// guild check runs only when the first two pass. The reason code is discarded.
        /// </summary>
        private void SetGuildFleetMemberUseStarGateButtonState(bool isShow)
        {
            int reason;
            UnityUtil.SetGameObjectActive(this.GuildFleetMemberTeleportButton.gameObject, 
                isShow && !this.PlayerCtx.SelfShip.IsGuildFlagShip() 
                && this.LBGuild.CheckForGuildFleetMembersUseStargate(this.LBGuild.GetGuildFleetId(), out reason));
        }
        
        /// <summary>
        /// Needs isShow and the guild jumping check for the current fleet; unlike the stargate
        /// button, it does not look at flagship status. Every Far routine and the out-of-range ship
        /// case pass true; every near case passes false.
        /// </summary>
        private void SetGuildFleetMemberJumpToTargetButtonState(bool isShow)
        {
            int reason;
            UnityUtil.SetGameObjectActive(this.GuildFleetMemberJumpToTargetButton.gameObject, 
                isShow && this.LBGuild.CheckForGuildFleetMembersJumping(this.LBGuild.GetGuildFleetId(), out reason));
        }
        
        
        /// <summary>
        /// Shown when the guild accepts a fire-focus request from the own ship against this target
        /// and the fleet has a member in the Navigator position. SpaceObj is cast with as, so a
        /// space object that is not an ILBSpaceTarget reaches the check as null.
        /// </summary>
        private void UpdateGuildFleetFireFocusTargetButtonState(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo)
        {
            int reason;
            UnityUtil.SetGameObjectActive(this.GuildFleetFireFocusTargetButton.gameObject,
                this.LBGuild.CheckForGuildFleetFireFocusTargetReq(this.LBGuild.GetGuildFleetId(), this.PlayerCtx.SelfShip,
                    targetItemUIInfo.SpaceObj as ILBSpaceTarget, out reason)
                && this.LBGuild.GetGuildFleetMemberByPosition(FleetPosition.FleetPosition_Navigator) != null);
        }
        
        /// <summary>
        /// Works like the fire-focus button but without the Navigator test: visibility rests on the
        /// protect check alone, and the reason code is dropped.
        /// </summary>
        private void UpdateGuildFleetProtectTargetButtonState(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo)
        {
            int reason;
            UnityUtil.SetGameObjectActive(this.GuildFleetProtectTargetButton.gameObject,
                this.LBGuild.CheckForGuildFleetProtectTargetReq(this.LBGuild.GetGuildFleetId(), this.PlayerCtx.SelfShip,
                    targetItemUIInfo.SpaceObj as ILBSpaceTarget, out reason));
        }
        
        
        
        
        
        
        
        
        
        

        /// <summary>
        /// 设置距离是近距离的其他物体时的UI状态
        /// </summary>
        private void ShowOtherCelestialCloseMode()
        {
            // Hides every managed action button. This routine also serves the null-target flagship
            // case in UpdateCurrentSelectedTargetUI.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject,false);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject,false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject,false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject,false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject,false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject,false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject,false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject,false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject,false);
            // Both calls pass false, so the guild-member buttons are hidden without running their
            // guild checks.
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(false);
            
        }

        /// <summary>
        /// 设置距离是远距离的其他物体时的UI状态
        /// </summary>
        private void ShowOtherCelestialFarMode()
        {
            // Jump is the only plain action button shown; the guild-member jump button also
            // appears if its check passes.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, true);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(true);
        }

        /// <summary>
        /// 设置距离是近距离的空间站时的UI状态
        /// </summary>
        private void ShowSpaceStationCloseMode()
        {
            // Near a station, CloseToTarget, LeaveFromTarget and AroundToTarget show along with
            // Enter Station.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            
            // Enter Station is the only button in the station routines that depends on the own
            // ship: a guild flagship does not see it in either station mode.
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, !this.PlayerCtx.SelfShip.IsGuildFlagShip());
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, true);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(false);
        }

        /// <summary>
        /// 设置距离是远距离的空间站时的UI状态
        /// </summary>
        private void ShowSpaceStationFarMode()
        {
            // Far from a station, Jump and Enter Station are offered, with Enter Station under the
            // same flagship rule as the near mode.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);

            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, !this.PlayerCtx.SelfShip.IsGuildFlagShip());
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(true);
        }

        /// <summary>
        /// 设置距离是远距离的类行星建筑时的UI状态
        /// </summary>
        private void ShowPlanetLikeBuildingFarMode()
        {
            // Unlike a station, a planet-like building offers only Jump when far; Enter Station
            // stays hidden.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, true);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(true);
        }

        /// <summary>
        /// 设置距离是近距离的类行星建筑时的UI状态
        /// </summary>
        private void ShowPlanetLikeBuildingCloseMode()
        {
            // Near a planet-like building no managed button is shown at all; the result matches
            // ShowOtherCelestialCloseMode.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(false);
        }

        /// <summary>
        /// 设置距离是远距离的场景时的UI状态
        /// </summary>
        private void ShowSceneFarMode()
        {
            // Scene routines match the other-celestial pair: far shows only Jump and the
            // guild-member jump button, and near shows nothing.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, true);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(true);
        }

        /// <summary>
        /// 设置距离是近距离的场景时的UI状态
        /// </summary>
        private void ShowSceneCloseMode()
        {
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, false);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(false);
        }

        /// <summary>
        /// 设置距离是近距离的星门时的UI状态
        /// </summary>
        private void ShowStartgateCloseMode()
        {
            // Near a stargate, Teleport shows unless the own ship is a guild flagship, along with
            // CloseToTarget, LeaveFromTarget and AroundToTarget. This is the only routine that
            // passes true to SetGuildFleetMemberUseStarGateButtonState.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, !this.PlayerCtx.SelfShip.IsGuildFlagShip());
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, true);
            this.SetGuildFleetMemberUseStarGateButtonState(true);
            this.SetGuildFleetMemberJumpToTargetButtonState(false);
        }

        /// <summary>
        /// 设置距离是远距离的星门时的UI状态
        /// </summary>
        private void ShowStartgateFarMode()
        {
            // Far from a stargate, both Teleport and Jump can show. Teleport keeps the flagship
            // rule of the near mode, while the fleet stargate button is hidden.
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, !this.PlayerCtx.SelfShip.IsGuildFlagShip());
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, true);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(true);
        }

        /// <summary>
        /// 设置距近距离的空间Buff时的UI状态
        /// </summary>
        private void ShowDropBoxCloseMode()
        {
            // A drop box nearby offers Watch, CloseToTarget, LeaveFromTarget and AroundToTarget.
            // Drop boxes are the only non-ship type whose routines show Watch, in both near and
            // far mode.
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, true);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(false);
        }

        /// <summary>
        /// 设置距离是远距离的空间Buff时的UI状态
        /// </summary>
        private void ShowDropBoxFarMode()
        {
            // Far from a drop box, Watch and Jump show.
            UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
            UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
            
            UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, true);
            UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, true);
            this.SetGuildFleetMemberUseStarGateButtonState(false);
            this.SetGuildFleetMemberJumpToTargetButtonState(true);
        }
        

        /// <summary>
        /// 根据目标信息调整应该显示的主动按钮
        /// </summary>
        /// <param name="targetItemUIInfo"></param>
        private void ShowShpTargetButtonModeFromTargetInfo(SolarSystemUITask.TargetItemUIInfo targetItemUIInfo)
        {
            // For ship targets, out of range gives Watch and Jump plus the guild-member jump
            // button. Within range gives Watch, CloseToTarget, LeaveFromTarget and AroundToTarget,
            // and Talk or Inverstigate is chosen from the target's interaction type.
            if (targetItemUIInfo.IsOutOfMinJumpRange())
            {
                UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
                UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
                UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, false);
                UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, false);
                UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, false);
                UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
            
                // Watch shows for ships at any distance, while Inverstigate is hidden on this
                // branch whatever the interaction type.
                UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, true);
                UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
                UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, true);
                this.SetGuildFleetMemberUseStarGateButtonState(false);
                this.SetGuildFleetMemberJumpToTargetButtonState(true);
            }
            else
            {
                // The fixed buttons are set first and the interaction buttons after, so the early
                // return for missing ShipInfo still leaves every button set.
                UnityUtil.SetGameObjectActive(JumpToTargetButton.gameObject, false);
                UnityUtil.SetGameObjectActive(EnterStationButton.gameObject, false);
                UnityUtil.SetGameObjectActive(TeleportButton.gameObject, false);
                
                UnityUtil.SetGameObjectActive(WatchToTargetButton.gameObject, true);
                UnityUtil.SetGameObjectActive(CloseToTargetButton.gameObject, true);
                UnityUtil.SetGameObjectActive(LeaveFromTargetButton.gameObject, true);
                UnityUtil.SetGameObjectActive(AroundToTargetButton.gameObject, true);
                this.SetGuildFleetMemberUseStarGateButtonState(false);
                this.SetGuildFleetMemberJumpToTargetButtonState(false);
                
                // A ship without ShipInfo has no interaction to read. Both interaction buttons are
                // hidden and the method returns before the player-ship override.
                ILBInSpaceShip ilbInSpaceShip = targetItemUIInfo.ShipInfo;
                if (ilbInSpaceShip == null)
                {
                    UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
                    UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
                    return;
                }

                // Every case sets both Talk and Inverstigate, so neither keeps a value from the
                // previous target.
                switch (ilbInSpaceShip.GetLBInteraction().GetInteractionType())
                {
                    // For talk cases the talk button shows, and its Valid child reads Valid inside
                    // interaction range and NotValid outside; the button stays visible either way.
                    case SceneInteractionType.NpcTalk:
                    case SceneInteractionType.InverstigateTalk:
                      
                        UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, true);
                        UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
                        TalkToTargetButtonStateCtrl.SetToUIStateExtra(targetItemUIInfo.IsOnInteractionRange()? "Valid": "NotValid", false, false);
                        break;
                    // Teleport, jump and investigate interactions all use the Inverstigate button
                    // with the same range-based Valid state.
                    case SceneInteractionType.Teleport:
                    case SceneInteractionType.Jump:
                    case SceneInteractionType.Inverstigate:
                        UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, true);
                        UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
                        InverstigateTargetButtonStateCtrl.SetToUIStateExtra(targetItemUIInfo.IsOnInteractionRange()? "Valid": "NotValid", false, false);
                        break;
                    // Tunnel interactions are offered to any own ship that is not a guild
                    // flagship. A null SelfShip counts as not a flagship, so it shows the button.
                    // A flagship gets neither interaction button.
                    case SceneInteractionType.UseFlagShipTeleportTunnel:
                    case SceneInteractionType.UseTeleportTunnel:
                        bool isGuildFlagShip = PlayerCtx.SelfShip != null && PlayerCtx.SelfShip.IsGuildFlagShip();
                        if (!isGuildFlagShip)
                        {
                            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, true);
                            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
                            InverstigateTargetButtonStateCtrl.SetToUIStateExtra(targetItemUIInfo.IsOnInteractionRange()? "Valid": "NotValid", false, false);
                        }
                        else
                        {
                            UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
                            UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
                        }
                        break;
                    // Any other interaction type hides both buttons.
                    default:
                        UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, false);
                        UnityUtil.SetGameObjectActive(InverstigateTargetButton.gameObject, false);
                        break;
                }

                // Runs after the switch and only adds: a player ship always ends with Talk
                // visible, even when the switch hid it. Its Valid state is not set here, so
                // outside the talk cases that controller keeps its previous state. Example: a
                // player ship with a Teleport interaction ends with both Inverstigate and Talk
                // visible.
                if (ilbInSpaceShip.IsPlayerShip()) //玩家一直显示交互按钮
                {
                    UnityUtil.SetGameObjectActive(TalkToTargetButton.gameObject, true);
                }
                
            }
        }
    }
}
