/*
 * Provides one shared booster shake with a time-to-amplitude curve: it ramps up over half a
 * second, holds, then ramps down. Its amplitude is read once from camera shake config entry 4.
 */
using UnityEngine;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.SolarSystem {
  public class BoosterLoopShake : CameraLoopShakeBase {

    public static BoosterLoopShake GetInstance() {
      if (m_instance == null) {
        m_instance = new BoosterLoopShake();
        m_instance.Init();
      }

      return m_instance;
    }

    /// <summary>
    /// Example: t=0.25 gives 0.5, t=2 gives 1 and t=3.5 gives 0.5; from t=4 on the result is 0.
    /// </summary>
    private float CalcT2A(float t) {
      if (t <= 0.5f) {
        return t * 2.0f;
      } else if (t <= 0.5f + 2.5f) {
        return 1.0f;

      } else if (t <= 1.0f + 2.5f + 0.5f) {
        return (4.0f - t);
      } else {
        return 0.0f;
      }

    }

    public override void Init() {
      CalcLoopShakeFunc = CalcT2A;
      var config = ConfigDataLoader.GetConfigDataCameraShakeSourceTypeInfo(4);
      m_ambitude = config.Params[0].Disturb;
    }

    public override float GetAmbitude() {
      return m_ambitude;
    }

    float m_ambitude;
    static BoosterLoopShake m_instance;

  }
}
