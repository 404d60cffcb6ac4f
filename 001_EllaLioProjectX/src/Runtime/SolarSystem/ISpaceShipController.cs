/*
 * Contract for a ship's presentation. It takes move-state updates, starts an explosion or sets an
 * animation parameter, and hands out its weapon and engine effect controllers. The file also holds
 * an enum of attack prompt kinds.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public interface ISpaceShipController
    {
        void UpdateShipMoveState(Vector3 location, Vector3 rotation, 
                                 double currSpeed, double currMaxSpeed, double defaultMaxSpeed, double jumpMaxSpeed,
                                 bool isJumping, bool isBooster, bool isGridChanged);
        void StartShipExplosion();

        void StartPlayShipAnimation(string animaionParamName, object animaionParamValue, bool isTrigger = false);

        IShipWeaponController GetShipWeaponController();

        IShipSuperWeaponController GetShipSuperWeaponController();

        /// <summary>
        /// Returns the concrete ShipEngineEffectController type rather than
        /// IShipEngineEffectController, unlike the two weapon getters, which return interfaces.
        /// </summary>
        ShipEngineEffectController GetShipEngineEffectController();
    }

    public enum WeaponEquipAttackPromptType
    {
        None,
        Friendly,
        Crime,
        Both
    }
}
