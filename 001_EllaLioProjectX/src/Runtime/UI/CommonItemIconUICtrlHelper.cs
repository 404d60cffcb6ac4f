/*
 * Fills an item icon controller with a main sprite and corner badge sprites, taking all of them
 * from the caller's resDict by resource path. Every item overload ends in the config-based
 * overload with the string count. That overload resolves the main icon and four badges
 * (left-bottom, rank, sub-rank, size), hands them to the controller in one SetCommonItemIconInfo
 * call, and then switches on blueprint or feats-book modes by item type or config type. The other
 * item overloads only turn a store item or an int count into those arguments, or add a lock
 * overlay afterwards. Ship icons take a separate, shorter path that uses the ship config alone.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonItemIconUICtrlHelper
    {
        public static void UpdateCommonItemIconWithItem(StoreItemType itemType, object configInfo, bool isBind,
            bool isFreeing, CommonItemIconUIController itemUICtrl,
            Dictionary<string, UnityEngine.Object> resDict, int itemCount = -1, bool showLowProbability = false)
        {
            // A count of -1 is the only value that shows no count, because it passes null as the
            // count string. Any other value, including 0 or other negatives, is abbreviated by
            // ConvertCountToUnitString.
            UpdateCommonItemIconWithItem(itemType, configInfo, isBind, isFreeing, itemUICtrl, resDict,
                itemCount == -1
                    ? null
                    : StringFormatUtil.ConvertCountToUnitString(itemCount,
                        DigitFormatUtil.DigitFormatType.Abbreviation), showLowProbability);
        }

        public static void UpdateCommonItemIconWithItem(StoreItemType itemType, object configInfo, bool isBind,
            bool isFreezing,
            CommonItemIconUIController itemUICtrl, Dictionary<string, UnityEngine.Object> resDict,
            string itemCountStr, bool showLowProbability = false)
        {
            string itemIconResPath =
                ClientStoreItemBaseHelper.GetItemIconResFullPathWithConfigInfo(itemType, configInfo);

            UnityEngine.Sprite sprite = CommonUIUtil.GetSpriteFromCache(resDict, itemIconResPath, true);

            string itemLTIconSpath = ClientStoreItemBaseHelper.GetItemLeftBottomIconResFullPath(itemType, configInfo);

            UnityEngine.Sprite ltIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, itemLTIconSpath, false);

            // The rank and sub-rank badges depend only on the config object, while the main,
            // left-bottom and size badges also take the item type.
            RankType rankType = ClientStoreItemBaseHelper.GetItemRankLevel(configInfo);

            string itemRightTopIconSpath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(rankType);

            UnityEngine.Sprite rtIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, itemRightTopIconSpath, false);

            SubRankType srt = ClientStoreItemBaseHelper.GetItemSubRankLevel(configInfo);
            string srtIconSpath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPath(srt);

            UnityEngine.Sprite srtIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, srtIconSpath, false);

            ShipSizeType sizeType = ClientStoreItemBaseHelper.GetItemSizeType(itemType, configInfo);
            string itemRightBottomIconSpath =
                ClientStoreItemBaseHelper.GetItemSizeTypeResFullPath(sizeType);


            UnityEngine.Sprite rbIconSprite = CommonUIUtil.GetSpriteFromCache(resDict, itemRightBottomIconSpath, false);

            // All sprites are applied in one call before any mode switch, so the mode calls below
            // act on an icon that is already filled.
            itemUICtrl.SetCommonItemIconInfo(sprite, isBind, isFreezing, itemCountStr, rbIconSprite, rtIconSprite,
                srtIconSprite, ltIconSprite, showLowProbability);

            // Produce blueprints always get false, the same value a guild template gets below when
            // its unlock condition holds.
            if (itemType == StoreItemType.StoreItemType_ProduceBlueprint)
            {
                itemUICtrl.SetToBluePrintMode(false);
            }

            if (itemType == StoreItemType.StoreItemType_GuildProduceTemplete)
            {
                EllaLio.ProjectX.Common.LogicBlockGuildBase logicBlockGuildBase =
                    
                    ((ProjectX.PlayerContext.ProjectXPlayerContext) GameManager.Instance.PlayerContext)
                    .GetLBGuild();

                int investLevelNeed;
                // The argument to the mode switch below is the negation of the unlock check, so a
                // template that does not meet its condition shows true. investLevelNeed is filled
                // by the call and not read here.
                bool isUnLocked = ((LogicBlockGuildClient) logicBlockGuildBase).CheckProduceTempleteUnlockCondition(
                    configInfo as ConfigDataGuildProduceTempleteInfo, out investLevelNeed);

                itemUICtrl.SetToBluePrintMode(!isUnLocked);
            }

            // This check runs whatever the itemType is, so any config that is a normal item of the
            // random-blueprint kind also gets blueprint mode with false.
            ConfigDataNormalItemInfo itemInfo = configInfo as ConfigDataNormalItemInfo;
            if (itemInfo != null)
            {
                if (itemInfo.NormalItemType == NormalItemType.NormalItemType_RandomBlueprint)
                {
                    itemUICtrl.SetToBluePrintMode(false);
                }
            }

            if (itemType == StoreItemType.StoreItemType_FeatsBook)
            {
                // The as cast yields null when the config is not a feats-book config, and that
                // null is what the controller receives.
                itemUICtrl.SetToFeatsBooksMode(configInfo as ConfigDataNpcCaptainFeatsBookInfo);
            }
        }

        public static void UpdateCommonItemIconWithItem(ILBStoreItemClient item,
            CommonItemIconUIController itemUICtrl,
            Dictionary<string, UnityEngine.Object> resDict, bool showItemCount = true,
            bool showLowProbability = false, bool forceUpdate = false, bool showDesc = false)
        {
            // forceUpdate: a pooled icon reused for this item drops the selection of its last use.
            if (forceUpdate)
            {
                itemUICtrl.SetIconIsSelected(false);
            }
            // showDesc: the icon reports its clicks, so its holder can show the item's description.
            if (showDesc)
            {
                itemUICtrl.Init(true);
            }
            if (showItemCount)
            {
                // The count comes from the item itself and is abbreviated by the int overload.
                UpdateCommonItemIconWithItem(item.GetItemType(), item.GetConfigInfo<object>(), item.IsBind(),
                    item.IsFreezing(),
                    itemUICtrl,
                    resDict, item.GetItemCount(), showLowProbability);
            }
            else
            {
                // -1 is the sentinel that leaves the count string null.
                UpdateCommonItemIconWithItem(item.GetItemType(), item.GetConfigInfo<object>(), item.IsBind(),
                    item.IsFreezing(),
                    itemUICtrl, resDict, -1, showLowProbability);
            }
        }

        /// <summary>
        /// Fills the icon from the config like the overloads above (not frozen); isShowLock puts
        /// the lock over it and a count of -1 shows no count.
        /// </summary>
        public static void UpdateCommonItemIconWithItem(StoreItemType itemType, object configInfo,
            CommonItemIconUIController ctrl, Dictionary<string, UnityEngine.Object> resDict,
            bool isBind = false, bool isShowLock = false, int count = -1)
        {
            // Freezing is always false here, and count keeps the -1 meaning "no count" from the
            // int overload.
            UpdateCommonItemIconWithItem(itemType, configInfo, isBind, false, ctrl, resDict, count);
            // The lock overlay is only toggled when the controller has one, so it stays untouched
            // on icons without that object.
            if (ctrl.LockGrayImage != null)
            {
                ctrl.LockGrayImage.SetActive(isShowLock);
            }
        }

        public static void UpdateCommonItemIconWithShipConfigInfo(ConfigDataSpaceShipInfo shipConfigInfo,
            bool isBind,
            bool isFreezing, CommonItemIconUIController itemUICtrl,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            // The main icon path joins a fixed Item folder with the ship config's IconResPath,
            // with no store-item type involved.
            string itemIconResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", shipConfigInfo.IconResPath);

            UnityEngine.Sprite sprite = CommonUIUtil.GetSpriteFromCache(resDict, itemIconResPath, true);

            string itemTypeIconSpath =
                ClientStoreItemBaseHelper.GetShipTypeIconByShipType(shipConfigInfo.Type);

            UnityEngine.Sprite typeIconSprite =
                CommonUIUtil.GetSpriteFromCache(resDict, itemTypeIconSpath, true);

            // The count argument is the literal 1, and the ship-type sprite is the only badge
            // passed; the other three badge slots get null.
            itemUICtrl.SetCommonItemIconInfo(sprite, isBind, isFreezing,
                1, null, null, null, typeIconSprite);
        }
    }
}
