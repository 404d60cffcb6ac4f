/*
 * Declares two structs that pair a property name with either a float or a string value, plus an
 * IStringTableProvider implementation whose three lookups all ignore the key and return
 * string.Empty.
 */
namespace EllaLio.ProjectX.Common
{
    public struct PropertyValuePair
    {
        public string PropertyName;
        public float Value;

        public PropertyValuePair(string name, float val)
        {
            PropertyName = name;
            Value = val;
        }
    }

    public struct PropertyValueStringPair
    {
        public string PropertyName;
        public string Value;

        public PropertyValueStringPair(string name, string val)
        {
            PropertyName = name;
            Value = val;
        }
    }

    public class ServerStringTableProviderDefault : IStringTableProvider
    {
        public ServerStringTableProviderDefault()
        {

        }

        /// <summary>
        /// These are explicit interface implementations, so the lookups can only be called through
        /// an IStringTableProvider reference, not directly on the class type.
        /// </summary>
        string IStringTableProvider.GetStringInDefaultStringTable(string key)
        {
            return string.Empty;
        }

        string IStringTableProvider.GetStringInGDBStringTable(string key)
        {
            return string.Empty;
        }

        string IStringTableProvider.GetStringInStoryStringTable(string key)
        {
            return string.Empty;
        }
    }
}
