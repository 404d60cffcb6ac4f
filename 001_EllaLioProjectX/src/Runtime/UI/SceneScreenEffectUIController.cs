/*
 * Shows scene screen effects, at most one instance per SceneScreenEffectType, and keeps hidden
 * instances in a pool for reuse. AddSceneScreenEffect takes a pooled instance or instantiates the
 * loaded resource, moves it under the active root and plays its "Show" state.
 * RemoveSceneScreenEffect and RemoveAllSceneScreenEffect move instances back under the inactive
 * root and deactivate them. Both dictionaries keep the rule that a type sits in at most one of
 * them, so the Add calls on either dictionary never meet an existing key.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SceneScreenEffectUIController : UIControllerBase
    {

        [AutoBind("./ActiveEffectRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_activeEffectTrans = null;
        [AutoBind("./InactiveEffectRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_inactiveEffectTrans = null;

        /// <summary>
        /// Effects currently shown, one instance per type; a second add of a shown type is refused
        /// before anything changes.
        /// </summary>
        private Dictionary<SceneScreenEffectType, GameObject> m_activeEffectType2ObjDict = new Dictionary<global::EllaLio.ConfigData.SceneScreenEffectType, global::UnityEngine.GameObject>(new CommonEnumComparerUtil.SceneScreenEffectTypeComparer());
        /// <summary>
        /// Hidden instances kept for reuse; an entry leaves this dictionary as soon as its instance
        /// is shown again.
        /// </summary>
        private Dictionary<SceneScreenEffectType, GameObject> m_inactiveEffectType2ObjDict = new Dictionary<SceneScreenEffectType, global::UnityEngine.GameObject>(new CommonEnumComparerUtil.SceneScreenEffectTypeComparer());

        public bool AddSceneScreenEffect(SceneScreenEffectType effectType, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (m_activeEffectType2ObjDict.ContainsKey(effectType))
            {
                Debug.LogError($"AddSceneScreenEffect effectType = {effectType.ToString()} failed, can not add an existed effect!");
                return false;
            }
            // The resource must be in resDict under the type's path even when a pooled instance
            // will be reused, otherwise the add fails before the pool is touched.
            if (!resDict.TryGetValue(SolarSystemUIHelper.GetSceneScreenEffectResPathByType(effectType), out UnityEngine.Object resObj))
            {
                Debug.LogError($"AddSceneScreenEffect effectType = {effectType.ToString()} failed, can not load resource!");
                return false;
            }

            GameObject resInstance = null;
            if (!m_inactiveEffectType2ObjDict.TryGetValue(effectType, out resInstance))
            {
                resInstance = UnityEngine.Object.Instantiate(resObj) as GameObject;
            }
            else
            {
                m_inactiveEffectType2ObjDict.Remove(effectType);
            }

            // Reparenting with worldPositionStays false keeps the prefab's local layout, and
            // moving it last puts the newest effect above the other active ones.
            resInstance.transform.SetParent(m_activeEffectTrans, false);
            resInstance.SetActive(true);
            resInstance.transform.SetAsLastSibling();

            resInstance.GetComponent<CommonUIStateController>().SetToUIStateExtra("Show", false, true, null);
            m_activeEffectType2ObjDict.Add(effectType, resInstance);

            return true;
        }

        public bool RemoveSceneScreenEffect(SceneScreenEffectType effectType)
        {
            GameObject resInstance = null;
            // Removing a type that is not shown logs an error and returns false, leaving both
            // dictionaries unchanged.
            if (!m_activeEffectType2ObjDict.TryGetValue(effectType, out resInstance))
            {
                Debug.LogError($"RemoveSceneScreenEffect effectType = {effectType.ToString()} failed, can not find existed obj!");
                return false;
            }

            resInstance.transform.SetParent(m_inactiveEffectTrans, false);
            resInstance.SetActive(false);
            m_activeEffectType2ObjDict.Remove(effectType);
            m_inactiveEffectType2ObjDict.Add(effectType, resInstance);
            return true;
        }

        public void RemoveAllSceneScreenEffect()
        {
            // Every shown instance goes to the pool; the active dictionary is cleared only after
            // the loop because it cannot be modified while it is being enumerated.
            foreach (var effectObj in m_activeEffectType2ObjDict)
            {
                effectObj.Value.transform.SetParent(m_inactiveEffectTrans, false);
                effectObj.Value.SetActive(false);
                m_inactiveEffectType2ObjDict.Add(effectObj.Key, effectObj.Value);
            }
            m_activeEffectType2ObjDict.Clear();
        }
    }
}
