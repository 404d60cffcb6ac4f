/*
 * Fills a two-sided war header from a guild battle report. The left group shows the defending
 * (sovereign) side and the right group the attacker, each with a code text, a name text and a
 * logo. When GuildUIHelper reports an NPC defender, the defender's code, name and logo come from
 * the NPC guild config entry looked up by the report's config id; otherwise they come from the
 * report's defender guild info. A background extra state is then chosen from the battle type and
 * the first listed building.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WarBothSidesInfoUIController : UIControllerBase
    {
        #region component

        /// <summary>
        /// Each AutoBind path is relative to this controller's object. The left group holds the
        /// defender's widgets and the right group the attacker's.
        /// </summary>
        [AutoBind("./LeftSovereigntyGroup/SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GuildLogoController m_sovereignSideLogoCtrl;
        [AutoBind("./RightSovereigntyGroup/SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GuildLogoController m_attackSideLogoCtrl;

        /// <summary>
        /// SetBgImage switches this controller between the extra states HQ, MiningStation, Factroy,
        /// Sentry and Sovereign.
        /// </summary>
        [AutoBind("./StarAngBuildingTitleBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BGImageStateCtrl;

        [AutoBind("./LeftSovereigntyGroup/SovereignSideGuildCodeText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_sovereignSideGuildCodeText;
		[AutoBind("./LeftSovereigntyGroup/SovereignSideGuildNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_sovereignSideGuildNameText;

		[AutoBind("./RightSovereigntyGroup/AttackSideGuildCodeText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_attackSideGuildCodeText;
		[AutoBind("./RightSovereigntyGroup/AttackSideGuildNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text m_attackSideGuildNameText;
        #endregion

        #region method
        public void UpdateWarBothSidesInfo(GuildBattleReportInfo reportInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (!GuildUIHelper.IsNpcDefender(reportInfo))
            {
                m_sovereignSideGuildCodeText.text = GuildUIHelper.GetGuildCodeNameShowStr(reportInfo.m_defenderGuildInfo.m_codeName); ;
                m_sovereignSideGuildNameText.text = reportInfo.m_defenderGuildInfo.m_name;
            }
            else
            {
                // If there is no config entry for this id, the code and name texts keep whatever
                // they showed before.
                var defenderNpcGuild = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo(reportInfo.m_npcGuildConfigId);
                if(defenderNpcGuild != null)
                {
                    m_sovereignSideGuildCodeText.text = defenderNpcGuild.CodeName; ;
                    m_sovereignSideGuildNameText.text = defenderNpcGuild.Name;
                }
            }

            // The attacker side has no NPC branch and is always filled from the report's attacker
            // guild info.
            m_attackSideGuildCodeText.text = GuildUIHelper.GetGuildCodeNameShowStr(reportInfo.m_attackerGuildInfo.m_codeName); ;
            m_attackSideGuildNameText.text = reportInfo.m_attackerGuildInfo.m_name;

			// The NPC check and config lookup run a second time here for the logo. A missing entry
			// likewise leaves the sovereign logo untouched.
			if(GuildUIHelper.IsNpcDefender(reportInfo))
			{
                var defenderNpcGuild = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo(reportInfo.m_npcGuildConfigId);
                if(defenderNpcGuild != null)
                {
				    m_sovereignSideLogoCtrl.SetLogo(defenderNpcGuild.LogoIconAssetPath, resDict);
                }
			}
			else
			{
				// Player guild logos are set from logo info with the resource dictionary passed
				// through. The NPC branch above passes an asset path instead.
				m_sovereignSideLogoCtrl.SetLogo(reportInfo.m_defenderGuildInfo.m_logoInfo, resDict, false);
			}
			m_attackSideLogoCtrl.SetLogo(reportInfo.m_attackerGuildInfo.m_logoInfo, resDict, false);

            // Only the first building decides the background. A null or empty list keeps None,
            // which leads to no state change.
            GuildBuildingType guildBuildingType = GuildBuildingType.GuildBuildingType_None;
            if(reportInfo.m_guildBuildingSimpleInfoList != null && reportInfo.m_guildBuildingSimpleInfoList.Count > 0)
            {
                guildBuildingType = reportInfo.m_guildBuildingSimpleInfoList[0].m_buildingType;
            }
			SetBgImage(reportInfo.m_type, guildBuildingType);
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Combinations with no case leave the current background state in place, including a
        /// building battle whose type is None. Example: a BuildingBattle report whose first
        /// building is a mining station selects the MiningStation state.
        /// </summary>
        private void SetBgImage(GuildBattleType battleType, GuildBuildingType buildType)
        {

            switch (battleType)
            {
                case GuildBattleType.BuildingBattle:
                    switch (buildType)
                    {
                        case GuildBuildingType.GuildBuildingType_GuildHQ:
                            BGImageStateCtrl.SetToUIStateExtra("HQ");
                            break;
                        case GuildBuildingType.GuildBuildingType_GuildMiningStation:
                            BGImageStateCtrl.SetToUIStateExtra("MiningStation");
                            break;
                        case GuildBuildingType.GuildBuildingType_GuildFactroy:
                            BGImageStateCtrl.SetToUIStateExtra("Factroy");
                            break;
                        case GuildBuildingType.GuildBuildingType_GuildSentry:
                            BGImageStateCtrl.SetToUIStateExtra("Sentry");
                            break;
                        default:
                            break;
                    }
                    break;
                // Sovereign battles ignore the building type.
                case GuildBattleType.SovereignBattle:
                    BGImageStateCtrl.SetToUIStateExtra("Sovereign");
                    break;
                default:
                    break;
            }

       }

        #endregion
    }
}
