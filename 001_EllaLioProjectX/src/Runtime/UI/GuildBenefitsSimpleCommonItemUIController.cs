/*
 * Shows a simple tile with two sprites, a sub-rank frame and an item icon, looked up in the
 * caller's resource dictionary by the path strings passed in. When the static bridge field is
 * non-null, the update is passed to it instead.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
	/// <summary>
	/// 列表页面简单通用
	/// </summary>
	public sealed class GuildBenefitsSimpleCommonItemUIController : UIControllerBase
	{
		private static IL.DelegateBridge __Hotfix_UpdateSimpleItem;

		[AutoBind("./SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image m_subRankImage;
		[AutoBind("./CommonItemImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image m_simpleItemImage;

		public void UpdateSimpleItem(string subRankStr, string itemIconStr, Dictionary<string, UnityEngine.Object> resDict)
		{
			IL.DelegateBridge hotfix = __Hotfix_UpdateSimpleItem;
			if (hotfix != null)
			{
				hotfix.__Gen_Delegate_Imp37(this, subRankStr, itemIconStr, resDict);
				return;
			}
			// Here subRankStr is used as a resource key for a sprite, not as a UI state name.
			m_subRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, subRankStr, true);
			m_simpleItemImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, itemIconStr, true);
		}

		public GuildBenefitsSimpleCommonItemUIController()
		{
		}
	}
}
