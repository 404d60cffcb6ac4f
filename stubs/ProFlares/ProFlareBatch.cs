// Stand-in for ProFlares: the lens flare batch. Nothing is rendered; it keeps the cameras it
// would draw its flares for.
using UnityEngine;

public class ProFlareBatch : MonoBehaviour
{
    public Camera GameCamera;
    public Camera SecondCamera;
}
