/*
 * Fills one feature row of a special gift package: the description text from the default string
 * table, and an icon sprite taken from a preloaded resource dictionary.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class SpecialGiftPackageFeatureInfoUIController : UIControllerBase
    {

        [AutoBind("./FeatureInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text FeatureInfoText;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image ItemDummyRoot;

        public void UpdateFeatureInfo(ConfigDataGiftPackageFeatureInfo featureInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The text is set before the icon check, so an entry with no icon still shows its
            // description.
            FeatureInfoText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featureInfo.DescStrKey);
            if (string.IsNullOrEmpty(featureInfo.IconPath))
            {
                UnityEngine.Debug.LogError("SpecialGiftPackageFeatureInfoUIController.UpdateFeatureInfo Invalid IconPath");
                return;
            }

            string featureIconPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", featureInfo.IconPath);
            // The sprite is looked up in resDict rather than loaded here, so this full path must
            // be among the resources loaded for the owning view.
            ItemDummyRoot.sprite = CommonUIUtil.GetSpriteFromCache(resDict, featureIconPath, true);
        }

        public override void Clear()
        {
            base.Clear();
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }

    }
}
