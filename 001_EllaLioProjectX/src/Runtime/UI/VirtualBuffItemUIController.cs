/*
 * Fills one buff card with an icon, a title and a description, plus a row for each effect. The
 * rows are reused across updates. The template row is hidden once its fields are bound. The
 * controller clones it only when a buff has more effects than the rows already made. Rows left
 * over from a longer earlier buff are hidden rather than destroyed.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class VirtualBuffItemUIController : UIControllerBase
    {
        [AutoBind("./BuffInfo/BgImage/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_iconImage;

        [AutoBind("./BuffInfo/BgImage/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nameText;

        [AutoBind("./BuffInfo/BuffDescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_buffDescText;

        [AutoBind("./BuffEffectGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_buffPropertyRoot;

        [AutoBind("./BuffEffectGroup/BuffEffect", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_buffEffectItem;

        private List<VirtualBuffEffectPropertyUIController> m_propertyCtrlList = new List<VirtualBuffEffectPropertyUIController>();

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The template itself never shows as a row. Clones copy its inactive state and are
            // switched on explicitly in the loop.
            m_buffEffectItem.SetActive(false);
        }

        public void UpdateVirtualBuffItemUI(VirtualBuffDesc virtualBuffDesc, Dictionary<string, Object> resDic)
        {
            // For this type, m_paramList[0] is read as the used count and [1] as the total, so at
            // least two params are required. For example, params [2, 5] make the title show 3 and
            // 5, and the description is formatted with 5.
            if (virtualBuffDesc.m_bufType == VirtualBufType.DailyExtraRewardQuest)
            {
                m_buffDescText.text = string.Format(virtualBuffDesc.m_bufDetailDesc, virtualBuffDesc.m_paramList[1]);
                int totalCount = (int)virtualBuffDesc.m_paramList[1];
                int usedCount = (int)virtualBuffDesc.m_paramList[0];
                m_nameText.text = string.Format(virtualBuffDesc.m_bufTitleText, totalCount - usedCount, totalCount);
            }
            else
            {
                m_buffDescText.text = virtualBuffDesc.m_bufDetailDesc;
                m_nameText.text = virtualBuffDesc.m_bufTitleText;
            }
            m_iconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDic, virtualBuffDesc.m_bufIconPath);
            // m_bufEffectValueList is indexed in step with the format string list, so it must be
            // at least as long.
            for (int i = 0; i < virtualBuffDesc.m_bufEffectFormatStrList.Count; i++)
            {
                if (i >= m_propertyCtrlList.Count)
                {
                    // The clone is parented with worldPositionStays false, so it takes the root's
                    // layout space. Its property controller is kept for reuse on later updates.
                    GameObject effectObject = Object.Instantiate(m_buffEffectItem);
                    effectObject.transform.SetParent(m_buffPropertyRoot.transform, false);
                    m_propertyCtrlList.Add(effectObject.GetComponent<VirtualBuffEffectPropertyUIController>());
                }
                m_propertyCtrlList[i].gameObject.SetActive(true);
                float effectValue = virtualBuffDesc.m_bufEffectValueList[i];
                m_propertyCtrlList[i].SetPropertyState(effectValue > 0f);
                m_propertyCtrlList[i].SetPropertyName(virtualBuffDesc.m_bufEffectFormatStrList[i]);
                // Positive values get a "+" prefix before the percentage string. Zero and negative
                // values are shown unprefixed and in the red state.
                string propertyName = (!(effectValue > 0f)) ? StringFormatUtil.ConvertFloatToPercentageString(effectValue) : $"+{StringFormatUtil.ConvertFloatToPercentageString(effectValue)}";
                m_propertyCtrlList[i].SetPropertyNumber(propertyName);
            }
            // This hides rows left over from an earlier buff that had more effects. For example,
            // with 4 rows built and 2 effects now, rows 2 and 3 are hidden.
            for (int j = virtualBuffDesc.m_bufEffectFormatStrList.Count; j < m_propertyCtrlList.Count; j++)
            {
                m_propertyCtrlList[j].gameObject.SetActive(false);
            }
        }
    }
}
