/*
 * Pushes UVOffset and UVTiling onto the main texture of a renderer's material every frame, so
 * animating these fields scrolls or tiles the texture.
 */
using UnityEngine;


public class MaterialUVAnimationController : MonoBehaviour 
{
	public Renderer Render;
	public Vector2 UVTiling = new Vector2(1, 1);
	public Vector2 UVOffset = Vector2.zero;
	protected Material m_material;

	void Awake () 
	{
		if(Render == null)
		{
			Render = GetComponent<Renderer>();
		}
		if(Render != null)
		{
			m_material = Render.material;
		}
	}
	
	void Update () 
	{
		if(m_material != null)
		{
			m_material.mainTextureOffset = UVOffset;
			m_material.mainTextureScale = UVTiling;
		}
	}

	void OnDestroy ()
	{
		if(m_material != null)
		{
			// Render.material returned a per-renderer copy, which this component owns and
			// destroys.
			Destroy(m_material);
			m_material = null;
		}
	}
}
