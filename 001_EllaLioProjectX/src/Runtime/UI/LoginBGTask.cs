/*
 * Shows the login background for a chosen grand faction. Four non-UI scene layers are declared,
 * one background prefab each. UpdateView picks one by faction, and BringLayerToTop pushes that
 * layer onto the scene stack while popping any of the others that are stacked, so at most one of
 * these backgrounds stays stacked. The faction arrives as an intent parameter when the task is
 * started through StartLoginBgTask and is read back in UpdateDataCache. It can also be set
 * directly by SetGrandFaction, which then reruns the update pipeline.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using SLua;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
	[CustomLuaClass]
	public class LoginBGTask : UITaskBase
	{
		public const string ParamKeyGrandFacton = "GrandFaction";
		public const string SavedGrandFaction = "SavedGrandFaction";
		ConfigData.GrandFaction m_grandFaction = ConfigData.GrandFaction.GrandFaction_Invalid;

		public LoginBGTask(string name) : base(name)
		{

		}

		/// <summary>
		/// Order matters: ShowLoginBgWithGrand selects layers by their position here, 0 through 3.
		/// </summary>
		readonly LayerDesc[] m_layerDescArray = new LayerDesc[] {
			new LayerDesc()
			{
				m_layerName = "LoginUINEFSceneLayer",
				m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/LoginBackgroundSource_ABS/N_LoginBG01_Pfb.prefab",
				m_isUILayer = false
			},
			new LayerDesc()
			{
				m_layerName = "LoginUIOESceneLayer",
				m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/LoginBackgroundSource_ABS/O_LoginBG01_Pfb.prefab",
				m_isUILayer = false
			},
			new LayerDesc()
			{
				m_layerName = "LoginUIEDCSceneLayer",
				m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/LoginBackgroundSource_ABS/U_LoginBG01_Pfb.prefab",
				m_isUILayer = false
			},
			new LayerDesc()
			{
				m_layerName = "LoginUIRSceneLayer",
				m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/LoginBackgroundSource_ABS/R_LoginBG01_Pfb.prefab",
				m_isUILayer = false
			}
		};

		/// <summary>
		/// No UI controllers; the task only manages scene layers.
		/// </summary>
		readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
		{
		};

		protected override LayerDesc[] LayerDescArray
		{
			get { return m_layerDescArray; }
		}

		protected override UIControllerDesc[] UICtrlDescArray
		{
			get { return m_uiCtrlDescArray; }
		}

		public static LoginBGTask StartLoginBgTask(
			Action redirectPipLineOnLoadAllResCompleted,
			ConfigData.GrandFaction grandFaction = ConfigData.GrandFaction.GrandFaction_Invalid)
		{
			UIIntentCustom intent = new UIIntentCustom("LoginBGTask");
			// Invalid is the default and falls through to the first background in
			// ShowLoginBgWithGrand.
			intent.SetParam(ParamKeyGrandFacton, grandFaction);
			// The as-cast returns null if the started task is not a LoginBGTask.
			var uiTask = UIManager.Instance.StartUITask(intent, onLoadAllResCompleted: redirectPipLineOnLoadAllResCompleted) as LoginBGTask;
			return uiTask;
		}

		public void SetGrandFaction(ConfigData.GrandFaction grandFaction)
		{
			m_grandFaction = grandFaction;
			// The field is set before the pipeline starts, so UpdateView, which reads it, shows
			// the new faction.
			this.StartUpdatePipeLine(isForceWaitLoad: true);
		}

		protected override bool IsNeedUpdateDataCache()
		{
			// True only for the initial pipeline and a resume, the cases in which the faction is
			// re-read from the intent.
			return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
		}

		protected override void UpdateDataCache()
		{
			UIIntentCustom intentCustom = m_currIntent as UIIntentCustom;
			if (intentCustom != null)
			{
				m_grandFaction = intentCustom.GetStructParam<ConfigData.GrandFaction>(ParamKeyGrandFacton);
			}
		}

		protected override void InitLayerStateOnLoadAllResCompleted()
		{
		}

		protected override void UpdateView()
		{
			ShowLoginBgWithGrand(m_grandFaction);
		}

		void ShowLoginBgWithGrand(ConfigData.GrandFaction faction)
		{
			switch (faction)
			{
				case ConfigData.GrandFaction.GrandFaction_NEF:
					BringLayerToTop(0);
					break;
				case ConfigData.GrandFaction.GrandFaction_OE:
					BringLayerToTop(1);
					break;
				case ConfigData.GrandFaction.GrandFaction_ECD:
					BringLayerToTop(2);
					break;
				case ConfigData.GrandFaction.GrandFaction_RS:
					BringLayerToTop(3);
					break;
				// Unknown or invalid factions fall back to the first background.
				default:
					BringLayerToTop(0);
					break;
			}
		}

		void BringLayerToTop(int index)
		{
			for (int i = 0; i < m_layerArray.Length; ++i)
			{
				var layer = m_layerArray[i];
				if (i == index)
				{
					if (layer.State != SceneLayerBase.LayerState.InStack)
					{
						SceneManager.Instance.PushLayer(layer);
					}
				}
				else
				{
					// Only layers already in the stack are popped, and the chosen layer is pushed
					// only if it is absent, so repeated calls do not stack duplicates.
					if (layer.State == SceneLayerBase.LayerState.InStack)
					{
						SceneManager.Instance.PopLayer(layer);
					}
				}
			}
		}

	}
}
