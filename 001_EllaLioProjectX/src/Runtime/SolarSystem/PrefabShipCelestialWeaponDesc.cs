using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Sits on a ship model: where its beam at a celestial body starts.
    /// </summary>
    public class PrefabShipCelestialWeaponDesc : MonoBehaviour
    {
        public Transform m_weaponEffctStartPoint;
    }
}
