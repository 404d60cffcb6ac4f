/*
 * Exposes the screen-fade prefab's state controller so the transfer task can request a show or
 * hide transition as a UI process. Showing plays the "FadeOut" state and hiding plays "FadeIn".
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
	public class SolarSystemTransferUIController : UIControllerBase
	{
		/// <summary>
		/// Bound to the root object of the attached prefab.
		/// </summary>
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_stateCtrl;

		protected const string UIStateClose = "FadeIn";
		protected const string UIStateOpen = "FadeOut";

		public UIProcess GetMainWindowUIProcess(bool show, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
		{
			// The immediate-complete and same-state-refresh flags are passed through unchanged to
			// the effect info.
			return UIProcessFactory.CreateCommonUIStateEffectProcess(
				UIProcess.ProcessExecMode.Parallel
				, new UIPlayingEffectInfo(m_stateCtrl, show ? UIStateOpen : UIStateClose, isImmediateComplete, allowToRefreshSameState)
			);
		}
    }
}
