/*
 * Drives one solar-system point on the star map: it sizes and places itself, reports world offsets
 * for its name label and line anchor, and shows a tunnel overlay whose child icons follow a
 * computed state. SetSolarSystemInfo must be called before SetTunnelStat or any click, because
 * both read the stored info's Id. Button clicks and 3D touches both pass the stored info to their
 * own subscriber events. A click is dropped while a 3D touch is active. m_defaultSize is static,
 * so every point shares the reference width captured when the first point was bound.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapForStarfieldSSPointUIController : UIControllerBase
    {
        /// <summary>
        /// The tunnel states SetTunnelStat returns that count for the tunnel effect: a system
        /// the player can teleport to (1), and the tunnel's centre system (4).
        /// </summary>
        public enum TunnelP
        {
            InCanTeleport = 1,
            InCenter = 4,
        }

        /// <summary>
        /// Raised with the stored info on a button click. SetPointButtonClickEvent replaces its
        /// subscriber rather than adding one.
        /// </summary>
        public event Action<GDBSolarSystemSimpleInfo> EventOnPointButtonClick;
        public event Action<GDBSolarSystemSimpleInfo> EventOnPoint3DTouch;

        [AutoBind("")]
        public ButtonEx m_pointButton;

        [AutoBind("./ColorCircleImage")]
        public Image m_colorChangedImage;

        [AutoBind("./SSNamePosDummy")]
        public RectTransform m_solarSystemNamePosTrans;

        [AutoBind("./LineOffsetDummy")]
        public RectTransform m_lineOffsetPosTrans;

        /// <summary>
        /// The same child is bound three times as different types: the GameObject shows or hides
        /// the whole overlay, the state controller switches between Normal and Flicker, and the
        /// CanvasGroup takes the alpha from SetTunnelEffect.
        /// </summary>
        [AutoBind("./TunnelEffectImage")]
        public GameObject m_tunnelEffectObj;

        [AutoBind("./TunnelEffectImage")]
        public CommonUIStateController m_tunnelEffectStat;

        [AutoBind("./TunnelEffectImage")]
        public CanvasGroup m_tunnelCanvasGroup;

        [AutoBind("./TunnelEffectImage/Enabled")]
        public GameObject m_tunnelEnabled;

        [AutoBind("./TunnelEffectImage/OutOfRange")]
        public GameObject m_tunnelOutOfRange;

        [AutoBind("./TunnelEffectImage/FlagShip")]
        public GameObject m_tunnelFlagShip;

        [AutoBind("./TunnelEffectImage/Center")]
        public GameObject m_tunnelCenter;

        private const string StrNormal = "Normal";
        private const string StrFlicker = "Flicker";

        /// <summary>
        /// Not auto-bound; if it is left unassigned, OnBindFiledsCompleted fetches it from this
        /// GameObject.
        /// </summary>
        public ThreeDTouchEventListener m_3dTouchEventTrigger;

        /// <summary>
        /// Zero means not captured yet. SetPointSize divides by this value, so it must be set
        /// before any size is applied.
        /// </summary>
        private static float m_defaultSize;

        private GDBSolarSystemSimpleInfo m_solarSystemInfo;

        /// <summary>
        /// 0 hides the overlay. At the end of SetTunnelStat, 1, 2 and 4 each enable one child
        /// (Enabled, OutOfRange, Center). 3 enables FlagShip only when showTunnelType is 1.
        /// </summary>
        public int m_tunnelStat;

        protected override void OnBindFiledsCompleted()
        {
            // Only the first point with a nonzero width fixes the shared size. If that width reads
            // 0, the next point to bind tries again.
            if (m_defaultSize == 0)
            {
                m_defaultSize = (transform as RectTransform).rect.width;
            }

            if (m_3dTouchEventTrigger == null)
                m_3dTouchEventTrigger = gameObject.GetComponent<ThreeDTouchEventListener>();
            // Hooked here so that 3D touches reach OnPoint3DTouch and then EventOnPoint3DTouch.
            m_3dTouchEventTrigger.EventOnThreeDTouchTriggered += OnPoint3DTouch;

            base.OnBindFiledsCompleted();
        }

        public override void Clear()
        {
            // Only the subscribers are dropped. The button listener and the 3D-touch hook stay in
            // place, and later calls find null events and do nothing.
            EventOnPointButtonClick = null;
            EventOnPoint3DTouch = null;
        }

        public void SetSolarSystemInfo(GDBSolarSystemSimpleInfo info)
        {
            m_solarSystemInfo = info;
        }

        public void SetPointButtonClickEvent(Action<GDBSolarSystemSimpleInfo> action)
        {
            // Any earlier OnPointButtonClick is removed first, so repeated calls keep a single
            // listener and only the event is replaced.
            m_pointButton.onClick.RemoveListener(OnPointButtonClick);
            m_pointButton.onClick.AddListener(OnPointButtonClick);
            EventOnPointButtonClick = action;
        }

        public void SetPointColor(Color32 color)
        {
            m_colorChangedImage.color = color;
        }

        public void SetPointPos(Transform parentTrans, Vector3 pos)
        {
            // Converts the world position into the parent's local space and zeroes z, so the point
            // lies flat on the UI plane.
            var localPos = parentTrans.InverseTransformPoint(pos);
            localPos.z = 0;
            gameObject.transform.localPosition = localPos;
        }

        public void SetPointSize(float size)
        {
            // For example, a default width of 40 and a requested size of 20 give a scale of 0.5 on
            // x and y, while z stays at 1.
            var scale = size / m_defaultSize;

            transform.localScale = new Vector3(scale, scale, 1);
        }

        public float GetLineOffset()
        {
            // Distance in world units between the point's centre and the LineOffsetDummy child.
            var offset = transform.position - m_lineOffsetPosTrans.position;
            return offset.magnitude;
        }

        public Vector2 GetSolarSystemNameOffset()
        {
            // The Vector3 difference is narrowed to Vector2, so z is dropped.
            return m_solarSystemNamePosTrans.position - transform.position;
        }

        public void SetTunnelEffect(float effect)
        {
            // Called every frame by TunnelEffectUIController while its animation runs.
            m_tunnelCanvasGroup.alpha = effect;
        }

        /// <summary>
        /// showTunnelType 0 hides the overlay. Types 1 and 2 are two rule sets, and any other value
        /// leaves the previous state unchanged. The state is stored in m_tunnelStat and returned.
        /// </summary>
        public int SetTunnelStat(int showTunnelType, float enableRange = 0f, GDBSolarSystemSimpleInfo centerSolar = null, List<GuildTeleportTunnelEffectInfoClient> tunnelList = null)
        {
            switch (showTunnelType)
            {
                case 0:
                    m_tunnelStat = 0;
                    m_tunnelEffectObj.SetActive(false);
                    break;
                case 1:
                    // The centre system wins in both modes: it is state 4 and flickers.
                    if (centerSolar != null && centerSolar.Id == m_solarSystemInfo.Id)
                    {
                        m_tunnelStat = 4;
                        m_tunnelEffectObj.SetActive(true);
                        m_tunnelEffectStat.SetToUIStateExtra(StrFlicker);
                    }
                    else
                    {
                        // Null when no tunnel list is given, and empty when no tunnel belongs to
                        // this system.
                        var myIdInTunnels = tunnelList?.FindAll(info => info.m_solarSystemId == m_solarSystemInfo.Id);
                        // Without a tunnel the effect is hidden and the state falls back to 0.
                        m_tunnelEffectObj.SetActive(myIdInTunnels != null && myIdInTunnels.Count > 0);
                        m_tunnelStat = 0;
                        if (myIdInTunnels != null && myIdInTunnels.Count > 0)
                        {
                            // Compares squared X-Z distance with the squared range, which avoids a
                            // square root. Example: dx 3 and dz 4 give 25, which is within a range
                            // of 5 because 5 squared is 25.
                            if (centerSolar != null && Mathf.Pow(m_solarSystemInfo.GLocationX - centerSolar.GLocationX, 2)
                                + Mathf.Pow(m_solarSystemInfo.GLocationZ - centerSolar.GLocationZ, 2)
                                <= enableRange * enableRange)
                            {
                                // State 3 if any of this system's tunnels was created by a
                                // flagship, otherwise state 1.
                                m_tunnelStat = myIdInTunnels.Exists(tunnel => tunnel.m_isCreatedByFlagShip) ? 3 : 1;
                                m_tunnelEffectStat.SetToUIStateExtra(StrNormal);
                            }
                            else
                            {
                                // Has a tunnel but lies outside the range, so it is shown
                                // flickering.
                                m_tunnelStat = 2;
                                m_tunnelEffectStat.SetToUIStateExtra(StrFlicker);
                            }
                        }
                    }
                    break;
                case 2:
                    if (centerSolar != null && centerSolar.Id == m_solarSystemInfo.Id)
                    {
                        m_tunnelStat = 4;
                        m_tunnelEffectObj.SetActive(true);
                        m_tunnelEffectStat.SetToUIStateExtra(StrFlicker);
                    }
                    else if (centerSolar != null && Mathf.Pow(m_solarSystemInfo.GLocationX - centerSolar.GLocationX, 2)
                        + Mathf.Pow(m_solarSystemInfo.GLocationZ - centerSolar.GLocationZ, 2)
                        <= enableRange * enableRange)
                    {
                        // In mode 2 every in-range system shows the overlay: state 1 if it has its
                        // own tunnel, otherwise state 3.
                        m_tunnelStat = tunnelList != null && tunnelList.Exists(info => info.m_solarSystemId == m_solarSystemInfo.Id) ? 1 : 3;
                        m_tunnelEffectObj.SetActive(true);
                        m_tunnelEffectStat.SetToUIStateExtra(StrNormal);
                    }
                    else if (tunnelList != null && tunnelList.Exists(info => info.m_solarSystemId == m_solarSystemInfo.Id))
                    {
                        // Outside the range but with its own tunnel, so it flickers.
                        m_tunnelStat = 2;
                        m_tunnelEffectObj.SetActive(true);
                        m_tunnelEffectStat.SetToUIStateExtra(StrFlicker);
                    }
                    else
                    {
                        m_tunnelStat = 0;
                        m_tunnelEffectObj.SetActive(false);
                    }
                    break;
            }

            // The child icons are only refreshed while the overlay is active. A hidden overlay
            // keeps its previous children. In mode 2, state 3 enables no child because the
            // FlagShip icon needs showTunnelType 1.
            if (m_tunnelEffectObj.activeSelf)
            {
                m_tunnelEnabled.SetActive(m_tunnelStat == 1);
                m_tunnelOutOfRange.SetActive(m_tunnelStat == 2);
                m_tunnelFlagShip.SetActive(m_tunnelStat == 3 && showTunnelType == 1);
                m_tunnelCenter.SetActive(m_tunnelStat == 4);
            }
            return m_tunnelStat;
        }

        #region UI事件

        private void OnPointButtonClick()
        {
            // Stops a press that already fired a 3D touch from also counting as a click.
            if (m_3dTouchEventTrigger.IsThreeDTouchTriggered) return;

            ZendaNex.Runtime.Log.Debug.Log("StarMapForStarfieldSSPointUIController -- OnPointButtonClick");
            if (this.EventOnPointButtonClick != null)
            {
                this.EventOnPointButtonClick(m_solarSystemInfo);
            }
        }

        private void OnPoint3DTouch()
        {
            ZendaNex.Runtime.Log.Debug.Log("StarMapForStarfieldSSPointUIController -- OnPoint3DTouch");
            if (this.EventOnPoint3DTouch != null)
            {
                this.EventOnPoint3DTouch(m_solarSystemInfo);
            }
        }

        #endregion
    }
}
