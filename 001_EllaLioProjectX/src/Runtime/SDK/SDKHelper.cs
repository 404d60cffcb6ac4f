/*
 * Wraps the platform SDK singleton PDSDK for the game client. It builds JSON payloads that
 * describe the current role, sends image shares, schedules local push notifications, reads
 * notice-center state and maps the game's short language codes to and from the SDK's language
 * tags. CheckSdkState is the common guard: sharing, local pushes, the external check and the
 * channel check return early when it fails. The only mutable static state is a special-edition bit
 * set and an iOS review flag, both set from outside. Role JSON is rebuilt from the current player
 * context on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using LitJson;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;

using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.SDK
{
    public static class SDKHelper
    {
        #region Public

        /// <summary>
        /// Reports only the login configuration, not whether the SDK is ready; use CheckSdkState
        /// for that.
        /// </summary>
        public static bool IsUseSdk()
        {
            return GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK;
        }

        /// <summary>
        /// True only when the singleton exists, has finished init and a user is logged in. The null
        /// test comes first, so the member reads never run on a missing instance.
        /// </summary>
        public static bool CheckSdkState()
        {
            if (PDSDK.Instance == null || !PDSDK.Instance.isInit || !PDSDK.IsLogin)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always writes a yellow-tagged line to the Unity console. With SDK login on, the event
        /// also goes to the SDK, but only on iOS or Android players, so editor and desktop runs get
        /// only the console line. With SDK login off, the plain "eventID:logStr" is logged a second
        /// time.
        /// </summary>
        public static void SDKDebug(string eventID, string logStr = "")
        {
            var isUseSdk = GameManager.Instance.GameClientSetting.LoginSetting.LoginUseSDK;
            Debug.Log(String.Format("<color=yellow>SDKDebug: {0}    ----------------------------------    {1}</color>", isUseSdk.ToString(), (eventID + ":" + logStr)));
            if (isUseSdk)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer ||
                    Application.platform == RuntimePlatform.Android)
                {
                    PDSDK.Instance.printGameEventLog(eventID, logStr);
                }
            }
            else
            {
                Debug.Log(eventID + ":" + logStr);
            }
        }

        /// <summary>
        /// Both properties share one builder and differ only in the key that holds the character
        /// name. Each read rebuilds the JSON and yields an empty string when the player context or
        /// user id is missing.
        /// </summary>
        public static string PDSDKStartGameJsonString => GetStartGameOrCreateRoleJsonString("GameName");
        public static string PDSDKGameRoleJsonString => GetStartGameOrCreateRoleJsonString("RoleName");

        /// <summary>
        /// Looks the code up with the dictionary's default, case-sensitive comparer. Unknown codes
        /// fall back to "$" and set isDefault2USD, so a caller can tell a real USD from a fallback.
        /// </summary>
        public static string GetCurrencySymbol(string currency, out bool isDefault2USD)
        {
            isDefault2USD = false;
            if (CurrencySymbolDict.ContainsKey(currency))
            {
                return CurrencySymbolDict[currency];
            }
            else
            {
                isDefault2USD = true;
                return "$";
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Converts a DateTime to whole seconds since 1970-01-01 by dividing the tick difference by
        /// 10,000,000 ticks per second. The origin has unspecified Kind, so no time-zone conversion
        /// is applied. Example: 1970-01-02 00:00:30 gives 86430; earlier dates give negative
        /// values, truncated toward zero.
        /// </summary>
        public class UnixTimeStamp
        {
            static DateTime originTime = new DateTime(1970, 1, 1);

            static public long From(DateTime t)
            {
                var span = t - originTime;
                return (span.Ticks / 10000000);
            }
        }

        /// <summary>
        /// The user id is checked before any field is written, so an unknown role yields an empty
        /// string rather than partial JSON. RoleLevel and Balance are sent as strings, VipLevel as
        /// the number 0 and RoleCreateTime as a long count of seconds.
        /// </summary>
        static string GetStartGameOrCreateRoleJsonString(string rolenameProperty)
        {
            JsonData data = new JsonData();
            // The as cast gives null when the context is some other type, which is handled the
            // same as a missing context.
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx == null)
            {
                Debug.LogError("StartGameJsonString: Failed to get ProjectLPlayerContext");
                return string.Empty;
            }

            if (string.IsNullOrEmpty(ctx.GetLBCharacter().GetPlayerUserId()))
            {
                Debug.LogError("StartGameJsonString: ctx.GetLBCharacter().GetPlayerUserId() is null.");
                return string.Empty;
            }

            data["RoleId"] = ctx.GetLBCharacter().GetPlayerUserId();
            data["GameUid"] = ctx.PlatformAuthId;
            data["RoleLevel"] = ctx.GetLBCharacter().GetLevel().ToString();
            data["ServerId"] = ctx.GetServerAreaId();
            data["ServerName"] = string.Empty;
            data[rolenameProperty] = ctx.GetLBCharacter().GetName();
            data["Balance"] = ctx.GetLBCharacter().GetRealMoney().ToString();
            data["PartyName"] = ctx.GetLBGuild().GetGuildName();
            data["VipLevel"] = 0;
            data["PushInfo"] = string.Empty;
            // Creation time goes through UnixTimeStamp, which uses the returned value as is,
            // without zone adjustment.
            data["RoleCreateTime"] = UnixTimeStamp.From(ctx.GetLBCharacter().GetCreateTimeUtc());

            return data.ToJson();
        }

        #endregion

        #region ShareSDK

        /// <summary>
        /// Each member's integer value is written into the share JSON as sharePlatform, so
        /// renumbering a member changes what is sent.
        /// </summary>
        public enum SharePlatform
        {
            AllPlatform = 0,
            WeChat = 1,
            WeChatFriend = 2,
            WeiBo = 3,
            FaceBook = 4,
            QQ = 5,
            QQFriend = 6,
            Twitter = 7,
            Instagram = 8,
        }

        // 影响到SDK分享用的参数
        private const float ShareThumbImageWidth = 150f;
        private const string ShareTitle = "梦幻模拟战手游";
        private const string ShareContent = "#梦幻模拟战手游#\\r\\nhttp://mz.example/";
        private const string ShareTitleUrl = "https://game.example";
        private const string ShareSiteUrl = "https://game.example";
        private const string ShareUrl = "https://game.example";

        /// <summary>
        /// Both paths use fixed names in the temporary cache directory, so each share overwrites
        /// the files of the previous one.
        /// </summary>
        public static string ShareImagePath
        {
            get
            {
                return Application.temporaryCachePath + "/ShareImage.jpg";
            }
        }

        public static string ShareThumbImagePath
        {
            get
            {
                return Application.temporaryCachePath + "/ThumbShareImage.jpg";
            }
        }

        /// <summary>
        /// Coroutine. If the SDK is not ready, it reports false and stops without writing files.
        /// Otherwise it waits for the image and a 150-wide thumbnail to be saved, passes the JSON
        /// to doshare and reports true as soon as that call returns.
        /// </summary>
        public static IEnumerator DoShare(SharePlatform platform, Texture2D shareTexture, Action<bool> onEnd)
        {
            if(!CheckSdkState())
            {
                if (onEnd != null)
                    onEnd(false);
                yield break;
            }

            var imgPath = ShareImagePath;
            var thumbImgPath = ShareThumbImagePath;
            // Yielding on the save coroutine means both files exist before the SDK is given their
            // paths.
            yield return UnityUtil.SaveShareTextureToFile(shareTexture, imgPath, thumbImgPath, ShareThumbImageWidth);

            JsonData param = new JsonData();
            param["Title"] = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DoShareTile);
            string doShareContent = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DoShareUrl);
            param["TitleUrl"] = ShareTitleUrl;
            // Only Weibo gets body text from the string table; every other platform gets empty
            // text.
            if (platform == SharePlatform.WeiBo)
            {
                param["Text"] = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DoShareContent);
            }
            else
            {
                param["Text"] = string.Empty;;
            }
            param["ImagePath"] = imgPath;
            param["thumbImagePath"] = thumbImgPath;
            param["SiteUrl"] = ShareSiteUrl;
            param["Url"] = ShareUrl;
            param["shareType"] = 2;
            param["sharePlatform"] = (int)platform;

            PDSDK.Instance.doshare(param.ToJson());

            if (onEnd != null)
                onEnd(true);
        }

        #endregion

        #region PushNotification
        /// <summary>
        /// Each edition is a single bit, so several can be combined in m_editionMark; Normal = 0 is
        /// the empty set.
        /// </summary>
        [Flags]
        public enum SpecialEditionMark
        {
            Normal = 0,
            HuaWei = 1 << 0,
        }
        static SpecialEditionMark m_editionMark = SpecialEditionMark.Normal;

        static bool m_isIosReview = false;
        public static bool IsIosReview
        {
            get => m_isIosReview;
            set
            {
                m_isIosReview = value;
            }
        }

        /// <summary>
        /// Number of days, starting today, for which each daily notification is scheduled.
        /// </summary>
        const int LocalPushNotificationDays = 14;

        /// <summary>
        /// SetLocalPushNotifications treats only an hour of exactly -1 as one-off. Every other
        /// value, including other negatives, goes through the daily path and is added to the day as
        /// hours.
        /// </summary>
        public class DailyPushNotification
        {
            public int m_id;                // id
            public int m_notfiyHour;        // <0: effect once
            public int m_notfiyMinute;      // [0-59]
            public string m_contentStrKey;  // content text
            public string m_titleStrKey;    // title text
        }

        /// <summary>
        /// Reads the token straight from the SDK instance.
        /// </summary>
        public static string GetPushToken()
        {
            return PDSDK.Instance.GetPustToken();
        }

        /// <summary>
        /// Splits notifications into one-off and daily entries. A one-off entry is scheduled when
        /// its computed time is not MinValue and not earlier than now. A daily entry is scheduled
        /// once per day for the next 14 days. Each push gets its title and content from the default
        /// string table, a yyyyMMdd date, and two-digit hour and minute strings.
        /// </summary>
        public static void SetLocalPushNotifications()
        {
            if(!CheckSdkState())
            {
                return;
            }

            DateTime now = Timer.m_currTime;
            Dictionary<int, DailyPushNotification> notifications = new Dictionary<int, DailyPushNotification>();
            var dailyNotifications = new List<DailyPushNotification>();
            foreach (var notification in notifications)
            {
                if (notification.Value.m_notfiyHour == -1)
                {
                    var t = GetLocalPushNotificationTime(notification.Value);
                    if (t != DateTime.MinValue && DateTime.Compare(t, now) >= 0)
                        PDSDK.Instance.doAddLocalPush(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(notification.Value.m_titleStrKey), ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(notification.Value.m_contentStrKey), string.Format("{0:yyyyMMdd}", t), t.Hour.ToString("00"), t.Minute.ToString("00"));
                }
                else
                {
                    dailyNotifications.Add(notification.Value);
                }
            }

            var today = DateTime.Today;
            for (int i = 0; i < LocalPushNotificationDays; i++)
            {
                foreach (var notification in dailyNotifications)
                {
                    // Example: i = 1, hour 20, minute 5 gives tomorrow at 20:05. Compare >= 0
                    // keeps a time equal to now, and earlier times are skipped.
                    var localTime = SDKHelper.ServerTimeToLocalTime(today.AddDays(i).AddHours(notification.m_notfiyHour).AddMinutes(notification.m_notfiyMinute));
                    if (DateTime.Compare(localTime, now) >= 0)
                        PDSDK.Instance.doAddLocalPush(ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(notification.m_titleStrKey), ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(notification.m_contentStrKey), string.Format("{0:yyyyMMdd}", localTime), localTime.Hour.ToString("00"), localTime.Minute.ToString("00"));
                }
            }
        }

        #endregion

        #region Localization

        /// <summary>
        /// Returns the input unchanged when it is not brace-delimited, fails to parse, or no
        /// localization is set. Otherwise it reads the key for the current language's SDK tag,
        /// falls back to "default", and returns an empty string when neither key exists. Example:
        /// {"en":"Hi","default":"Hello"} gives "Hi" for "EN" and "Hello" for "CN", because
        /// "zh-hans" is absent.
        /// </summary>
        public static string GetCurrLocalizationStringFromGMJsonStr(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return json;
            }

            //只有格式为JSON时才转换
            if (!json.StartsWith("{") || !json.EndsWith("}"))
            {
                return json;
            }

            JsonData data = null;
            try
            {
                data = JsonMapper.ToObject(json);
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("MultiLanguageManager.GMJson2String json to obj exception: {0}", e.Message));
                return json;
            }

            if (data == null)
            {
                return json;
            }

            var CurrLanguage = GameManager.Instance.CurrLocalization;
            if (string.IsNullOrEmpty(CurrLanguage))
            {
                return json;
            }

            var sdkLangueType = GetSdkLangueTypeByLanguageTypeSimpleName(CurrLanguage);
            if (string.IsNullOrEmpty(sdkLangueType) || !((IDictionary)data).Contains(sdkLangueType))
            {
                sdkLangueType = "default";
            }

            if (!((IDictionary)data).Contains(sdkLangueType))
            {
                return string.Empty;
            }

            var retStr = data[sdkLangueType].ToString();
            return retStr;
        }

        /// <summary>
        /// Maps the SDK's system language tag back to a short code. Any other tag, or a missing SDK
        /// instance, gives "EN".
        /// </summary>
        public static string GetLanguageTypeSimpleNameByCurrSystemLangue()
        {
            if (PDSDK.Instance == null)
            {
                return "EN";
            }

            var sysLangue = PDSDK.Instance.getSysLangue ();
            if (sysLangue == "en")
            {
                return "EN" ;
            }
            else if (sysLangue == "zh-hans")
            {
                return "CN" ;
            }
            else if (sysLangue == "zh-hant")
            {
                return "TW";
            }
            else
            {
                return "EN";
            }
        }

        /// <summary>
        /// Does nothing without an SDK instance. Unknown short codes reach the SDK as "en".
        /// </summary>
        public static void SetSdkLangueType(string languageTypeSimpleName)
        {
            if (PDSDK.Instance == null)
            {
                return;
            }

            var sdkLangueType = GetSdkLangueTypeByLanguageTypeSimpleName(languageTypeSimpleName);
            PDSDK.Instance.setSDKLangue(sdkLangueType);
        }

        #endregion

        #region GM Notice Center
        private static DateTime GetLocalPushNotificationTime(DailyPushNotification notification)
        {
            return DateTime.MinValue;
        }

        private static DateTime ServerTimeToLocalTime(DateTime serverTime)
        {
            return serverTime;
        }

        /// <summary>
        /// CN maps to zh-hans, EN to en and TW to zh-hant. Anything else, including null or
        /// lower-case "cn", maps to en, because the comparison is exact.
        /// </summary>
        private static string GetSdkLangueTypeByLanguageTypeSimpleName(string languageTypeSimpleName)
        {
            if (languageTypeSimpleName == "CN")
            {
                return "zh-hans";
            }
            else if (languageTypeSimpleName == "EN")
            {
                return "en";
            }
            else if (languageTypeSimpleName == "TW")
            {
                return "zh-hant";
            }
            else
            {
                return "en";
            }
        }

        /// <summary>
        /// Returns DateTime.MaxValue for a notice with no entry, so a comparison against the
        /// current time never finds it due.
        /// </summary>
        public static DateTime GetNextNoticeCenterStateRefreshTime(string noticeId)
        {
            if (PDSDK.Instance.nextNoticeCenterStateTimeDic.TryGetValue(noticeId, out var dateTime))
                return dateTime;
            else
                return DateTime.MaxValue;
        }

        /// <summary>
        /// Parses the stored "status" field as an int; a positive value means the red point shows.
        /// A missing notice returns false silently. A missing key or unparsable value is caught,
        /// logged and also gives false.
        /// </summary>
        public static bool IsNoticeShouldShowRedPoint(string noticeId)
        {
            try
            {
                if (PDSDK.Instance.noticeCenterStateInfoDic.TryGetValue(noticeId, out var stateObject))
                {
                    var state = int.Parse(stateObject["status"].ToString());
                    return state > 0;
                }
            }
            catch { Debug.LogError("GetCenterStateFalied"); }
            return false;
        }
        #endregion

        /// <summary>
        /// True only when the SDK is ready and returns a non-empty ECID. An exception from the SDK
        /// call is logged and treated as false.
        /// </summary>
        public static bool IsForExternal()
        {
            if (CheckSdkState())
            {
                try
                {
                    var ecid = PDSDK.Instance.getECID();
                    if (string.IsNullOrEmpty(ecid))
                    {
                        Debug.Log("SDKHelper::PDSDK.Instance.getECID(): string.IsNullOrEmpty(ecid)");
                        return false;
                    }
                    Debug.Log("SDKHelper::PDSDK.Instance.getECID():" + ecid);
                    return true;
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// Exact string match against three fixed channel ids; an SDK that is not ready gives false
        /// before the id is read.
        /// </summary>
        public static bool IsPdSdkOfficialChannel()
        {
            if (!CheckSdkState())
            {
                return false;
            }
            var channelID = PDSDK.Instance.getChannelID();
            Debug.Log("PDSDK.Instance.getChannelID = " + channelID);
            if (channelID == "1000000002"  ||  channelID == "2010011001"  || channelID == "1010031002")
            {
                return true;
            }
            return false;
        }

        #region IConstString

        /// <summary>
        /// Keys are ISO 4217 codes matched case-sensitively. JPY and CNY both use ¥, so each symbol
        /// carries its code as a prefix and the two render differently.
        /// </summary>
        public static readonly Dictionary<string, string> CurrencySymbolDict = new Dictionary<string, string>()
        {
            {"MOP", "P"},
            {"HKD", "HK$"},
            {"ILS", "₪"},
            {"RUB", "₽"},
            {"CAD", "C$"},
            {"EUR", "€"},
            {"INR", "₨"},
            {"IDR", "Rp"},
            {"TWD", "NT$"},
            {"KZT", "лв"},
            {"TRY", "₺"},
            {"MXN", "Mex$"},
            {"BRL", "R$"},
            {"JPY", "JPY¥"},
            {"THB", "฿"},
            {"AUD", "A$"},
            {"USD", "$"},
            {"VND", "₫"},
            {"KRW", "₩"},
            {"MYR", "RM"},
            {"CNY", "CNY¥"},
        };

        #endregion
        /// <summary>
        /// Sets or clears only the given bits and leaves the other bits as they are. Passing
        /// Normal, which is 0, leaves the mark unchanged either way.
        /// </summary>
        public static void SetSpecialEditionMark(SpecialEditionMark editionMark, bool isOn)
        {
            if (isOn)
            {
                m_editionMark |= editionMark;
            }
            else
            {
                m_editionMark &= ~editionMark;
            }
        }

        /// <summary>
        /// True when any of the given bits is set, so a combined mask matches if one edition is on;
        /// passing Normal always returns false.
        /// </summary>
        public static bool IsSpecialEdition(SpecialEditionMark editionMark)
        {
            return (m_editionMark & editionMark) != SpecialEditionMark.Normal;

        }
    }
}
