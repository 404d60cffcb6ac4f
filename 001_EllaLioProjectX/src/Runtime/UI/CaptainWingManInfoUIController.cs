/*
 * Drives one wingman slot button. After binding, it instantiates a captain icon prefab under a
 * placeholder. Each SetCaptainWingManInfo call then fills that icon and switches the slot's visual
 * state to Empty, Remove or Replace. The chosen state is cached and exposed through WingManState,
 * so callers can tell what a click on WingManItemButton should mean. OnBindFiledsCompleted must
 * run before SetCaptainWingManInfo, because the latter uses the icon controller it creates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CaptainWingManInfoUIController : UIControllerBase
    {
		#region BindField


		[AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx WingManItemButton;

		[AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController WingManInfoStateCtrl;

		[AutoBind("./Captain/CaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject CaptainIconDummy;


		#endregion

		#region Property

        public int WingManIndex
        {
            get;
            set;
        }

        public WingManItemButtonState WingManState
        {
            get
            {
                return m_wingManState;
            }
        }

		#endregion

        /// <summary>
        /// Written only by SetCaptainWingManInfo; until the first call it holds the enum's default
        /// value.
        /// </summary>
        private WingManItemButtonState m_wingManState;

        private CommonCaptainIconUIController m_captainIconCtrl;

		protected override void OnBindFiledsCompleted()
		{
			AutoInitLocalizedString = true;
			base.OnBindFiledsCompleted();
            // The icon is parented with worldPositionStays false, so it takes the dummy's local
            // layout. CreateAllControllers runs before the component lookup that fetches its
            // controller.
            GameObject captainIconPrefab = GetAssetInContainer<GameObject>("CaptainIconPrefab");
            GameObject captainIconObj = GameObject.Instantiate(captainIconPrefab);
            captainIconObj.transform.SetParent(CaptainIconDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(captainIconObj);
            m_captainIconCtrl = captainIconObj.GetComponent<CommonCaptainIconUIController>();
		}

        #region ExtraUIBind

        public void SetCaptainWingManInfo(LBStaticHiredCaptain captain, bool isCurrCap, bool isSelected, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (captain == null)
            {
                // A null captain marks the slot Empty, but the captain icon is not touched here,
                // so it keeps whatever it last showed.
                WingManInfoStateCtrl.SetToUIStateExtra("Empty", false, true, null);
                m_wingManState = WingManItemButtonState.Empty;
            }
            else
            {
                m_captainIconCtrl.SetCaptainInfo(captain, false, resDict, -1, DiplomacyState.Neutral, false);
                // isCurrCap picks the action: the captain already in this slot offers Remove, and
                // any other captain offers Replace.
                if (isCurrCap)
                {
                    WingManInfoStateCtrl.SetToUIStateExtra("Remove", false, true, null);
                    m_wingManState = WingManItemButtonState.Remove;
                }
                else
                {
                    WingManInfoStateCtrl.SetToUIStateExtra("Replace", false, true, null);
                    m_wingManState = WingManItemButtonState.Replace;
                }
            }
        }
        #endregion
    }
}
