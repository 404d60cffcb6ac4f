/*
 * Fills one row of a ship's buff detail list: a name text, a description text, a remaining-time
 * area and a category icon, with the time area and icon switched through CommonUIStateController
 * states. SolarSystemShipBuffDetailInfoUIController calls these setters when the scroll list fills
 * or refreshes a row. Every method first reads its static DelegateBridge; when one is set, the
 * call is handed to it and the method's own body is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
namespace EllaLio.ProjectX.Runtime.UI
{
public class SolarSystemShipBuffDetailInfoItemUIController : UIControllerBase
{
	[AutoBind("./BuffName/BuffNameText", AutoBindAttribute.InitState.NotInit, false)]
	public Text m_buffName;
	[AutoBind("./BuffName/BuffTimeRoot", AutoBindAttribute.InitState.NotInit, false)]
	public CommonUIStateController m_buffTimeCtrl;
	[AutoBind("./BuffName/BuffTimeRoot/BuffTimeText", AutoBindAttribute.InitState.NotInit, false)]
	public Text m_buffTimeText;
	[AutoBind("./BuffName/BuffIconImageRoot", AutoBindAttribute.InitState.NotInit, false)]
	public CommonUIStateController m_buffIconCtrl;
	[AutoBind("./BuffDetailText/Text", AutoBindAttribute.InitState.NotInit, false)]
	public Text m_buffDetailText;
	/// <summary>
	/// Not auto-bound; it is taken from the same GameObject in OnBindFiledsCompleted, and the list
	/// controller uses it to read the row's ItemIndex and to hook the row's fill event.
	/// </summary>
	public ScrollItemBaseUIController m_scrollItemCtrl;
	private static IL.DelegateBridge __Hotfix_OnBindFiledsCompleted;
	private static IL.DelegateBridge __Hotfix_SetBuffNameInfo;
	private static IL.DelegateBridge __Hotfix_SetBuffDescInfo;
	private static IL.DelegateBridge __Hotfix_SetBuffTimeInfo;
	private static IL.DelegateBridge __Hotfix_HideBuffTimeInfo;
	private static IL.DelegateBridge __Hotfix_SetBuffIcon;
	protected override void OnBindFiledsCompleted()
	{
		IL.DelegateBridge hotfix_OnBindFiledsCompleted = __Hotfix_OnBindFiledsCompleted;
		if (hotfix_OnBindFiledsCompleted != null)
		{
			hotfix_OnBindFiledsCompleted.__Gen_Delegate_Imp1(this);
		}
		else
		{
			m_scrollItemCtrl = GetComponent<ScrollItemBaseUIController>();
			base.OnBindFiledsCompleted();
		}
	}

	public void SetBuffNameInfo(string buffName)
	{
		IL.DelegateBridge hotfix_SetBuffNameInfo = __Hotfix_SetBuffNameInfo;
		if (hotfix_SetBuffNameInfo != null)
		{
			hotfix_SetBuffNameInfo.__Gen_Delegate_Imp5(this, buffName);
		}
		else
		{
			m_buffName.text = buffName;
		}
	}

	public void SetBuffDescInfo(string buffDesc)
	{
		IL.DelegateBridge hotfix_SetBuffDescInfo = __Hotfix_SetBuffDescInfo;
		if (hotfix_SetBuffDescInfo != null)
		{
			hotfix_SetBuffDescInfo.__Gen_Delegate_Imp5(this, buffDesc);
		}
		else
		{
			m_buffDetailText.text = buffDesc;
		}
	}

	/// <summary>
	/// The Forever case switches state without writing the text, so buffTimeStr may be null there;
	/// otherwise the NotForever state is set and the already formatted string is shown.
	/// </summary>
	public void SetBuffTimeInfo(bool isForeverBuff, string buffTimeStr)
	{
		IL.DelegateBridge hotfix_SetBuffTimeInfo = __Hotfix_SetBuffTimeInfo;
		if (hotfix_SetBuffTimeInfo != null)
		{
			hotfix_SetBuffTimeInfo.__Gen_Delegate_Imp73(this, isForeverBuff, buffTimeStr);
		}
		else if (isForeverBuff)
		{
			m_buffTimeCtrl.SetToUIStateExtra("Forever", false, false, null);
		}
		else
		{
			m_buffTimeCtrl.SetToUIStateExtra("NotForever", false, false, null);
			m_buffTimeText.text = buffTimeStr;
		}
	}

	/// <summary>
	/// Virtual, equipment-derived rows call this because they carry no countdown.
	/// </summary>
	public void HideBuffTimeInfo()
	{
		IL.DelegateBridge hotfix_HideBuffTimeInfo = __Hotfix_HideBuffTimeInfo;
		if (hotfix_HideBuffTimeInfo != null)
		{
			hotfix_HideBuffTimeInfo.__Gen_Delegate_Imp1(this);
		}
		else
		{
			m_buffTimeCtrl.SetToUIStateExtra("Empty", false, false, null);
		}
	}

	/// <summary>
	/// Picks the icon state from buff type and direction; for example, Defense with isEnhance false
	/// gives DefenseDebuff.
	/// </summary>
	public void SetBuffIcon(ShipFightBufType bufType, bool isEnhance)
	{
		string iconStateName;
		IL.DelegateBridge hotfix_SetBuffIcon = __Hotfix_SetBuffIcon;
		if (hotfix_SetBuffIcon != null)
		{
			hotfix_SetBuffIcon.__Gen_Delegate_Imp4014(this, bufType, isEnhance);
		}
		else
		{
			string stateName = null;
			switch (bufType)
			{
			case ShipFightBufType.ShipFightBufType_Attack:
				stateName = (isEnhance ? "AttackBuff" : "AttackDebuff");
				break;
			case ShipFightBufType.ShipFightBufType_Defense:
				stateName = (isEnhance ? "DefenseBuff" : "DefenseDebuff");
				break;
			case ShipFightBufType.ShipFightBufType_Electric:
				stateName = (isEnhance ? "ElectronicBuff" : "ElectronicDebuff");
				break;
			case ShipFightBufType.ShipFightBufType_Move:
				stateName = (isEnhance ? "MoveBuff" : "MoveDebuff");
				break;
			default:
				break;
			}
			iconStateName = stateName;
			// Any other type leaves the name null, so an error is logged and the icon object
			// hidden; a later call with a known type reactivates it.
			if (iconStateName == null)
			{
				Debug.LogError("SolarSystemShipBuffDetailInfoItemUIController.SetBuffIcon error, the mode is null");
				m_buffIconCtrl.gameObject.SetActive(false);
			}
			else
			{
				m_buffIconCtrl.gameObject.SetActive(true);
				m_buffIconCtrl.SetToUIStateExtra(iconStateName, false, false, null);
			}
		}
	}
}
}
