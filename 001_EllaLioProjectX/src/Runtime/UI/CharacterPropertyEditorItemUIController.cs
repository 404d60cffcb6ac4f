/*
 * Drives one editable row of a character property point allocator, which shows the point count,
 * enables or disables the add and subtract buttons, and fills child effect rows. After binding, it
 * collects the effect items under the effects root. A caller first assigns the row's
 * PropertyCategory. It then pushes point counts through SetPropertyPointInfo and effect values
 * through SetEffectInfo. Button clicks are forwarded as events carrying that category, so the
 * owner decides how points change and refreshes the row.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.Utils;
using System.Collections.Generic;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Timeline;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterPropertyEditorItemUIController : UIControllerBase
    {
        #region UIComponent define

        [AutoBind("./PointCountText", AutoBindAttribute.InitState.NotInit)]
        public Text m_pointCountText;

        [AutoBind("./SubPointButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_subPointButton;

        /// <summary>
        /// Bound to the same object as the subtract button, so its visual state can be switched
        /// next to the button's own enabled flag.
        /// </summary>
        [AutoBind("./SubPointButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_subPointButtonEffectCtrl;

        [AutoBind("./AddPointButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_addPointButton;
        
        
        [AutoBind("./AddPointButton", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_addPointButtonEffectCtrl;

        [AutoBind("./Effects", AutoBindAttribute.InitState.NotInit)]
        public RectTransform m_effectsRoot;


        #endregion

        #region Callback

        /// <summary>
        /// Raised with the row's stored category rather than the clicked control, so a single
        /// handler can serve every row.
        /// </summary>
        public event Action<PropertyCategory> EventOnSubPointButtonClick;
        public event Action<PropertyCategory> EventOnAddPointButtonClick;

        #endregion

        #region Override data

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The listeners are attached by field name, so they depend on the fields having been
            // bound just before in the base call.
            SetButtonClickListener("m_subPointButton", OnSubPointButtonClick);
            SetButtonClickListener("m_addPointButton", OnAddPointButtonClick);

            // Effect items are gathered once here, in the order Unity's GetComponentsInChildren
            // returns them, and that order is what SetEffectInfo's index refers to.
            m_characterPropertyEffectItemUICtrlList = new List<CharacterPropertyEffectItemUIController>();
            m_characterPropertyEffectItemUICtrlList.AddRange(
                m_effectsRoot.GetComponentsInChildren<CharacterPropertyEffectItemUIController>());
        }
        #endregion

        #region Other
        private List<CharacterPropertyEffectItemUIController> m_characterPropertyEffectItemUICtrlList;
        /// <summary>
        /// Left at its default until InitEditorItemPropertyCategory is called, and click events
        /// carry whatever value it holds.
        /// </summary>
        PropertyCategory m_propertyCategory;

        public void InitEditorItemPropertyCategory(PropertyCategory propertyCategory)
        {
            m_propertyCategory = propertyCategory;
        }

        /// <summary>
        /// The arguments are expected to satisfy min &lt;= curr &lt;= max. The text and both
        /// buttons are derived from them on every call, so the row holds no point state of its own.
        /// </summary>
        public void SetPropertyPointInfo(
            int currPointCount,
            int minPointCount, 
            int maxPointCount, 
            int freePointCount)
        {
            // At the minimum only the bare number is shown. This branch wins even when min equals
            // max.
            if (currPointCount == minPointCount)
            {
                m_pointCountText.text = currPointCount.ToString();
            }
            else if(currPointCount == maxPointCount)
            {
                // At the maximum the allocated extra gets its own colour tag. For example, min 10,
                // curr 15 and max 15 give "10+5" with the "+5" in that colour.
                m_pointCountText.text = string.Format("{0}<color=#CE3E35FF>+{1}</color>", minPointCount, currPointCount - minPointCount);
            }
            else
            {
                // Between the bounds, for example min 10 and curr 13, this gives "10+3" with the
                // "+3" in the other colour.
                m_pointCountText.text
                    = string.Format("{0}<color=#86C342FF>+{1}</color>", minPointCount, currPointCount - minPointCount);
            }

            // Adding is blocked when no free points remain or the row is already at its maximum.
            // The enabled flag and the visual state are changed together.
            if (freePointCount == 0)
            {
                m_addPointButtonEffectCtrl.SetToUIStateExtra("Disable");
                m_addPointButton.enabled = false;
            }
            else if (currPointCount == maxPointCount)
            {
                m_addPointButtonEffectCtrl.SetToUIStateExtra("Disable");
                m_addPointButton.enabled = false;
            }
            else
            {
                m_addPointButtonEffectCtrl.SetToUIStateExtra("Enable");
                m_addPointButton.enabled = true;
            }

            // Subtracting is blocked only at the minimum, no matter how many free points remain.
            if (currPointCount == minPointCount)
            {
                m_subPointButtonEffectCtrl.SetToUIStateExtra("Disable");
                m_subPointButton.enabled = false;
            }
            else
            {
                m_subPointButtonEffectCtrl.SetToUIStateExtra("Enable");
                m_subPointButton.enabled = true;
            }
        }

        public void SetEffectInfo(
                float realValue,
                float effectValue,
                int index = 0)
        {
            // The index selects an item from the list built at bind time. An index beyond the
            // number of effect children throws.
            m_characterPropertyEffectItemUICtrlList[index].SetEffctItemValue(
                realValue,
                effectValue);
        }

        public override void Clear()
        {
            // The subscribers are dropped before the base clear, so a reused controller does not
            // call handlers from its last owner.
            EventOnAddPointButtonClick = null;
            EventOnSubPointButtonClick = null;
            base.Clear();
        }

        #region Callback

        private void OnSubPointButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSubPointButtonClick != null)
            {
                EventOnSubPointButtonClick(m_propertyCategory);
            }
        }

        private void OnAddPointButtonClick(UIControllerBase ctrl)
        {
            if (EventOnAddPointButtonClick != null)
            {
                EventOnAddPointButtonClick(m_propertyCategory);
            }
        }

        #endregion

        #endregion
    }
}
