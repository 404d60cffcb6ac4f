/*
 * Drives one selectable row in an activity list, filling its icon, title, play count, reward icons
 * and optional open time, then switching the row's UI state. It works from the activity's runtime
 * data, the player's progress and a caller-supplied resource dictionary. UpdateActivityItemInfo
 * looks up the config entry for the activity type and routes to the daily or the time-limited
 * path. Both paths run the same four setters before choosing a state name. InitToggleEvent wires
 * the toggle; after that, switching it on raises EventOnToggleSelected with whichever activity was
 * last passed to UpdateActivityItemInfo.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ActivityToggleUIController : UIControllerBase
    {
        /// <summary>
        /// Last activity handed to UpdateActivityItemInfo and the value the toggle event reports;
        /// it stays null until the first update.
        /// </summary>
        protected ActivityInfo m_currActivityInfo;
        /// <summary>
        /// Starts as true and is only overwritten when a config entry is found, so a failed lookup
        /// leaves the previous value visible through IsDailyActivity.
        /// </summary>
        protected bool m_isDailyActivity = true;
        /// <summary>
        /// These names match UI states, but the update methods pass the same strings as literals,
        /// so renaming a state means changing both places.
        /// </summary>
        protected const string ActivityMode_DailyNormal = "DailyNormal";
        protected const string ActivityMode_DailyNotStart = "DailyNotStart";
        protected const string ActivityMode_TimeLimitOpen = "TimeLimitOpen";
        protected const string ActivityMode_TimeLimitNotOpen = "TimeLimitNotOpen";
        protected const string ActivityMode_TimeLimitNotStart = "TimeLimitNotStart";
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ActivityItemCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx ActivityToggle;
        [AutoBind("./Icon/ActivitiesIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ActivitiesIconImage;
        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TitleText;
        [AutoBind("./OpenConditionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text OpenConditionText;
        [AutoBind("./Frequency", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ActivityFrequencyColorCtrl;
        [AutoBind("./OpenTime/TimeNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ActivityOpenTimeText;
        [AutoBind("./Frequency/NumberText1", AutoBindAttribute.InitState.NotInit, false)]
        public Text ActivityPlayFrequencyText;
        [AutoBind("./Frequency/NumberText3", AutoBindAttribute.InitState.NotInit, false)]
        public Text ActivityFullFrequencyText;
        [AutoBind("./IconGruop/MineralImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MineralRewardObject;
        [AutoBind("./IconGruop/ExImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ExpRewardObject;
        [AutoBind("./IconGruop/CImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CurrencyRewardObject;
        [AutoBind("./IconGruop/CImage/CIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CurrencyRewardIconImage;
        [AutoBind("./IconGruop/BoxImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BoxRewardObject;
        [AutoBind("./IconGruop/InformationPointImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject InformationPointObject;

        /// <summary>
        /// Raised only when the toggle turns on; subscribers are added through InitToggleEvent.
        /// </summary>
        public event Action<ActivityInfo> EventOnToggleSelected;

        protected override void OnBindFiledsCompleted()
        {
            // Set before calling the base so the flag is already in place when the base completion
            // logic runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Each call adds another toggle listener and another subscriber, so calling it twice makes
        /// one selection invoke the handler twice.
        /// </summary>
        public void InitToggleEvent(Action<ActivityInfo> action)
        {
            this.ActivityToggle.onValueChanged.AddListener(new UnityAction<bool>(this.OnToggleSelected));
            this.EventOnToggleSelected += action;
        }

        /// <summary>
        /// If the type has no config entry nothing is redrawn, yet the stored activity is still
        /// replaced, so the toggle then reports the new activity while the row shows the old one.
        /// </summary>
        public void UpdateActivityItemInfo(ActivityInfo activityInfo, PlayerActivityInfo playerInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_currActivityInfo = activityInfo;
            ConfigDataActivityInfo activityConfigInfo = this.GetActivityConfigInfo(activityInfo.m_type);
            if (activityConfigInfo != null)
            {
                this.m_isDailyActivity = activityConfigInfo.IsDaily;
                if (this.m_isDailyActivity)
                {
                    this.UpdateDailyActivitiyItemInfo(activityInfo, activityConfigInfo, playerInfo, resDict);
                }
                else
                {
                    this.UpdateTimeLimitActivityItemInfo(activityInfo, activityConfigInfo, playerInfo, resDict);
                }
            }
        }

        /// <summary>
        /// Picks "DailyNormal" when the activity is available and its related function is ungated
        /// or open; every other case gets "DailyNotStart".
        /// </summary>
        public void UpdateDailyActivitiyItemInfo(ActivityInfo activityInfo, ConfigDataActivityInfo confInfo, PlayerActivityInfo playerInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.SetActivityIcon(confInfo.IconResString, resDict);
            this.SetActivityName(confInfo.NameStrKey);
            this.SetActivityFrequency(playerInfo, confInfo);
            this.SetActivityReward(confInfo.RewardList, resDict);
            if (activityInfo.m_available)
            {
                SystemFuncType relatedSystemFuncType = confInfo.RelatedSystemFuncType;
                // A related function type at or below SystemFuncType_None means there is no unlock
                // gate, so the function-open check is skipped.
                if ((relatedSystemFuncType <= SystemFuncType.SystemFuncType_None) || FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(confInfo.RelatedSystemFuncType, false))
                {
                    this.ActivityItemCtrl.SetToUIStateExtra("DailyNormal", false, true, null);
                }
                else
                {
                    this.ActivityItemCtrl.SetToUIStateExtra("DailyNotStart", false, true, null);
                    // Available but locked: the condition line shows the unlock hint from the
                    // default string table.
                    this.OpenConditionText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confInfo.UnLockStrKey);
                }
            }
            else
            {
                this.ActivityItemCtrl.SetToUIStateExtra("DailyNotStart", false, true, null);
                // Unavailable activities share the not-start state but with an empty condition
                // line.
                this.OpenConditionText.text = string.Empty;
            }
        }

        /// <summary>
        /// Same setters as the daily path, but the state also depends on server time compared with
        /// the activity's start time.
        /// </summary>
        public void UpdateTimeLimitActivityItemInfo(ActivityInfo activityInfo, ConfigDataActivityInfo confInfo, PlayerActivityInfo playerInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.SetActivityIcon(confInfo.IconResString, resDict);
            this.SetActivityName(confInfo.NameStrKey);
            this.SetActivityFrequency(playerInfo, confInfo);
            this.SetActivityReward(confInfo.RewardList, resDict);
            // Open time is written only for an available activity that has not started yet; in
            // every other case the text keeps whatever it held before.
            if (activityInfo.m_available && (this.PlayerCtx.GetCurrServerTime() < activityInfo.m_startTime))
            {
                this.SetActivityOpenTime(activityInfo.m_startTime, activityInfo.m_endTime);
            }
            // Outcomes: unavailable gives TimeLimitNotStart with empty text; available before
            // m_startTime gives TimeLimitNotOpen; started with a locked related function gives
            // TimeLimitNotStart plus the unlock hint; otherwise TimeLimitOpen.
            string mode = string.Empty;
            if (activityInfo.m_available)
            {
                mode = "TimeLimitOpen";
                // Server time is read again here, with the same comparison as the open-time check
                // above.
                if (this.PlayerCtx.GetCurrServerTime() < activityInfo.m_startTime)
                {
                    mode = "TimeLimitNotOpen";
                }
                else
                {
                    SystemFuncType relatedSystemFuncType = confInfo.RelatedSystemFuncType;
                    if ((relatedSystemFuncType > SystemFuncType.SystemFuncType_None) && !FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(confInfo.RelatedSystemFuncType, false))
                    {
                        mode = "TimeLimitNotStart";
                        this.OpenConditionText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confInfo.UnLockStrKey);
                    }
                }
            }
            else
            {
                mode = "TimeLimitNotStart";
                this.OpenConditionText.text = string.Empty;
            }
            this.ActivityItemCtrl.SetToUIStateExtra(mode, false, true, null);
        }

        /// <summary>
        /// A false value is ignored, so switching the toggle off never notifies subscribers.
        /// </summary>
        protected void OnToggleSelected(bool isSelected)
        {
            if (isSelected && (this.EventOnToggleSelected != null))
            {
                this.EventOnToggleSelected(this.m_currActivityInfo);
            }
        }

        protected void SetActivityName(string strKey)
        {
            // The title comes from GameManager's string table manager, while the unlock hints use
            // ConfigDataHelper.StringTableProvider.
            this.TitleText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(strKey);
        }

        protected void SetActivityIcon(string subPath, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The sub-path is joined to the fixed ActivityImage folder, and the resulting path is
            // the key looked up in resDict.
            string iconSpriteResFullPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", subPath);
            this.ActivitiesIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconSpriteResFullPath, true);
        }

        protected void SetActivityFrequency(PlayerActivityInfo playerInfo, ConfigDataActivityInfo activityInfo)
        {
            // The limit comes from the player's activity logic with a second argument of 0; a
            // limit of zero or less hides the whole frequency group.
            int playCountLimit = this.PlayerCtx.GetLBActivity().GetActivityPlayCountLimit(activityInfo, 0);
            if (playCountLimit > 0)
            {
                this.ActivityFrequencyColorCtrl.gameObject.SetActive(true);
                // For ActivityType_DailyStoreChange the played count always shows 0, so a limit of
                // 5 displays "0" and "5" whatever m_playedCount holds.
                int playedCount = (playerInfo.m_type != ActivityType.ActivityType_DailyStoreChange) ? playerInfo.m_playedCount : 0;
                this.ActivityPlayFrequencyText.text = playedCount.ToString();
                this.ActivityFullFrequencyText.text = playCountLimit.ToString();
            }
            else
            {
                this.ActivityFrequencyColorCtrl.gameObject.SetActive(false);
            }
        }

        protected void SetActivityOpenTime(DateTime startTime, DateTime endTime)
        {
            // Only the time of day is shown, in 24-hour form such as "09:00:00-21:30:00"; the
            // dates are dropped.
            this.ActivityOpenTimeText.text = string.Format("{0}-{1}", startTime.ToString("HH:mm:ss"), endTime.ToString("HH:mm:ss"));
        }

        protected void SetActivityReward(List<ActivityRewardInfo> rewardList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // All five reward markers are hidden first, and only the types present in the list are
            // re-enabled. An empty list leaves all of them hidden, repeated types are harmless,
            // and a null list makes the foreach throw.
            UnityUtil.SetGameObjectActive(this.ExpRewardObject, false);
            UnityUtil.SetGameObjectActive(this.MineralRewardObject, false);
            UnityUtil.SetGameObjectActive(this.CurrencyRewardObject, false);
            UnityUtil.SetGameObjectActive(this.BoxRewardObject, false);
            UnityUtil.SetGameObjectActive(this.InformationPointObject, false);
            foreach (ActivityRewardInfo info in rewardList)
            {
                switch (info.RewardType)
                {
                    case ActivityRewardType.ActivityRewardType_Exp:
                        UnityUtil.SetGameObjectActive(this.ExpRewardObject, true);
                        break;

                    case ActivityRewardType.ActivityRewardType_Mineral:
                        UnityUtil.SetGameObjectActive(this.MineralRewardObject, true);
                        break;

                    case ActivityRewardType.ActivityRewardType_Currency:
                    {
                        UnityUtil.SetGameObjectActive(this.CurrencyRewardObject, true);
                        // P1 is used as the currency id for the icon; with several currency
                        // rewards, the last one's icon wins.
                        string currencyItemIconResFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, info.P1);
                        this.CurrencyRewardIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, currencyItemIconResFullPath, true);
                        break;
                    }
                    case ActivityRewardType.ActivityRewardType_CrackBox:
                        UnityUtil.SetGameObjectActive(this.BoxRewardObject, true);
                        break;

                    case ActivityRewardType.ActivityRewardType_InformationPoint:
                        UnityUtil.SetGameObjectActive(this.InformationPointObject, true);
                        break;
                }
            }
        }

        protected ConfigDataActivityInfo GetActivityConfigInfo(ActivityType type)
        {
            // The config table is keyed by the enum's integer value.
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo((int) type);
        }

        public bool IsDailyActivity
        {
            get
            {
                return this.m_isDailyActivity;
            }
        }

        protected ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // The "as" cast yields null if the context is another type, and callers such as
                // SetActivityFrequency would then throw.
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            }
        }
    }
}
