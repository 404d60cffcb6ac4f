/*
 * Runs a pooled, LOD-switched global space effect. The static factory first asks
 * SpaceEffectManager for a pooled controller, otherwise it builds a new root object, instantiates
 * the effect asset and attaches an LODSwitcher. LOD level events lazily instantiate one child
 * object per level and keep only the chosen one active, starting audio on the first valid level.
 * An optional lifetime is checked each frame in Update. Release stops audio, resets state and
 * hands the controller back to the manager under its effect name.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using SimpleLOD;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceGlobalEffectController : PrefabControllerBase
    {
        protected string m_effectName;
        protected LODSwitcher m_LODSwitcher;
        /// <summary>
        /// DateTime.MinValue means there is no expiry; Update never releases the effect while it
        /// holds this value.
        /// </summary>
        protected DateTime m_effectLifeDateTime = DateTime.MinValue;
        /// <summary>
        /// One slot for each of LOD levels 0, 1 and 2. Each slot is filled on first use and kept
        /// for reuse.
        /// </summary>
        protected GameObject[] m_effectLODGameObjList = new GameObject[3];
        protected uint m_fixedMaxLODLevel;
        protected uint m_fixedMinLODLevel;
        protected bool m_isEffectActive;
        protected GameObject m_effectGameObj;

        public static SpaceGlobalEffectController CreateSpaceGlobalEffectObject(GameObject asset, Camera camera, float lifeTime = 0f, uint fixedMaxLODLevel = 2, uint fixedMinLODLevel = 0)
        {
            if (asset == null)
            {
                Debug.LogError("CreateSpaceGlobalEffectObject error: asset == null");
                return null;
            }
            // A pooled controller is reused as it is, keeping its earlier LOD limits and camera;
            // the limit arguments only apply to new objects.
            SpaceGlobalEffectController controller = SpaceEffectManager.Instance.AllocSpaceGlobalEffect(asset.name);
            if (controller == null)
            {
                GameObject effectRootObj = new GameObject();
                effectRootObj.name = "SceneGlobalEffect" + asset.name;
                effectRootObj.layer = LayerMask.NameToLayer("ShipLayer");
                controller = effectRootObj.AddComponent<SpaceGlobalEffectController>();
                controller.m_fixedMinLODLevel = fixedMinLODLevel;
                controller.m_fixedMaxLODLevel = fixedMaxLODLevel;
                // The limits are checked after they are assigned, so a pair such as min 2 and max
                // 1 is rejected before Init runs.
                if (controller.m_fixedMinLODLevel > controller.m_fixedMaxLODLevel)
                {
                    Debug.LogError("CreateSpaceGlobalEffectObject error: fixedMinLODLevel > fixedMaxLODLevel");
                    return null;
                }
                controller.Init(asset, camera);
            }
            // A lifeTime of zero or less sets no timer, so the effect lasts until StopEffect or
            // Release is called.
            controller.SetLifeTime(lifeTime);
            return controller;
        }

        protected virtual void Init(GameObject asset, Camera LODCamera)
        {
            this.m_effectName = asset.name;
            this.m_effectGameObj = Instantiate<GameObject>(asset);
            this.m_effectGameObj.transform.SetParent(base.gameObject.transform, false);
            LODSwitcherDesc component = this.m_effectGameObj.GetComponent<LODSwitcherDesc>();
            // Without a descriptor, a default one is added that switches by screen size using the
            // thresholds 30 and 150.
            if (component == null)
            {
                Debug.LogWarning(new object[] { "Init SpaceGlobalEffectController error: {0} has not set lodswithcherDesc", asset.name });
                component = this.m_effectGameObj.AddComponent<LODSwitcherDesc>();
                component.m_lodSwitchMode = LODSwitcherDesc.LODSwitchMode.ScreenSize;
                component.m_lodSeparateSizes = new float[] { 30f, 150f };
                component.m_deactivateAtDistance = 100f;
            }
            this.m_LODSwitcher = this.m_effectGameObj.AddComponent<LODSwitcher>();
            // The handler is attached before Init, so a level change raised during initialisation
            // is also handled.
            this.m_LODSwitcher.EventLODLevelChanged += new Action<int>(this.OnEffectLODChanged);
            this.m_LODSwitcher.Init(component, LODCamera);
        }

        public void Destroy()
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }

        public void SetLifeTime(float lifeTime)
        {
            if (lifeTime > 0f)
            {
                // The expiry is measured against Timer.m_currTime, for example 12:00:00 plus a
                // lifetime of 2.5 gives 12:00:02.5.
                this.m_effectLifeDateTime = Timer.m_currTime.AddSeconds((double) lifeTime);
            }
        }

        public void SetParent(Transform parent)
        {
            base.transform.SetParent(parent, false);
        }

        public void SetEffectPos(Vector3 worldPos)
        {
            base.gameObject.transform.position = worldPos;
        }

        public void StopEffect(float delayTime = 0f)
        {
            // A delay within 0.0001 of zero releases the effect at once. A negative delay such as
            // -3 goes to SetLifeTime, which ignores it, so the effect keeps running.
            if (Math.Abs(delayTime) < 0.0001)
            {
                this.Release();
            }
            else
            {
                this.SetLifeTime(delayTime);
            }
        }

        private void Update()
        {
            // The effect is released on the first frame after its expiry time has passed.
            if ((this.m_effectLifeDateTime != DateTime.MinValue) && (this.m_effectLifeDateTime < Timer.m_currTime))
            {
                this.Release();
            }
            this.OnTick();
        }

        protected virtual void OnTick()
        {
        }

        protected void Release()
        {
            // The search includes inactive children, so audio on hidden LOD objects is stopped
            // too.
            CRIAudioSourceHelperImpl componentInChildren = base.gameObject.GetComponentInChildren<CRIAudioSourceHelperImpl>(true);
            if (componentInChildren != null)
            {
                componentInChildren.StopAll();
            }
            this.RestEffect();
            // The manager stores the controller under m_effectName, the same key the factory uses
            // when it looks for a pooled controller.
            SpaceEffectManager.Instance.FreeSpaceGlobalEffectObject(this.m_effectName, this);
        }

        protected virtual void RestEffect()
        {
            // Clearing the expiry and the active flag lets a pooled controller start its audio and
            // its timer again when reused.
            this.m_effectLifeDateTime = DateTime.MinValue;
            this.m_isEffectActive = false;
            this.m_LODSwitcher.Reset();
        }

        protected void OnEffectLODChanged(int LODLevel)
        {
            // Levels outside 0–2 are ignored, leaving the current LOD objects unchanged.
            if (LODLevel < 3 && LODLevel >= 0)
            {
                // Audio starts only on the first valid level after creation or reset, not on every
                // level change.
                if (!this.m_isEffectActive)
                {
                    CRIAudioSourceHelperImpl component = this.m_effectGameObj.GetComponent<CRIAudioSourceHelperImpl>();
                    if (component != null)
                    {
                        component.Play();
                    }
                    this.m_isEffectActive = true;
                }
                // The requested level is clamped into the fixed range, for example min 0 and max 1
                // turn a request for level 2 into level 1.
                LODLevel = Mathf.Min(LODLevel, (int) this.m_fixedMaxLODLevel);
                LODLevel = Mathf.Max(LODLevel, (int) this.m_fixedMinLODLevel);
                if (this.m_effectLODGameObjList[LODLevel] == null)
                {
                    PrefabSpaceGlobalEffectDesc effectDesc = this.m_effectGameObj.GetComponent<PrefabSpaceGlobalEffectDesc>();
                    GameObject effectLODAsset = effectDesc.GetEffectLODAsset(LODLevel);
                    // If the descriptor has no asset for this level, the slot stays empty and the
                    // loop below just hides the other levels.
                    if (effectLODAsset != null)
                    {
                        GameObject effectLODObj = UnityEngine.Object.Instantiate<GameObject>(effectLODAsset);
                        effectLODObj.transform.SetParent(this.m_effectGameObj.transform, false);
                        this.m_effectLODGameObjList[LODLevel] = effectLODObj;
                    }
                }
                // Only the chosen level's object is active. SetActive is called only when the
                // state actually changes.
                for (int i = 0; i < this.m_effectLODGameObjList.Length; i++)
                {
                    GameObject effectLODObj = this.m_effectLODGameObjList[i];
                    if (i == LODLevel)
                    {
                        if ((effectLODObj != null) && !effectLODObj.activeSelf)
                        {
                            effectLODObj.SetActive(true);
                        }
                    }
                    else if ((effectLODObj != null) && effectLODObj.activeSelf)
                    {
                        effectLODObj.SetActive(false);
                    }
                }
            }
        }
    }
}
