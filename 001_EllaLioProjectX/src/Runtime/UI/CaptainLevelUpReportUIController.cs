/*
 * Fills the captain level-up report from a hired captain, the two levels and three skill lists.
 * The portrait, the profession icon and every skill icon come from the resource dictionary the
 * caller has already loaded; nothing is loaded here. Skill rows are clones of FeatItemTemplate
 * kept in m_featItemList and reused across calls. New skills take the first rows and raised skills
 * the next ones, with GetPreFeatLevel supplying each raised skill's old level from preFeats.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The report shown when a captain levels up: the captain, the level before and now, and a
    /// row for every skill learned or raised with the level.
    /// </summary>
    public class CaptainLevelUpReportUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./ButtonBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ButtonBG;
        [AutoBind("./CaptainImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image CaptainImage;
        [AutoBind("./TitleGroup/CaptainNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CaptainNameText;
        [AutoBind("./TitleGroup/Profession/ProfessionIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProfessionIconImage;
        [AutoBind("./TitleGroup/PreLvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PreLevelText;
        [AutoBind("./TitleGroup/CurrLvNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrLevelText;
        [AutoBind("./Margin/FeatGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FeatItemRoot;
        [AutoBind("./Margin/FeatGroup/FeatItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FeatItemTemplate;
        [AutoBind("./Margin/NoFeatChange", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NoFeatChange;

        /// <summary>
        /// The list only grows; rows made for an earlier, longer report stay in it and are hidden
        /// rather than destroyed.
        /// </summary>
        private readonly List<CaptainLevelUpFeatItemUIController> m_featItemList = new List<CaptainLevelUpFeatItemUIController>();

        /// <summary>
        /// The new skills come first with their level, then the raised ones with the level they had
        /// before (read from preFeats). The icons are looked up in resDict, so the caller loads
        /// them beforehand.
        /// </summary>
        public void SetCaptainLevelUpReportInfo(LBStaticHiredCaptain captain, int preLevel, int currLevel,
            List<LBNpcCaptainFeats> preFeats, List<LBNpcCaptainFeats> newFeats, List<LBNpcCaptainFeats> upgradedFeats,
            Dictionary<string, Object> resDict)
        {
            ConfigDataNpcTalkerResInfo talkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(captain.GetResId());
            // The portrait path is built from the captain's talker resource record, found by its
            // res id, so resDict must hold the sprite under that full path.
            string bodySpritePath = CommonLogicUtil.GetNpcBodySpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", talkerResInfo.ResPath);
            CaptainImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, bodySpritePath, true);
            CaptainNameText.text = captain.GetName();
            ProfessionIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, NpcUIHelper.GetNpcProfessionIconResPath(captain.GetProfession()), true);
            PreLevelText.text = preLevel.ToString();
            CurrLevelText.text = currLevel.ToString();

            // Counts the rows filled so far; it gives the position of the next row and, at the
            // end, the number of rows in use.
            int index = 0;
            if (newFeats != null)
            {
                foreach (var feat in newFeats)
                {
                    GetFeatItem(index++).SetLevelUpFeatItemInfo(feat, resDict);
                }
            }
            if (upgradedFeats != null)
            {
                foreach (var feat in upgradedFeats)
                {
                    GetFeatItem(index++).SetLevelUpFeatItemInfo(feat, resDict, GetPreFeatLevel(preFeats, feat.GetFeatsId()));
                }
            }
            // Example: 2 new skills and 1 raised skill, with 5 rows already made, fill rows 0 to 2
            // and hide rows 3 and 4.
            for (int i = 0; i < m_featItemList.Count; i++)
            {
                m_featItemList[i].gameObject.SetActive(i < index);
            }
            // When both lists are null or empty, no row is shown and the no-change notice appears
            // instead.
            NoFeatChange.SetActive(index == 0);
        }

        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// The level the skill had before; 0 when the captain did not have it.
        /// </summary>
        private static int GetPreFeatLevel(List<LBNpcCaptainFeats> preFeats, int featsId)
        {
            // Returns the level of the first match in preFeats; a null list gives 0, the same as a
            // skill that is not found.
            if (preFeats != null)
            {
                foreach (var feat in preFeats)
                {
                    if (feat.GetFeatsId() == featsId)
                    {
                        return feat.GetLevel();
                    }
                }
            }
            return 0;
        }

        private CaptainLevelUpFeatItemUIController GetFeatItem(int index)
        {
            // Gets the row through the shared template-list helper, passing the template and the
            // root the rows sit under.
            return CommonUIUtil.GetTemplateListItem(m_featItemList, index, FeatItemTemplate, FeatItemRoot.transform);
        }
    }
}
