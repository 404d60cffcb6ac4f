/*
 * Drives a popup that counts down, shows the remaining share of the time as the fill of a progress
 * bar, and raises EventOnReachCountDownTime when the time runs out. UpdateSceneLeaveNotify arms
 * the countdown and sets the text and the confirm button, and Update, called each frame, spends
 * the time. Subscribers are combined and removed with compare-and-swap loops. Each method runs its
 * static DelegateBridge instead of its body when one is set.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using IL;
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI;

public class SceneLeaveNotfiyUIController : CommonPopupWndUIControllerBase
{
	public float m_countDownTotalTime;

	public float m_countDownLeftTime;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Action m_eventOnReachCountDownTime;

	[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
	public CommonUIStateController m_maiStateController;

	[AutoBind("./DetailPanel/DetailText", AutoBindAttribute.InitState.NotInit, false)]
	public Text NotifyText;

	[AutoBind("./DetailPanel/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
	public Image CountDownTimeProcessBar;

	[AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
	public Button ComfirmButton;

	private static DelegateBridge __Hotfix_Update;

	private static DelegateBridge __Hotfix_GetEffectInfo;

	private static DelegateBridge __Hotfix_UpdateSceneLeaveNotify;

	private static DelegateBridge __Hotfix_add_EventOnReachCountDownTime;

	private static DelegateBridge __Hotfix_remove_EventOnReachCountDownTime;

	public event Action EventOnReachCountDownTime
	{
		add
		{
			DelegateBridge val = __Hotfix_add_EventOnReachCountDownTime;
			if (val != null)
			{
				val.__Gen_Delegate_Imp5(this, value);
			}
			else
			{
				Action action = m_eventOnReachCountDownTime;
				Action action2;
				do
				{
					action2 = action;
					Action action3 = action2 + value;
					action = System.Threading.Interlocked.CompareExchange(ref m_eventOnReachCountDownTime, action3, action2);
				}
				while (action != action2);
			}
		}
		remove
		{
			DelegateBridge val = __Hotfix_remove_EventOnReachCountDownTime;
			if (val != null)
			{
				val.__Gen_Delegate_Imp5(this, value);
			}
			else
			{
				Action action = m_eventOnReachCountDownTime;
				Action action2;
				do
				{
					action2 = action;
					Action action3 = action2 - value;
					action = System.Threading.Interlocked.CompareExchange(ref m_eventOnReachCountDownTime, action3, action2);
				}
				while (action != action2);
			}
		}
	}

	public SceneLeaveNotfiyUIController()
	{
	}

	public void Update()
	{
		DelegateBridge val = __Hotfix_Update;
		if (val != null)
		{
			val.__Gen_Delegate_Imp1(this);
		}
		else if (m_countDownLeftTime > 0f)
		{
			// Update does nothing while the time left is zero or below, so it stays idle before
			// UpdateSceneLeaveNotify is called and after the event has fired.
			m_countDownLeftTime -= Time.deltaTime;
			if (m_countDownLeftTime <= 0f)
			{
				// Clamping to zero ends the countdown, so the event fires only once each time the
				// countdown is armed. The bar is not set to zero on this last frame.
				m_countDownLeftTime = 0f;
				if (m_eventOnReachCountDownTime != null)
				{
					m_eventOnReachCountDownTime();
				}
			}
			else
			{
				// For example, a total of 10 with 2.5 left gives a fill of 0.25. A total of zero
				// never reaches this division, because the time left also starts at zero.
				float leftFraction = m_countDownLeftTime / m_countDownTotalTime;
				CountDownTimeProcessBar.fillAmount = leftFraction;
			}
		}
	}

	public UIPlayingEffectInfo GetEffectInfo(string uiStateName)
	{
		DelegateBridge val = __Hotfix_GetEffectInfo;
		if (val != null)
		{
			return val.__Gen_Delegate_Imp4005(this, uiStateName);
		}
		// Both flags are passed as false, and the state controller bound to the root object is the
		// one used.
		return new UIPlayingEffectInfo(m_maiStateController, uiStateName, false, false);
	}

	public void UpdateSceneLeaveNotify(float countDownTime, string notifyString, bool showConfirmButton)
	{
		DelegateBridge val = __Hotfix_UpdateSceneLeaveNotify;
		if (val != null)
		{
			val.__Gen_Delegate_Imp4006(this, countDownTime, notifyString, showConfirmButton);
			return;
		}
		m_countDownTotalTime = countDownTime;
		// Calling this again mid-countdown restarts from full, and a countDownTime of zero or
		// below leaves Update idle.
		m_countDownLeftTime = m_countDownTotalTime;
		CountDownTimeProcessBar.fillAmount = 1f;
		NotifyText.text = notifyString;
		ComfirmButton.gameObject.SetActive(showConfirmButton);
	}
}
