/*
 * Shows a tunnel effect around a centre solar system and animates the alpha of each star point in
 * m_tunnelEffectStars every frame. SetEffect switches the effect on for a system id, looked up in
 * the config table, or off for id 0. Update animates only while a centre is set. Display type 1
 * rotates the effect image and brightens stars just after the sweep passes them. Type 2 keeps two
 * cloned copies of the image that expand as staggered rings, and pulses each star by its distance.
 * The clones exist only in type 2 and are destroyed once the type changes.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TunnelEffectUIController : UIControllerBase
    {
        /// <summary>
        /// Read by SetEffect, which passes it to the shader's _Type, and by Update, which picks the
        /// animation (1 rotate, 2 rings).
        /// </summary>
        public int m_displayType;

        [AutoBind("./TunnelEffect")]
        public Transform m_tunnelEffectTrans;

        [AutoBind("./TunnelEffect")]
        public Image m_tunnelEffectImage;

        [AutoBind("./")]
        public CanvasGroup m_canvasGroup;

        /// <summary>
        /// Filled from outside. Update writes each entry's overlay alpha through SetTunnelEffect.
        /// </summary>
        public List<EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldSSPointUIController> m_tunnelEffectStars =
            new List<EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldSSPointUIController>();


        public GDBSolarSystemSimpleInfo m_tunnelAtStar;

        public float m_tunnelEffectRange;

        /// <summary>
        /// Sweep angle in degrees, kept in the range 0 to 360.
        /// </summary>
        private float m_tunnelRotation;

        /// <summary>
        /// Ring phase from 0 to 1. It advances by 0.2 per second, so one ring cycle takes 5
        /// seconds.
        /// </summary>
        private float m_tunnelExtendRange;

        private GameObject m_tunnelEffectFlollowed1;

        private GameObject m_tunnelEffectFlollowed2;

        private Image m_tunnelEffectFlollowed1Image;

        private Image m_tunnelEffectFlollowed2Image;

        public bool SetEffect(int centerStar, float effectRange)
        {

            // Id 0 means no tunnel. Clearing m_tunnelAtStar also stops the animation in Update.
            if (centerStar == 0)
            {
                gameObject.SetActive(false);
                m_tunnelAtStar = null;
                m_tunnelEffectRange = 0;
                return false;
            }
            else
            {
                gameObject.SetActive(true);
                m_tunnelEffectTrans.GetComponent<Image>().material.SetInt("_Type", m_displayType);
                m_tunnelAtStar =
                    ConfigDataHelper.GDBDataLoader.GetAllGDBSolarSystemSimpleInfo()[centerStar];
                m_tunnelEffectRange = effectRange;
                return true;
            }
        }

        public void SetAlpha(float alpha)
        {
            m_canvasGroup.alpha = alpha;
        }

        private void Update()
        {
            if (m_tunnelAtStar != null)
            {
                // Clones exist only for type 2, so they are destroyed as soon as the type differs.
                if (m_displayType != 2 && m_tunnelEffectFlollowed1 != null)
                {
                    Destroy(m_tunnelEffectFlollowed1);
                    m_tunnelEffectFlollowed1 = null;
                }
                if (m_displayType != 2 && m_tunnelEffectFlollowed2 != null)
                {
                    Destroy(m_tunnelEffectFlollowed2);
                    m_tunnelEffectFlollowed2 = null;
                }
                if (m_displayType == 1)
                {
                    // 30 degrees per second, so one full turn takes 12 seconds. The loop wraps the
                    // angle back under 360.
                    m_tunnelRotation += 30 * Time.deltaTime;
                    while (m_tunnelRotation > 360)
                    {
                        m_tunnelRotation -= 360;
                    }
                    m_tunnelEffectTrans.rotation = Quaternion.Euler(0, 0, -m_tunnelRotation);
                    foreach (var star in m_tunnelEffectStars)
                    {
                        // Builds the star's bearing from the centre in the range 0 to 360. Atan
                        // gives ±90 degrees, a negative result is shifted up by 180, and pos.x > 0
                        // adds another 180.
                        var pos = m_tunnelEffectTrans.position - star.transform.position;
                        var angle = Mathf.Atan(pos.x / pos.y) * 180 / Mathf.PI;
                        if (angle < 0)
                        {
                            angle += 180;
                        }
                        if (pos.x > 0)
                        {
                            angle += 180;
                        }
                        // Moves the bearing into the range from the sweep angle to 360 above it,
                        // so the difference tells how far the star lies ahead of the sweep.
                        if (angle < m_tunnelRotation)
                        {
                            angle += 360;
                        }
                        else if (angle - m_tunnelRotation > 360)
                        {
                            angle -= 360;
                        }
                        // Alpha stays at 0.4 until the difference passes 300, then rises linearly
                        // to 1.0 at 360. Example: a difference of 350 gives 50 / 100 + 0.4 = 0.9.
                        star.SetTunnelEffect(angle - m_tunnelRotation > 300 ?
                                (angle - m_tunnelRotation - 300) / 100 + 0.4f
                                : 0.4f);
                    }
                }
                else if (m_displayType == 2)
                {
                    // In type 2 the base image is fixed at alpha 0.2, and the clones carry the
                    // visible rings.
                    m_tunnelEffectImage.color = new Color(
                        m_tunnelEffectImage.color.r,
                        m_tunnelEffectImage.color.g,
                        m_tunnelEffectImage.color.b,
                        0.2f);
                    // If either clone is missing, both are rebuilt. Both are instantiated before
                    // either is parented, so neither copy contains the other.
                    if (m_tunnelEffectFlollowed1 == null || m_tunnelEffectFlollowed2 == null)
                    {
                        if (m_tunnelEffectFlollowed1 != null)
                        {
                            Destroy(m_tunnelEffectFlollowed1);
                        }
                        if (m_tunnelEffectFlollowed2 != null)
                        {
                            Destroy(m_tunnelEffectFlollowed2);
                        }
                        m_tunnelEffectFlollowed1 =
                            Instantiate<GameObject>(m_tunnelEffectTrans.gameObject);
                        m_tunnelEffectFlollowed2 =
                            Instantiate<GameObject>(m_tunnelEffectTrans.gameObject);
                        m_tunnelEffectFlollowed1.transform.SetParent(m_tunnelEffectTrans);
                        m_tunnelEffectFlollowed1Image =
                            m_tunnelEffectFlollowed1.GetComponent<Image>();
                        m_tunnelEffectFlollowed2.transform.SetParent(m_tunnelEffectTrans);
                        m_tunnelEffectFlollowed2Image =
                            m_tunnelEffectFlollowed2.GetComponent<Image>();
                    }
                    m_tunnelEffectFlollowed1.transform.localPosition = Vector3.zero;
                    m_tunnelEffectFlollowed2.transform.localPosition = Vector3.zero;


                    m_tunnelExtendRange += Time.deltaTime / 5;
                    while (m_tunnelExtendRange > 1)
                    {
                        m_tunnelExtendRange--;
                    }
                    var rate1 = m_tunnelExtendRange;
                    // The second ring runs half a cycle behind the first. Example: a phase of 0.3
                    // gives 0.8, and 0.7 gives 0.2.
                    var rate2 = m_tunnelExtendRange > 0.5f ? m_tunnelExtendRange - 0.5f : m_tunnelExtendRange + 0.5f;
                    // Each ring grows from scale 0 to 1 while its alpha falls from 1 to 0.
                    m_tunnelEffectFlollowed1.transform.localScale = Vector3.one * rate1;
                    m_tunnelEffectFlollowed1Image.color = new Color(
                        m_tunnelEffectFlollowed1Image.color.r,
                        m_tunnelEffectFlollowed1Image.color.g,
                        m_tunnelEffectFlollowed1Image.color.b,
                        1 - rate1);
                    m_tunnelEffectFlollowed2.transform.localScale = Vector3.one * rate2;
                    m_tunnelEffectFlollowed2Image.color = new Color(
                        m_tunnelEffectFlollowed2Image.color.r,
                        m_tunnelEffectFlollowed2Image.color.g,
                        m_tunnelEffectFlollowed2Image.color.b,
                        1 - rate2);
                    foreach (var star in m_tunnelEffectStars)
                    {
                        // Distance from this controller to the star in local positions, divided by
                        // the effect image's x scale.
                        var depth = Vector3.Distance(transform.localPosition, star.transform.localPosition) / m_tunnelEffectTrans.localScale.x;
                        var rateForStar = m_tunnelExtendRange - depth;
                        // Fractional part of twice the difference, so each star pulses twice per
                        // ring cycle. Below 0.25 the alpha factor falls from 1 to 0.5, and
                        // otherwise it holds at 0.5. Example: phase 0.6 and depth 0.5 give 0.2,
                        // then 0.6, and 0.6 × √0.5 ≈ 0.42.
                        var rateForStar2 = rateForStar * 2 - Mathf.Floor(rateForStar * 2);
                        var rateTrans = rateForStar2 < 0.25f ? 1 - rateForStar2 * 2 : 0.5f;
                        // Multiplying by √(1 − depth) dims stars that lie farther from the centre.
                        star.SetTunnelEffect(rateTrans * Mathf.Sqrt(1 - depth));
                    }
                }
            }
        }
    }
}
