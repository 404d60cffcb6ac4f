/*
 * Places a drop-box target tag at a local position and shows it, or hides it. When shown, it also
 * switches the tag's visual state to the one named after the given SubRankType value.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemDropBoxTargetTagUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_tagCtrl;

        public void UpdateDropBoxTagInfo(UnityEngine.Vector3 pos, SubRankType subRank, bool isVisible)
        {
            if (isVisible)
            {
                base.gameObject.transform.localPosition = pos;
                UnityUtil.SetGameObjectActive(base.gameObject, true);
                // Enum.GetName turns the sub-rank value into its member name, so the tag's state
                // controller needs a state with exactly that name; a value with no named member
                // gives null.
                this.m_tagCtrl.SetToUIStateExtra(Enum.GetName(typeof(SubRankType), subRank), false, false, null);
            }
            else
            {
                UnityUtil.SetGameObjectActive(base.gameObject, false);
            }
        }
    }
}
