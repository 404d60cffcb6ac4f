/*
 * For each listed shader, creates a material and a child GameObject named ShaderReference whose
 * MeshRenderer holds it, one shader per frame. It then reports completion through an optional
 * callback. Awake starts this with no callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime
{
    public class ShaderReferenceDesc : MonoBehaviour
    {
        public List<Shader> m_shaderReferenceList = new List<Shader>();

        void Awake()
        {
            StartCoroutine(CreateFakeMaterials(null));
        }

        public IEnumerator CreateFakeMaterials(Action<bool> onEnd)
        {
            if (this.m_shaderReferenceList != null)
            {
                foreach (var shader in m_shaderReferenceList)
                {
                    Material[] materials = new Material[1];
                    materials[0] = new Material(shader);
                    var rendererObject = new GameObject("ShaderReference");
                    rendererObject.transform.SetParent(transform, false);
                    var meshRenderer = rendererObject.AddComponent<MeshRenderer>();
                    meshRenderer.materials = materials;

                    // Yielding once per shader spreads the material creation across frames.
                    yield return null;
                }
            }
            // The callback receives true even when the list is null.
            if (onEnd != null)
                onEnd(true);
        }
    }
}
