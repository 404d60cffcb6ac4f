/*
 * Drives the teleport effect prefab through its Animator. Fade in sets the animator bool
 * "isTeleport" to true, and fade out sets it to false. Reset turns the animator's parent object
 * off and then on again.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemTeleport3DController : UIControllerBase
    {
        /// <summary>
        /// These fields are filled from paths relative to the controller root before
        /// OnBindFiledsCompleted runs.
        /// </summary>
        [AutoBind("./AnimControl", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TeleportPrefabObject;

        [AutoBind("./AnimControl/Teleport_Camera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera TeleportCamera;

        private Animator m_TeleportAnimator;

        private const float PeriodTime = 3f;

        protected override void OnBindFiledsCompleted()
        {
            // Caches the first Animator found under the prefab. This is null if there is none, and
            // Reset then does nothing.
            m_TeleportAnimator = TeleportPrefabObject.GetComponentInChildren<Animator>();
        }

        public void Reset()
        {
            if (m_TeleportAnimator != null)
            {
                // Deactivating and then reactivating the parent disables and re-enables the
                // Animator, which in Unity restarts it from its default state.
                m_TeleportAnimator.gameObject.transform.parent.gameObject.SetActive(false);
                m_TeleportAnimator.gameObject.transform.parent.gameObject.SetActive(true);
            }
        }

        public void PlayFadeIn()
        {
            // The animator is looked up again on each call instead of relying on the cached one.
            m_TeleportAnimator = TeleportPrefabObject.GetComponentInChildren<Animator>();
            m_TeleportAnimator.SetBool("isTeleport", true);
        }

        public void StopFadeIn()
        {
        }

        public void PlayFadeOut()
        {
            SetPrefabPosition();
            m_TeleportAnimator = TeleportPrefabObject.GetComponentInChildren<Animator>();
            m_TeleportAnimator.SetBool("isTeleport", false);
        }

        public void StopFadeOut()
        {
        }

        public void PlayTeleportAnim()
        {
        }

        protected void SetPrefabPosition()
        {
        }

        public void StopTelportAnim()
        {
        }
    }
}
