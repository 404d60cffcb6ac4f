/*
 * Contracts for ship visual effects. One starts an explosion. The other updates the engine effect
 * and trail from speeds and jump or combat flags, or shuts off every engine effect.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public interface IShipExplosionEffectController
    {
        void StartShipExplosionEffect();
    }

    public interface IShipEngineEffectController
    {
        void UpdateEngineEffect(double currSpeed, double currMaxSpeed, double defaultMaxSpeed, double jumpMaxSpeed, bool isJumping, bool isOnFight);
        void UpdateShipTrail(double currSpeed, bool isJumping);
        void CloseAllEngineEffect();
    }
}
