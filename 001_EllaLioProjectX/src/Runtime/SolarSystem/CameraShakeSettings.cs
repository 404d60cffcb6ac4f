/*
 * Asset holding an array of shake parameters, plus a default resource path for it.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem {

  [System.Serializable]
  public class CameraShakeSettings : ScriptableObject {
    [SerializeField]
    public ShakeParams[] m_shakeParamsArray;

    public static string m_defaultClientPrefPath = "Assets/GameProject/Resources/ShakeParamsConfig";

  }
}
