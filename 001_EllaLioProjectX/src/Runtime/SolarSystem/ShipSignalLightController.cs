/*
 * Animates groups of signal lights by scaling their transforms in short pulses, and merges
 * per-light meshes into one skinned mesh. The first LateUpdate that runs while lights are enabled
 * and CombinedMeshObject is set does a one-time setup. For each light it instantiates LightPrefab,
 * moves the prefab's SignalLightBone under the light and collects the prefab's
 * SkinnedMeshRenderer. It then destroys the rest of the prefab and combines all collected meshes
 * onto CombinedMeshObject's renderer. Later frames advance each group's timer and scale its
 * lights, and EnableLight(false) holds them at minimum scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipSignalLightController : MonoBehaviour
    {
        [Header("灯光Prefab")]
        public GameObject LightPrefab;

        [Header("合并后的Mesh所在的对象")]
        public GameObject CombinedMeshObject;

        [System.Serializable]
        public class LightsAndParams
        {
            //本组灯光
            public List<GameObject> LightList;
            //呼吸灯效果的最大值和最小值
            public float MaxScale;
            public float MinScale;
            //完成一次整体显示闪烁的时间
            public float LoopTime;
            //闪烁的时间点，秒
            public List<float> PulseStartTime;

            //灯光局部时间，运行用
            [HideInInspector]
            public float AnimationTimer;

            /// <summary>
            /// The lists are created here so that an instance made in code starts with empty lists
            /// rather than null.
            /// </summary>
            public LightsAndParams()
            {
                LightList = new List<GameObject>();
                PulseStartTime = new List<float>();
            }
        }

        public List<LightsAndParams> LightAndParamsList = new List<LightsAndParams>();

        //单个闪烁的持续时长
        [Header("单个闪烁的持续时长")]
        public float PulseDuration = 0.1f;

        public bool LightEnabled = true;

        /// <summary>
        /// Set after the first full pass, whether or not any meshes were combined, so setup is
        /// attempted only once.
        /// </summary>
        private bool m_hasInitialized = false;

        /// <summary>
        /// Created by CombineSignalLights and owned by this component; a mesh made with new Mesh is
        /// not freed along with the GameObject, hence the Destroy in OnDestroy.
        /// </summary>
        private Mesh m_combinedMesh;

        private void OnDestroy()
        {
            if (m_combinedMesh != null)
            {
                Destroy(m_combinedMesh);
            }
        }

        public void EnableLight(bool enableLight)
        {
            LightEnabled = enableLight;
            if (!enableLight)
            {
                foreach (LightsAndParams paramStruct in LightAndParamsList)
                {
                    // Resetting the timer makes every group restart its loop from the beginning
                    // once lights are enabled again.
                    paramStruct.AnimationTimer = 0;
                    //初始化大小
                    foreach (GameObject light in paramStruct.LightList)
                    {
                        light.transform.localScale = new Vector3(paramStruct.MinScale, paramStruct.MinScale, paramStruct.MinScale);
                    }
                }
            }
        }

        public void SetVisible(bool isVisible)
        {
            if (CombinedMeshObject != null)
            {
                CombinedMeshObject.SetActive(isVisible);
            }
        }

        private void LateUpdate()
        {
            // This early return also postpones the one-time setup until lights are enabled.
            if(!LightEnabled)
            {
                return;
            }

            if(CombinedMeshObject == null)
            {
                return;
            }

            List<SkinnedMeshRenderer> rendererList = null;
            if (!m_hasInitialized)
            {
                rendererList = new List<SkinnedMeshRenderer>();
            }

            foreach (LightsAndParams paramStruct in LightAndParamsList)
            {
                if (paramStruct == null)
                {
                    continue;
                }
                // A group with zero LoopTime is skipped entirely, including the one-time prefab
                // setup for its lights.
                if (Mathf.Abs(paramStruct.LoopTime) < Mathf.Epsilon)
                {
                    Debug.LogError("ShipSignalLightController Loop time is zero!!");
                    continue;
                }

                // Lights stay at MinScale outside pulses and during the setup frame, when the
                // timer is not advanced.
                float lightScale = paramStruct.MinScale;

                //约束灯光更新和生效时机
                if (m_hasInitialized)
                {
                    //计算时间
                    paramStruct.AnimationTimer += Time.deltaTime;
                    if (paramStruct.AnimationTimer > paramStruct.LoopTime)
                    {
                        // Subtracting keeps the overshoot: with LoopTime 2, a timer at 1.95 plus a
                        // 0.1 frame becomes 0.05, not 0.
                        paramStruct.AnimationTimer -= paramStruct.LoopTime;
                    }

                    //确保闪烁时间
                    foreach (float time in paramStruct.PulseStartTime)
                    {
                        //已进入闪烁时间
                        if (paramStruct.AnimationTimer >= time && paramStruct.AnimationTimer <= (time + PulseDuration))
                        {
                            // Each pulse rises for half of PulseDuration and falls for the other
                            // half. With PulseDuration 0.1 and a pulse at 0.5, a timer of 0.525
                            // gives t = 0.025 / 0.05 = 0.5, halfway from MinScale to MaxScale, and
                            // 0.575 gives halfway back down.
                            if (paramStruct.AnimationTimer < time + (PulseDuration / 2))
                            {
                                lightScale = Mathf.Lerp(paramStruct.MinScale,
                                                        paramStruct.MaxScale,
                                                        (paramStruct.AnimationTimer - time) / (PulseDuration / 2));
                            }
                            else
                            {
                                lightScale = Mathf.Lerp(paramStruct.MaxScale,
                                                        paramStruct.MinScale,
                                                        (paramStruct.AnimationTimer - (time + (PulseDuration / 2))) / (PulseDuration / 2));
                            }
                            // When pulses overlap, only the first pulse that contains the timer is
                            // used.
                            break;
                        }
                    }
                }

                foreach (GameObject light in paramStruct.LightList)
                {
                    if (light == null)
                    {
                        continue;
                    }

                    if (!m_hasInitialized && LightPrefab != null)
                    {
                        var prefabObj = GameObject.Instantiate(LightPrefab);
                        var curveObj = prefabObj.transform.Find("SignalLightBone");
                        // Passing false keeps the bone's local position, rotation and scale
                        // relative to its new parent. Reparenting before destroying the prefab
                        // keeps the bone alive, because Destroy also removes children.
                        curveObj.SetParent(light.transform, false);
                        var render = prefabObj.GetComponentInChildren<SkinnedMeshRenderer>();
                        if (render != null)
                        {
                            rendererList.Add(render);
                        }
                        GameObject.Destroy(prefabObj);
                    }

                    // Scaling the light transform also scales the bone that now sits under it.
                    light.transform.localScale = new Vector3(lightScale, lightScale, lightScale);
                }
            }

            if (!m_hasInitialized)
            {   
                var renderer = CombinedMeshObject.GetComponent<SkinnedMeshRenderer>();
                // The combined renderer is left untouched when nothing was collected or
                // CombinedMeshObject has no SkinnedMeshRenderer.
                if (renderer != null && rendererList.Count > 0)
                {
                    CombineSignalLights(renderer, rendererList);
                }

                m_hasInitialized = true;
            }
        }

        //合并子节点光点
        protected void CombineSignalLights(SkinnedMeshRenderer baseRender, List<SkinnedMeshRenderer> combineRenderList)
        {
            var boneList = new List<Transform>();
            var combineList = new List<CombineInstance>();
            foreach (var itr in combineRenderList)
            {
                // Bones are appended in the same order as the meshes, one renderer after another.
                boneList.AddRange(itr.bones);

                var item = new CombineInstance();
                item.mesh = itr.sharedMesh;
                item.subMeshIndex = 0;
                // The identity matrix adds each mesh with its vertex positions unchanged.
                item.transform = Matrix4x4.identity;

                combineList.Add(item);
            }

            baseRender.bones = boneList.ToArray();
            m_combinedMesh = new Mesh();
            baseRender.sharedMesh = m_combinedMesh;
            baseRender.sharedMesh.name = "SignalLightMesh";
            // Passing true merges all parts into one submesh; the mesh is attached to the renderer
            // first, so it is filled in place.
            baseRender.sharedMesh.CombineMeshes(combineList.ToArray(), true);
        }
    }
}
