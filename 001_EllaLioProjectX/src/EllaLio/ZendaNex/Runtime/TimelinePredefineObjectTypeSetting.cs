/*
 * Defines a Unity asset holding named groups of object-type strings; the nested group is
 * serializable so Unity saves its lists, and each group starts with an empty name and list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    public class TimelinePredefineObjectTypeSetting : ScriptableObject
    {
        [System.Serializable]
        public class TimelinePredefineObjectTypeGroup
        {
            public string Name;
            public List<string> ObjectTypeList;

            public TimelinePredefineObjectTypeGroup()
            {
                this.Name = string.Empty;
                this.ObjectTypeList = new List<string>();
            }
        }

        public List<TimelinePredefineObjectTypeGroup> ObjectTypeGroupList = new List<TimelinePredefineObjectTypeGroup>();
    }
}
