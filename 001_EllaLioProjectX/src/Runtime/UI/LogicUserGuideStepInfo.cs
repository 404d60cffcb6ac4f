/*
 * Adds an auto-stop time, a custom layer asset path and a list of layer copy paths to the base
 * guide step data.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class LogicUserGuideStepInfo : UserGuideStepInfo
    {
        public float m_autoStopTime;
        public string m_customLayerAssetPath;
        public List<string> m_customLayerCopyPathList;
    }
}
