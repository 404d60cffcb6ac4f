/*
 * Fills one tech row in two modes: as a prerequisite, comparing the player's current level with a
 * required level, or as a related tech, checking whether it is at max level. Both update methods
 * store the tech id, read the player's progress from the player context and the tech definition
 * from config data, then pick a named state on the state controller. After that they set the name,
 * the icon from the caller's preloaded resource dictionary, and the level text. Init must be
 * called once so that the go button raises EventOnGotoButtonClick with the last stored tech id.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonDependenceAndRelativeTechItemUICtrl : UIControllerBase
    {
        /// <summary>
        /// 等级标签
        /// </summary>
        private static string m_levelStr;
        /// <summary>
        /// 依赖条件不满足状态
        /// </summary>
        private const string StateDissatisfy = "Red";
        /// <summary>
        /// 依赖条件满足状态
        /// </summary>
        private const string StateSatisfy = "Green";
        /// <summary>
        /// 技能升级状态
        /// </summary>
        private const string CanUpgrade = "CanUpgrade";
        /// <summary>
        /// 已满级状态
        /// </summary>
        private const string FullLevel = "FullLevel";
        /// <summary>
        /// 依赖条件不足，但不显示前往按钮
        /// </summary>
        private const string StateDissatisfyNoButton = "RedWithoutGoButton";
        /// <summary>
        /// 可升级状态，但不显示前往按钮
        /// </summary>
        private const string CanUpgradeNoButton = "CanUpgradeWithoutGoButton";
        
        /// <summary>
        /// Field initializer runs when the component is constructed, so
        /// GameManager.Instance.PlayerContext must already exist then; the "as" cast yields null if
        /// the context is another type.
        /// </summary>
        protected ProjectXPlayerContext m_plyCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        private int m_techId;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nameText;

        [AutoBind("./IconBG/Icon", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_iconImage;

        [AutoBind("./LvText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_lvText;

        [AutoBind("./GotoButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_skipButton;
        
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_levelStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level);
        }
        
        public void Init()
        {
            // AddListener is cumulative, so calling Init twice would raise the goto event twice
            // per click.
            m_skipButton.onClick.AddListener(OnGotoButtonClick);
        }
        
        /// <summary>
        /// 更新依赖科技信息
        /// </summary>
        /// <param name="showGoButton">显示跳转按钮与否</param>
        public void UpdateDependenceTechInfo(ConfIdLevelInfo requireTechInfo, bool showGoButton, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_techId = requireTechInfo.Id;
            var crewData = this.m_plyCtx.GetLBTech().GetTechById(requireTechInfo.Id);
            //依赖条件是否满足
            if (crewData!=null&& crewData.GetLevel()>= requireTechInfo.Level)
            {
                m_commonUIStateCtrl.SetToUIStateExtra(StateSatisfy, false, true, null);
            }
            else
            {
                m_commonUIStateCtrl.SetToUIStateExtra(showGoButton ? StateDissatisfy : StateDissatisfyNoButton, false, true, null);
            }
            var dependentCrewInfo =  ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(requireTechInfo.Id);
            
            m_nameText.text = GameManager.Instance.StringTableManager
                .GetStringInDefaultStringTable(dependentCrewInfo.NameStrKey);
            var iconResPath =
                CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/",dependentCrewInfo.IconArtResString);
            // The sprite comes from resDict by its full path, so the caller must have loaded it
            // into that dictionary beforehand.
            m_iconImage.sprite =CommonUIUtil.GetSpriteFromCache(resDict, iconResPath, true);

            var myLevel = string.Format(m_levelStr, crewData == null ? 0 : crewData.GetLevel());
            var targetLevel = string.Format(m_levelStr, requireTechInfo.Level);
            // Produces "current/required", with each side formatted through m_levelStr; an unowned
            // tech shows 0 as its current level.
            m_lvText.text = string.Format("{0}/{1}", myLevel, targetLevel);
        }

        /// <summary>
        /// 更新相关科技信息
        /// </summary>
        public void UpdateRelativeTechInfo(int techId, bool showGoButton, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_techId = techId;
            var techData = this.m_plyCtx.GetLBTech().GetTechById(techId);
            var techInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataTechInfo(techId);
            //关联技能是否满级
            if (techData != null&& techData.GetLevel()== techInfo.LevelInfoIdList.Count)
            {
                m_commonUIStateCtrl.SetToUIStateExtra(FullLevel, false, true, null);
            }
            else
            {
                m_commonUIStateCtrl.SetToUIStateExtra(showGoButton ? CanUpgrade : CanUpgradeNoButton, false, true, null);
            }
            m_nameText.text = GameManager.Instance.StringTableManager
                .GetStringInDefaultStringTable(techInfo.NameStrKey);
            
            // Only the current level is shown here, not a current/target pair as in the
            // prerequisite mode.
            m_lvText.text = string.Format(m_levelStr, techData == null ? 0 : techData.GetLevel());
            var iconResPath =
                CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/",techInfo.IconArtResString);
            m_iconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconResPath, true);
        }

        private void OnGotoButtonClick()
        {
            // With no subscribers the click is ignored; before any update call m_techId is still
            // the default 0, and that is the id that would be sent.
            if (EventOnGotoButtonClick !=null)
            {
                EventOnGotoButtonClick(m_techId);
            }
        }

        public event Action<int> EventOnGotoButtonClick;
    }
}
