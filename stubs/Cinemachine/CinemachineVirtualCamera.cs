// Stand-in for Cinemachine: a virtual camera. Nothing is rendered, so it only has the component's
// enabled state, which decides whether it would drive the real camera.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
    }
}
