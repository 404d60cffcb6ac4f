// Stand-in for CRIWARE (CRI ADX): the lengths of the cues of the loaded cue sheets. No cue sheet
// file is read, so the lengths are those that the loader added; a cue that none added is unknown
// and has the length -1.
using System.Collections.Generic;

public static class CriAtomCueLengths
{
    static readonly Dictionary<string, long> s_lengthMs = new Dictionary<string, long>();

    /// <summary>Records a cue's length in milliseconds (a later add of the same cue replaces it).</summary>
    public static void Add(string cueName, long lengthMs)
    {
        lock (s_lengthMs)
        {
            s_lengthMs[cueName] = lengthMs;
        }
    }

    public static void Remove(string cueName)
    {
        lock (s_lengthMs)
        {
            s_lengthMs.Remove(cueName);
        }
    }

    /// <summary>The cue's length in milliseconds, or -1 when no loaded cue sheet holds it.</summary>
    public static long GetLengthMs(string cueName)
    {
        long lengthMs;
        lock (s_lengthMs)
        {
            return cueName != null && s_lengthMs.TryGetValue(cueName, out lengthMs) ? lengthMs : -1;
        }
    }
}
