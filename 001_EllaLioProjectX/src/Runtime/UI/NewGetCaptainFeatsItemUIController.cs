/*
 * Drives one feat entry of the new-captain popup. It fills the icon and name from the feat's
 * config, taking the sprite from the preloaded resource dictionary, and switches the item's state
 * controller between Show and Close. ItemIndex holds the position its owner assigns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using UnityEngine.EventSystems;
using EllaLio.ProjectX.Common;
using System.Runtime.CompilerServices;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime;


namespace EllaLio.ProjectX.Runtime.UI
{
	public class NewGetCaptainFeatsItemUIController : UIControllerBase
	{
        /// <summary>
        /// The button and the state controller both bind to the item's own root object.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemButton;
		
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemStateCtrl;
		
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image FeatsIcon;
		
        [AutoBind("./Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatsName;
		
        public void SetCaptainFeatsItemInfo(LBNpcCaptainFeats npcFeats, Dictionary<string, UnityEngine.Object> resDict)
        {
			ConfigDataNpcCaptainFeatsInfo feats = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(npcFeats.GetFeatsId());

			// This path must equal the one NewCaptainGetUITask collects for preload; otherwise the
			// sprite is not found in resDict.
			string passiveSkillIconFullPath = CommonLogicUtil.GetIconSpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/",
                    feats.IconResPath);
			
			FeatsIcon.sprite = CommonUIUtil.GetSpriteFromCache(
                                    resDict,
                                    passiveSkillIconFullPath,
                                    true);
			// Resets the tint to white so the sprite is drawn with its own colors.
			FeatsIcon.color = Color.white;
			
			FeatsName.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(feats.NameStrKey);
        }
		
        public UIProcess CreateFeatItemProcess(
        bool isShow,
        bool immediateComplete,
        bool allowToRefreshSameState,
        UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // isShow selects the "Show" or "Close" state on ItemStateCtrl; the other flags pass
            // through unchanged.
            var state = new UIPlayingEffectInfo(
                ItemStateCtrl,
                isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
			
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, state);
        }
		
		public int ItemIndex
		{
			get
			{
				return itemIndex;
			}
			set
			{
				itemIndex = value;
			}
		}
		
		private int itemIndex;
	}
}
