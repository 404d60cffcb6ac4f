/*
 * Shows a drop box in space by instantiating its art prefab as a child of this object, and offers
 * it as a target. Targeting code registers destroy callbacks, and Release fires them before the
 * base release runs. The target size is measured from the instantiated body, so it relies on
 * InitSpaceObjectPrefab having succeeded.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Controller for a drop box floating in space. Ships target it while picking it up; those
    /// that do are told when it goes away (Release).
    /// </summary>
    public class SpaceDropBoxController : SpaceObjectControllerBase, ISpaceTargetProvider
    {
        protected CustomAction<object> m_eventOnDropBoxDestroy = new CustomAction<object>();
        protected GameObject m_dropBoxBody;

        protected override void InitSpaceObjectPrefab()
        {
            // When this returns null, m_dropBoxBody stays null, so GetTargetSize falls back to 1.
            GameObject prefab = AllocAsset<GameObject>(ClientSpaceObject.GetSpaceDropBoxArtResource());
            if (prefab == null)
            {
                Debug.LogError(string.Format("SpaceDropBoxController: drop box art {0} not exist", ClientSpaceObject.GetSpaceDropBoxArtResource()));
                return;
            }
            m_dropBoxBody = UnityEngine.Object.Instantiate<GameObject>(prefab);
            m_dropBoxBody.name = "DropBoxBody";
            // Passing false and zeroing the local pose keeps the body centred on this transform,
            // which GetTargetTransform reports.
            m_dropBoxBody.transform.SetParent(gameObject.transform, false);
            m_dropBoxBody.transform.localPosition = Vector3.zero;
            m_dropBoxBody.transform.localRotation = Quaternion.identity;
        }

        public override void Release()
        {
            // Subscribers run before base.Release, so they see the box still intact, and the box
            // itself is passed to them.
            m_eventOnDropBoxDestroy.Invoke(this);
            base.Release();
        }

        public override string DisplayNameForUI
        {
            get
            {
                if (m_displayNameForUI == null)
                {
                    m_displayNameForUI = ClientSpaceObject.GetName();
                    if (m_displayNameForUI == null)
                    {
                        // Caching an empty string rather than null stops GetName from being asked
                        // again on every read.
                        m_displayNameForUI = string.Empty;
                    }
                }
                return m_displayNameForUI;
            }
        }

        public new ClientSpaceDropBox ClientSpaceObject
        {
            // The result is null when the client object is not a drop box.
            get { return m_clientSpaceObject as ClientSpaceDropBox; }
        }

        void ISpaceTargetProvider.RegisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            m_eventOnDropBoxDestroy.AddAction(onTargetDestroy);
        }

        void ISpaceTargetProvider.UnregisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            m_eventOnDropBoxDestroy.RemoveAction(onTargetDestroy);
        }

        Transform ISpaceTargetProvider.GetTargetTransform()
        {
            return transform;
        }

        /// <summary>
        /// The largest half-extent of the box's model; 1 without one.
        /// </summary>
        float ISpaceTargetProvider.GetTargetSize()
        {
            float size = 0;
            if (m_dropBoxBody != null)
            {
                // Passing true includes inactive renderers. Renderer.bounds is a world-space box,
                // so scale counts: extents of (0.5, 2, 1) give 2.
                foreach (Renderer renderer in m_dropBoxBody.GetComponentsInChildren<Renderer>(true))
                {
                    Vector3 extents = renderer.bounds.extents;
                    size = Mathf.Max(size, Mathf.Max(extents.x, Mathf.Max(extents.y, extents.z)));
                }
            }
            // With no body or no renderers, size stays 0, so 1 is returned.
            return size > 0 ? size : 1f;
        }
    }
}
