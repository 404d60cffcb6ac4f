/*
 * Shows a mission progress widget in space. It tracks a distance, a countdown, a share of elapsed
 * time, an NPC's combined, shield or armor durability, or a custom counter supplied with the
 * notification. ShowSceneProcess takes the start notification, stores the target NPC, location or
 * times that its bar type needs, and sets the message from dialog config. Update then recomputes
 * the text and fill every frame from that stored state. UpdateSceneProcess only refreshes the
 * custom counter text. A clear notification sets m_isProcessClear, which stops Update and plays
 * the close state; the close callback then deactivates the GameObject.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using UnityEngine.UI;
using UnityEngine;
using EllaLio.ProjectX.ClientSolarSystemNs;
using Dest.Math;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemSceneProcessUIController : UIControllerBase
    {
        // 空间场景信息
        private ILBSpaceContext m_spaceCtx;
        
        // 目标NPC
        private ClientNpcSpaceShip m_tgtNpcObj;

        // 目标坐标
        private Vector3D m_tgtPosition;

        // 开始时间
        private uint m_startTime;
        
        // 结束时间
        private uint m_endTime;

        // 场景进度条信息
        private InSpaceSceneProcessBarNtf m_sceneProcessInfo;

        // 是否处理终止
        private bool m_isProcessClear = false;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ProcessUIStateCtrl;

        [AutoBind("./ProcessMessageText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SceneProcessMsgText;

        [AutoBind("./PorgressBarBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SceneProcessBarRoot;

        [AutoBind("./PorgressBarBGImage/PorgressBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image SceneProcessBar;

        [AutoBind("./ProcessOrTime/ProcessOrTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SceneProcessValueText;

        [AutoBind("./ProcessOrTime/Time", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SceneProcessCoolDownTimeImage;

        public void ShowProcessUI(bool isShow, bool immediately = false)
        {
            // Only the close transition's completion callback changes the active flag,
            // deactivating the object; showing never calls SetActive here.
            ProcessUIStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", immediately, true, (bool bo) => {
                if (isShow == false)
                {
                    gameObject.SetActive(false);
                }
            });
        }

        public void ShowSceneProcess(InSpaceSceneProcessBarNtf ntf)
        {
            if (ntf.IsClear)
            {
                // A clear leaves m_sceneProcessInfo as it was, so this flag alone is what halts
                // Update.
                m_isProcessClear = true;
                ShowProcessUI(false);
            }
            else
            {
                m_isProcessClear = false;
                ShowProcessUI(true);
                // Stored before the switch because the NPC lookups below read NpcObjId from it,
                // and Update later switches on its Type.
                m_sceneProcessInfo = ntf;
                // Each case sets only the fields its type uses; values left by an earlier
                // notification of another type stay in place.
                switch ((SceneProcessBarType)ntf.Type)
                {
                    case SceneProcessBarType.DistancePlayerToNpc:
                        SceneProcessBarRoot.SetActive(false);
                        // Update checks m_tgtNpcObj for null and leaves the text unchanged when no
                        // NPC was found.
                        m_tgtNpcObj = PlayerCtx.CurrClientSolarSystem.GetObjectByObjId<ClientNpcSpaceShip>(m_sceneProcessInfo.NpcObjId);
                        break;
                    case SceneProcessBarType.DistanceNpcToDummyLoc:
                        SceneProcessBarRoot.SetActive(false);
                        m_tgtPosition = ntf.Location.Convert2MathLibVector();
                        m_tgtNpcObj = PlayerCtx.CurrClientSolarSystem.GetObjectByObjId<ClientNpcSpaceShip>(m_sceneProcessInfo.NpcObjId);
                        break;
                    case SceneProcessBarType.DistancePlayerToDummyLoc:
                        SceneProcessBarRoot.SetActive(false);
                        m_tgtPosition = ntf.Location.Convert2MathLibVector();
                        break;
                    case SceneProcessBarType.TimeOut:
                        SceneProcessBarRoot.SetActive(false);
                        m_endTime = ntf.EndTime;
                        break;
                    case SceneProcessBarType.NpcHP:
                    case SceneProcessBarType.NpcShield:
                    case SceneProcessBarType.NpcArmor:
                        SceneProcessBarRoot.SetActive(true);
                        m_tgtNpcObj = PlayerCtx.CurrClientSolarSystem.GetObjectByObjId<ClientNpcSpaceShip>(m_sceneProcessInfo.NpcObjId);
                        break;
                    case SceneProcessBarType.TimeOutPercentage:
                        SceneProcessBarRoot.SetActive(true);
                        m_startTime = ntf.StartTime;
                        m_endTime = ntf.EndTime;
                        break;
                    case SceneProcessBarType.Custom:
                        SceneProcessBarRoot.SetActive(false);
                        // Custom text is written once here, and Update has no case for it; for
                        // example, EndTime 3 with StartTime 5 shows "3/5", while StartTime 0 shows
                        // just "3".
                        if (ntf.StartTime != 0)
                        {
                            SceneProcessValueText.text = string.Format("{0}/{1}",ntf.EndTime,ntf.StartTime);
                        }
                        else
                        {
                            SceneProcessValueText.text = string.Format("{0}", ntf.EndTime);
                        }
                        break;
                }
                // A missing dialog config entry leaves a fixed error string in place of the
                // message.
                ConfigDataDialogInfo dialogInfo = ConfigDataLoader.GetConfigDataDialogInfo(ntf.MessageId);
                if (dialogInfo != null)
                {
                    SceneProcessMsgText.text = PlayerCtx.GetStringInStoryStringTable(dialogInfo.ContentStrKey);
                }
                else
                {
                    SceneProcessMsgText.text = "MessageId error";
                }
            }
        }

        public void UpdateSceneProcess(InSpaceSceneProcessBarUpdateNtf ntf)
        {
            // Only a Type of exactly 6 changes anything; it writes the same current/total format
            // that ShowSceneProcess uses for Custom, and all other types are ignored.
            if (ntf.Type == 6)
            {
                if (ntf.StartTime != 0)
                {
                    SceneProcessValueText.text = string.Format("{0}/{1}", ntf.EndTime, ntf.StartTime);
                }
                else
                {
                    SceneProcessValueText.text = string.Format("{0}", ntf.EndTime);
                }
            }
        }

        public void Update()
        {
            // Nothing runs before the first non-clear notification or after a clear one.
            if (m_isProcessClear || m_sceneProcessInfo == null)
            {
                return;
            }
            switch ((SceneProcessBarType)m_sceneProcessInfo.Type)
            {
                case SceneProcessBarType.DistancePlayerToNpc:
                    // The distance, NPC-durability and percentage cases hide the clock image on
                    // every frame; only TimeOut shows it.
                    SceneProcessCoolDownTimeImage.gameObject.SetActive(false);
                    if (m_tgtNpcObj != null)
                    {
                        // The distance is recomputed every frame and formatted with its unit by
                        // the shared string helper.
                        double distance = PlayerCtx.SelfShip.CalcDistanceToTarget(m_tgtNpcObj);
                        SceneProcessValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(distance);
                    }
                    break;
                case SceneProcessBarType.DistanceNpcToDummyLoc:
                    SceneProcessCoolDownTimeImage.gameObject.SetActive(false);
                    if (m_tgtNpcObj != null)
                    {
                        double distance = m_tgtNpcObj.CalcDistanceToLocation(m_tgtPosition);
                        SceneProcessValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(distance);
                    }
                    break;
                case SceneProcessBarType.DistancePlayerToDummyLoc:
                    SceneProcessCoolDownTimeImage.gameObject.SetActive(false);
                    if (PlayerCtx.SelfShip != null)
                    {
                        double distance = PlayerCtx.SelfShip.CalcDistanceToLocation(m_tgtPosition);
                        SceneProcessValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(distance);
                    }
                    break;
                case SceneProcessBarType.TimeOut:
                    SceneProcessCoolDownTimeImage.gameObject.SetActive(true);
                    // The comparison runs before the subtraction because both values are uint;
                    // once the current time passes m_endTime, the subtraction would wrap to a huge
                    // value.
                    if (m_endTime > SpaceCtx.GetCurrTime())
                    {
                        uint diff = m_endTime - SpaceCtx.GetCurrTime();
                        // The difference is treated as milliseconds, and integer division drops
                        // the remainder; for example, 12,999 left becomes 12 seconds.
                        TimeSpan diffSpan = TimeSpan.FromSeconds(diff / 1000);
                        SceneProcessValueText.text = StringFormatUtil.ConvertRetainMaxTimeUnit(diffSpan);
                    }
                    else
                    {
                        // After the deadline the text shows a zero time instead of a countdown.
                        SceneProcessValueText.text = StringFormatUtil.ConvertTimeRoundWithSecondUnitToString(0);
                    }
                    break;

                case SceneProcessBarType.NpcHP:
                    SceneProcessCoolDownTimeImage.gameObject.SetActive(false);
                    if (m_tgtNpcObj != null)
                    {
                        // HP here means armor plus shield; for example, armor 300/500 and shield
                        // 100/500 gives 400/1000 = 0.4, which P0 formats as a whole percentage.
                        float hpMax = m_tgtNpcObj.GetLBBasicCtx().GetArmorMax() + m_tgtNpcObj.GetLBBasicCtx().GetShieldMax();
                        float hpCurr = m_tgtNpcObj.GetLBBasicCtx().GetCurrArmor() + m_tgtNpcObj.GetLBBasicCtx().GetCurrShield();
                        float value = hpCurr / hpMax;
                        SceneProcessBar.fillAmount = value;
                        SceneProcessValueText.text = string.Format("{0:P0}", value);
                    }
                    break;
                case SceneProcessBarType.NpcShield:
                    SceneProcessCoolDownTimeImage.gameObject.SetActive(false);
                    if (m_tgtNpcObj != null)
                    {
                        // Like the armor case below, this uses a single pool, so the fill and the
                        // text follow only that resource.
                        float sheildMax = m_tgtNpcObj.GetLBBasicCtx().GetShieldMax();
                        float sheildCurr = m_tgtNpcObj.GetLBBasicCtx().GetCurrShield();
                        float value = sheildCurr / sheildMax;
                        SceneProcessBar.fillAmount = value;
                        SceneProcessValueText.text = string.Format("{0:P0}", value);
                    }
                    break;
                case SceneProcessBarType.NpcArmor:
                    SceneProcessCoolDownTimeImage.gameObject.SetActive(false);
                    if (m_tgtNpcObj != null)
                    {
                        float armorMax = m_tgtNpcObj.GetLBBasicCtx().GetArmorMax();
                        float armorCurr = m_tgtNpcObj.GetLBBasicCtx().GetCurrArmor();
                        float value = armorCurr / armorMax;
                        SceneProcessBar.fillAmount = value;
                        SceneProcessValueText.text = string.Format("{0:P0}", value);
                    }
                    break;
                case SceneProcessBarType.TimeOutPercentage:
                    SceneProcessCoolDownTimeImage.gameObject.SetActive(false);
                    if (m_endTime > SpaceCtx.GetCurrTime())
                    {
                        // diff is the full start-to-end span, not the time remaining.
                        uint diff = m_endTime - m_startTime;
                        // The 1.0f factor forces float division; for example, start 1000, end 5000
                        // and now 2000 gives 1000/4000 = 0.25. Before the start time the value
                        // stays 0.
                        float value = SpaceCtx.GetCurrTime() > m_startTime ? (SpaceCtx.GetCurrTime() - m_startTime) * 1.0f / diff : 0f;
                        SceneProcessValueText.text = string.Format("{0:P0}", value);
                        SceneProcessBar.fillAmount = value;
                    }
                    else
                    {
                        // Once the end time is reached, the bar is pinned full and the text is
                        // hard-coded rather than computed.
                        SceneProcessValueText.text = "100%";
                        SceneProcessBar.fillAmount = 1;
                    }
                    break;


            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // Read from the GameManager singleton on every access; the as-cast gives null if the
            // context is of another type.
            get
            {
                var gm = ZendaNex.Runtime.GameManager.Instance;
                return gm.PlayerContext as ProjectXPlayerContext;
            }
        }

        private ILBSpaceContext SpaceCtx
        {
            get
            {
                // Filled from the current client solar system on first use, then returned from the
                // cache on every later access.
                if (m_spaceCtx == null)
                {
                    m_spaceCtx = this.PlayerCtx.CurrClientSolarSystem;
                }
                return m_spaceCtx;
            }
        }
    }
}
