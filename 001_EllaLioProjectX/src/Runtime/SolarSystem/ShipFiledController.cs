/*
 * Keeps one shield effect controller per field type on a ship and routes activation and hit calls
 * to them. Ray queries and hit calls go to the first controller that reports itself active, found
 * by walking the dictionary. ShipContinuousHitFieldUpdateDataInfo carries a beam's current world
 * position for continuous-hit updates.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipContinuousHitFieldUpdateDataInfo 
    {
        /// <summary>
        /// A world-space point; the effect controller converts it to the shield's local space.
        /// </summary>
        public Vector3 Position { get; set; }
    }

    public class ShipFieldController : MonoBehaviour
    {
        // 护盾类型->护盾预制体控制器
        private Dictionary<int, ShipFieldEffectController> m_fieldObjDict = new Dictionary<int, ShipFieldEffectController >();

        #region unity methods
        void Awake()
        {
            
        }
        #endregion

        #region method
        public void AddNewFieldEffect(FieldType fieldType, ShipFieldEffectController effectCtrl)
        {
            // Keyed by the enum's int value; a second registration for the same type is ignored,
            // and the first controller is kept.
            if(!m_fieldObjDict.ContainsKey((int)fieldType))
            {
                m_fieldObjDict.Add((int)fieldType, effectCtrl);
            }
        }

        public bool IsAnyFieldActivate()
        {
            foreach(KeyValuePair<int, ShipFieldEffectController> kvp in m_fieldObjDict)
            {
                if(kvp.Value.IsFieldActivate())
                {
                    return true;
                }
            }
            return false;
        }

        public void ActivateField(FieldType fieldType)
        {
            ShipFieldEffectController fieldCtrl;
            // Unregistered field types are ignored.
            if (m_fieldObjDict.TryGetValue((int)fieldType, out fieldCtrl))
            {
                fieldCtrl.ActivateField();
            }
        }

        public void InactivateField(FieldType fieldType)
        {
            ShipFieldEffectController fieldCtrl;
            if (m_fieldObjDict.TryGetValue((int)fieldType, out fieldCtrl))
            {
                fieldCtrl.InActivateField();
            }
        }

        public void GetGlobalHitPointByRay(Ray ray, float testDistance, out Vector3 hitPoint, out Vector3 hitPointNormal)
        {
            // Requires an active field, because the result is used without a null check; among the
            // hit entry points, only DoFieldOnContinuousHitFinished allows no active field.
            ShipFieldEffectController activeFieldCtrl = GetCurrActiveFieldCtrl();
            activeFieldCtrl.GetGlobalHitPointByRay(ray, testDistance, out hitPoint, out hitPointNormal);
        }

        // 当只会被击中一次时
        public void DoFieldOnHitOnce(Vector3 position, float radius, float effectTimePeriod)
        {
            ShipFieldEffectController activeFieldCtrl = GetCurrActiveFieldCtrl();
            activeFieldCtrl.OnHitFieldOnce(position, radius, effectTimePeriod);
        }

        // 持续性激光扫过
        public void DoFieldOnContinuousHitStart(int dataId, Vector3 position, float radius, float effectTimePeriod)
        {
            ShipFieldEffectController activeFieldCtrl = GetCurrActiveFieldCtrl();
            // A beam that starts while one field is active is later updated and finished on
            // whichever field is active then, matched by dataId.
            activeFieldCtrl.OnContinuousHitStart(dataId, position, radius, effectTimePeriod);
        }

        public void DoFieldOnContinuousHitUpdate(int dataId, ShipContinuousHitFieldUpdateDataInfo updateData)
        {
            ShipFieldEffectController activeFieldCtrl = GetCurrActiveFieldCtrl();
            activeFieldCtrl.OnContinuousHitUpdate(dataId, updateData);
        }

        public void DoFieldOnContinuousHitFinished(int dataId)
        {
            ShipFieldEffectController activeFieldCtrl = GetCurrActiveFieldCtrl();
            // With no active field, the finish call is ignored, for example when the beam ends
            // after the shield went down.
            if(activeFieldCtrl != null)
            {
                activeFieldCtrl.OnContinuousHitFinished(dataId);
            }
        }

        /// <summary>
        /// Returns the first active controller in dictionary enumeration order, or null when none
        /// is active; if several fields are active, all hits go to that one.
        /// </summary>
        protected ShipFieldEffectController GetCurrActiveFieldCtrl ()
        {
            foreach (KeyValuePair<int, ShipFieldEffectController> kvp in m_fieldObjDict)
            {
                if (kvp.Value.IsFieldActivate())
                {
                    return kvp.Value;
                }
            }
            return null;
        }

        #endregion
    }


}
