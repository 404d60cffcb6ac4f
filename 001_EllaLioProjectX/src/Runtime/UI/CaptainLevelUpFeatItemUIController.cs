/*
 * Fills one row of a captain feat display from a feat instance, its config record and a cache of
 * loaded resources passed in by the caller. The icon and name come from the config. The level area
 * shows either the current level alone or a previous-to-current pair, depending on whether a
 * previous level is given. For feats that are not of the ship type, the description row shows the
 * first property of the passive skill's active buff. For ship feats, it shows the config
 * description text instead. No state is kept between calls.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainLevelUpFeatItemUIController : UIControllerBase
    {
        [AutoBind("./FeatGroup/FeatIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image FeatIconImage;

        [AutoBind("./DescTextGroup/FeatName/FeatNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatNameText;

        /// <summary>
        /// FeatLvGroup and FeatLevelUpGroup are shown one at a time: the first for a plain level,
        /// the second for a level change.
        /// </summary>
        [AutoBind("./DescTextGroup/FeatName/LvGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FeatLvGroup;
        [AutoBind("./DescTextGroup/FeatName/LvGroup/LvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NewFeatLvText;

        [AutoBind("./DescTextGroup/FeatName/LevelUpGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FeatLevelUpGroup;
        [AutoBind("./DescTextGroup/FeatName/LevelUpGroup/PreLvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PreFeatLvText;
        [AutoBind("./DescTextGroup/FeatName/LevelUpGroup/CurrLvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrFeatLvText;


        /// <summary>
        /// Only one description/value pair is bound, so at most one buff property can be shown per
        /// row.
        /// </summary>
        [AutoBind("./DescTextGroup/FeatDesc1/FeatDescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatPropertyDesc01;
        [AutoBind("./DescTextGroup/FeatDesc1/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FeatPropertyValue01;

        /// <summary>
        /// preLevel -1 means show only the current level; any other value, including 0, switches to
        /// the previous-to-current layout. resDict is the cache the icon sprite is read from, keyed
        /// by full resource path.
        /// </summary>
        public void SetLevelUpFeatItemInfo(LBNpcCaptainFeats featInfo, Dictionary<string, UnityEngine.Object> resDict, int preLevel = -1)
        {
            int featId = featInfo.GetFeatsId();
            ConfigDataNpcCaptainFeatsInfo featInfoConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsInfo(featId);

            // The full icon path is a fixed passive skill image folder combined with the config's
            // IconResPath.
            string iconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", featInfoConfig.IconResPath);
            Sprite iconSpt = CommonUIUtil.GetSpriteFromCache(resDict, iconPath, true);

            FeatIconImage.sprite = iconSpt;

            FeatNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featInfoConfig.NameStrKey);
            // For example, preLevel 2 with a feat at level 3 hides the plain level group and
            // writes "2" and "3" into the level-up group.
            if (preLevel == -1)
            {
                FeatLvGroup.SetActive(true);
                FeatLevelUpGroup.SetActive(false);
                NewFeatLvText.text = featInfo.GetLevel().ToString();
            }
            else
            {
                FeatLvGroup.SetActive(false);
                FeatLevelUpGroup.SetActive(true);
                PreFeatLvText.text = preLevel.ToString();
                CurrFeatLvText.text = featInfo.GetLevel().ToString();
            }

            // Ship feats skip the buff lookup entirely and show the description text with no
            // value.
            if (featInfo.GetFeatsType() != NpcCaptainFeatsType.NpcCaptainFeatsType_Ship)
            {
                LBPassiveSkill passiveInfo = featInfo.GetPassiveSkill();

                ConfigDataBufInfo bufConfigInfo = passiveInfo.GetActiveBuf().GetConfInfo();
                // The texts are held in parallel lists, so adding another desc/value pair here
                // extends the loop without other changes.
                List<Text> featDescTextList = new List<Text> { FeatPropertyDesc01};
                List<Text> featPropertyValueTextList = new List<Text> { FeatPropertyValue01};

                for (int i = 0; i < featDescTextList.Count; ++i)
                {
                    // A row is shown only when the buff has a property at that index. An empty
                    // PropertiesList hides both texts; a list of three shows only the first.
                    featDescTextList[i].gameObject.SetActive(i < bufConfigInfo.PropertiesList.Count);
                    featPropertyValueTextList[i].gameObject.SetActive(i < bufConfigInfo.PropertiesList.Count);
                    if (i < bufConfigInfo.PropertiesList.Count)
                    {
                        featDescTextList[i].text = CommonPropertyUtil.GetPropertyNameById(bufConfigInfo.PropertiesList[i].Id);
                        // The value string is formatted according to the property id, so the same
                        // number can display differently for different properties.
                        featPropertyValueTextList[i].text = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(bufConfigInfo.PropertiesList[i].Id, bufConfigInfo.PropertiesList[i].Value);
                    }
                }
            }
            else
            {
                // The desc text is re-enabled here because an earlier call on this row, for a
                // non-ship feat with no properties, may have hidden it.
                FeatPropertyDesc01.gameObject.SetActive(true);
                FeatPropertyDesc01.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(featInfoConfig.DescStrKey);

                FeatPropertyValue01.gameObject.SetActive(false);
            }
        }
    }
}
