/*
 * Drives one entry in a face list. SetFaceInfoToUI takes a resource id, looks up its
 * talker-resource config, fills the icon from a caller-supplied sprite cache and shows the male or
 * female marker. Clicks on the bound button go to OnItemIconClick, which raises
 * EventOnItemIconClick and passes this item, so subscribers get the entry itself rather than the
 * button. GetItemIconWidth measures the icon in world space.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime.UI;
using ProtoBuf;
using SLua;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
	[CustomLuaClass]
	public class FaceListItemUIController : UIControllerBase
	{
		public event Action<FaceListItemUIController> EventOnItemIconClick;

		[AutoBind("./IconImage")]
		Image FaceImg;

		[AutoBind("./SexImage/Male")]
		Image MaleImg;

		[AutoBind("./SexImage/Female")]
		Image FeMaleImg;

		[AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_faceButton;
		public CommonItemIconUIController m_faceIconCtrl;
		public ScrollItemBaseUIController m_scrollItemCtrl;

		[AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_faceCtrl;

		public int m_resId;

		// 在该回调里对获取的UI组件进行事件绑定
		protected override void OnBindFiledsCompleted()
		{
			base.OnBindFiledsCompleted();
			m_scrollItemCtrl = GetComponent<ScrollItemBaseUIController>();
			SetButtonClickListener(nameof(m_faceButton), OnItemIconClick);
		}

		public void SetFaceInfoToUI(int resId, Dictionary<string, UnityEngine.Object> resDict)
		{
			m_resId = resId;
			var cfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(resId);
			string squareIconSrpiteFullPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", cfg.ResPath);
			Sprite faceSprite = CommonUIUtil.GetSpriteFromCache(resDict, squareIconSrpiteFullPath, false);
			FaceImg.sprite = faceSprite;
			// Any gender other than male, including an unset value, shows the female marker.
			if (cfg.Gender == GenderType.GenderType_Male)
			{
				MaleImg.gameObject.SetActive(true);
				FeMaleImg.gameObject.SetActive(false);
			}
			else
			{
				MaleImg.gameObject.SetActive(false);
				FeMaleImg.gameObject.SetActive(true);
			}
		}

		public float GetItemIconWidth()
		{

			// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so [2].x minus
			// [0].x is the world-space width; for example, corners at x 100 and 180 give 80. Abs
			// keeps the result positive under a mirrored transform.
			Vector3[] worldCorners = new Vector3[4];
			(m_faceIconCtrl.transform as RectTransform).GetWorldCorners(worldCorners);
			return Mathf.Abs(worldCorners[2].x - worldCorners[0].x);
			
		}


		private void OnItemIconClick(UIControllerBase ctrl)
		{
			// With no subscribers the click is dropped silently.
			if (EventOnItemIconClick != null)
			{
				EventOnItemIconClick(this);
			}
		}

	}
}
