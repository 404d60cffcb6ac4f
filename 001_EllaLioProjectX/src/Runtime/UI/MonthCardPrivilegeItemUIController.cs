/*
 * Shows one month-card privilege row: UpdatePrivilegeItem looks up the config for the privilege
 * type and sets the row's description text and icon sprite from it.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class MonthCardPrivilegeItemUIController : UIControllerBase
    {
        [AutoBind("./InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemInfoText;

        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;

        public void UpdatePrivilegeItem(MonthlyCardPriviledgeInfo itemInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The privilege type enum is cast to int to key the config lookup. When no config
            // exists for that type, the method returns and leaves the text and icon as they were.
            ConfigDataMonthlyCardPriviledgeTypeInfo configDataMonthlyCardPriviledgeTypeInfo =
                ConfigDataLoader.GetConfigDataMonthlyCardPriviledgeTypeInfo(
                    (int) itemInfo.PriviledgeType);
            if (configDataMonthlyCardPriviledgeTypeInfo != null)
            {
                this.ItemInfoText.text =
                    StringTableProvider.GetStringInDefaultStringTable(configDataMonthlyCardPriviledgeTypeInfo
                        .DescStrKey);
                // The icon path joins the BlackMarket folder with the config's IconPath. The
                // sprite is then taken from the caller's resDict under that path, not loaded here.
                string path =
                    CommonUIUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/",
                        configDataMonthlyCardPriviledgeTypeInfo.IconPath);
                this.IconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, path, true);
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
    }
}
