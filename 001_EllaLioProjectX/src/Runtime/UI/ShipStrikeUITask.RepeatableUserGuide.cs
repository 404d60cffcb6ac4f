/*
 * Lets the strike screen open as a replayable guide. StartShipStrikeRepeatableUITask marks the
 * intent and records a hangar index. InitRepatableUserGuideData reads those params once and resets
 * them on the intent, so a later resume does not replay the guide.
 * UpdateRepatableUserGuideDataCache preselects the ship with that hangar index after each ship
 * list rebuild, and StartRepeatableUserGuide, run after the view update, either launches the guide
 * on the strike button or clears the state.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class ShipStrikeUITask : UITaskBase
    {
        private bool m_isRepeatableUserGuide;
        private int m_wantedShipHangarIndex;

        private const string ParamKeyIsRepatebleUserGuide = "IsRepatebleUserGuide";
        private const string ParamKeySelectedShipHangarIndex = "SelectedShipHangarIndex";

        /// <summary>
        /// Opens the screen in normal mode. Unlike StartShipStrikeUITask, it sets no allowed ship
        /// types, no hire-captain flag and no faction list.
        /// </summary>
        public static void StartShipStrikeRepeatableUITask(UIIntent preIntent,
            Action<ulong, Action<bool>> onSelectShip4Strike,
            bool useDefaultBgTask = true, int hangarIndex = -1,
            IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable intent = new UIIntentReturnable(preIntent, TaskName, ShipStrikeUITaskMode_Normal);
            intent.SetParam(ParamKey_OnSelectShipForStrikeAction, onSelectShip4Strike);
            intent.SetParam(ParamKey_UseDefaultBgTask, useDefaultBgTask);
            intent.SetParam(ParamKeyIsRepatebleUserGuide, true);
            intent.SetParam(ParamKeySelectedShipHangarIndex, hangarIndex);
            intent.SetParam(ParamKey_BackgroundManager, backgroundManager);

            // When the screen is opened from the trade screen, the fast-load trade item id is
            // copied over from that intent.
            if (preIntent.TargetTaskName == "TradeUITask")
            {
                intent.SetParam(ParamKey_FastLoadTradeItemID, ((UIIntentCustom)preIntent).GetStructParam<int>(ParamKey_FastLoadTradeItemID));
            }

            var task = UIManager.Instance.StartUITask(intent) as ShipStrikeUITask;
            if (task == null)
            {
                Debug.Log("ShipStrikeUITask start fail");
            }
        }

        /// <summary>
        /// Both fields are reset first, so an intent that is not custom, or has no guide flag,
        /// leaves the guide off.
        /// </summary>
        private void InitRepatableUserGuideData(UIIntent intent)
        {
            m_isRepeatableUserGuide = false;
            m_wantedShipHangarIndex = -1;

            var intentCustom = intent as UIIntentCustom;
            if (intentCustom != null)
            {
                m_isRepeatableUserGuide = intentCustom.GetStructParam<bool>(ParamKeyIsRepatebleUserGuide);
                if (m_isRepeatableUserGuide)
                {
                    m_wantedShipHangarIndex = intentCustom.GetStructParam<int>(ParamKeySelectedShipHangarIndex);
                    // Writing the params back onto the intent means that resuming the same intent
                    // later reads false and -1, so the guide starts at most once per request.
                    intentCustom.SetParam(ParamKeyIsRepatebleUserGuide, false);
                    intentCustom.SetParam(ParamKeySelectedShipHangarIndex, -1);
                }
            }
        }

        /// <summary>
        /// Selects the first cached ship whose hangar index matches. If none matches, the current
        /// selection is left alone.
        /// </summary>
        private void UpdateRepatableUserGuideDataCache()
        {
            if (m_wantedShipHangarIndex >= 0)
            {
                for (int i = 0; i < m_cachedShipList.Count; i++)
                {
                    if (m_cachedShipList[i].GetHangarIndex() == m_wantedShipHangarIndex)
                    {
                        m_currSelectShipIndex = i;
                        break;
                    }
                }
            }
        }

        private void StartRepeatableUserGuide()
        {
            if (!m_isRepeatableUserGuide)
            {
                return;
            }

            // A hangar index of 0 also stops the guide, not just negative values. The guide is
            // also dropped while another user guide is running.
            if (m_wantedShipHangarIndex <= 0 || UserGuideUITask.IsInUserGuide())
            {
                //还没有进行战斗，不允许重玩
                StopRepeatableUserGuide();
                return;
            }

            // The guide is anchored to the strike button's rectangle and drawn through the main
            // layer's camera.
            RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(
                this.MainLayer.LayerCamera, m_mainCtrl.ShipStrikeButton.transform as RectTransform,
                this.OnClickReturn4RepeatableUserGuide);
        }

        private void OnClickReturn4RepeatableUserGuide(bool result)
        {
            StopRepeatableUserGuide();
        }

        private void StopRepeatableUserGuide()
        {
            this.m_isRepeatableUserGuide = false;
            this.m_wantedShipHangarIndex = -1;
        }
    }
}
