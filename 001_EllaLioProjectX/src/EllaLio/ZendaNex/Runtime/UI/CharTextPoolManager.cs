/*
 * Wraps one static CharTextPool for shared use. Recycling first parks the Text under a root object
 * that is created on demand, kept inactive and kept across scene loads, so pooled characters stay
 * hidden and are not destroyed with a scene. Requesting takes an object from the pool without
 * reparenting it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
	public class CharTextPoolManager
	{
	    private static readonly CharTextPool m_charPool = new CharTextPool();
	    public static GameObject m_charPoolRoot;
	    public static Transform m_charPoolRootTrans;
	
	    public static Text Request()
	    {
	        return m_charPool.Request();
	    }
	    
	    public static void Recycle(Text txtObj)
	    {
	        SetRootTrans();
	        txtObj.transform.SetParent(m_charPoolRootTrans, true);
	        m_charPool.Recycle(txtObj.gameObject);
	    }
	    
	    private static void SetRootTrans()
	    {
	        // Unity's overloaded equality treats a destroyed root as null, so a lost root is
	        // rebuilt here.
	        if (null == m_charPoolRoot)
	        {
	            var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
	            var objs = scene.GetRootGameObjects();
                foreach (var o in objs)
	            {
	                if (o.name == "CharPoolRoot")
	                {
	                    UnityEngine.Object.Destroy(o);
	                }
	            }
	            
	            m_charPoolRoot = new GameObject("CharPoolRoot");
	            m_charPoolRootTrans = m_charPoolRoot.transform;
	            m_charPoolRoot.SetActive(false);
	            UnityEngine.Object.DontDestroyOnLoad(m_charPoolRoot);
	        }
	    }
	}
}
