using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Resource
{
    /// <summary>
    /// Builds a GameObject hierarchy from a prefab file of this build, a JSON object:
    /// { "name": "Root", "active": true,
    ///   "components": [ { "type": "UnityEngine.UI.Text", "fields": { "text": "..." } } ],
    ///   "children": [ { "name": "Child", ... } ] }
    /// A component type is a full name ("Assembly@Full.Name" or a name found in the loaded
    /// assemblies); its fields set public fields or properties of strings, numbers, bools and
    /// enums, objects of plain classes (a JSON object of their members, as the UI state
    /// descriptions of CommonUIStateController) and lists of these. A GameObject or component
    /// member is given as the path of its object from the prefab's root ("Root/Panel/Button"),
    /// resolved once the whole hierarchy stands.
    /// </summary>
    public static class PrefabFileReader
    {
        public static GameObject Read(string json)
        {
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                var references = new List<Action<GameObject>>();
                var root = CreateNode(doc.RootElement, null, references);
                foreach (var resolve in references)
                {
                    resolve(root);
                }
                return root;
            }
        }

        private static GameObject CreateNode(JsonElement node, Transform parent, List<Action<GameObject>> references)
        {
            JsonElement value;
            var name = node.TryGetProperty("name", out value) ? value.GetString() : "GameObject";
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (node.TryGetProperty("components", out value))
            {
                foreach (var componentDesc in value.EnumerateArray())
                {
                    AddComponent(go, componentDesc, references);
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (var child in value.EnumerateArray())
                {
                    CreateNode(child, go.transform, references);
                }
            }
            if (node.TryGetProperty("active", out value) && value.ValueKind == JsonValueKind.False)
            {
                go.SetActive(false);
            }
            return go;
        }

        private static void AddComponent(GameObject go, JsonElement componentDesc, List<Action<GameObject>> references)
        {
            JsonElement value;
            if (!componentDesc.TryGetProperty("type", out value))
            {
                return;
            }
            var type = ClassLoader.Instance.LoadType(new TypeDNName(value.GetString()));
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError(string.Format("PrefabFileReader: {0} is not a component type", value.GetString()));
                return;
            }
            var component = go.GetComponent(type) ?? go.AddComponent(type);
            if (component == null || !componentDesc.TryGetProperty("fields", out value))
            {
                return;
            }
            foreach (var field in value.EnumerateObject())
            {
                SetMember(component, field.Name, field.Value, references);
            }
        }

        private static void SetMember(object target, string memberName, JsonElement value, List<Action<GameObject>> references)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            var type = target.GetType();
            var field = type.GetField(memberName, flags);
            var property = field == null ? type.GetProperty(memberName, flags) : null;
            var memberType = field != null ? field.FieldType : property != null && property.CanWrite ? property.PropertyType : null;
            if (memberType == null)
            {
                Debug.LogError(string.Format("PrefabFileReader: {0} has no member {1}", type.Name, memberName));
                return;
            }
            Action<object> setter = (converted) =>
            {
                if (field != null)
                {
                    field.SetValue(target, converted);
                }
                else
                {
                    property.SetValue(target, converted);
                }
            };
            if (!ConvertValue(memberType, value, setter, references))
            {
                Debug.LogError(string.Format("PrefabFileReader: member {0}.{1} of type {2} can not be set", type.Name, memberName, memberType.Name));
            }
        }

        /// <summary>
        /// Converts the JSON value to the type and hands it to setter (an object reference later,
        /// when the hierarchy stands); false when the type can not be read from a prefab file.
        /// </summary>
        private static bool ConvertValue(Type memberType, JsonElement value, Action<object> setter, List<Action<GameObject>> references)
        {
            if (memberType == typeof(string))
            {
                setter(value.ValueKind == JsonValueKind.Null ? null : value.GetString());
            }
            else if (memberType == typeof(bool))
            {
                setter(value.GetBoolean());
            }
            else if (memberType.IsEnum)
            {
                setter(Enum.Parse(memberType, value.ToString()));
            }
            else if (memberType.IsPrimitive)
            {
                setter(Convert.ChangeType(value.GetDouble(), memberType));
            }
            else if (memberType == typeof(GameObject) || typeof(Component).IsAssignableFrom(memberType))
            {
                var path = value.GetString();
                references.Add((root) =>
                {
                    var go = FindByPathFromRoot(root, path);
                    if (go == null)
                    {
                        Debug.LogError(string.Format("PrefabFileReader: no object at {0}", path));
                        return;
                    }
                    var referenced = memberType == typeof(GameObject) ? (UnityEngine.Object)go : go.GetComponent(memberType);
                    if (referenced == null)
                    {
                        Debug.LogError(string.Format("PrefabFileReader: no {0} at {1}", memberType.Name, path));
                        return;
                    }
                    setter(referenced);
                });
            }
            else if (memberType.IsGenericType && memberType.GetGenericTypeDefinition() == typeof(List<>) && value.ValueKind == JsonValueKind.Array)
            {
                var itemType = memberType.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(memberType);
                int index = 0;
                foreach (var item in value.EnumerateArray())
                {
                    // Each slot is filled in order; a reference fills its slot once it is resolved.
                    list.Add(itemType.IsValueType ? Activator.CreateInstance(itemType) : null);
                    int slot = index++;
                    if (!ConvertValue(itemType, item, (converted) => list[slot] = converted, references))
                    {
                        return false;
                    }
                }
                setter(list);
            }
            else if (memberType.IsClass && value.ValueKind == JsonValueKind.Object && memberType.GetConstructor(Type.EmptyTypes) != null)
            {
                var obj = Activator.CreateInstance(memberType);
                foreach (var member in value.EnumerateObject())
                {
                    SetMember(obj, member.Name, member.Value, references);
                }
                setter(obj);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The object at a path whose first part is the root's own name.
        /// </summary>
        private static GameObject FindByPathFromRoot(GameObject root, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            var parts = path.Split('/');
            if (parts[0] != root.name)
            {
                return null;
            }
            var curr = root.transform;
            for (int i = 1; i < parts.Length; i++)
            {
                Transform next = null;
                for (int j = 0; j < curr.childCount; j++)
                {
                    if (curr.GetChild(j).name == parts[i])
                    {
                        next = curr.GetChild(j);
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                curr = next;
            }
            return curr.gameObject;
        }
    }
}
