/*
 * Shows a cloned 3D ship model in a UI view and attaches weapon models to it in three groups.
 * InitWith3DModelPrefab hides the current model, then a coroutine waits one frame, destroys it and
 * clones the new source under the dummy root. The coroutine then puts the whole clone on the ship
 * layer and starts a one-second blink fade on the ship and weapon materials. EquipWeaponToShip
 * replaces the contents of one weapon group, and m_weaponGroupList is shared with the blink and
 * unload code. Weapons only attach once the model exists, so they need a model that has finished
 * loading.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFlagShipHangarBGUIController : UIControllerBase
    {
		
        /// <summary>
        /// The live clone of the current ship source; it is null before the first load and after
        /// Clear3DModel.
        /// </summary>
        protected GameObject m_modelViewGameObject = null; 
        protected const float ShipBlinkTime = 1.0f;

		public const string UIModelViewLayerMask = "UIModelViewLayer";
		public const string ShipLayerMask = "ShipLayer";

        [AutoBind("./ModelViewDummyRoot", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject m_modelViewDummyRoot;
        [AutoBind("./Camera", AutoBindAttribute.InitState.NotInit, false)]
        public Camera m_camera;

        /// <summary>
        /// One list per weapon group, holding the weapon instances that are currently attached.
        /// </summary>
        protected List<List<GameObject>> m_weaponGroupList = new List<List<GameObject>>();         

        
        /// <summary>
        /// Seconds left in the current blink; StartShipModelBlink resets it to ShipBlinkTime at the
        /// start of each run.
        /// </summary>
        protected float m_shipBlinkLeftTime = ShipBlinkTime;


        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Three lists are created, which gives valid group indices 0 to 2, the range
            // EquipWeaponToShip checks.
            m_weaponGroupList.Add(new List<GameObject>());
            m_weaponGroupList.Add(new List<GameObject>());
            m_weaponGroupList.Add(new List<GameObject>());
        }

        public void InitWith3DModelPrefab(GameObject modelCloneSource, System.Func<GameObject, KeyValuePair<float, Bounds>> prepareViewGameObjectFunc = null)
        {  
            if (m_modelViewGameObject != null)
            {
                // Stops any pending load or running blink so an older coroutine cannot swap or
                // fade the model after this call.
                StopAllCoroutines();
                // The old model is only hidden here; the coroutine destroys it one frame later.
                m_modelViewGameObject.SetActive(false);
            }

            StartCoroutine(InitWith3DModelPrefabImp(modelCloneSource,prepareViewGameObjectFunc));
        }
		
        public void EquipWeaponToShip(GameObject weaponAsset, int groupIndex)
        {
            if (groupIndex < 0 || groupIndex > 2)
            {
                Debug.LogError("EquipWeaponToShip groupIndex < 0 || groupIndex > 2");
                return;
            }

            if (m_modelViewGameObject == null)
            {
                return;
            }

            // The old weapons in this group are always removed first, so a null weaponAsset works
            // as an unequip.
            UnloadWeaponByGroupIndex(groupIndex);
            
            if (weaponAsset == null)
            {
                return;
            }

            List<GameObject> currGroupWeaponList = m_weaponGroupList[groupIndex];

            PrefabShipDesc prefabShipDesc = m_modelViewGameObject.GetComponentInChildren<PrefabShipDesc>(true);
            if (prefabShipDesc == null)
            {
                return;
            }
            if (prefabShipDesc.LogicWeaponGroupList == null || prefabShipDesc.LogicWeaponGroupList.Count <= groupIndex)
            {
                return;
            }
            var logicWeaponGroup = prefabShipDesc.LogicWeaponGroupList[groupIndex];
            if (logicWeaponGroup == null)
            {
                return;
            }

            // The ship body's material is read once and then assigned to every weapon renderer, so
            // the weapons render with the hull's material.
            Material shipBodyMat = prefabShipDesc.m_shipBody.GetComponent<SkinnedMeshRenderer>().material;

            int uiLayer = LayerMask.NameToLayer(UIModelViewLayerMask);

            // Each logic slot can map to several real mount points, and each mount point gets its
            // own instance. For example, two logic slots with two real slots each give four
            // weapons in this group.
            foreach (PrefabShipDesc.LogicWeaponSlotDesc logicWeaponSlot in logicWeaponGroup.LogicWeaponSlots)
            {
                if (logicWeaponSlot == null || logicWeaponSlot.RealSlots == null)
                {
                    continue;
                }
                foreach (var realSlot in logicWeaponSlot.RealSlots)
                {
                    if (realSlot != null)
                    {
                       
                        GameObject weaponShow = Instantiate(weaponAsset);
                         
                        weaponShow.transform.SetParent(realSlot.transform, false);

                        // Weapons go on the UI model view layer, while the ship itself is set to
                        // the ship layer in SetViewModelLayerMask.
                        SpaceObjectUtil.SetGameObjectLayer(weaponShow, uiLayer);

                        var localScale = weaponShow.transform.localScale;
                        // The prefab's own scale is multiplied by the ship's weapon scale; a
                        // weapon at scale 1 on a ship with factor 0.5 ends up at 0.5.
                        weaponShow.transform.localScale = localScale * prefabShipDesc.m_shipWeaponScale;

                        SkinnedMeshRenderer skinnedMeshRenderer = weaponShow.GetComponentInChildren<SkinnedMeshRenderer>(true);
                        if (skinnedMeshRenderer != null)
                        {
                            skinnedMeshRenderer.material = shipBodyMat;
                        }

                        
                        currGroupWeaponList.Add(weaponShow);
                    }
			

                }

            }

        }

        public void Clear3DModel()
        {
                      
            // Only the lists are emptied here; the weapon objects are not destroyed individually.
            foreach (var weaponGroup in m_weaponGroupList)
            {
                weaponGroup.Clear();
            }

            if (m_modelViewGameObject != null)
            {

                Destroy(m_modelViewGameObject);
                m_modelViewGameObject = null;
            }


        }

        protected IEnumerator InitWith3DModelPrefabImp(GameObject modelCloneSource, System.Func<GameObject, KeyValuePair<float, Bounds>> prepareViewGameObjectFunc)
        {
            // Waits one frame before tearing down and cloning, so the work runs on a later frame
            // than the call that started it.
            yield return null;
            if (m_modelViewGameObject != null)
            {
                //clear weapon data list
                foreach (var weaponGroup in m_weaponGroupList)
                {
                    weaponGroup.Clear();
                }
	            Destroy(m_modelViewGameObject);
                m_modelViewGameObject = null;
            }

            if (modelCloneSource != null)
            {
                m_modelViewGameObject = Instantiate(modelCloneSource);
                m_modelViewGameObject.transform.SetParent(m_modelViewDummyRoot.transform, false);
				SetViewModelLayerMask();
            }
			
            if (prepareViewGameObjectFunc != null && m_modelViewGameObject != null)
            {
                // Lets the caller adjust the new clone; the returned pair is not used here.
                prepareViewGameObjectFunc(m_modelViewGameObject);
            }

            // The blink runs as its own coroutine, so StopAllCoroutines in InitWith3DModelPrefab
            // also cancels it.
            StartCoroutine(StartShipModelBlink());
        }

        public void SetCameraSkyBox(Material skyBoxMat)
        {
            Skybox skybox = this.m_camera.gameObject.GetComponent<Skybox>();
            if (skybox != null)
            {
                skybox.material = skyBoxMat;
            }

        }


        IEnumerator StartShipModelBlink()
        {
            if (m_modelViewGameObject != null)
            {
                // This looks for PrefabShipDesc on the model root only, unlike EquipWeaponToShip,
                // which searches the children.
                PrefabShipDesc prefabShipDesc = m_modelViewGameObject.GetComponent<PrefabShipDesc>();
                Material shipMats = prefabShipDesc.m_shipBody.GetComponent<SkinnedMeshRenderer>().material;

                m_shipBlinkLeftTime = ShipBlinkTime;
                while (m_shipBlinkLeftTime > 0)
                {
                    m_shipBlinkLeftTime -= Time.deltaTime;
                    // Lerp clamps its factor, so progress climbs from 0 to 1. For example, 0.25 s
                    // into the blink the time left is 0.75, giving 0.25, and the last frame, where
                    // the time left goes below zero, gives exactly 1.
                    float process = Mathf.Lerp(0.0f, 1.0f, 1.0f - m_shipBlinkLeftTime / ShipBlinkTime);

                    shipMats.SetFloat("_BlinkFX_LogicVar", process);
                    foreach (var weaponGroup in m_weaponGroupList)
                    {
                        foreach (var weapon in weaponGroup)
                        {
                            // Weapons without a SkinnedMeshRenderer are skipped, as in
                            // EquipWeaponToShip.
                            var weaponSkinnedMeshRenderer =
                                weapon.GetComponentInChildren<SkinnedMeshRenderer>(true);
                            if (weaponSkinnedMeshRenderer == null)
                            {
                                continue;
                            }
                            var weaponMat = weaponSkinnedMeshRenderer.material;
                            weaponMat.SetFloat("_BlinkFX_LogicVar", process);
                        }
                    }
                    
                    yield return null;
                }
            }

        }
		
		private void SetViewModelLayerMask()
		{
			int shipLayer = LayerMask.NameToLayer(ShipLayerMask);
			SetGameObjectLayerMask(m_modelViewGameObject, shipLayer);
		}
		
		private void SetGameObjectLayerMask(GameObject go, int layer)
		{
			// Sets the layer on this object and then recurses into each child, so every descendant
			// in the hierarchy ends up on the same layer.
			go.layer = layer;
			for (int i = 0; i < go.transform.childCount; i++)
			{
				SetGameObjectLayerMask(go.transform.GetChild(i).gameObject, layer);
			}
		}
        
        
        protected void UnloadWeaponByGroupIndex(int groupIndex)
        {
            // The caller must pass an index from 0 to 2, or the list lookup throws;
            // EquipWeaponToShip checks this range before calling.
            List<GameObject> currGroupWeaponList = m_weaponGroupList[groupIndex];
            foreach (var weaponForShow in currGroupWeaponList)
            {
                DestroyObject(weaponForShow);
            }
            currGroupWeaponList.Clear();
        }
    }
}
