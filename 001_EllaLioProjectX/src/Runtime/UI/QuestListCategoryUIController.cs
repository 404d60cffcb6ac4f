/*
 * Drives one collapsible category header in a quest list: a toggle whose on state means the
 * category is open, plus a corner badge showing how many quests the category holds. The fold flag
 * m_currFoldState and the toggle's isOn are kept as opposites. A toggle callback whose value
 * breaks that pairing raises EventOnToggleValueChanged, while SetCategoryFoldState moves both
 * together without raising it. SwitchCategoryFoldState flips only the flag, and SetQuestCount
 * feeds the badge. Each member first checks its static DelegateBridge field and, when it is set,
 * hands the call over and skips the body shown.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class QuestListCategoryUIController : UIControllerBase
	{
		/// <summary>
		/// The quest grouping this header stands for, stored through ItemQuestType; nothing in this
		/// class branches on it, so it only labels the header for callers.
		/// </summary>
		public enum CategoryQuestType
		{
			None,
			ScienceExplore,
			Story,
			FreeSignal,
			FactionCredit,
			Branch,
			Unaccepted
		}

		/// <summary>
		/// Subscribers of EventOnToggleValueChanged; Clear sets it to null so nothing stays
		/// subscribed afterwards.
		/// </summary>
		private global::System.Action<QuestListCategoryUIController> m_eventOnToggleValueChanged;

		private CategoryQuestType m_itemQuestType;

		[AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
		public ToggleEx CategoryToggle;

		[AutoBind("./CategoryTitle/CornerImage", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController QuestCountStateCtrl;

		[AutoBind("./CategoryTitle/CornerImage/QuestCountText", AutoBindAttribute.InitState.NotInit, false)]
		public Text QuestCountText;

		/// <summary>
		/// True means folded. It starts true, so on a fresh header the first user turn of the
		/// toggle to on raises the event.
		/// </summary>
		private bool m_currFoldState = true;

		/// <summary>
		/// Each static bridge like this one, when non-null, takes over its matching member: the
		/// member passes this and its arguments to it and returns without running its own body.
		/// </summary>
		private static global::IL.DelegateBridge __Hotfix_OnBindFiledsCompleted;

		private static global::IL.DelegateBridge __Hotfix_Clear;

		private static global::IL.DelegateBridge __Hotfix_SetCategoryFoldState;

		private static global::IL.DelegateBridge __Hotfix_SwitchCategoryFoldState;

		private static global::IL.DelegateBridge __Hotfix_SetQuestCount;

		private static global::IL.DelegateBridge __Hotfix_OnToggleValueChanged;

		private static global::IL.DelegateBridge __Hotfix_add_EventOnToggleValueChanged;

		private static global::IL.DelegateBridge __Hotfix_remove_EventOnToggleValueChanged;

		private static global::IL.DelegateBridge __Hotfix_get_FoldState;

		private static global::IL.DelegateBridge __Hotfix_set_ItemQuestType;

		private static global::IL.DelegateBridge __Hotfix_get_ItemQuestType;

		protected override void OnBindFiledsCompleted()
		{
			global::IL.DelegateBridge hotfix = __Hotfix_OnBindFiledsCompleted;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp1(this);
				return;
			}

			base.OnBindFiledsCompleted();
			// The string matches the CategoryToggle field name; keep the two in step if the field
			// is renamed.
			base.SetToggleValueChangedListener("CategoryToggle", new global::System.Action<UIControllerBase, bool>(this.OnToggleValueChanged));
		}

		public override void Clear()
		{
			global::IL.DelegateBridge hotfix = __Hotfix_Clear;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp1(this);
				return;
			}

			this.m_eventOnToggleValueChanged = null;
			base.Clear();
		}

		public void SetCategoryFoldState(bool fold)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_SetCategoryFoldState;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp18(this, fold);
				return;
			}

			// The flag is set before isOn. If assigning isOn fires the toggle callback, the
			// callback sees isSelected == !fold, which differs from the flag, so no event is
			// raised. For example, with fold=false the flag becomes false and isOn becomes true;
			// the callback compares false with true and stays quiet.
			this.m_currFoldState = fold;
			this.CategoryToggle.isOn = !fold;
		}

		public void SwitchCategoryFoldState()
		{
			global::IL.DelegateBridge hotfix = __Hotfix_SwitchCategoryFoldState;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp1(this);
				return;
			}

			// Flips the flag only and leaves the toggle alone. For example, a header is folded
			// (true) and the user turns the toggle on, which raises the event. Calling this
			// afterwards sets the flag to false, so flag and isOn are opposite again.
			this.m_currFoldState = !this.m_currFoldState;
		}

		public void SetQuestCount(int questCount, bool isAcceptedQuest)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_SetQuestCount;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp238(this, questCount, isAcceptedQuest);
				return;
			}

			// The badge is hidden for zero or negative counts, such as 0 or -1.
			this.QuestCountStateCtrl.gameObject.SetActive(questCount > 0);

			if (questCount > 0)
			{
				// For example, a count of 3 on accepted quests gives state "Get" and text "3"; the
				// same count on unaccepted quests gives "NotGet".
				this.QuestCountStateCtrl.SetToUIStateExtra(isAcceptedQuest ? "Get" : "NotGet", false, true, null);
				this.QuestCountText.text = questCount.ToString();
			}
		}

		public void OnToggleValueChanged(UIControllerBase ctrl, bool isSelected)
		{
			global::IL.DelegateBridge hotfix = __Hotfix_OnToggleValueChanged;

			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp12(this, ctrl, isSelected);
				return;
			}

			// Raises only when the new toggle value equals the fold flag: folded (true) with the
			// toggle turned on, or open (false) with it turned off. A value that is already the
			// flag's opposite, as after SetCategoryFoldState, is ignored. The flag itself is not
			// changed here.
			if (this.m_currFoldState == isSelected)
			{
				if (this.m_eventOnToggleValueChanged != null)
				{
					this.m_eventOnToggleValueChanged(this);
				}
			}
		}

		public event global::System.Action<QuestListCategoryUIController> EventOnToggleValueChanged
		{
			add
			{
				global::IL.DelegateBridge hotfix = __Hotfix_add_EventOnToggleValueChanged;

				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp5(this, value);
					return;
				}

				global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController> action = this.m_eventOnToggleValueChanged;
				global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController> action2;

				do
				{
					action2 = action;
					// Lock-free add: combine onto the value read, and write only if the field
					// still holds that value; if another thread changed it in between, retry with
					// the newer value.
					action = global::System.Threading.Interlocked.CompareExchange<global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController>>(ref this.m_eventOnToggleValueChanged, (global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController>)global::System.Delegate.Combine(action2, value), action);
				}
				while (action != (object)action2);
			}

			remove
			{
				global::IL.DelegateBridge hotfix = __Hotfix_remove_EventOnToggleValueChanged;

				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp5(this, value);
					return;
				}

				global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController> action = this.m_eventOnToggleValueChanged;
				global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController> action2;

				do
				{
					action2 = action;
					// Same retry loop as add, removing value instead of combining it.
					action = global::System.Threading.Interlocked.CompareExchange<global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController>>(ref this.m_eventOnToggleValueChanged, (global::System.Action<EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController>)global::System.Delegate.Remove(action2, value), action);
				}
				while (action != (object)action2);
			}
		}

		public bool FoldState
		{
			get
			{
				global::IL.DelegateBridge hotfix = __Hotfix_get_FoldState;

				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp9(this);
				}
				return this.m_currFoldState;
			}
		}

		public EllaLio.ProjectX.Runtime.UI.QuestListCategoryUIController.CategoryQuestType ItemQuestType
		{
			get
			{
				global::IL.DelegateBridge hotfix = __Hotfix_get_ItemQuestType;

				if (hotfix != null)
				{
					return hotfix.__Gen_Delegate_Imp4174(this);
				}

				return this.m_itemQuestType;
			}
			set
			{
				global::IL.DelegateBridge hotfix = __Hotfix_set_ItemQuestType;

				if (hotfix != null)
				{
					hotfix.__Gen_Delegate_Imp4173(this, value);
					return;
				}

				this.m_itemQuestType = value;
			}
		}
	}
}
