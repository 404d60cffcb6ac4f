/*
 * Fills one row of a tech upgrade info panel with a property's name and its effect value. The
 * caller passes the current level's property info and the next level's. A null next level selects
 * the max-level layout, which shows the single current value. Otherwise the current and next
 * values are shown side by side, and exactly one of the two group roots stays active.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeSimpleInfoLevelUpEffectItemUIController : UIControllerBase
    {
        #region UI

        [AutoBind("./NameText")]
        public Text PropertyNameText;
        [AutoBind("./LevelChange/OldValueText")]
        public Text CurrEffectValueText;
        [AutoBind("./LevelChange/ValueText")]
        public Text NextEffectValueText;
        [AutoBind("./FullLevel/ValueText")]
        public Text FullEffectValueText;
        [AutoBind("./LevelChange")]
        public GameObject LevelUpGroupRoot;
        [AutoBind("./FullLevel")]
        public GameObject FullLevelGroupRoot;

        #endregion

        /// <summary>
        /// currLevelPropertyInfo is dereferenced on every path, so it must not be null.
        /// </summary>
        public void UpdateEffectItemInfo(CommonPropertyInfo currLevelPropertyInfo,
            CommonPropertyInfo nextLevelPropertyInfo)
        {
            PropertyNameText.text = CommonPropertyUtil.GetPropertyNameById(currLevelPropertyInfo.Id);
            bool isMaxLevel = nextLevelPropertyInfo == null;
            if (isMaxLevel)
            {
                FullEffectValueText.text = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(
                    currLevelPropertyInfo.Id, currLevelPropertyInfo.Value);
            }
            else
            {
                CurrEffectValueText.text = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(
                    currLevelPropertyInfo.Id, currLevelPropertyInfo.Value);
                // The next value is formatted with the next level's own Id.
                NextEffectValueText.text = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(
                    nextLevelPropertyInfo.Id, nextLevelPropertyInfo.Value);
            }

            // The hidden group's texts keep whatever earlier calls wrote. Toggling both roots on
            // every call keeps only the freshly written group visible.
            UnityUtil.SetGameObjectActive(LevelUpGroupRoot, !isMaxLevel);
            UnityUtil.SetGameObjectActive(FullLevelGroupRoot, isMaxLevel);
        }
    }
}
