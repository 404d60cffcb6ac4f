using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using MarchingBytes;
using UnityEngine;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Helpers shared by the screens: sprites from a task's resource cache, rect sizes, the
    /// client's player prefs, faction and licence icon paths, pooled item lists. The other
    /// CommonUIUtil files hold the helpers that need the string tables, the player context or
    /// other screens.
    /// </summary>
    public static partial class CommonUIUtil
    {
        /// <summary>
        /// The currency a cost button charges; Free means the action costs nothing.
        /// </summary>
        public enum CostCurrencyType
        {
            Free,
            PrivateBindMoney,
            PrivateRealMoney,
            PrivateTradeMoney,
            GuildTradeMoney,
            GuildTacticalPoint,
            GuildInfomationPoint,
        }

        public const string CommonIconResPrefix = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/";
        public const string CommonGroupIconResPrefix = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/";
        public const string DrivingLicenseIconResPrefix = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/DrivingLicense/";

        #region sprites and resource paths

        /// <summary>
        /// The sprite that a task loaded into its resource cache under resPath. A path that is
        /// empty or not in the cache gives null; logError says whether that is worth an error in
        /// the log (icons that must have been collected) or not (optional icons).
        /// </summary>
        public static Sprite GetSpriteFromCache(Dictionary<string, Object> resDict, string resPath, bool logError = false)
        {
            if (resDict == null || string.IsNullOrEmpty(resPath))
            {
                if (logError)
                {
                    Debug.LogError(string.Format("CommonUIUtil.GetSpriteFromCache: no cache or empty path '{0}'", resPath));
                }
                return null;
            }
            Object asset;
            if (!resDict.TryGetValue(resPath, out asset) || asset == null)
            {
                if (logError)
                {
                    Debug.LogError(string.Format("CommonUIUtil.GetSpriteFromCache: '{0}' is not loaded", resPath));
                }
                return null;
            }
            var sprite = asset as Sprite;
            if (sprite == null && logError)
            {
                Debug.LogError(string.Format("CommonUIUtil.GetSpriteFromCache: '{0}' is not a sprite", resPath));
            }
            return sprite;
        }

        /// <summary>
        /// The full path of an icon sprite named in config data: prefix "Art/" with "Icon/A1"
        /// gives "Art/Icon/A1.png@A1", the sprite named after the last path segment. An empty
        /// config path gives null.
        /// </summary>
        public static string GetIconSpriteResFullPath(string resPrefix, string confResPath)
        {
            if (string.IsNullOrEmpty(confResPath))
            {
                return null;
            }
            var lastSepIndex = confResPath.LastIndexOf('/');
            var spriteName = lastSepIndex == -1 ? confResPath : confResPath.Substring(lastSepIndex + 1);
            return string.Format("{0}{1}.png@{2}", resPrefix, confResPath, spriteName);
        }

        /// <summary>
        /// The faction's icon as its config names it; null for a faction without config.
        /// </summary>
        public static string GetForceIconResPathByForceType(GrandFaction grandFaction)
        {
            var factionInfo = GetGrandFactionInfo(grandFaction);
            if (factionInfo == null)
            {
                return null;
            }
            return GetIconSpriteResFullPath(CommonIconResPrefix, factionInfo.Icon);
        }

        /// <summary>
        /// The faction icon shown on the driving licence screens: the faction's icon drawn in the
        /// licence folder.
        /// </summary>
        public static string GetFactionIconInDriving(GrandFaction grandFaction)
        {
            var factionInfo = GetGrandFactionInfo(grandFaction);
            if (factionInfo == null || string.IsNullOrEmpty(factionInfo.Icon))
            {
                return null;
            }
            var lastSepIndex = factionInfo.Icon.LastIndexOf('/');
            var iconName = lastSepIndex == -1 ? factionInfo.Icon : factionInfo.Icon.Substring(lastSepIndex + 1);
            return GetIconSpriteResFullPath(DrivingLicenseIconResPrefix, iconName);
        }

        /// <summary>
        /// The icon of one node of a faction's licence tree: one icon per ship type and level,
        /// e.g. "Licence_1_3_2" for faction 1, ship type 3, level 2.
        /// </summary>
        public static string GetLicenseNodeIcon(GrandFaction grandFaction, ShipType shipType, int level)
        {
            var iconName = string.Format("Licence_{0}_{1}_{2}", (int)grandFaction, (int)shipType, level);
            return GetIconSpriteResFullPath(DrivingLicenseIconResPrefix, iconName);
        }

        /// <summary>
        /// The icon of a cost currency; Free has none.
        /// </summary>
        public static string GetCurrencyLogo(CostCurrencyType currencyType)
        {
            switch (currencyType)
            {
                case CostCurrencyType.PrivateBindMoney:
                    return CommonGroupIconResPrefix + "BindMoney.png@BindMoney";
                case CostCurrencyType.PrivateRealMoney:
                    return CommonGroupIconResPrefix + "RealMoney.png@RealMoney";
                case CostCurrencyType.PrivateTradeMoney:
                    return CommonGroupIconResPrefix + "TradeMoney.png@TradeMoney";
                case CostCurrencyType.GuildTradeMoney:
                    return CommonGroupIconResPrefix + "Army_TradeMoney.png@Army_TradeMoney";
                case CostCurrencyType.GuildTacticalPoint:
                    return CommonGroupIconResPrefix + "Army_TacticalPoint.png@Army_TacticalPoint";
                case CostCurrencyType.GuildInfomationPoint:
                    return CommonGroupIconResPrefix + "Army_InfomationPoint.png@Army_InfomationPoint";
                default:
                    return null;
            }
        }

        /// <summary>
        /// The faction's name from the string table: the full name, or the abbreviation when
        /// isFullName is false. A faction without config gives an empty string.
        /// </summary>
        public static string GetFactionNameStrByForceType(GrandFaction grandFaction, bool isFullName)
        {
            var factionInfo = GetGrandFactionInfo(grandFaction);
            if (factionInfo == null || ConfigDataHelper.StringTableProvider == null)
            {
                return string.Empty;
            }
            var strKey = isFullName || string.IsNullOrEmpty(factionInfo.AbbreviateNameStrKey)
                ? factionInfo.NameStrKey
                : factionInfo.AbbreviateNameStrKey;
            return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(strKey);
        }

        private static ConfigDataGrandFactionInfo GetGrandFactionInfo(GrandFaction grandFaction)
        {
            if (ConfigDataHelper.ConfigDataLoader == null)
            {
                return null;
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataGrandFactionInfo((int)grandFaction);
        }

        #endregion

        #region rect transforms and cameras

        /// <summary>
        /// The size of the rect in world units, from its bottom-left and top-right corners.
        /// </summary>
        public static Vector2 GetRectTransformWorldSize(RectTransform rectTrans)
        {
            if (rectTrans == null)
            {
                return Vector2.zero;
            }
            var corners = new Vector3[4];
            rectTrans.GetWorldCorners(corners);
            return new Vector2(Mathf.Abs(corners[2].x - corners[0].x), Mathf.Abs(corners[2].y - corners[0].y));
        }

        /// <summary>
        /// Sets the rect's width and height, keeping its anchors.
        /// </summary>
        public static void SetRectTransformSize(RectTransform rectTrans, Vector2 size)
        {
            if (rectTrans == null)
            {
                return;
            }
            rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
            rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
        }

        /// <summary>
        /// Turns a marker around a round progress bar so that it sits at the bar's fill edge:
        /// fill 0 puts it at startAngle, fill 1 a whole turn clockwise further. offsetAngle is the
        /// marker's own turn in its image.
        /// </summary>
        public static void SetRectTransformRotationByNormalizationNum(RectTransform rectTrans, float normalizationNum, float startAngle, float offsetAngle)
        {
            if (rectTrans == null)
            {
                return;
            }
            var clampedNum = Mathf.Clamp01(normalizationNum);
            var angle = startAngle - clampedNum * 360f + offsetAngle;
            rectTrans.localEulerAngles = new Vector3(0f, 0f, angle);
        }

        /// <summary>
        /// Whether a world position lies in front of the camera and inside its view.
        /// </summary>
        public static bool IsObjectVisibleByCamera(Vector3 worldPos, Camera camera)
        {
            if (camera == null)
            {
                return false;
            }
            var viewportPos = camera.WorldToViewportPoint(worldPos);
            return viewportPos.z > 0f
                && viewportPos.x >= 0f && viewportPos.x <= 1f
                && viewportPos.y >= 0f && viewportPos.y <= 1f;
        }

        /// <summary>
        /// The world position of the current touch on the layer's camera at depth z; without a
        /// touch, the centre of the screen.
        /// </summary>
        public static Vector3 CalculateTouchPos(float z, SceneLayerBase layer)
        {
            Vector2 screenPos = Input.touchCount > 0
                ? Input.GetTouch(0).position
                : new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
            var camera = layer != null ? layer.LayerCamera : null;
            if (camera == null)
            {
                return new Vector3(screenPos.x, screenPos.y, z);
            }
            var depth = z - camera.transform.position.z;
            var worldPos = camera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, depth));
            worldPos.z = z;
            return worldPos;
        }

        #endregion

        #region player prefs

        public static int GetClientPlayerPrefsInt(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetClientPlayerPrefsInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public static float GetClientPlayerPrefsFloat(string key, float defaultValue = 0f)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetClientPlayerPrefsFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
        }

        #endregion

        #region lists, strings, time

        /// <summary>
        /// Makes ctrlList hold exactly count items: surplus items go back to the pool, missing
        /// ones are taken from the pool entry poolName (their controllers created when the pooled
        /// object has none yet) and parented under root.
        /// </summary>
        public static void PrepareItemForDatas<T>(int count, List<T> ctrlList, Transform root, EasyObjectPool pool, string poolName)
            where T : UIControllerBase
        {
            if (count < 0)
            {
                count = 0;
            }
            while (ctrlList.Count > count)
            {
                var last = ctrlList[ctrlList.Count - 1];
                ctrlList.RemoveAt(ctrlList.Count - 1);
                if (last != null)
                {
                    pool.ReturnObjectToPool(last.gameObject, true);
                }
            }
            while (ctrlList.Count < count)
            {
                var go = pool.GetObjectFromPool(poolName);
                if (go == null)
                {
                    Debug.LogError(string.Format("CommonUIUtil.PrepareItemForDatas: pool '{0}' gave no object", poolName));
                    return;
                }
                var ctrl = go.GetComponent<T>();
                if (ctrl == null)
                {
                    PrefabControllerCreater.CreateAllControllers(go);
                    ctrl = go.GetComponent<T>();
                }
                go.transform.SetParent(root, false);
                go.SetActive(true);
                ctrlList.Add(ctrl);
            }
        }

        /// <summary>
        /// The row at index of a list grown from a template: the template is row 0 and later rows
        /// are its copies under root. Each row's controllers are created and bound. onNewItem wires
        /// each new row, given its index, before it is listed.
        /// </summary>
        public static T GetTemplateListItem<T>(List<T> itemList, int index, GameObject template, Transform root, Action<T, int> onNewItem = null)
            where T : Component
        {
            while (itemList.Count <= index)
            {
                GameObject itemGo;
                if (itemList.Count == 0)
                {
                    itemGo = template;
                }
                else
                {
                    itemGo = Object.Instantiate(template, root, false);
                }
                // A copy holds copies of the template's controllers, unbound: they are taken and
                // bound (their fields and OnBindFiledsCompleted's wiring) as the template's were.
                PrefabControllerCreater.CreateAllControllers(itemGo);
                var item = itemGo.GetComponent<T>();
                if (onNewItem != null)
                {
                    onNewItem(item, itemList.Count);
                }
                itemList.Add(item);
            }
            return itemList[index];
        }

        /// <summary>
        /// Culture-aware order of two names, nulls first.
        /// </summary>
        public static int CompareForString(string strA, string strB)
        {
            return string.Compare(strA, strB, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Wraps the text in a rich-text colour tag of the hex RGBA colour, e.g.
        /// "&lt;color=#FF0000FF&gt;3&lt;/color&gt;".
        /// </summary>
        public static string ConvertStrToColorStr(string str, string colorStr)
        {
            return string.Format("<color=#{0}>{1}</color>", colorStr, str);
        }

        /// <summary>
        /// How far a production from startTime to endTime has got at the current server time,
        /// 0 to 1. reduceSeconds is speed-up time already taken off the end.
        /// </summary>
        public static float GetProduceProcess(DateTime startTime, DateTime endTime, int reduceSeconds)
        {
            var realEndTime = endTime.AddSeconds(-reduceSeconds);
            var totalSeconds = (realEndTime - startTime).TotalSeconds;
            if (totalSeconds <= 0)
            {
                return 1f;
            }
            var now = GetCurrServerTime();
            var passedSeconds = (now - startTime).TotalSeconds;
            return Mathf.Clamp01((float)(passedSeconds / totalSeconds));
        }

        private static DateTime GetCurrServerTime()
        {
            var gameManager = GameManager.Instance;
            if (gameManager != null && gameManager.PlayerContext != null)
            {
                return gameManager.PlayerContext.GetCurrServerTime();
            }
            return DateTime.Now;
        }

        /// <summary>
        /// A coroutine step that ends once the condition holds.
        /// </summary>
        public static IEnumerator WaitUntil(Func<bool> condition)
        {
            while (!condition())
            {
                yield return null;
            }
        }

        /// <summary>
        /// The language whose config names this localization's short name (SimpleName, e.g.
        /// "CN"); English when no language config matches.
        /// </summary>
        public static LanguageType GetLangueTypeByLangeueSimpleName(string simpleName)
        {
            if (ConfigDataHelper.ConfigDataLoader != null && !string.IsNullOrEmpty(simpleName))
            {
                foreach (var pair in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataLanguageInfo())
                {
                    if (pair.Value != null && pair.Value.SimpleName == simpleName)
                    {
                        return pair.Value.LanguageType;
                    }
                }
            }
            return LanguageType.LanguageType_English;
        }

        /// <summary>
        /// Whether the error code's tip config marks it as the client being out of sync with the
        /// server (the shown data is stale and the panel should close).
        /// </summary>
        public static bool IsDSUnSyncErrorCode(int errCode)
        {
            if (ConfigDataHelper.ConfigDataLoader == null)
            {
                return false;
            }
            var tipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataErrorCodeTip(errCode);
            return tipInfo != null && tipInfo.IsDSUnSync;
        }

        /// <summary>
        /// Screen recording needs a recorder on the device; the player has none attached unless
        /// the device reports one.
        /// </summary>
        public static bool ScreenRecordEnabled()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer
                || Application.platform == RuntimePlatform.Android;
        }

        #endregion

        #region ship templates

        /// <summary>
        /// Two templates are the same fit when they are for the same ship config and carry the same
        /// weapons and ammo in the high slots and the same items in the middle and low slots. Names,
        /// list places and ammo counts do not count.
        /// </summary>
        public static bool IsTheSameShipTeplateInfo(ShipCustomTemplateInfo srcInfo, ShipCustomTemplateInfo destInfo)
        {
            if (srcInfo == null || destInfo == null)
            {
                return false;
            }
            if (srcInfo.m_shipConfId != destInfo.m_shipConfId)
            {
                return false;
            }
            if (srcInfo.m_highSlot.Count != destInfo.m_highSlot.Count)
            {
                return false;
            }
            for (int i = 0; i < srcInfo.m_highSlot.Count; i++)
            {
                var a = srcInfo.m_highSlot[i];
                var b = destInfo.m_highSlot[i];
                if (a == null || b == null)
                {
                    if (a != b)
                    {
                        return false;
                    }
                    continue;
                }
                if (a.ItemType != b.ItemType || a.ItemId != b.ItemId
                    || a.AmmoItemType != b.AmmoItemType || a.AmmoItemId != b.AmmoItemId)
                {
                    return false;
                }
            }
            return IsSameIdList(srcInfo.m_middleSlot, destInfo.m_middleSlot)
                && IsSameIdList(srcInfo.m_lowSlot, destInfo.m_lowSlot);
        }

        private static bool IsSameIdList(List<int> a, List<int> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The template's own name, or the name of its ship when it has none.
        /// </summary>
        public static string GetTemplateName(ShipCustomTemplateInfo templateInfo)
        {
            if (templateInfo == null)
            {
                return string.Empty;
            }
            if (!string.IsNullOrEmpty(templateInfo.m_name))
            {
                return templateInfo.m_name;
            }
            var shipInfo = ConfigDataHelper.ConfigDataLoader == null
                ? null
                : ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(templateInfo.m_shipConfId);
            if (shipInfo == null || ConfigDataHelper.StringTableProvider == null)
            {
                return string.Empty;
            }
            return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(shipInfo.NameStrKey);
        }

        #endregion
    }
}
