/*
 * Empty marker component added to each generated background image.
 */
using UnityEngine;

namespace UnityEngine.UI
{
	public class BgTag : MonoBehaviour
	{

	}
}
