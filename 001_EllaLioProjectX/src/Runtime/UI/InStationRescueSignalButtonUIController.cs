/*
 * Station-side rescue-signal button controller that adds nothing to the shared base behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using SLua;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class InStationRescueSignalButtonUIController : RescueSignalButtonUIControllerBase
    {
    }
}
