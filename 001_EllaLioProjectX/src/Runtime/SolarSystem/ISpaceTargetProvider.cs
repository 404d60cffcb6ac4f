/*
 * Base target contract: register or unregister a destroy callback, and get the target's Transform
 * and size.
 */
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public interface ISpaceTargetProvider
    {
        void RegisterTargetDestroyEvent(Action<object> onTargetDestroy);
        void UnregisterTargetDestroyEvent(Action<object> onTargetDestroy);

        Transform GetTargetTransform();
        float GetTargetSize();
    }
}
