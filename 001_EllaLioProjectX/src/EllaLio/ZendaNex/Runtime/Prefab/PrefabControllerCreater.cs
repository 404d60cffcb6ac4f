using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Prefab
{
    /// <summary>
    /// Put on a prefab to list the controllers its instances get. CreateAllControllers adds them
    /// to a fresh instance and binds their fields.
    /// </summary>
    public class PrefabControllerCreater : MonoBehaviour
    {
        public List<ControllerDesc> m_ctrlDescList = new List<ControllerDesc>();

        private bool m_isCreated;

        /// <summary>
        /// Creates the controllers of every creater under go (inactive ones too), then binds the
        /// fields of all of them, so a controller can bind to one that a nested creater added.
        /// onCtrlCreated, if given, sees each new controller before binding. False when there is
        /// no go.
        /// </summary>
        public static bool CreateAllControllers(GameObject go, Action<PrefabControllerBase> onCtrlCreated = null)
        {
            if (go == null)
            {
                return false;
            }
            var createdList = new List<PrefabControllerBase>();
            foreach (var creater in go.GetComponentsInChildren<PrefabControllerCreater>(true))
            {
                creater.CreateControllers(createdList);
            }
            if (onCtrlCreated != null)
            {
                foreach (var ctrl in createdList)
                {
                    onCtrlCreated(ctrl);
                }
            }
            foreach (var ctrl in createdList)
            {
                ctrl.BindFields();
            }
            return true;
        }

        /// <summary>
        /// Creates this creater's controllers, once; with bindFields their fields are bound too.
        /// </summary>
        public void CreateAllControllers(bool bindFields)
        {
            var createdList = new List<PrefabControllerBase>();
            CreateControllers(createdList);
            if (!bindFields)
            {
                return;
            }
            foreach (var ctrl in createdList)
            {
                ctrl.BindFields();
            }
        }

        private void CreateControllers(List<PrefabControllerBase> createdList)
        {
            if (m_isCreated)
            {
                return;
            }
            m_isCreated = true;
            // An instance copied from a template whose controllers were made already holds a copy
            // of each; that copy is taken and bound rather than a second one added.
            foreach (var desc in m_ctrlDescList)
            {
                var ctrl = PrefabControllerBase.AddControllerToGameObject(gameObject, desc.m_attachPath, desc.m_ctrlTypeDNName,
                    desc.m_ctrlName, desc.m_luaModuleName, dontCreate: true);
                if (ctrl != null)
                {
                    createdList.Add(ctrl);
                }
            }
        }
    }
}
