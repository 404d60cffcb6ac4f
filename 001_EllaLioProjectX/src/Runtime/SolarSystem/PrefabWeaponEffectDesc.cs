using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Holds a weapon's effect assets (bullet, hit, fire, charging) by name, and their scale.
    /// </summary>
    public class PrefabWeaponEffectDesc : PrefabResourceContainerBase
    {
        public float WeaponEffectScale = 1f;

        public GameObject BulletEffectAsset
        {
            get { return GetAsset<GameObject>("BulletEffectAsset"); }
        }

        public GameObject OnHitEffectAsset
        {
            get { return GetAsset<GameObject>("OnHitEffectAsset"); }
        }
    }
}
