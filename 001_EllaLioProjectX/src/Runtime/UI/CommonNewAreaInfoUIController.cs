/*
 * Fills a reusable arrival notice with the name of a solar system, its starfield and its occupying
 * faction, either for arriving in space or for docking at a station. Each public method starts by
 * looking up the system's config record. It then picks a UI state on the state controller bound to
 * the root object and writes the faction name and logo unless the system type is 2. Last, it sets
 * the starfield and system name texts. When no config record exists for the id, nothing on the
 * notice is changed. The logo controller is fetched once after field binding and reused by every
 * later call.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonNewAreaInfoUIController : UIControllerBase
    {
        public GuildLogoController m_logoCtrl;

        [AutoBind("./InfoGroup/ForceGroup/SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LogoRoot;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NewAreaReachNoticeCtrl;

        [AutoBind("./InfoGroup/GalaxyNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NewReachStarFieldNameText;

        [AutoBind("./InfoGroup/StationGroup/StationInfo/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SolarSystemNameText;

        [AutoBind("./InfoGroup/ForceGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text FactionNameText;

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // PrefabControllerCreater runs over LogoRoot before GetComponent reads its
            // GuildLogoController, so m_logoCtrl is captured only after that step; both Show
            // methods pass it to SetSolarSystemOccupyLogo.
            PrefabControllerCreater.CreateAllControllers(LogoRoot);
            m_logoCtrl = LogoRoot.GetComponent<GuildLogoController>();
        }

        public void ShowNewArriveSolarSystemInfo(int solarSystemId, Color solarSystemNameColor, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            GDBSolarSystemSimpleInfo gdbsolarSystemSimpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if (gdbsolarSystemSimpleInfo != null)
            {
                // A SolarsystemType of 2 selects the "SpaceNoForce" state and skips the faction
                // text and logo, which then keep whatever an earlier call wrote into them.
                if (gdbsolarSystemSimpleInfo.SolarsystemType == 2)
                {
                    this.NewAreaReachNoticeCtrl.SetToUIStateExtra("SpaceNoForce", false, true, null);
                }
                else
                {
                    this.NewAreaReachNoticeCtrl.SetToUIStateExtra("Space", false, true, null);
                    this.FactionNameText.text = StarMapUIHelper.GetSolarSystemOccupyOwnerName(solarSystemId);
                    StarMapUIHelper.SetSolarSystemOccupyLogo(solarSystemId, m_logoCtrl, dynamicResCacheDict);
                }

                // If no owning starfield is found, the starfield text keeps the value left by the
                // previous call.
                GDBStarfieldsInfo starfiled = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
                if (starfiled != null)
                {
                    string starfiledName = StarMapUIHelper.GetStarfieldName(starfiled);
                    this.NewReachStarFieldNameText.text = starfiledName;
                }

                string solarSystemName = StarMapUIHelper.GetSolarSystemName(gdbsolarSystemSimpleInfo);
                // The returned flag decides the name suffix: with system name "Alpha" and status
                // string "S" the text becomes "Alpha(S)", otherwise just "Alpha".
                bool isOccupiedByOtherGuild = this.PlayerCtx.GetSolarSystemBattleStateAndTryRefleshStarMapOccupyInfo(solarSystemId);
                if (isOccupiedByOtherGuild)
                {
                    string occupyStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SolarSystemGuildBattleStatus_InBattleStatus);
                    this.SolarSystemNameText.text = string.Format("{0}({1})",solarSystemName,occupyStr);
                }
                else
                {
                    this.SolarSystemNameText.text = solarSystemName;
                }
               
                // Colour is applied whenever a config record was found, but ShowSpaceStationInfo
                // never sets it, so a station notice keeps the colour of the last arrival notice.
                this.SolarSystemNameText.color = solarSystemNameColor;
              
            }
        }

        public void ShowSpaceStationInfo(string stationName, int solarSystemId, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            GDBSolarSystemSimpleInfo gdbsolarSystemSimpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if (gdbsolarSystemSimpleInfo != null)
            {
                if (gdbsolarSystemSimpleInfo.SolarsystemType == 2)
                {
                    this.NewAreaReachNoticeCtrl.SetToUIStateExtra("StationNoForce", false, true, null);
                }
                else
                {
                    this.NewAreaReachNoticeCtrl.SetToUIStateExtra("Station", false, true, null);                 
                    this.FactionNameText.text = StarMapUIHelper.GetSolarSystemOccupyOwnerName(solarSystemId);
                    StarMapUIHelper.SetSolarSystemOccupyLogo(solarSystemId, m_logoCtrl, dynamicResCacheDict);


                }

                GDBStarfieldsInfo starfiled = ConfigDataHelper.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
                if (starfiled != null)
                {
                    string starfiledName = StarMapUIHelper.GetStarfieldName(starfiled);
                    this.NewReachStarFieldNameText.text = starfiledName;
                }

                string sssystemName = StarMapUIHelper.GetSolarSystemName(gdbsolarSystemSimpleInfo);
                // The string-table format receives the system name as {0} and the station name as
                // {1}; unlike the arrival path, no battle status is added here.
                string formatStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SolarSystemStationNameFormat);
                this.SolarSystemNameText.text = string.Format(formatStr, sssystemName, stationName);
            }
        }

       
    }
}
