/*
 * Builds a 16-point bell-shaped table once, before the first instance exists, and uses it as the
 * loop shake curve, interpolated over inputs in (0,1). The amplitude stays at the base value of 1.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem {
  public class JumpLoopShake : CameraLoopShakeBase {

    public static JumpLoopShake GetInstance() {
      if (m_instance == null) {
        Initialize();
        m_instance = new JumpLoopShake();
        m_instance.Init();
      }

      return m_instance;
    }

    static void Initialize() {
      float intervalLength = Mathf.PI / m_intervalCount;

      float startToCal = -0.5f * Mathf.PI;

      m_eigenPoints[0] = 0.0f;
      m_eigenPoints[m_sampleCount - 1] = 0.0f;

      for (int i = 1; i < m_intervalCount; ++i) {
        float arg = startToCal + intervalLength * i;
        // Equals exp(-tan²/2) sampled across (-π/2, π/2), so it peaks near the middle; both end
        // points are fixed to 0.
        m_eigenPoints[i] = Mathf.Sqrt(Mathf.Exp(-Mathf.Pow(Mathf.Tan(arg), 2)));
      }

    }


    static float GetDisturbByPoint(float pointValue) {
      if (pointValue <= 0 || pointValue >= 1) {
        return 0;
      }

      // Example: 0.5 gives 7.5, so the result lies halfway between points 7 and 8, each about
      // 0.99.
      float valuePos = pointValue * m_intervalCount;
      int valuePosIndex = Mathf.FloorToInt(valuePos);
      float lower = m_eigenPoints[valuePosIndex];
      float upper = m_eigenPoints[valuePosIndex + 1];

      return lower + (upper - lower) * (valuePos - valuePosIndex);

    }

    public override void Init() {
      CalcLoopShakeFunc = GetDisturbByPoint;
    }


    static readonly int m_sampleCount = 16;
    static readonly int m_intervalCount = m_sampleCount - 1;

    public static readonly float[] m_eigenPoints = new float[m_sampleCount];

    static JumpLoopShake m_instance;
  }
}
