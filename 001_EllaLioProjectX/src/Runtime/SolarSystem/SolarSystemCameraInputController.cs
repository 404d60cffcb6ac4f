/*
 * Turns touch gestures into solar system camera moves. Drags rotate the camera and pinches change
 * its offset, each skipped while its lock is set. Any unlocked manipulation drops the camera's
 * tracked object and restarts a two-second manual-operation timer, which Tick counts down each
 * frame. Taps cast a ray from the camera and raise an event with its direction.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using TouchScript.Gestures;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem {
  public class SolarSystemCameraInputController : PrefabControllerBase {
    const float CameraOffsetSensitivityForFingerGesture = 40.0f;
    const float CameraManualOperationCountDownTime = 2f;

    float m_cameraManualOperationCountDownLeftTime;

    [AutoBind("./ManipulationGesture", AutoBindAttribute.InitState.NotInit, false)]
    public ScreenTransformGesture m_screenTransformGesture;

    [AutoBind("./ManipulationGesture", AutoBindAttribute.InitState.NotInit, false)]
    public TapGesture m_tapGesture;

    [AutoBind("CameraPlatformRoot", AutoBindAttribute.InitState.NotInit, false)]
    public SolarSystemCameraOperationController m_cameraOperationformCtrl;

    [AutoBind("CameraPlatformRoot", AutoBindAttribute.InitState.NotInit, false)]
    public SolarSystemCameraTransformController m_cameraTransformCtrl;

    /// <summary>
    /// True once the timer has run out or been cleared, meaning no manual operation happened in the
    /// last two seconds.
    /// </summary>
    public bool IsCameraManualOperationCountDown() {
      return m_cameraManualOperationCountDownLeftTime <= 0;
    }

    public void ClearCameraManualOperationCD() {
      m_cameraManualOperationCountDownLeftTime = 0f;
    }

    public void Tick() {
      if (m_cameraManualOperationCountDownLeftTime > 0) {
        m_cameraManualOperationCountDownLeftTime -= Time.deltaTime;
      }
    }

    /// <summary>
    /// The handlers are attached only here, after the gesture fields have been bound.
    /// </summary>
    protected override void OnBindFiledsCompleted() {
      base.OnBindFiledsCompleted();

      m_screenTransformGesture.Transformed += manipulationTransformedHandler;
      m_tapGesture.Tapped += manipulationTappedHandler;



    }

    void manipulationTransformedHandler(object sender, EventArgs e) {


      // Vertical drag tilts around the x axis and horizontal drag turns around the y axis; for
      // example, a delta of (30, 10) yields UpdateCameraRotation(-1, 3, 0).
      float xAngle = m_screenTransformGesture.DeltaPosition.y * 0.1f;
      float yAngle = m_screenTransformGesture.DeltaPosition.x * 0.1f;

      // Tracking is dropped if either manipulation is unlocked, even when this gesture moves
      // nothing.
      if (LockScale == false || LockRotation == false) {
        m_cameraOperationformCtrl.ClearCameraTrackObj();
      }

      if (LockRotation == false) {
        m_cameraTransformCtrl.UpdateCameraRotation(-xAngle, yAngle, 0);
        m_cameraManualOperationCountDownLeftTime = CameraManualOperationCountDownTime;
      }

      // A pinch scale of 1.05 gives an offset of 2, which is passed as -2; a scale below 1 gives a
      // positive offset.
      float offset = (m_screenTransformGesture.DeltaScale - 1f) * CameraOffsetSensitivityForFingerGesture;
      if (LockScale == false) {
        m_cameraTransformCtrl.UpdateCameraOffset(-offset, 0);
        m_cameraManualOperationCountDownLeftTime = CameraManualOperationCountDownTime;
      }
    }

    public event Action<Vector3> eventOnShipLayerDoubleClick;
    void manipulationTappedHandler(object sender, EventArgs e) {
      Debug.LogWarning("double tapped!");
      // Only the ray direction is sent, not its origin.
      var ray = m_cameraTransformCtrl.GetCamera().ScreenPointToRay(m_tapGesture.ScreenPosition);
      if (eventOnShipLayerDoubleClick != null) {
        eventOnShipLayerDoubleClick(ray.direction);
      }
    }

    public void EnableGestureInput(bool enable) {
      m_screenTransformGesture.gameObject.SetActive(enable);
    }

    bool mLockScale = false;
    public bool LockScale {
      get { return mLockScale; }
      set { mLockScale = value; }
    }

    bool mLockRotation = false;
    public bool LockRotation {
      get { return mLockRotation; }
      set { mLockRotation = value; }
    }

  }
}
