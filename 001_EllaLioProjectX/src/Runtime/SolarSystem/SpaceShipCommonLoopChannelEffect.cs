/*
 * Keeps each object of a looping ship effect pointed at the ship's target and stretched to reach
 * it. Every update turns the object to face the target and sets its local z scale so its world z
 * scale equals the distance. Starting the effect already runs one update with zero time.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A looping effect that links the ship to its target: its objects stay turned to the target
    /// and stretch to reach it along their forward axis.
    /// </summary>
    public class SpaceShipCommonLoopChannelEffect : SpaceShipCommonLoopEffect
    {
        public SpaceShipCommonLoopChannelEffect(SpaceShipController ownerShip) : base(ownerShip)
        {
        }

        protected override void UpdateEffect(float deltaTime)
        {
            Transform targetTransform = m_target != null ? m_target.GetTargetTransform() : null;
            if (targetTransform == null)
            {
                // Without a target, the objects keep their last pose and scale.
                return;
            }
            foreach (GameObject effectObject in m_effectObjects)
            {
                if (effectObject == null)
                {
                    continue;
                }
                Transform effectTransform = effectObject.transform;
                Vector3 toTarget = targetTransform.position - effectTransform.position;
                float distance = toTarget.magnitude;
                // An object sitting on the target has no direction to face, so it is skipped.
                if (distance <= 1e-4f)
                {
                    continue;
                }
                effectTransform.rotation = Quaternion.LookRotation(toTarget / distance);
                Vector3 parentScale = effectTransform.parent != null ? effectTransform.parent.lossyScale : Vector3.one;
                // A near-zero parent z scale is treated as 1, so the division below stays finite.
                float parentZ = Mathf.Abs(parentScale.z) > 1e-6f ? parentScale.z : 1f;
                Vector3 localScale = effectTransform.localScale;
                // Dividing by the parent's world z cancels it. For example, a distance of 10 under
                // a parent z of 2 gives a local z of 5 and a world z of 10.
                effectTransform.localScale = new Vector3(localScale.x, localScale.y, distance / parentZ);
            }
        }
    }
}
