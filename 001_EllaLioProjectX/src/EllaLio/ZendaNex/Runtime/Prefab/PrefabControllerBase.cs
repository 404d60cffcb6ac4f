using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

using Object = UnityEngine.Object;

namespace EllaLio.ZendaNex.Runtime.Prefab
{
    /// <summary>
    /// Base of every controller that is put on a prefab instance. The controller's fields marked
    /// with AutoBind are bound to the child objects and components at their paths by BindFields,
    /// which then calls OnBindFiledsCompleted.
    /// </summary>
    public class PrefabControllerBase : MonoBehaviour
    {
        protected string m_ctrlName;
        protected string m_luaModuleName;
        protected bool m_isFieldsBinded;

        private const string CloneSuffix = "(Clone)";
        private const BindingFlags BindFieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Adds a controller of the given type to the object at path under root (see FindChildByPath)
        /// and names it. With dontCreate, a controller of that type already on the object is
        /// returned instead of adding a second one. Null when the path or the type is not found.
        /// </summary>
        public static PrefabControllerBase AddControllerToGameObject(GameObject root, string path, TypeDNName ctrlTypeDNName,
            string ctrlName, string luaModuleName = null, bool dontCreate = false)
        {
            if (root == null)
            {
                Debug.LogError(string.Format("AddControllerToGameObject fail root == null ctrl={0}", ctrlName));
                return null;
            }
            var go = FindChildByPath(root, path);
            if (go == null)
            {
                Debug.LogError(string.Format("AddControllerToGameObject fail can not find path={0} in {1} ctrl={2}", path, root.name, ctrlName));
                return null;
            }
            var ctrlType = ClassLoader.Instance.LoadType(ctrlTypeDNName);
            if (ctrlType == null || !typeof(PrefabControllerBase).IsAssignableFrom(ctrlType))
            {
                Debug.LogError(string.Format("AddControllerToGameObject fail type {0} is not a PrefabControllerBase ctrl={1}", ctrlTypeDNName, ctrlName));
                return null;
            }
            PrefabControllerBase ctrl = null;
            if (dontCreate)
            {
                ctrl = go.GetComponent(ctrlType) as PrefabControllerBase;
            }
            if (ctrl == null)
            {
                ctrl = go.AddComponent(ctrlType) as PrefabControllerBase;
            }
            ctrl.m_ctrlName = ctrlName;
            ctrl.m_luaModuleName = luaModuleName;
            return ctrl;
        }

        /// <summary>
        /// Resolves a binding path from start. "", ".", "./" and "/" are start itself; ".." steps to
        /// the parent; other parts are child names. A first part that is not a child of start but
        /// is start's own name (without "(Clone)") names start itself, as in "EntryUIPrefab/Msg".
        /// </summary>
        public static GameObject FindChildByPath(GameObject start, string path)
        {
            if (start == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(path))
            {
                return start;
            }
            var curr = start.transform;
            var parts = path.Split('/');
            bool isFirstName = true;
            foreach (var part in parts)
            {
                if (part.Length == 0 || part == ".")
                {
                    continue;
                }
                if (part == "..")
                {
                    curr = curr.parent;
                    if (curr == null)
                    {
                        return null;
                    }
                    isFirstName = false;
                    continue;
                }
                var next = FindDirectChild(curr, part);
                if (next == null && isFirstName && curr == start.transform && StripClone(start.name) == part)
                {
                    next = curr;
                }
                if (next == null)
                {
                    return null;
                }
                curr = next;
                isFirstName = false;
            }
            return curr.gameObject;
        }

        private static Transform FindDirectChild(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; ++i)
            {
                var child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        private static string StripClone(string name)
        {
            if (name != null && name.EndsWith(CloneSuffix))
            {
                return name.Substring(0, name.Length - CloneSuffix.Length);
            }
            return name;
        }

        /// <summary>
        /// Binds every AutoBind field of this controller, then calls OnBindFiledsCompleted. A
        /// controller binds once; later calls do nothing.
        /// </summary>
        public virtual void BindFields()
        {
            if (m_isFieldsBinded)
            {
                return;
            }
            m_isFieldsBinded = true;
            for (var type = GetType(); type != null && type != typeof(PrefabControllerBase); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindFieldFlags | BindingFlags.DeclaredOnly))
                {
                    var attr = Attribute.GetCustomAttribute(field, typeof(AutoBindAttribute), true) as AutoBindAttribute;
                    if (attr == null)
                    {
                        continue;
                    }
                    BindField(field, attr);
                }
            }
            OnBindFiledsCompleted();
        }

        protected virtual void BindField(FieldInfo field, AutoBindAttribute attr)
        {
            var value = GetBindFieldValue(field.FieldType, attr.Path);
            if (value == null)
            {
                if (!attr.Optional)
                {
                    Debug.LogError(string.Format("BindFields fail {0}.{1} path={2} ctrl={3}", GetType().Name, field.Name, attr.Path, m_ctrlName));
                }
                return;
            }
            field.SetValue(this, value);
        }

        /// <summary>
        /// The object at path for a GameObject field, else the component of the field's type (or
        /// interface) on it.
        /// </summary>
        protected Object GetBindFieldValue(Type fieldType, string path)
        {
            var go = FindChildByPath(gameObject, path);
            if (go == null)
            {
                return null;
            }
            if (fieldType == typeof(GameObject))
            {
                return go;
            }
            if (typeof(Component).IsAssignableFrom(fieldType) || fieldType.IsInterface)
            {
                return go.GetComponent(fieldType);
            }
            return null;
        }

        protected virtual void OnBindFiledsCompleted()
        {
        }

        /// <summary>
        /// Drops what the controller holds for its owner; the owner calls it when it lets the
        /// controller go.
        /// </summary>
        public virtual void Clear()
        {
        }

        /// <summary>
        /// The asset with the name in the PrefabResourceContainer on this object or the nearest
        /// parent that has one; null when there is none.
        /// </summary>
        public Object GetAssetInContainer(string name)
        {
            return GetAssetInContainer<Object>(name);
        }

        public T GetAssetInContainer<T>(string name) where T : Object
        {
            var container = GetComponentInParent<PrefabResourceContainerBase>();
            if (container == null)
            {
                Debug.LogError(string.Format("GetAssetInContainer fail no container for {0} ctrl={1}", name, m_ctrlName));
                return null;
            }
            return container.GetAsset<T>(name);
        }
    }
}
