/*
 * Shows one memoirs book as a tappable entry with an item icon, a name and an experience number.
 * Binding hooks the button's click and long-press callbacks and builds the shared item icon inside
 * the dummy slot. Binding must finish before SetMemoirBookInfo or UpdateMemoirBookCount runs,
 * because both use the icon controller that binding creates. Each button callback is raised again
 * as an event that carries this controller, so one handler can serve many entries. Clear removes
 * the same four listeners that binding added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class CaptainMemoirsBookUIController : UIControllerBase
	{
		/// <summary>
		/// Key passed to GetAssetInContainer to fetch the icon prefab that each entry copies.
		/// </summary>
		private static string CommonItemAssetPath = "CommonUIItem";

		/// <summary>
		/// Null until OnBindFiledsCompleted runs; every later icon update goes through it.
		/// </summary>
		private CommonItemIconUIController m_itemCtrl;

		[AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx MemoirsBookButton;

		[AutoBind("./CommonItemUIDummy", AutoBindAttribute.InitState.NotInit, false)]
		public RectTransform CommonItemUIDummy;

		[AutoBind("./BookNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text BookNameText;

		[AutoBind("./Experience/BookExpNumberText", AutoBindAttribute.InitState.NotInit, false)]
		public Text BookExpNumberText;

		[AutoBind("./Experience", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject ExperienceGameObject;

		public event Action<CaptainMemoirsBookUIController> EventOnMemoirsBookClick;

		public event Action<CaptainMemoirsBookUIController> EventOnMemoirsBookLongPressingStart;

		public event Action<CaptainMemoirsBookUIController> EventOnMemoirsBookLongPressing;

		public event Action<CaptainMemoirsBookUIController> EventOnMemoirsBookLongPressingEnd;

		public int BookIndex
		{
			get;
			set;
		}

		protected override void OnBindFiledsCompleted()
		{
			base.OnBindFiledsCompleted();
			// The listeners are added here and removed in Clear, so the two lists must be kept in
			// step.
			MemoirsBookButton.onClick.AddListener(OnMemoirsBookClick);
			MemoirsBookButton.onLongPressStart.AddListener(OnMemoirsBookLongPressingStart);
			MemoirsBookButton.onLongPressing.AddListener(OnMemoirsBookLongPressing);
			MemoirsBookButton.onLongPressEnd.AddListener(OnMemoirsBookLongPressingEnd);
			MemoirsBookButton.m_longPressingTriggerTimeGap = 0.1f;
			GameObject assetInContainer = GetAssetInContainer<GameObject>(CommonItemAssetPath);
			GameObject commonItemObj = UnityEngine.Object.Instantiate(assetInContainer);
			// Controllers are created on the copy before it is parented and before GetComponent
			// reads its icon controller.
			PrefabControllerCreater.CreateAllControllers(commonItemObj);
			// With worldPositionStays set to false, the icon keeps its prefab-local layout inside
			// the dummy slot.
			commonItemObj.transform.SetParent(CommonItemUIDummy, false);
			m_itemCtrl = commonItemObj.GetComponent<CommonItemIconUIController>();
			m_itemCtrl.Init(false);
		}

		public override void Clear()
		{
			MemoirsBookButton.onClick.RemoveListener(OnMemoirsBookClick);
			MemoirsBookButton.onLongPressStart.RemoveListener(OnMemoirsBookLongPressingStart);
			MemoirsBookButton.onLongPressing.RemoveListener(OnMemoirsBookLongPressing);
			MemoirsBookButton.onLongPressEnd.RemoveListener(OnMemoirsBookLongPressingEnd);
			base.Clear();
		}

		public void SetMemoirBookInfo(ConfigDataNormalItemInfo bookInfo, int bookCount, bool isBind, Dictionary<string, UnityEngine.Object> resDict)
		{
			// Wraps the config entry as a normal store item so the shared icon helper can draw it.
			// A count of 0 passes false as the helper's count flag, and 5 passes true.
			FakeLBStoreItem item = new FakeLBStoreItem(bookInfo, StoreItemType.StoreItemType_Normal, isBind, false, bookCount);
			CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item, m_itemCtrl, resDict, bookCount > 0, false);
			string stringInDefaultStringTable = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(bookInfo.NameStrKey);
			BookNameText.text = stringInDefaultStringTable;
			// The item's Param value is shown as the book's experience number.
			BookExpNumberText.text = bookInfo.Param.ToString();
		}

		public void UpdateMemoirBookCount(int bookCount)
		{
			// A count of 3 shows "3", while 0 or less shows blank text instead of "0".
			m_itemCtrl.SetCountText((bookCount <= 0) ? string.Empty : bookCount.ToString());
		}

		public RectTransform GetIconImageTransform()
		{
			// Returns the dummy slot, not the icon copied into it.
			return CommonItemUIDummy.transform as RectTransform;
		}

		public void OnMemoirsBookClick()
		{
			// An event with no subscribers is null, so raising it without this check would throw.
			if (this.EventOnMemoirsBookClick != null)
			{
				this.EventOnMemoirsBookClick(this);
			}
		}

		public void OnMemoirsBookLongPressingStart()
		{
			if (this.EventOnMemoirsBookLongPressingStart != null)
			{
				this.EventOnMemoirsBookLongPressingStart(this);
			}
		}

		public void OnMemoirsBookLongPressing()
		{
			if (this.EventOnMemoirsBookLongPressing != null)
			{
				this.EventOnMemoirsBookLongPressing(this);
			}
		}

		public void OnMemoirsBookLongPressingEnd()
		{
			if (this.EventOnMemoirsBookLongPressingEnd != null)
			{
				this.EventOnMemoirsBookLongPressingEnd(this);
			}
		}
	}
}
