/*
 * Binds objects supplied by key into the timeline of the attached PlayableDirector. DoBind loads
 * the key-to-object dictionary into storage and mirrors it into a serialized list. It then walks
 * BindDataList, where each BindToPath reads "track", "track:clipIndex" or "track:clipIndex:a.b.c".
 * A one-part path sets the track's generic binding. Longer paths reach the clip asset and set its
 * fields, properties or exposed references by reflection, while control-track clips copy their
 * source GameObject under this object and bind any generator inside it with a copy of the same
 * data.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace EllaLio.ZendaNex.Runtime
{
    [RequireComponent(typeof(PlayableDirector))]
    public class TimelineAutoBindGenerator : MonoBehaviour
    {
        /// <summary>
        /// One binding rule: BindNodeType and BindNodeParam pick the object out of storage, and
        /// BindToPath names the target as track[:clipIndex[:member.path]].
        /// </summary>
        [Serializable]
        public class TimelineBindNode
        {
            public string BindNodeType;
            public string BindNodeParam;
            public string BindToPath;
            public bool BindNodeTypeIsValid;
        }

        /// <summary>
        /// Serialized record of the last object passed in for a key. A GameObject is stored as its
        /// Transform, and only a string fills StringValue, so the field that doesn't fit the object
        /// stays null or empty.
        /// </summary>
        [Serializable]
        public class TimelinePreprocessBindNode
        {
            public string BindNodeType;
            public Component BindComponent;
            public string StringValue;
            public TimelinePreprocessBindNode(string bindNodeType, Component bindComponnet, string stringValue)
            {
                this.BindNodeType = bindNodeType;
                this.BindComponent = bindComponnet;
                this.StringValue = stringValue;
            }
        }

        public string PreprocessBindDataListObjTypeGroupName = string.Empty;
        /// <summary>
        /// Filled by SetBindObjects, which updates entries in place by key and never removes them,
        /// so keys from earlier calls stay listed.
        /// </summary>
        public List<TimelinePreprocessBindNode> PreprocessBindDataList = new List<TimelinePreprocessBindNode>();
        public List<TimelineBindNode> BindDataList = new List<TimelineBindNode>();

        public TimelinePredefineObjectTypeSetting PredefineObjTypeSetting;

        /// <summary>
        /// Created lazily by the TimelineObjectStorage property; DoBind reads this field directly
        /// because SetBindObjects has already forced its creation.
        /// </summary>
        private TimelineObjectStorage m_objectStorage;

        private PlayableDirector m_director;


        /// <summary>
        /// Caches the director; DoBind fetches it again when it runs before Awake, such as on an
        /// inactive object.
        /// </summary>
        void Awake()
        {
            m_director = GetComponent<PlayableDirector>();
        }

        /// <summary>
        /// Maps each distinct non-empty BindNodeType in BindDataList to null, giving callers the
        /// key set that DoBind expects; duplicate types collapse into one key.
        /// </summary>
        public Dictionary<string, object> GetBindObjects()
        {
            var bindObjects = new Dictionary<string, object>();
            foreach (var bindNode in BindDataList)
            {
                if (string.IsNullOrEmpty(bindNode.BindNodeType))
                    continue;
                bindObjects[bindNode.BindNodeType] = null;
            }
            return bindObjects;
        }

        /// <summary>
        /// Clears storage first, so only the objects in this dictionary are available to the rules
        /// that follow.
        /// </summary>
        public void SetBindObjects(Dictionary<string, object> bindObjectDic)
        {
            this.TimelineObjectStorage.Clear();
            foreach (var item in bindObjectDic)
            {
                this.TimelineObjectStorage.AddObject(item.Key, item.Value);
                SetPreprocessBindObject(item.Key, item.Value);
            }
        }

        private void SetPreprocessBindObject(string nodeType, object obj)
        {
            var bindComponnet = obj is GameObject ? ((GameObject)obj).transform : obj as Component;
            var stringValue = obj is string ? (string)obj : string.Empty;

            // Matching by key lets repeated calls overwrite one entry instead of adding
            // duplicates.
            var preprocessBindDataFind = this.PreprocessBindDataList.Find(a => a.BindNodeType == nodeType);
            if (preprocessBindDataFind != null)
            {
                preprocessBindDataFind.BindComponent = bindComponnet;
                preprocessBindDataFind.StringValue = stringValue;
            }
            else
            {
                var preprocessBindData = new TimelinePreprocessBindNode(nodeType, bindComponnet, stringValue);
                this.PreprocessBindDataList.Add(preprocessBindData);
            }
        }

        /// <summary>
        /// Does nothing without a director, and stops after SetBindObjects when storage is empty,
        /// so an empty dictionary only clears the stored objects.
        /// </summary>
        public void DoBind(Dictionary<string, object> bindObjectDic)
        {
            if (m_director == null)
            {
                m_director = GetComponent<PlayableDirector>();
            }
            if (m_director == null)
            {
                return;
            }

            SetBindObjects(bindObjectDic);

            if (this.TimelineObjectStorage.Count() == 0)
            {
                return;
            }

            var playableAsset = m_director.playableAsset;
            foreach (var bindData in BindDataList)
            {
                // For example, "Anim:2:m_target.x" gives track "Anim", clip 2 and member path
                // "m_target.x", while "Anim" alone binds the whole track.
                var pathArray = bindData.BindToPath.Split(':');
                if (pathArray.Length == 0)
                {
                    continue;
                }

                var trackName = pathArray[0];
                var clipIndex = 0;
                if (pathArray.Length > 1)
                {
                    // TryParse writes 0 when it fails, so "Anim:x" targets the first clip.
                    int.TryParse(pathArray[1], out clipIndex);
                }
                var variableNamePath = pathArray.Length > 2 ? pathArray[2] : string.Empty;

                // May be null; track binding then skips the rule, and clip binding accepts null
                // only on control tracks.
                var bindObj = m_objectStorage.GetObject(bindData.BindNodeType, bindData.BindNodeParam);

                // bind track
                if (pathArray.Length == 1)
                {
                    // Reduces the object to a GameObject, with any Component giving its own
                    // gameObject; any other type leaves null, and BindTracks ignores the rule.
                    var bindObjGo = bindObj as GameObject;
                    if (bindObjGo == null && bindObj != null)
                    {
                        var trans = bindObj as Transform;
                        if (trans != null)
                        {
                            bindObjGo = trans.gameObject;
                        }
                        else
                        {
                            var component = bindObj as Component;
                            if (component != null)
                            {
                                bindObjGo = component.gameObject;
                            }
                        }
                    }
                    BindTracks(bindObjGo, playableAsset, trackName);
                }
                else //bind clip
                {
                    // An empty member path splits into one empty name, which BindVariable skips,
                    // so "track:idx" only has an effect on control-track clips.
                    var variableNameArray = variableNamePath.Split('.');
                    BindClips(playableAsset, bindObj, trackName, clipIndex, variableNameArray);
                }

            }
        }

        /// <summary>
        /// Binds every output whose stream name matches, not only the first. Tracks with no
        /// TrackBindingType, or one declaring GameObject, receive the GameObject; other tracks
        /// receive its component of the declared type and are skipped when it has none. For
        /// example, TransformTweenTrack declares Transform, so it gets the Transform.
        /// </summary>
        private void BindTracks(GameObject bindObjGo, PlayableAsset playableAsset, string trackName)
        {
            if (bindObjGo == null)
            {
                return;
            }

            var outputAssets = playableAsset.outputs;
            foreach (var playableBinding in outputAssets)
            {
                if (playableBinding.streamName != trackName)
                {
                    continue;
                }
                var typeObj = playableBinding.sourceObject.GetType();
                var attributes = typeObj.GetCustomAttributes(typeof(TrackBindingTypeAttribute), false);
                if (attributes.Length == 0)
                {
                    m_director.SetGenericBinding(playableBinding.sourceObject, bindObjGo);
                    continue;
                }
                var trackBindingAttribute = attributes[0] as TrackBindingTypeAttribute;
                if (trackBindingAttribute.type == typeof(GameObject))
                {
                    m_director.SetGenericBinding(playableBinding.sourceObject, bindObjGo);
                }
                else
                {
                    var bindComponent = bindObjGo.GetComponent(trackBindingAttribute.type);
                    if (bindComponent != null)
                    {
                        m_director.SetGenericBinding(playableBinding.sourceObject, bindComponent);
                    }
                }
            }
        }

        /// <summary>
        /// For each matching track, only the clip at clipIndex in GetClips order is bound, and an
        /// index past the end binds nothing. A null object ends the whole search at the first
        /// matching track that is not a control track.
        /// </summary>
        private void BindClips(PlayableAsset playableAsset, object bindObj, string trackName, int clipIndex, string[] variableNameArray)
        {
            var outputAssets = playableAsset.outputs;
            foreach (var playableBinding in outputAssets)
            {
                if (playableBinding.streamName != trackName)
                {
                    continue;
                }
                var isControlTrack = playableBinding.sourceObject is ControlTrack;
                if (!isControlTrack && bindObj == null)
                {
                    return;
                }

                var trackAsset = playableBinding.sourceObject as TrackAsset;
                if (trackAsset == null)
                {
                    continue;
                }

                var clips = trackAsset.GetClips().ToArray();
                for (int i = 0; i < clips.Length; i++)
                {
                    if (clipIndex != i)
                    {
                        continue;
                    }

                    var timelineClip = clips[i];
                    var asset = timelineClip.asset;
                    BindVariable(asset, variableNameArray, bindObj, isControlTrack);
                }
            }
        }

        /// <summary>
        /// Walks the dotted path, and the value each step returns becomes the object for the next
        /// name. For example, "m_template.m_startLocation" with a Transform: m_template can't take
        /// a Transform, so its value is returned; the Transform is then assigned to the template's
        /// m_startLocation. A step that assigns returns null, so the names after it are skipped.
        /// </summary>
        private void BindVariable(object obj, string[] variableNameArray, object val, bool isControlTrack = false)
        {
            if (obj == null)
            {
                return;
            }

            if (isControlTrack)
            {
                BindVariableInControlTrack(obj);
                return;
            }

            var clipVariable = obj;
            for (int i = 0; i < variableNameArray.Length; i++)
            {
                var variableName = variableNameArray[i];
                if (string.IsNullOrEmpty(variableName) || clipVariable == null)
                {
                    continue;
                }
                clipVariable = BindVariable(clipVariable, val, variableName);
            }
        }

        /// <summary>
        /// Only public members are seen, because GetMembers is called without flags. Fields go to
        /// BindField and properties to BindProperty, and methods with the name are ignored.
        /// </summary>
        private object BindVariable(object obj, object val, string variableName)
        {
            object result = null;
            if (obj == null)
            {
                return result;
            }

            var members = obj.GetType().GetMembers();
            foreach (var member in members)
            {
                if (member.Name != variableName)
                {
                    continue;
                }

                if (member.MemberType == MemberTypes.Field)
                {
                    result = BindField(obj, val, variableName);
                }
                else if (member.MemberType == MemberTypes.Property)
                {
                    result = BindProperty(obj, val, variableName);
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves the source through the running graph, or through the director when the graph is
        /// not valid. A source outside this hierarchy is copied under this object at the world
        /// origin, and the exposed reference is pointed at the copy. A later DoBind therefore finds
        /// a child and does not copy again. A generator found in the copy receives a copy of this
        /// storage.
        /// </summary>
        private void BindVariableInControlTrack(object obj)
        {
            var controlPlayableAsset = obj as ControlPlayableAsset;
            if (controlPlayableAsset != null)
            {
                var sourceGameObjectExposedReference = controlPlayableAsset.sourceGameObject;
                var playableGraph = m_director.playableGraph;
                var sourceGameObject = sourceGameObjectExposedReference.Resolve(playableGraph.IsValid() ? playableGraph.GetResolver() : m_director);
                if (sourceGameObject != null && !IsChild(this.transform, sourceGameObject.transform))
                {
                    var go = Instantiate(sourceGameObject, Vector3.zero, Quaternion.identity, this.transform);
                    m_director.SetReferenceValue(controlPlayableAsset.sourceGameObject.exposedName, go);
                    var autoBind = go.GetComponentInChildren<TimelineAutoBindGenerator>();
                    if (autoBind != null)
                    {
                        autoBind.DoBind(this.TimelineObjectStorage.CopyData());
                    }
                }
            }
        }

        /// <summary>
        /// If the field's value is generic and has a PropertyName field named exposedName, as an
        /// ExposedReference&lt;T&gt; does, the object converted to T is written into the director's
        /// reference table under that name. When conversion fails, the resolved reference is
        /// returned so the path can go deeper. Otherwise the converted object is assigned to the
        /// field, or the field's current value is returned when conversion fails.
        /// </summary>
        private object BindField(object obj, object val, string variableName)
        {
            object result = null;
            if (obj == null)
            {
                return result;
            }

            var field = obj.GetType().GetField(variableName);
            if (field == null)
            {
                return result;
            }

            var fieldValue = field.GetValue(obj);
            FieldInfo exposedNameField = null;
            if (fieldValue != null)
            {
                exposedNameField = fieldValue.GetType().GetField("exposedName");
            }
            if (exposedNameField != null && exposedNameField.FieldType == typeof(PropertyName))
            {
                if (fieldValue.GetType().IsGenericType)
                {
                    var genericTypes = fieldValue.GetType().GetGenericArguments();
                    if (genericTypes.Length > 0)
                    {
                        var trackBindObj = GetObjectByType(genericTypes[0], val);
                        if (trackBindObj != null)
                        {
                            m_director.SetReferenceValue((PropertyName)exposedNameField.GetValue(field.GetValue(obj)), trackBindObj as UnityEngine.Object);
                        }
                        else
                        {
                            bool idValid;
                            var referenceValue = m_director.GetReferenceValue((PropertyName)exposedNameField.GetValue(field.GetValue(obj)), out idValid);
                            if (referenceValue != null)
                            {
                                result = referenceValue;
                            }
                        }
                    }
                }
            }
            else
            {
                var clipBindObj = GetObjectByType(field.FieldType, val);
                if (clipBindObj != null)
                {
                    field.SetValue(obj, clipBindObj);
                }
                else
                {
                    result = fieldValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike BindField, this always returns null, so a dotted path can't continue past a
        /// property.
        /// </summary>
        private object BindProperty(object obj, object val, string variableName)
        {
            object result = null;
            if (obj == null)
            {
                return result;
            }

            var prop = obj.GetType().GetProperty(variableName);
            if (prop == null)
            {
                return result;
            }

            var clipBindObj = GetObjectByType(prop.PropertyType, val);
            if (clipBindObj != null)
            {
                prop.SetValue(obj, clipBindObj, null);
            }
            return result;
        }

        /// <summary>
        /// Returns null when conversion fails. Component types are looked up by short type name on
        /// the object's GameObject, so a Rigidbody asked for a Transform yields its sibling
        /// Transform. GameObject accepts a GameObject or a Transform's owner, and any other type
        /// needs an exact runtime type match.
        /// </summary>
        private object GetObjectByType(Type type, object val)
        {
            object result = null;
            if (type.IsSubclassOf(typeof(Component)))
            {
                Component component = null;
                if (val is Component)
                {
                    component = ((Component)val).GetComponent(type.Name);
                }
                else if (val is GameObject)
                {
                    component = ((GameObject)val).GetComponent(type.Name);
                }
                if (component != null)
                {
                    result = component;
                }
            }
            else if (type == typeof(GameObject))
            {
                result = val is Transform ? ((Transform)val).gameObject : val as GameObject;
            }
            else if (type == val.GetType())
            {
                result = val;
            }
            return result;
        }

        /// <summary>
        /// True when both are the same Transform or parentTransform is among childTransform's
        /// ancestors; the walk climbs parent links up to the root.
        /// </summary>
        private bool IsChild(Transform parentTransform, Transform childTransform)
        {
            if (parentTransform == null || childTransform == null)
            {
                return false;
            }

            if (parentTransform == childTransform)
            {
                return true;
            }

            var child = childTransform;
            while (child != null)
            {
                child = child.parent;
                if (child == parentTransform)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reused across DoBind calls, and SetBindObjects clears it each time.
        /// </summary>
        public TimelineObjectStorage TimelineObjectStorage
        {
            get
            {
                if (m_objectStorage == null)
                {
                    m_objectStorage = new TimelineObjectStorage();
                }
                return m_objectStorage;
            }
        }
    }
}
