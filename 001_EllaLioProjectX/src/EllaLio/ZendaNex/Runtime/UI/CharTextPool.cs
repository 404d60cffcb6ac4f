/*
 * Hands out GameObjects carrying a centred Text, reusing spare ones from the stack before creating
 * new objects named "char". Recycle pushes an object back for later reuse, and Release destroys
 * whatever is still stacked and empties the stack.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
		public class CharTextPool
		{
		    public Stack<GameObject> m_unusedText;

		    public CharTextPool()
		    {
		        m_unusedText = new Stack<GameObject>();
		    }
		    
		    public Text Request()
		    {
		        if (m_unusedText.Count > 0)
		        {
		            var obj = m_unusedText.Pop();
		            var comp = obj.GetComponent<Text>();
		            // Alignment is reset on reuse because the last user of a recycled Text may
		            // have changed it.
		            comp.alignment = TextAnchor.MiddleCenter;
		            return comp;
		        }
		        var go = new GameObject("char");
		        var ret = go.AddComponent<Text>();
		        ret.alignment = TextAnchor.MiddleCenter;
		        return ret;
		    }
		    
		    public void Recycle(GameObject obj)
		    {
		        m_unusedText.Push(obj);
		    }
		    
		    public void Release()
		    {
		        foreach (var obj in m_unusedText)
		        {
		            if (obj != null)
		                GameObject.Destroy(obj);
		        }
		        m_unusedText.Clear();
		    }
		}
}
