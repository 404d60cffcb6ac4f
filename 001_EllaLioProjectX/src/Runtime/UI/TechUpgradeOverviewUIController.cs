/*
 * Builds a UI process that plays the "Show" or "Close" state effect of a CommonUIStateController,
 * once Init has fetched that controller from the same GameObject.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
	using SLua;
	using UnityEngine;
	using UnityEngine.UI;
	using EllaLio.ZendaNex.Runtime;
	using EllaLio.ZendaNex.Runtime.UI;

	public class TechUpgradeOverviewUIController : UIControllerBase
	{
		public CommonUIStateController m_commonUIStateCtrl;

		public void Init()
		{
			base.OnBindFiledsCompleted();
			// Init must run before GetOverviewUIProcess, which hands this field to the effect
			// info; it stays null if no CommonUIStateController is attached.
			m_commonUIStateCtrl = GetComponent<CommonUIStateController>();
		}

		public CommonUIStateEffectProcess GetOverviewUIProcess(bool isShow, bool isImmediate = false)
		{
			UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_commonUIStateCtrl, isShow ? "Show" : "Close", isImmediate, true);
			// The process has a single effect entry.
			return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { effectInfo });
		}
	}
}
