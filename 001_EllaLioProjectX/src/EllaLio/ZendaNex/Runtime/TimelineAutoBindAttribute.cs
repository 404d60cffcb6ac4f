/*
 * Attribute for fields and properties that stores one string, empty unless given;
 * TransformTweenClip applies it to its exposed references.
 */
using System;

namespace EllaLio.ZendaNex.Runtime
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class TimelineAutoBindAttribute : Attribute
    {
        public readonly string TypeFieldName;
        public TimelineAutoBindAttribute(string typeFieldName = "")
        {
            this.TypeFieldName = typeFieldName;
        }
    }
}
