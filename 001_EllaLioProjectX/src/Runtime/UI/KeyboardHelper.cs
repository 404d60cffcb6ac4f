/*
 * Reports whether keyboard input should be ignored: true while an active InputField exists or
 * while the task named UserGuideUITask is in the Running state. Each check first defers to its
 * static DelegateBridge when one is set.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using IL;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI;

public class KeyboardHelper
{
	private static DelegateBridge _c__Hotfix_ctor;

	private static DelegateBridge __Hotfix_IsDisableKeyboard;

	private static DelegateBridge __Hotfix_IsInputing;

	private static DelegateBridge __Hotfix_IsInUserGuide;

	public KeyboardHelper()
	{
		DelegateBridge val = _c__Hotfix_ctor;
		if (val != null)
		{
			val.__Gen_Delegate_Imp1(this);
		}
	}

	public static bool IsDisableKeyboard()
	{
		DelegateBridge val = __Hotfix_IsDisableKeyboard;
		if (val != null)
		{
			return val.__Gen_Delegate_Imp262();
		}
		return IsInputing() || IsInUserGuide();
	}

	private static bool IsInputing()
	{
		DelegateBridge val = __Hotfix_IsInputing;
		if (val != null)
		{
			return val.__Gen_Delegate_Imp262();
		}
		// FindObjectOfType searches the loaded scenes on every call, so the check is true whenever
		// an active InputField is present, whether or not it has focus.
		InputField inputField = UnityEngine.Object.FindObjectOfType<InputField>();
		return inputField != null;
	}

	private static bool IsInUserGuide()
	{
		DelegateBridge val = __Hotfix_IsInUserGuide;
		if (val != null)
		{
			return val.__Gen_Delegate_Imp262();
		}
		UserGuideUITask userGuideUITask = TaskManager.Instance.FindTaskByName<UserGuideUITask>("UserGuideUITask");
		if (userGuideUITask != null && userGuideUITask.State == Task.TaskState.Running)
		{
			return true;
		}
		return false;
	}
}
