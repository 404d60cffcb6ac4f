/*
 * Declares the contract for looking up a string by key in one of three separate string tables.
 */
namespace EllaLio.ProjectX.Common {
    public interface IStringTableProvider {
        string GetStringInDefaultStringTable(string key);
        string GetStringInGDBStringTable(string key);
        string GetStringInStoryStringTable(string key);
    }
}
