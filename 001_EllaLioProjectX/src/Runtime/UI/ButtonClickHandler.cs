/*
 * Forwards right-button pointer clicks on this object to one stored callback, passing it the
 * controller that was stored with it. SetHandler stores both values and OnPointerClick reads them,
 * so SetHandler must run first or clicks do nothing. Every method first checks its static
 * DelegateBridge field and, when that field is set, hands the call to it instead of running its
 * own body.
 */
using IL;
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI;

public class ButtonClickHandler : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> m_onRightClick;

	private EllaLio.ZendaNex.Runtime.UI.UIControllerBase m_ctrl;

	private static DelegateBridge __Hotfix_OnPointerClick;

	private static DelegateBridge __Hotfix_SetHandler;

	private static DelegateBridge __Hotfix_add_OnRightClick;

	private static DelegateBridge __Hotfix_remove_OnRightClick;

	private event Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> OnRightClick
	{
		add
		{
			DelegateBridge val = __Hotfix_add_OnRightClick;
			if (val != null)
			{
				val.__Gen_Delegate_Imp5(this, value);
			}
			else
			{
				// The handler is combined in a compare-and-swap loop. If another thread changes
				// m_onRightClick between the read and the exchange, CompareExchange returns the
				// newer value and the loop retries with it.
				Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> val2 = m_onRightClick;
				Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> action;
				do
				{
					action = val2;
					Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> action2 = action + value;
					val2 = System.Threading.Interlocked.CompareExchange(ref m_onRightClick, action2, action);
				}
				while (val2 != action);
			}
		}
		remove
		{
			DelegateBridge val = __Hotfix_remove_OnRightClick;
			if (val != null)
			{
				val.__Gen_Delegate_Imp5(this, value);
			}
			else
			{
				Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> val2 = m_onRightClick;
				Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> action;
				do
				{
					action = val2;
					Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> action2 = action - value;
					val2 = System.Threading.Interlocked.CompareExchange(ref m_onRightClick, action2, action);
				}
				while (val2 != action);
			}
		}
	}

	public ButtonClickHandler()
	{
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		DelegateBridge val = __Hotfix_OnPointerClick;
		if (val != null)
		{
			val.__Gen_Delegate_Imp5(this, eventData);
		}
		else if (eventData.button == PointerEventData.InputButton.Right && m_onRightClick != null)
		{
			// Left and middle clicks are ignored, and so is any click before a non-null callback
			// is set. m_ctrl is passed exactly as SetHandler stored it.
			m_onRightClick(m_ctrl);
		}
	}

	public void SetHandler(Action<EllaLio.ZendaNex.Runtime.UI.UIControllerBase> rightClick, EllaLio.ZendaNex.Runtime.UI.UIControllerBase ctrl)
	{
		DelegateBridge val = __Hotfix_SetHandler;
		if (val != null)
		{
			val.__Gen_Delegate_Imp26(this, rightClick, ctrl);
		}
		else
		{
			// This replaces, rather than appends to, any handlers combined through OnRightClick,
			// so earlier subscribers are dropped.
			m_onRightClick = rightClick;
			m_ctrl = ctrl;
		}
	}
}
