/*
 * Connects a client space ship's logic-block components to the client's global event center.
 * Initialize stores the owner ship, and PostInitialize must run after it because it reads that
 * ship. PostInitialize caches the ship's components, casting them to their client types, and then
 * runs a chain of RegEvents calls. Most callbacks just return true. A few forward the event to
 * GameClient.Instance.EventCenter or play a UI sound, and the IFF callback also adds or removes
 * the owner ship in its solar system to keep its visibility in step.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.Utils;
using UnityEngine;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    [System.Serializable]
    public partial class LogicBlockShipCompEventDispatcher
    {
        /// <summary>
        /// Component references filled by PostInitialize. Each uses an `as` cast, so a field is
        /// null when the owner returns a component that is not the matching client-side type.
        /// </summary>
        protected LogicBlockShipCompInSpaceBasicCtxClient m_lbInSpaceBasicCtx;
        protected LogicBlockShipCompFireControllClient m_lbFireControll;
        protected LogicBlockShipCompInSpaceWeaponEquipClient m_lbInSpaceWeaponEquip;
        protected LogicBlockShipCompSpaceTargetClient m_lbInSpaceTarget;
        protected LogicBlockShipCompDroneFireControllClient m_lbDroneFireControll;
        protected LogicBlockShipCompSpaceObjectClient m_lbSpaceObject;
        protected LogicBlockShipCompAOIClient m_lbAOI;
        protected LogicBlockShipCompBufContainerClient m_lbBuffContainer;
        /// <summary>
        /// These four are assigned only when the owner implements ILBInSpacePlayerShip. For other
        /// ships they keep their default null.
        /// </summary>
        protected LogicBlockShipCompPickDropBoxClient m_lbPickDropBox;
        protected LogicBlockShipCompWingShipCtrlClient m_lbWingShip;
        /// <summary>
        /// Unlike most of the fields, m_lbIFF and m_lbShipScene are typed as base classes and are
        /// stored without a cast.
        /// </summary>
        protected LogicBlockShipCompIFFBase m_lbIFF;
        protected LogicBlockShipCompInteractionMakerClient m_lbInteractionMaker;
        protected LogicBlockShipCompItemStoreClient m_lbShipItemStore;
        protected LogicBlockShipCompSceneBase m_lbShipScene;
        /// <summary>
        /// Set by Initialize. PostInitialize and CallbackForTargetEnterIFF read it.
        /// </summary>
        protected ClientSpaceShip m_ownerShip;

        /// <summary>
        /// Only records the owner and always returns true. Call it before PostInitialize, which
        /// dereferences m_ownerShip.
        /// </summary>
        public bool Initialize(ClientSpaceShip ownerShip)
        {
            m_ownerShip = ownerShip;

            return true;
        }

        public bool PostInitialize()
        {
            // `as` gives null instead of throwing when the returned component is not the client
            // subclass. A mismatch shows up later as a null field, not here.
            m_lbInSpaceBasicCtx = m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient;
            m_lbFireControll = m_ownerShip.GetLBFireControll() as LogicBlockShipCompFireControllClient;
            m_lbDroneFireControll = m_ownerShip.GetLBDroneFireControll() as LogicBlockShipCompDroneFireControllClient;
            m_lbInSpaceWeaponEquip = m_ownerShip.GetLBInSpaceWeaponEquip() as LogicBlockShipCompInSpaceWeaponEquipClient;
            m_lbInSpaceTarget = m_ownerShip.GetLBSpaceTarget() as LogicBlockShipCompSpaceTargetClient;
            m_lbSpaceObject = m_ownerShip.GetLBSpaceObject() as LogicBlockShipCompSpaceObjectClient;
            m_lbAOI = m_ownerShip.GetLBAOI() as LogicBlockShipCompAOIClient;
            m_lbBuffContainer = m_ownerShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            m_lbIFF = m_ownerShip.GetLBIFF();
            m_lbShipScene = m_ownerShip.GetLBScene();

            // Pick-drop box, wing ship, interaction maker and item store exist only on player
            // ships, so they are fetched through that interface.
            ILBInSpacePlayerShip playerShip = m_ownerShip as ILBInSpacePlayerShip;
            if (playerShip != null)
            {
                m_lbPickDropBox = playerShip.GetLBPickDropBox() as LogicBlockShipCompPickDropBoxClient;
                m_lbWingShip = playerShip.GetLBWingShipCtrl() as LogicBlockShipCompWingShipCtrlClient;
                m_lbInteractionMaker = playerShip.GetLBInteractionMaker() as LogicBlockShipCompInteractionMakerClient;
                m_lbShipItemStore = playerShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
            }

            // The && chain short-circuits. The first registration that returns false stops all
            // later ones, and PostInitialize returns false. Registrations that already succeeded
            // are not undone.
            return RegEventsForShip() &&
                   RegEventsForWeaponGroups() &&
                   RegEventsForSuperWeaponGroup() &&
                   RegEventsForEquipGroups() &&
                   RegEventsForAOI() &&
                   RegEventsForBuffContainer() &&
                   RegEventsForPickDropBox() &&
                   RegEventsForWingShip() &&
                   RegEventForIFF() &&
                   RegEventForInteractionMaker() &&
                   RegEventsForShipItemStore() &&
                   RegEventsForTacticalEquipGroup() &&
                   RegEventsForSuperEquipGroup() &&
                   RegEventsForFlagShip();
        }

        /// <summary>
        /// Invisibility and blink-interrupt notifications are accepted and return true without any
        /// further action.
        /// </summary>
        protected bool CallbackForShipEventOnInvisibleStart(IShipBasicCtx ownerShip,
                                                            object param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnInvisibleEnd(IShipBasicCtx ownerShip,
                                                          object param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnBlinkInterrupted(IShipBasicCtx ownerShip,
                                                              object param)
        {
            return true;
        }

        /// <summary>
        /// Re-broadcasts the ship's scene entry with the ship as payload. The param argument is not
        /// forwarded.
        /// </summary>
        protected bool CallbackForShipEnterScene(ISpaceObject ownerShip,
                                                 object param)
        {
            GameClient.Instance.EventCenter.SendEvent(ClientEventDefine.EVID_CLIENTSPACESHIP_ENTER_SCENE,
                                                      ownerShip);

            return true;
        }

        /// <summary>
        /// Mirror of CallbackForShipEnterScene, using the leave-scene event id. Again only the ship
        /// is passed on.
        /// </summary>
        protected bool CallbackForShipLeaveScene(ISpaceObject ownerShip,
                                                 object param)
        {
            GameClient.Instance.EventCenter.SendEvent(ClientEventDefine.EVID_CLIENTSPACESHIP_LEAVE_SCENE,
                                                      ownerShip);
            return true;
        }

        /// <summary>
        /// param carries a packed int from which both the IFF kind and an entered flag are decoded.
        /// </summary>
        protected bool CallbackForTargetEnterIFF(IInSpaceTarget target,
                                                 object param)
        {
            // Unboxing cast: a param that is not a boxed int throws here, before any event is
            // sent.
            int enterIFFParam = (int)param;

            // Listeners get the raw packed value, not the decoded kind and flag.
            GameClient.Instance.EventCenter.SendEvent(ClientEventDefine.EVID_ON_TARGET_ENTER_IFF,
                                                      target,
                                                      enterIFFParam);

            // 在这里处理高速跳跃时撞到跳跃门ShipEnterScene之前被撞飞的情况
            if (m_ownerShip != null)
            {
                // Kind and entered state both come from the same int through CommonFunction
                // helpers. Only a decoded value of exactly 1 counts as entered.
                int enterIFFKind = CommonFunction.GetIFFKindByEnterParam(enterIFFParam);
                bool isEntered = CommonFunction.GetIFFEnterdByEnterParam(enterIFFParam) == 1;
                // Only the PlayerSelf kind reaches the visibility handling. Note that it acts on
                // m_ownerShip, not on the target argument.
                if (enterIFFKind == (int)IFFKind.PlayerSelf)
                {
                    if (isEntered)
                    {
                        // The IsShow checks make these calls idempotent. A second enter while the
                        // ship is already shown, or a leave while it is hidden, is ignored rather
                        // than sent to the solar system twice.
                        if (!m_ownerShip.IsShow())
                        {
                            m_ownerShip.ParentSolarSystem.OnObjectEnter(m_ownerShip);
                        }
                    }
                    else
                    {
                        if (m_ownerShip.IsShow())
                        {
                            m_ownerShip.ParentSolarSystem.OnObjectLeave(m_ownerShip);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Lock and lose-lock notifications are accepted with no client-side handling.
        /// </summary>
        protected bool CallbackForShipEventOnLockTarget(IInSpaceTarget target,
                                                        LockTargetInfo lockTargetInfo,
                                                        object param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnLockedTargetLost(IInSpaceTarget target,
                                                              LockTargetInfo lockTargetInfo,
                                                              object param)
        {
            return true;
        }

        /// <summary>
        /// hatePoint is received but not used.
        /// </summary>
        protected bool CallbackForTargetAdd2HateList(IInSpaceTarget target,
                                                     int hatePoint,
                                                     object param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnShieldBroken(ISpaceObject target,
                                                          object param)
        {
            return true;
        }

        /// <summary>
        /// Forwards both the dead object and the original param to EVID_SPACEOBJ_DEAD, unlike the
        /// scene callbacks, which drop param.
        /// </summary>
        protected bool CallbackForShipEventOnDead(ISpaceObject target,
                                                        object param)
        {
            GameClient.Instance.EventCenter.SendEvent(ClientEventDefine.EVID_SPACEOBJ_DEAD,
                                                      target,
                                                      param);
            return true;
        }

        /// <summary>
        /// Hit and damage-over-time sync events come typed (SyncEventShipBeHitClient,
        /// SyncEventShipBufDotDamageClient) but are only acknowledged.
        /// </summary>
        protected bool CallbackForShipEventOnSyncEventHit(ISpaceObject target,
                                                          SyncEventShipBeHitClient param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnSyncEventBufDotDamage(ISpaceObject target,
                                                          SyncEventShipBufDotDamageClient param)
        {
            return true;
        }

        /// <summary>
        /// Fight-state, missile-defence and hit-by-bullet, laser and drone callbacks all return
        /// true with no other effect.
        /// </summary>
        protected bool CallbackForShipEventOnEnterFight(ISpaceObject target,
                                                        object param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnLeaveFight(ISpaceObject target,
                                                        object param)
        {
            return true;
        }

        protected bool CallbackForDefenderAttackMissile(ISpaceObject target,
                                                        object param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnHitByBullet(ISpaceObject target,
                                                         object param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnHitByLaser(ISpaceObject target,
                                                        object param)
        {
            return true;
        }

        protected bool CallbackForShipEventOnHitByDrone(ISpaceObject target,
                                                        object param)
        {
            return true;
        }

        /// <summary>
        /// The notice-changed and hide-in-target-list callbacks both raise the same
        /// EVID_ON_UPDATE_SPACE_TARGET_ENTITY. Either change therefore triggers the same
        /// target-entity refresh, and the bool param is discarded.
        /// </summary>
        protected bool CallbackForShipTargetNoticeChanged(ISpaceObject target,
                                                        bool param)
        {
            GameClient.Instance.EventCenter.SendEvent(ClientEventDefine.EVID_ON_UPDATE_SPACE_TARGET_ENTITY,
                                                      target);
            return true;
        }

        protected bool CallbackForShipHideInTargetListChanged(ISpaceObject target,
                                                        bool param)
        {
            GameClient.Instance.EventCenter.SendEvent(ClientEventDefine.EVID_ON_UPDATE_SPACE_TARGET_ENTITY,
                                                      target);
            return true;
        }

        /// <summary>
        /// Plays a UI sound by name when the super group's energy fills. The WeaponEquipProperty
        /// argument is not read.
        /// </summary>
        protected bool CallbackForSuperGroupEnergyFull(WeaponEquipProperty param)
        {
            FrameWork.AudioMan.PlayUISound("EnagyAttackPrepare");

            return true;
        }

        /// <summary>
        /// The empty-energy transition has no sound or event, only the true result.
        /// </summary>
        protected bool CallbackForSuperGroupEnergyChangeToEmpty(WeaponEquipProperty param)
        {
            return true;
        }

        /// <summary>
        /// CD reset and percent-based ammo reload are acknowledged. reloadAmmoPct is not used.
        /// </summary>
        protected bool CallbackForResetWeaponEquipGroupCD(ILBInSpaceWeaponEquip weaponEquip,
                                                   object param)
        {
            return true;
        }

        protected bool CallbackForWeaponAmmoReloadByPercent(ILBInSpaceWeaponEquip weaponEquip,
                                                   float reloadAmmoPct)
        {

            return true;
        }

        /// <summary>
        /// Movement, jump-phase, high-speed jump and orbit-module callbacks all take the
        /// space-object component and return true without acting.
        /// </summary>
        protected bool CallbackForSyncMoveState(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   object param)
        {
            return true;
        }

        protected bool CallbackForJumpPrepare(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   JumpInfo param)
        {
            return true;
        }

        protected bool CallbackForStartJumping(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   object param)
        {
            return true;
        }

        protected bool CallbackForJumpPrepareEnd(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   JumpInfo param)
        {
            return true;
        }

        protected bool CallbackForJumpEnd(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   object param)
        {
            return true;
        }

        protected bool CallbackForEnterHighSpeedJumping(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   object param)
        {
            return true;
        }

        protected bool CallbackForLeaveHighSpeedJumping(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   object param)
        {
            return true;
        }

        protected bool CallbackForMovementCompleted(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   object param)
        {
            return true;
        }

        protected bool CallbackForArroundTargetMovementModuleStartToCloseToTarget(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   object param)
        {
            return true;
        }

        protected bool CallbackForArroundTargetMovementModuleStartToArroundToTarget(LogicBlockShipCompSpaceObjectClient lbMove,
                                                   object param)
        {
            return true;
        }

        /// <summary>
        /// NPC animation effect info is received and ignored, and the callback returns true.
        /// </summary>
        protected bool CallbackForNPCShipAnimEffect(ClientSpaceShip ownerShip,
                                                    AnimEffectInfo animEffectInfo)
        {
            return true;
        }
    }
}
