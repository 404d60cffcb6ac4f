/*
 * Shows one row of a quest list, either an accepted quest keyed by QuestInstanceId or an
 * unaccepted one carried as an UnAcceptedQuestUIInfo. Both setters fill the same widgets, set one
 * key and reset the other. Each writes level, name and selection, then calls
 * SetVacantState(false), then sets the icons and calls SetItemTip. That order matters because
 * SetVacantState hides InvalidTip and SetItemTip may show it again. SetVacantState(true) turns the
 * row into an empty slot that cannot be clicked. A user turning the toggle on for a row not marked
 * selected raises EventOnItemToggleChanged.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;
using System;
using UnityEngine;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
	public class QuestListItemUIController : UIControllerBase
	{
		/// <summary>
		/// Written by SetAcceptQuestListItemInfo; SetUnAcceptQuestListItemInfo resets it to 0.
		/// </summary>
		private int m_questInstanceId;

		/// <summary>
		/// Written by SetUnAcceptQuestListItemInfo; SetAcceptQuestListItemInfo resets it to null,
		/// so the row keeps only one of the two keys.
		/// </summary>
		private UnAcceptedQuestUIInfo m_unAcceptedQuestUIInfo;

		/// <summary>
		/// The selection last set through SetSelectedState. A user click does not change it, and
		/// that is how OnItemToggleValueChanged tells a fresh user selection from a programmatic
		/// one.
		/// </summary>
		private bool m_isSelected;

		/// <summary>
		/// Changed only by SetVacantState and read through IsVancant.
		/// </summary>
		private bool m_isVancant;

		private global::System.Action<QuestListItemUIController> m_eventOnItemToggleChanged;

		[AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
		public ToggleEx ItemToggle;

		[AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController UIStateCtrl;

		[AutoBind("./QuestNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text QuestName;

		[AutoBind("./QuestNameText/LimitedGroup", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject TimeImage;

		[AutoBind("./QuestNameText/ChallengeGroup", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject ChallengeTipImage;

		[AutoBind("./QuestLevelText", AutoBindAttribute.InitState.NotInit, false)]
		public Text QuestLevel;

		/// <summary>
		/// Bound to the same object as QuestLevel; the setters pass it to
		/// CharacterUIHelper.SetTaskLevelState along with the level.
		/// </summary>
		[AutoBind("./QuestLevelText", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_questLevelStateCtrl;

		[AutoBind("./DefeatedBgImage", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject FailTip;

		[AutoBind("./LoseEfficacyBgImage", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject InvalidTip;

		[AutoBind("./JumpText", AutoBindAttribute.InitState.NotInit, false)]
		public Text JumpText;

		/// <summary>
		/// As with every bridge field here, a non-null value takes over the matching member, which
		/// forwards its arguments and returns early.
		/// </summary>
		private static global::IL.DelegateBridge __Hotfix_OnBindFiledsCompleted;

		private static global::IL.DelegateBridge __Hotfix_SetAcceptQuestListItemInfo;

		private static global::IL.DelegateBridge __Hotfix_SetUnAcceptQuestListItemInfo;

		private static global::IL.DelegateBridge __Hotfix_SetSelectedState;

		private static global::IL.DelegateBridge __Hotfix_SetVacantState;

		private static global::IL.DelegateBridge __Hotfix_SetItemTip;

		private static global::IL.DelegateBridge __Hotfix_OnItemToggleValueChanged;

		private static global::IL.DelegateBridge __Hotfix_set_QuestInstanceId;

		private static global::IL.DelegateBridge __Hotfix_get_QuestInstanceId;

		private static global::IL.DelegateBridge __Hotfix_get_UnAcceptedQuestUIInfo;

		private static global::IL.DelegateBridge __Hotfix_set_UnAcceptedQuestUIInfo;

		private static global::IL.DelegateBridge __Hotfix_get_IsSelected;

		private static global::IL.DelegateBridge __Hotfix_get_IsVancant;

		private static global::IL.DelegateBridge __Hotfix_get_PlayerCtx;

		private static global::IL.DelegateBridge __Hotfix_add_EventOnItemToggleChanged;

		private static global::IL.DelegateBridge __Hotfix_remove_EventOnItemToggleChanged;

		protected override void OnBindFiledsCompleted()
		{
			global::IL.DelegateBridge hotfix = __Hotfix_OnBindFiledsCompleted;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp1(this);
				return;
			}

			// Set ahead of the base call, so it is already true whenever the base method reads it.
			AutoInitLocalizedString = true;
			base.OnBindFiledsCompleted();
			// The string matches the ItemToggle field name; rename both together.
			base.SetToggleValueChangedListener("ItemToggle", new global::System.Action<UIControllerBase, bool>(this.OnItemToggleValueChanged));
		}

		/// <summary>
		/// Fills the row for an accepted quest. The instance id becomes the key, and any unaccepted
		/// info left from an earlier use is cleared first.
		/// </summary>
		public void SetAcceptQuestListItemInfo(int questInsId, int questLevel, string questName, string questJumpCount, bool isSelected, bool isTimeLimited, bool isFail, bool isChallenge, bool canRetry)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_SetAcceptQuestListItemInfo;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp4175(this, questInsId, questLevel, questName, questJumpCount, isSelected, isTimeLimited, isFail, isChallenge, canRetry);
				return;
			}

			(this).UnAcceptedQuestUIInfo = null;
			(this).QuestInstanceId = questInsId;
			// The level is shown as "Lv." plus the number, so 12 gives "Lv.12".
			this.QuestLevel.text = "Lv." + questLevel;

			// isOn is read before SetSelectedState below updates it. The level look is therefore
			// applied only when the row was unselected before this call.
			if (!this.ItemToggle.isOn)
			{
				CharacterUIHelper.SetTaskLevelState(this.m_questLevelStateCtrl, questLevel);
			}

			this.QuestName.text = questName;
			this.SetSelectedState(isSelected);
			// A filled row is never vacant. This call also hides InvalidTip, so it must come
			// before SetItemTip, which may show that tip again.
			this.SetVacantState(false);
			this.TimeImage.SetActive(isTimeLimited);
			// A time-limited quest shows only the timer icon, even when it is also a challenge.
			this.ChallengeTipImage.SetActive(!isTimeLimited && isChallenge);
			this.SetItemTip(isFail, canRetry);
			// The jump count arrives as a ready-made string and is shown as is.
			this.JumpText.text = questJumpCount;
		}

		/// <summary>
		/// Works like the accepted setter, except the key is the unaccepted info and
		/// QuestInstanceId is reset to 0.
		/// </summary>
		public void SetUnAcceptQuestListItemInfo(UnAcceptedQuestUIInfo unAcceptedQuestUIInfo, int questLevel, string questName, string questJumpCount, bool isSelected, bool isTimeLimited, bool isFail, bool isChallenge, bool canRetry)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_SetUnAcceptQuestListItemInfo;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp4176(this, unAcceptedQuestUIInfo, questLevel, questName, questJumpCount, isSelected, isTimeLimited, isFail, isChallenge, canRetry);
				return;
			}

			(this).QuestInstanceId = 0;
			this.UnAcceptedQuestUIInfo = unAcceptedQuestUIInfo;
			this.QuestLevel.text = "Lv." + questLevel;

			// Same pre-update isOn check as in the accepted setter.
			if (!this.ItemToggle.isOn)
			{
				CharacterUIHelper.SetTaskLevelState(this.m_questLevelStateCtrl, questLevel);
			}

			this.QuestName.text = questName;
			this.SetSelectedState(isSelected);
			// Must come before SetItemTip for the same InvalidTip reason as in the accepted
			// setter.
			this.SetVacantState(false);
			this.TimeImage.SetActive(isTimeLimited);
			this.ChallengeTipImage.SetActive(!isTimeLimited && isChallenge);
			this.SetItemTip(isFail, canRetry);
			this.JumpText.text = questJumpCount;
		}

		public void SetSelectedState(bool isSelected)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_SetSelectedState;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp18(this, isSelected);
				return;
			}

			// The flag is set before isOn. If assigning isOn fires OnItemToggleValueChanged, the
			// check there finds the row already selected and raises no event.
			this.m_isSelected = isSelected;
			this.ItemToggle.isOn = isSelected;
		}

		public void SetVacantState(bool isVacant)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_SetVacantState;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp18(this, isVacant);
				return;
			}

			this.m_isVancant = isVacant;
			// "NoQuest" marks an empty slot and "HaveQuest" a filled one.
			this.UIStateCtrl.SetToUIStateExtra(isVacant ? "NoQuest" : "HaveQuest", false, true, null);
			this.InvalidTip.SetActive(false);
			// A vacant row cannot be clicked, so a user cannot select an empty slot.
			this.ItemToggle.interactable = !isVacant;
		}

		protected void SetItemTip(bool isFail, bool canRetry)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_SetItemTip;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp74(this, isFail, canRetry);
				return;
			}

			// A failed quest hides the level and the jump count. Fail with retry shows FailTip,
			// fail without retry shows InvalidTip, and a quest that has not failed shows neither.
			this.QuestLevel.gameObject.SetActive(!isFail);
			this.JumpText.gameObject.SetActive(!isFail);
			this.FailTip.SetActive(isFail && canRetry);
			this.InvalidTip.SetActive(isFail && !canRetry);
		}

		private void OnItemToggleValueChanged(UIControllerBase ctrl, bool isSelected)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_OnItemToggleValueChanged;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp12(this, ctrl, isSelected);
				return;
			}

			// Only a turn to on, for a row not yet marked selected, raises the event. Turning off,
			// or a callback that follows SetSelectedState(true), stays quiet. m_isSelected is left
			// unchanged here, because only SetSelectedState changes it.
			if (isSelected)
			{
				if (!this.m_isSelected)
				{
					if (this.m_eventOnItemToggleChanged != null)
					{
						this.m_eventOnItemToggleChanged(this);
					}
				}
			}
		}

		public int QuestInstanceId
		{
			get
			{
				global::IL.DelegateBridge hotfix = __Hotfix_get_QuestInstanceId;

				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp69(this);
				}
				return this.m_questInstanceId;
			}
			set
			{
				global::IL.DelegateBridge hotfix = __Hotfix_set_QuestInstanceId;

				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp31(this, value);
					return;
				}

				this.m_questInstanceId = value;
			}
		}

		public UnAcceptedQuestUIInfo UnAcceptedQuestUIInfo
		{
			get
			{
				global::IL.DelegateBridge hotfix = __Hotfix_get_UnAcceptedQuestUIInfo;

				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp4177(this);
				}

				return this.m_unAcceptedQuestUIInfo;
			}
			set
			{
				global::IL.DelegateBridge hotfix = __Hotfix_set_UnAcceptedQuestUIInfo;

				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp5(this, value);
					return;
				}

				this.m_unAcceptedQuestUIInfo = value;
			}
		}

		public bool IsSelected
		{
			get
			{
				global::IL.DelegateBridge hotfix = __Hotfix_get_IsSelected;

				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp9(this);
				}
				return this.m_isSelected;
			}
		}

		public bool IsVancant
		{
			get
			{
				global::IL.DelegateBridge hotfix = __Hotfix_get_IsVancant;

				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp9(this);
				}
				return this.m_isVancant;
			}
		}

		private ProjectXPlayerContext PlayerCtx
		{
			get
			{
				global::IL.DelegateBridge hotfix = __Hotfix_get_PlayerCtx;

				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp1306(this);
				}


				return (global::EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext as global::EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext);
			}
		}

		public event global::System.Action<QuestListItemUIController> EventOnItemToggleChanged
		{
			add
			{
				global::IL.DelegateBridge hotfix = __Hotfix_add_EventOnItemToggleChanged;

				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp5(this, value);
					return;
				}

				global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListItemUIController> action = this.m_eventOnItemToggleChanged;
				global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListItemUIController> action2;

				do
				{
					action2 = action;
					// Lock-free add: combine onto the value read, and write only if the field is
					// unchanged; otherwise retry with the newer value.
					action = global::System.Threading.Interlocked.CompareExchange<global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListItemUIController>>(ref this.m_eventOnItemToggleChanged, (global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListItemUIController>)global::System.Delegate.Combine(action2, value), action);
				}
				while (action != (object)action2);
			}

			remove
			{
				global::IL.DelegateBridge hotfix = __Hotfix_remove_EventOnItemToggleChanged;

				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp5(this, value);
					return;
				}

				global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListItemUIController> action = this.m_eventOnItemToggleChanged;
				global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListItemUIController> action2;

				do
				{
					action2 = action;
					// Same retry loop as add, removing value instead of combining it.
					action = global::System.Threading.Interlocked.CompareExchange<global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListItemUIController>>(ref this.m_eventOnItemToggleChanged, (global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListItemUIController>)global::System.Delegate.Remove(action2, value), action);
				}
				while (action != (object)action2);
			}
		}
	}
}
