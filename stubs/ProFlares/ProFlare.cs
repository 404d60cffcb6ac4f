// Stand-in for ProFlares: one lens flare. Nothing is rendered; the component's enabled state
// switches it.
using UnityEngine;

public class ProFlare : MonoBehaviour
{
}
