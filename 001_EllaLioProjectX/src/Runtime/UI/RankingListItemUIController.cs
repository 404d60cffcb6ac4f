/*
 * Drives one row of a ranking list. When fields are bound, it creates a captain-icon prefab and a
 * logo prefab under their anchor objects and wires the detail button. Each call to
 * UpdateRankingListItemInfo then fills the row for one ranked entry: it sets a medal state from
 * the rank, picks the captain icon or the logo from the list type, and casts the entry's target to
 * the matching info class. The row keeps the latest type and entry so a detail click can report
 * them through the event. A click before any update raises nothing.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RankingListItemUIController : UIControllerBase
    {
        [AutoBind("./NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NumberText;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        [AutoBind("./DetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DetailButton;

        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]  
        public CommonUIStateController ItemStateCtrl;

        [AutoBind("./CommonCaptainDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonCaptainUIInfoDummy;

        /// <summary>
        /// Set by UpdateRankingListItemInfo and null until the first update, which keeps
        /// OnDetailButtonClick silent until then.
        /// </summary>
        private RankingTargetInfo m_itemRankingPlayerInfo;

        private RankingListType m_type;

        private CommonCaptainIconUIController m_captainIconUICtrl;
        [AutoBind("./LogoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LogoDummy;

        private GuildLogoController m_logoController;

        [AutoBind("./RankingText04", AutoBindAttribute.InitState.NotInit, false)]
        public Text RankingText;

        [AutoBind("./BgImageRoot", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemBGStateCtrl;

        /// <summary>
        /// Fetched from the same GameObject during binding.
        /// </summary>
        public ScrollItemBaseUIController m_scrollItemCtrl;


        /// <summary>
        /// Runs after the AutoBind fields are filled, so CommonCaptainUIInfoDummy and LogoDummy
        /// already exist when the new instances are parented under them.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_scrollItemCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
            var commonUIPrefab = GetAssetInContainer<GameObject>("CommonCaptainUIPrefab");
            var commonUIObj = GameObject.Instantiate(commonUIPrefab);
            // Controllers on the new instance are created before GetComponent reads its
            // CommonCaptainIconUIController below.
            PrefabControllerCreater.CreateAllControllers(commonUIObj);
            // Passing false keeps the instance's local position, rotation and scale relative to
            // the anchor instead of preserving its world placement.
            commonUIObj.transform.SetParent(CommonCaptainUIInfoDummy.transform, false);

            m_captainIconUICtrl = commonUIObj.GetComponent<CommonCaptainIconUIController>();
            var uiPrefab = GetAssetInContainer<GameObject>("LogoUIPrefab");
            var uiObj = GameObject.Instantiate(uiPrefab);
            PrefabControllerCreater.CreateAllControllers(uiObj); 
            uiObj.transform.SetParent(LogoDummy.transform, false);

            m_logoController = uiObj.GetComponent<GuildLogoController>();

            SetButtonClickListener("DetailButton", OnDetailButtonClick);
        }

        public void UpdateRankingListItemInfo(RankingListType type,
                                            RankingTargetInfo rankingTargetInfo,
                                            int ranking,
                                            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_type = type;
            m_itemRankingPlayerInfo = rankingTargetInfo;

            // Ranks 1 to 3 get medal states. Any other value, including 0 or negatives, gets
            // "else" and writes the number to RankingText, so rank 12 shows "12". RankingText is
            // written only in this default branch.
            switch (ranking)
            {
                case 1:
                    ItemStateCtrl.SetToUIStateExtra("first", forceRefreshSameState: false, containInactiveChild: true);
                    break;
                case 2:
                    ItemStateCtrl.SetToUIStateExtra("second", forceRefreshSameState: false, containInactiveChild: true);
                    break;
                case 3:
                    ItemStateCtrl.SetToUIStateExtra("third", forceRefreshSameState: false, containInactiveChild: true);
                    break;
                default:
                    ItemStateCtrl.SetToUIStateExtra("else", forceRefreshSameState: false, containInactiveChild: true);
                    RankingText.text = ranking.ToString();
                    break;

            }

            // Player list types show the captain icon and hide the logo, while guild and alliance
            // types do the reverse. A type not listed here touches neither anchor nor NameText, so
            // the row keeps whatever the previous update showed.
            switch (type)
            {
                case RankingListType.KillRecordCount:
                case RankingListType.KillRecordBindMoneyValue:
                case RankingListType.ContinueKillCount:
                case RankingListType.CharacterEvaluateScore:
                    UnityUtil.SetGameObjectActive(CommonCaptainUIInfoDummy, true);
                    UnityUtil.SetGameObjectActive(LogoDummy, false);
                    // The cast throws InvalidCastException if m_target is not a
                    // RankingPlayerBasicInfo for these list types.
                    var playerBasicInfo = (RankingPlayerBasicInfo)rankingTargetInfo.m_target;
                    // With guild code name "X1" and player name "P", the row shows "[X1]P". A null
                    // or empty code name shows the player name alone.
                    if (string.IsNullOrEmpty(playerBasicInfo.m_guildCodeName))
                    {
                        NameText.text = playerBasicInfo.m_playerName;
                    }
                    else
                    {
                        NameText.text = string.Format("[{0}]{1}",
                                                      playerBasicInfo.m_guildCodeName,
                                                      playerBasicInfo.m_playerName);
                    }
                    m_captainIconUICtrl.SetCommanderInfo(playerBasicInfo, resDict,false);
                    break;
                case RankingListType.GuildEvaluateScore:
                    UnityUtil.SetGameObjectActive(CommonCaptainUIInfoDummy, false);
                    UnityUtil.SetGameObjectActive(LogoDummy, true);
                    m_logoController.SetLogo(((RankingGuildBasicInfo)rankingTargetInfo.m_target).m_logoInfo, resDict, false);
                    // Guild rows always bracket the code name, even when it is empty, unlike the
                    // player branch. Alliance rows show only the name.
                    NameText.text = string.Format("[{0}]{1}",
                                                  ((RankingGuildBasicInfo)rankingTargetInfo.m_target).m_codeName,
                                                  ((RankingGuildBasicInfo)rankingTargetInfo.m_target).m_name);
                    break;
                case RankingListType.AllianceEvaluateScore:
                    UnityUtil.SetGameObjectActive(CommonCaptainUIInfoDummy, false);
                    UnityUtil.SetGameObjectActive(LogoDummy, true);
                    m_logoController.SetLogo(((RankingAllianceBasicInfo)rankingTargetInfo.m_target).m_logoInfo, resDict, false);
                    NameText.text = ((RankingAllianceBasicInfo)rankingTargetInfo.m_target).m_name;
                    break;   
            }
            
            // The background alternates by rank parity: rank 4 gives "evenRanking" and rank 7
            // gives "oddRanking". A negative odd rank yields remainder -1, which also selects
            // "oddRanking".
            ItemBGStateCtrl.SetToUIStateExtra(ranking % 2 == 0 ? "evenRanking" :"oddRanking", forceRefreshSameState: false, containInactiveChild: true);
            // The score goes through the comma-separation helper, and string.Empty is passed as
            // its second argument.
            NumberText.text = StringFormatUtil.ConvertIntToCommaSeparatedNum(rankingTargetInfo.m_score, string.Empty);
        }

        private void OnDetailButtonClick(UIControllerBase ctrl)
        {
            // Both a subscriber and an entry from a prior update are required before the event is
            // raised.
            if (EventOnItemDetailButtonClick != null && m_itemRankingPlayerInfo != null)
            {
                EventOnItemDetailButtonClick(m_type, m_itemRankingPlayerInfo);
            }
        }

        /// <summary>
        /// Raised with the list type and entry stored by the most recent UpdateRankingListItemInfo
        /// call.
        /// </summary>
        public event Action<RankingListType, RankingTargetInfo> EventOnItemDetailButtonClick;
    }
}
