/*
 * An empty MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;

public class DevelopmentUI3DSceneObjectDesc : MonoBehaviour
{
}
