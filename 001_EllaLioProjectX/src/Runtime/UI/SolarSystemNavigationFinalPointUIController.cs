/*
 * Draws the final navigation point as an outer circle plus up to three half-circle images, and
 * picks the prefab state from how many colors it gets. ShowNavigationPoint picks the state from
 * the color count first, then SetNavigationPointColor paints the last color onto the outer circle
 * and the rest, in order, onto the half circles. The half-circle images are gathered into one
 * array on first use.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemNavigationFinalPointUIController : UIControllerBase
    {
        private Image[] m_halfCircleImages;

        [AutoBind("")]
        public CommonUIStateController m_navigationPointCtrl;

        [AutoBind("./CircleGroup/CircleGroup/Self/Circle", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image m_externalCircleImage;

        [AutoBind("./CircleGroup/CircleGroup/Half1/Image", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image m_halfCircleImage1;

        [AutoBind("./CircleGroup/CircleGroup/Half2/Image", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image m_halfCircleImage2;

        [AutoBind("./CircleGroup/CircleGroup/Half3/Image", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image m_halfCircleImage3;

        public void ShowNavigationPoint(List<Color> colorList)
        {
            Debug.LogWarning("ColorList: " + colorList.Count);
            // The state must be chosen from the count before colors are applied, because
            // SetNavigationPointColor removes an entry from this same list.
            SetNavgationPointStateByColorCount(colorList.Count);
            SetNavigationPointColor(colorList);
        }

        public void HideNavigationPoint()
        {
            m_navigationPointCtrl.SetToUIStateExtra("NotVisible");
        }

        /// <summary>
        /// Maps the color count to a prefab state: 1 gives OtherSolarSystem, 2 gives 1Half and 3
        /// gives 2Half. Any other count, including 0 or 4 and more, gives 3Half.
        /// </summary>
        private void SetNavgationPointStateByColorCount(int colorNum)
        {
            if (colorNum == 1)
            {
                m_navigationPointCtrl.SetToUIStateExtra("OtherSolarSystem");
            }
            else if (colorNum == 2)
            {
                m_navigationPointCtrl.SetToUIStateExtra("1Half");
            }
            else if (colorNum == 3)
            {
                m_navigationPointCtrl.SetToUIStateExtra("2Half");
            }
            else
            {
                m_navigationPointCtrl.SetToUIStateExtra("3Half");
            }
        }

        public void SetNavigationPointColor(List<Color> colorList)
        {

            // Expects at least one color. The last entry tints the outer circle and is then
            // removed from the caller's list. With three colors, the third tints the outer circle,
            // the first two tint half images 1 and 2, and image 3 keeps its old color.
            m_externalCircleImage.color = colorList[colorList.Count - 1];
            colorList.RemoveAt(colorList.Count - 1);
            for (int i = 0; i < HalfCircleImages.Length; i++)
            {
                if (i < colorList.Count)
                {
                    HalfCircleImages[i].color = colorList[i];
                }
            }
        }

        private Image[] HalfCircleImages
        {
            get
            {
                if (m_halfCircleImages == null)
                {
                    m_halfCircleImages = new Image[] { m_halfCircleImage1, m_halfCircleImage2, m_halfCircleImage3 };
                }
                return m_halfCircleImages;
            }
        }
    }
}
