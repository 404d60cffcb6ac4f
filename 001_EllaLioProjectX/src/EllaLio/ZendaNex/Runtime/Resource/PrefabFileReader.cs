using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using EllaLio.ZendaNex.Runtime.Prefab;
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
    /// enums, of GameObjects and components (a path from the component's object, as AutoBind
    /// paths; a member typed UnityEngine.Object, as an asset list holds, gets the GameObject),
    /// of other assets (an asset path, "Assets/...", loaded through ResourceManager), of
    /// lists and arrays of these (JSON arrays) and of plain classes and structs (JSON objects,
    /// member by member: a Vector3 { "x": 1, "y": 2, "z": 3 }). A JSON object with a "type" is an object of that class kept in the prefab (a
    /// director's timeline, its tracks); as the engine's serializer, it sets public fields and
    /// [SerializeField] ones. Fields are set once the whole hierarchy is built, so a path may
    /// name any object in it. As the engine loads an object, the root stays inactive until then:
    /// its components wake (Awake, OnEnable) with their fields set.
    /// </summary>
    public static class PrefabFileReader
    {
        private const string AssetPathPrefix = "Assets/";

        public static GameObject Read(string json)
        {
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                var pendingFields = new List<KeyValuePair<Component, JsonElement>>();
                var root = CreateNode(doc.RootElement, null, pendingFields);
                foreach (var pair in pendingFields)
                {
                    foreach (var field in pair.Value.EnumerateObject())
                    {
                        SetMember(pair.Key, field.Name, field.Value, pair.Key.gameObject);
                    }
                }
                JsonElement active;
                root.SetActive(!doc.RootElement.TryGetProperty("active", out active) || active.ValueKind != JsonValueKind.False);
                return root;
            }
        }

        private static GameObject CreateNode(JsonElement node, Transform parent, List<KeyValuePair<Component, JsonElement>> pendingFields)
        {
            JsonElement value;
            var name = node.TryGetProperty("name", out value) ? value.GetString() : "GameObject";
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            else
            {
                go.SetActive(false);
            }
            if (node.TryGetProperty("components", out value))
            {
                foreach (var componentDesc in value.EnumerateArray())
                {
                    AddComponent(go, componentDesc, pendingFields);
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (var child in value.EnumerateArray())
                {
                    CreateNode(child, go.transform, pendingFields);
                }
            }
            if (node.TryGetProperty("active", out value) && value.ValueKind == JsonValueKind.False)
            {
                go.SetActive(false);
            }
            return go;
        }

        private static void AddComponent(GameObject go, JsonElement componentDesc, List<KeyValuePair<Component, JsonElement>> pendingFields)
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
            pendingFields.Add(new KeyValuePair<Component, JsonElement>(component, value));
        }

        private static void SetMember(object target, string memberName, JsonElement value, GameObject owner)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            var type = target.GetType();
            var field = type.GetField(memberName, flags) ?? GetSerializedField(type, memberName);
            var property = field == null ? type.GetProperty(memberName, flags) : null;
            var memberType = field != null ? field.FieldType : property != null && property.CanWrite ? property.PropertyType : null;
            if (memberType == null)
            {
                Debug.LogError(string.Format("PrefabFileReader: {0} has no member {1}", type.Name, memberName));
                return;
            }
            object converted;
            if (!TryConvert(memberType, value, owner, out converted))
            {
                Debug.LogError(string.Format("PrefabFileReader: member {0}.{1} of type {2} can not be set", type.Name, memberName, memberType.Name));
                return;
            }
            if (field != null)
            {
                field.SetValue(target, converted);
            }
            else
            {
                property.SetValue(target, converted);
            }
        }

        // A non-public field the engine serializes ([SerializeField]), declared by the type or a
        // base type.
        private static FieldInfo GetSerializedField(Type type, string memberName)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var field = t.GetField(memberName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return field.IsDefined(typeof(SerializeField), true) ? field : null;
                }
            }
            return null;
        }

        private static bool TryConvert(Type type, JsonElement value, GameObject owner, out object converted)
        {
            converted = null;
            if (type == typeof(string))
            {
                converted = value.ValueKind == JsonValueKind.Null ? null : value.GetString();
                return true;
            }
            if (type == typeof(bool))
            {
                converted = value.GetBoolean();
                return true;
            }
            if (type.IsEnum)
            {
                converted = Enum.Parse(type, value.ToString());
                return true;
            }
            if (type.IsPrimitive)
            {
                converted = Convert.ChangeType(value.GetDouble(), type);
                return true;
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type) && value.ValueKind == JsonValueKind.String
                && value.GetString().StartsWith(AssetPathPrefix, StringComparison.Ordinal))
            {
                // An asset path names another asset of the run (a template prefab that a
                // container lists, say), loaded as the member's type.
                var asset = ResourceManager.Instance.LoadAssetSync<UnityEngine.Object>(value.GetString());
                converted = type.IsInstanceOfType(asset) ? asset : null;
                return converted != null;
            }
            if (type == typeof(GameObject) || type == typeof(UnityEngine.Object) || typeof(Component).IsAssignableFrom(type))
            {
                if (value.ValueKind != JsonValueKind.String)
                {
                    return false;
                }
                var go = PrefabControllerBase.FindChildByPath(owner, value.GetString());
                if (go == null)
                {
                    Debug.LogError(string.Format("PrefabFileReader: no object at {0} from {1}", value.GetString(), owner.name));
                    return true;
                }
                converted = type == typeof(GameObject) || type == typeof(UnityEngine.Object) ? go : go.GetComponent(type);
                return true;
            }
            if (value.ValueKind == JsonValueKind.Array
                && (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))))
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                foreach (var element in value.EnumerateArray())
                {
                    object item;
                    if (!TryConvert(elementType, element, owner, out item))
                    {
                        return false;
                    }
                    list.Add(item);
                }
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(elementType, list.Count);
                    list.CopyTo(array, 0);
                    converted = array;
                }
                else
                {
                    converted = list;
                }
                return true;
            }
            JsonElement typeName;
            if (value.ValueKind == JsonValueKind.Object && value.TryGetProperty("type", out typeName) && typeName.ValueKind == JsonValueKind.String)
            {
                var objectType = ClassLoader.Instance.LoadType(new TypeDNName(typeName.GetString()));
                if (objectType == null || objectType.IsAbstract || !type.IsAssignableFrom(objectType))
                {
                    return false;
                }
                var obj = typeof(ScriptableObject).IsAssignableFrom(objectType) ? ScriptableObject.CreateInstance(objectType) : Activator.CreateInstance(objectType, true);
                foreach (var member in value.EnumerateObject())
                {
                    if (member.Name != "type")
                    {
                        SetMember(obj, member.Name, member.Value, owner);
                    }
                }
                converted = obj;
                return true;
            }
            if (value.ValueKind == JsonValueKind.Object && (type.IsValueType || type.IsClass && type.GetConstructor(Type.EmptyTypes) != null))
            {
                var obj = Activator.CreateInstance(type);
                foreach (var member in value.EnumerateObject())
                {
                    SetMember(obj, member.Name, member.Value, owner);
                }
                converted = obj;
                return true;
            }
            return false;
        }
    }
}
