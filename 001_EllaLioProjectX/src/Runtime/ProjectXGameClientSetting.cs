/*
 * Adds to the base client settings a translation service URL and two flags for turning off the
 * user guide and turning on its logging.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    public class ProjectXGameClientSetting : GameClientSetting
    {
        public string TranslateServerUrl = "http://192.168.1.10:8096/Translate";
        public bool DisableUserGuide;
        public bool EnableUserGuideLog;
    }
}
