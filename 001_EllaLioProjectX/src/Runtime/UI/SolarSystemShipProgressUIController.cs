/*
 * Animates a three-layer progress bar: the middle image shows the current value, while the bottom
 * and top images lag behind it to show recent loss and recent gain. SetProgressValue writes only
 * the middle fill, and Update moves the other two toward it each frame. After the component is
 * disabled, the next SetProgressValue snaps all three layers to the new value so no stale
 * animation plays.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemShipProgressUIController : UIControllerBase
    {
        #region 对应UI节点绑定的字段
        /// <summary>
        /// 底层进度条，即消耗速度慢的那部分(例如舰船技能持有的能量值)
        /// </summary>
        [AutoBind("./BottomProgressBar", AutoBindAttribute.InitState.NotInit)]
        public Image m_bottomProgressBar;

        /// <summary>
        /// 中间进度条，即显示实时值的部分(例如舰船技能持有的能量值)
        /// </summary>
        [AutoBind("./MiddleProgressBar", AutoBindAttribute.InitState.NotInit)]
        public Image m_middleProgressBar;

        /// <summary>
        /// 最上层进度条，即恢复速度慢的那部分(例如舰船技能持有的能量值)
        /// </summary>
        [AutoBind("./TopProgressBar", AutoBindAttribute.InitState.NotInit)]
        public Image m_topProgressBar;
        #endregion

        #region 内部变量

        /// <summary>
        /// 是否需要初始化进度条属性的标记
        /// </summary>
        private bool m_needInitProgressValue = true;

        /// <summary>
        /// A lagging layer waits 0.5 seconds after it last matched the middle, then changes by
        /// 0.333 fill per second. At that rate, closing a gap across the whole bar takes about
        /// three seconds.
        /// </summary>
        private const float m_delayTimeBeforeStartProgressTransition = 0.5f;
        private const float m_progressTransitionSpeed = 0.333f;

        /// <summary>
        /// 下一次edge值减少的计时点
        /// </summary>
        private float m_nextTopProgressTransitionTime = 0.0f;

        /// <summary>
        /// 下一次progress值减少的计时点
        /// </summary>
        private float m_nextBottomProgressTransitionTime = 0.0f;
        #endregion

        #region 每一帧都刷新
        private void Update()
        {
            UpdateForProgressTransition();
        }
        #endregion

        #region UI控件回调方法

        private void OnDisable()
        {
            m_needInitProgressValue = true;
        }
        #endregion

        #region 私有方法

        /// <summary>
        /// Bottom and top are handled separately. If the middle passes a lagging layer in that
        /// layer's direction, the layer snaps to the middle. If they are equal, the layer's timer
        /// keeps being pushed 0.5 seconds ahead. Otherwise, once the timer expires, the layer
        /// slides toward the middle and is clamped there.
        /// </summary>
        private void UpdateForProgressTransition()
        {
            //取得各个进度条的值,方便进行判断
            float nMinValue = m_bottomProgressBar.fillAmount;
            float nMidValue = m_middleProgressBar.fillAmount;
            float nMaxValue = m_topProgressBar.fillAmount;

            // Time.time and Time.deltaTime are scaled game time, so a zero timeScale also halts
            // both the delay and the slide.
            float currTime = Time.time;

            //检查底层进度条
            if (nMidValue > nMinValue)
            {
                //底层进度条要能紧跟上中间进度条的值
                m_bottomProgressBar.fillAmount = nMidValue;
                m_nextBottomProgressTransitionTime = currTime + m_delayTimeBeforeStartProgressTransition;
            }
            else if (nMidValue == nMinValue)
            {
                m_nextBottomProgressTransitionTime = currTime + m_delayTimeBeforeStartProgressTransition;
            }
            else if (currTime > m_nextBottomProgressTransitionTime)
            {
                // Example: the middle drops from 1.0 to 0.4. The bottom stays at 1.0 for 0.5
                // seconds, then loses 0.6 at 0.333 per second, taking about 1.8 seconds. It is
                // clamped to 0.4 on the frame it overshoots.
                m_bottomProgressBar.fillAmount -= Time.deltaTime * m_progressTransitionSpeed;
                if (m_bottomProgressBar.fillAmount < nMidValue)
                {
                    m_bottomProgressBar.fillAmount = nMidValue;
                    m_nextBottomProgressTransitionTime = currTime + m_delayTimeBeforeStartProgressTransition;
                }
            }

            //检查顶层进度条
            if (nMidValue < nMaxValue)
            {
                //顶层进度条要能紧跟上中间进度条的值
                m_topProgressBar.fillAmount = nMidValue;
                m_nextTopProgressTransitionTime = currTime + m_delayTimeBeforeStartProgressTransition;
            }
            else if (nMidValue == nMaxValue)
            {
                m_nextTopProgressTransitionTime = currTime + m_delayTimeBeforeStartProgressTransition;
            }
            else if (currTime > m_nextTopProgressTransitionTime)
            {
                // This mirrors the bottom case: when the middle rises, the top waits, then grows
                // toward the middle and is clamped once it overshoots.
                m_topProgressBar.fillAmount += Time.deltaTime * m_progressTransitionSpeed;
                if (m_topProgressBar.fillAmount > nMidValue)
                {
                    m_topProgressBar.fillAmount = nMidValue;
                    m_nextTopProgressTransitionTime = currTime + m_delayTimeBeforeStartProgressTransition;
                }
            }
        }
        #endregion

        /// <summary>
        /// 设置进度条取值
        /// </summary>
        /// <param name="currValue">当前值</param>
        public void SetProgressValue(float currValue)
        {
            if (m_needInitProgressValue)
            {
                // On the first call, or the first after OnDisable, all three layers take the
                // value, so no loss or gain animation starts from old fills.
                m_middleProgressBar.fillAmount = m_topProgressBar.fillAmount = m_bottomProgressBar.fillAmount = currValue;
                m_needInitProgressValue = false;
            }
            m_middleProgressBar.fillAmount = currValue;
        }
    }
}
