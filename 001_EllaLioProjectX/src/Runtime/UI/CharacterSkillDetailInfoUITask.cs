/*
 * Shows the detail panel for one passive skill of the player's character: current and next-level
 * effect, the prerequisites for the next level (an earlier skill, character level, a base property
 * value), the bind-money cost and a learn button. A caller opens it through
 * StartCharacterSkillDetailInfoUITask or ShowSkillDetailPanel. Both pick one of three modes with
 * GetDestModeAndSkill and put SkillId and PlayAnim on the intent. UpdateDataCache turns that
 * intent plus player state into the cached fields, and CollectAllDynamicResForLoad and UpdateView
 * read those fields, so they rely on the cache being filled first. After a successful learn
 * request, or after the property-add panel closes, the mode is worked out again and the update
 * pipeline reruns on the same intent.
 */
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A UITaskBase with one layer and one controller. The mode chosen on the intent decides how
    /// much prerequisite data is cached, which icons are loaded and which panel layout the
    /// controller shows.
    /// </summary>
    public class CharacterSkillDetailInfoUITask : UITaskBase
    {
        /// <summary>
        /// The three mode names are registered in InitlizeBeforeManagerStartIt. FullLevel is chosen
        /// when the skill's level equals LevelInfoIdList.Count. LevelUp is chosen when the next
        /// level's requirements pass. NotReadyForLearning covers every other case.
        /// </summary>
        public const string CharacterSkillDetailInfoUITaskMode_SkillLevelUp = "CharacterSkillDetailInfoUITaskMode_SkillLevelUp";
        public const string CharacterSkillDetailInfoUITaskMode_SkillFullLevel = "CharacterSkillDetailInfoUITaskMode_SkillFullLevel";
        public const string CharacterSkillDetailInfoUITaskMode_SkillNotReadyForLearning = "CharacterSkillDetailInfoUITaskMode_SkillNotReadyForLearning";

        /// <summary>
        /// Taken from m_uiCtrlArray[0] in InitAllUIControllers and null before that.
        /// HideSkillDetailPanel, UpdateView, the click handlers and UnRegisterUIEvent all
        /// dereference it.
        /// </summary>
        private CharacterSkillDetailInfoUIController m_mainCtrl;
        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;
        /// <summary>
        /// Set by UpdateView only during the init pipeline and cleared by PostUpdateView, which
        /// then pauses the task instead of calling base.PostUpdateView.
        /// </summary>
        private bool m_isTaskInit = false;
        private const string ParamKey_PlayAnim = "PlayAnim";
        /// <summary>
        /// Re-read from the intent on every UpdateDataCache. When false, the show process in
        /// UpdateView runs immediately, and the completion callback sets it back to true.
        /// </summary>
        private bool m_isPlayAnim = true;

        private ConfigDataPassiveSkillInfo m_characterPassiveSkill = null;
        /// <summary>
        /// Zero means the skill is not learned. Level n uses LevelInfoIdList[n - 1] for its own
        /// data, and LevelInfoIdList[n] holds the next level's data.
        /// </summary>
        private int m_characterPassiveSkillLevel = 0;
        /// <summary>
        /// Taken from the first entry of the buff's PropertiesList only. The current and next
        /// modify values below come from that same first entry.
        /// </summary>
        private int m_skillModifyPropertyId = 0;
        private float m_currSkillLevelPropertyModify = 0;
        private float m_nextSkillLevelPropertyModify = 0;
        /// <summary>
        /// Prerequisite skills of the next level, filled only in the two non-full modes. Icons are
        /// loaded for all of them, but the panel and tips show only element 0.
        /// </summary>
        private List<ConfIdLevelInfo> m_prevSkillInfoList = new List<ConfIdLevelInfo>();
        private PropertyCategory m_needPropertyCategory = PropertyCategory.PropertyCategory_None;
        private int m_needPropertyPoint = 0;
        /// <summary>
        /// The property value truncated to int. For example, 12.7 points become 12 before being
        /// compared with m_needPropertyPoint.
        /// </summary>
        private int m_currCharacterPropertyPoint = 0;
        /// <summary>
        /// Not reset by UpdateDataCache_ClearBeforeUpdate. It is only assigned in
        /// UpdateDataCache_SkillNotFullLevel, so in full-level mode it keeps the value from the
        /// last non-full update.
        /// </summary>
        private ConfigDataPassiveSkillLevelInfo m_nextLevelSkillLevelInfo;

        public CharacterSkillDetailInfoUITask(string name) : base(name)
        {
            // A single UI layer loaded from the prefab. Its name must match m_attachLayerName in
            // the controller descriptor below.
            m_layerDescArray = new LayerDesc[]
             {
                    new LayerDesc()
                    {
                        m_layerName = "CharacterSkillDetailInfoUILayer",
                        m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Commander_ABS/CharacterSkillDetailInfoUIPrefab.prefab",
                        m_isUILayer = true
                    }
             };

            // Exactly one controller, resolved from the type name string and attached under
            // ./CharacterDetailPanel. InitAllUIControllers casts m_uiCtrlArray[0] to this type.
            m_uiCtrlDescArray = new UIControllerDesc[]
             {
                    new UIControllerDesc()
                    {
                        m_attachLayerName = "CharacterSkillDetailInfoUILayer",
                        m_attachPath = "./CharacterDetailPanel",
                        m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CharacterSkillDetailInfoUIController"),
                        m_ctrlName = "CharacterSkillDetailInfoUIController",
                    },
             };
        }

        /// <summary>
        /// 技能升级通知事件
        /// </summary>
        public event Action EventOnLearningSkillChanged;

        /// <summary>
        /// The task does not close itself when the close button is pressed. It only raises this
        /// event, and the subscriber decides what happens.
        /// </summary>
        public event Action EventOnCloseButtonClick;

        /// <summary>
        /// 添加绑定币事件
        /// </summary>
        public event Action EventOnBindMoneyButtonClick;

        /// <summary>
        /// Static entry point. The intent carries the chosen mode and SkillId, which
        /// UpdateDataCache reads. PlayAnim is false, so a non-init UpdateView shows the window
        /// without animation.
        /// </summary>
        public static CharacterSkillDetailInfoUITask StartCharacterSkillDetailInfoUITask(ConfigDataPassiveSkillInfo skillInfo, Action onResLoadEnd = null)
        {
            // skillInfo is passed by ref because a null argument is replaced with the first
            // passive skill config entry. skillInfo.ID below therefore reads the substituted
            // skill.
            string destMode = GetDestModeAndSkill(ref skillInfo);
            UIIntentCustom intent = new UIIntentCustom(TaskName, destMode);
            intent.SetParam(ParamKey_PlayAnim, false);
            intent.SetParam("SkillId", skillInfo.ID);
            return UIManager.Instance.StartUITask(intent, false, false, onResLoadEnd) as CharacterSkillDetailInfoUITask;
        }

        public void BringLayerToTop()
        {
            // Only reorders a layer that is already on the stack. A layer that is not in the stack
            // is left alone.
            if (MainLayer != null && MainLayer.State == UISceneLayer.LayerState.InStack) 
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
        }

        /// <summary>
        /// Reuses the task's current intent instead of building a new one. isImmediate is inverted
        /// into PlayAnim, so true shows the panel without animation. onEnd is handed to
        /// StartUITask.
        /// </summary>
        public void ShowSkillDetailPanel(ConfigDataPassiveSkillInfo skillInfo = null, bool isImmediate = false, Action<bool> onEnd = null)
        {
            var intent = CurrentIntent as UIIntentCustom;
            intent.SetParam(ParamKey_PlayAnim, !isImmediate);
            
            string destMode = GetDestModeAndSkill(ref skillInfo);
            // Both casts of CurrentIntent give the same object, so the mode, SkillId and PlayAnim
            // all land on the intent that is restarted below.
            var skillIntent = CurrentIntent as UIIntentCustom;
            skillIntent.TargetMode = destMode;
            skillIntent.SetParam("SkillId", skillInfo.ID);
            skillIntent.SetParam(ParamKey_PlayAnim, !isImmediate);
            UIManager.Instance.StartUITask(intent, false, false, null, onEnd);
        }

        public void HideSkillDetailPanel(bool isImmediate, Action<bool> onEnd = null)
        {
            // When the task is not Running there is nothing to hide, so onEnd still gets true to
            // let callers continue their flow.
            if (State != Task.TaskState.Running)
            {
                if (onEnd != null)
                    onEnd(true);
                return;
            }

            // The first argument is false here and true in UpdateView's show process. The process
            // runs its steps in Parallel mode.
            UIProcess process = m_mainCtrl.CreateMainWindowProcess(false, isImmediate, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(process, true, (UIProcess cp, bool ret) => 
            {
                // Pausing after the hide process keeps the task and its data loaded. OnResume
                // later pushes the layer back if it left the stack.
                Pause();
                if (onEnd != null)
                    onEnd(ret);
            }, false);
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(CharacterSkillDetailInfoUITaskMode_SkillLevelUp, CharacterSkillDetailInfoUITaskMode_SkillFullLevel, CharacterSkillDetailInfoUITaskMode_SkillNotReadyForLearning);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Puts the layer back on the scene stack when resuming a task whose layer is no longer
            // InStack, before the base resume pipeline runs.
            if(MainLayer.State != UISceneLayer.LayerState.InStack)
                SceneManager.Instance.PushLayer(MainLayer);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Detaches the handlers attached in RegisterUIEvent before the base class stops the
            // task.
            UnRegisterUIEvent();
            base.OnStop();
        }

        /// <summary>
        /// Returning true makes every pipeline load the icon paths from
        /// CollectAllDynamicResForLoad.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Returning true makes every pipeline rerun UpdateDataCache, so levels, money and
        /// prerequisites are re-read after learning or adding property points.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            // All cached fields are cleared first so that nothing from the previously shown skill
            // or mode survives. m_nextLevelSkillLevelInfo is the exception.
            UpdateDataCache_ClearBeforeUpdate();

            // Needs a UIIntentCustom carrying SkillId. Otherwise m_characterPassiveSkill stays
            // null after the clear and the ID lookup below cannot succeed.
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                int destSkillId = intent.GetStructParam<int>("SkillId");
                m_characterPassiveSkill = ConfigDataLoader.GetConfigDataPassiveSkillInfo(destSkillId);
                m_isPlayAnim = intent.GetStructParam<bool>(ParamKey_PlayAnim);
            }

            LBPassiveSkill skill = PlayerCtx.GetLBCharacterSkill().GetPassiveSkill(m_characterPassiveSkill.ID);
            if (skill == null)
                m_characterPassiveSkillLevel = 0;
            else
                m_characterPassiveSkillLevel = skill.GetLevel();

            // Example for a three-level skill. At level 0 the current value is 0 and the next
            // value comes from index 0. At level 2 the current value comes from index 1 and the
            // next from index 2. At level 3 the current value comes from index 2 and the next
            // value stays 0 from the clear.
            if (m_characterPassiveSkillLevel == 0)
            {
                m_currSkillLevelPropertyModify = 0;

                int levelInfoId = m_characterPassiveSkill.LevelInfoIdList[0];
                ConfigDataPassiveSkillLevelInfo levelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(levelInfoId);
                ConfigDataBufInfo bufInfo = ConfigDataLoader.GetConfigDataBufInfo(levelInfo.BufId);

                // For an unlearned skill the property id comes from the level-1 buff, because
                // there is no current buff to read it from.
                m_skillModifyPropertyId = bufInfo.PropertiesList[0].Id;
                m_nextSkillLevelPropertyModify = bufInfo.PropertiesList[0].Value;
            }
            else
            {
                int currLevelInfoId = m_characterPassiveSkill.LevelInfoIdList[m_characterPassiveSkillLevel - 1];
                ConfigDataPassiveSkillLevelInfo currLevelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(currLevelInfoId);
                ConfigDataBufInfo currBufInfo = ConfigDataLoader.GetConfigDataBufInfo(currLevelInfo.BufId);

                m_currSkillLevelPropertyModify = currBufInfo.PropertiesList[0].Value;
                m_skillModifyPropertyId = currBufInfo.PropertiesList[0].Id;

                // The next-level value is read only while a higher level exists. This guard keeps
                // index m_characterPassiveSkillLevel inside LevelInfoIdList.
                if (m_characterPassiveSkillLevel < m_characterPassiveSkill.LevelInfoIdList.Count)
                {
                    int nextLevelInfoId = m_characterPassiveSkill.LevelInfoIdList[m_characterPassiveSkillLevel];
                    ConfigDataPassiveSkillLevelInfo nextLevelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(nextLevelInfoId);
                    ConfigDataBufInfo nextBufInfo = ConfigDataLoader.GetConfigDataBufInfo(nextLevelInfo.BufId);
                    m_nextSkillLevelPropertyModify = nextBufInfo.PropertiesList[0].Value;
                }
            }

            // Only the two non-full modes need prerequisite and cost data. Full-level mode shows
            // only the current effect.
            switch (m_currMode)
            {
                case CharacterSkillDetailInfoUITaskMode_SkillLevelUp:
                case CharacterSkillDetailInfoUITaskMode_SkillNotReadyForLearning:
                    UpdateDataCache_SkillNotFullLevel();
                    break;
                default:
                    break;
            }

            return;
        }

        protected void UpdateDataCache_ClearBeforeUpdate()
        {
            m_characterPassiveSkill = null;
            m_characterPassiveSkillLevel = 0;
            m_skillModifyPropertyId = 0;
            m_nextSkillLevelPropertyModify = 0;
            m_currSkillLevelPropertyModify = 0;

            m_prevSkillInfoList.Clear();
            m_needPropertyCategory = PropertyCategory.PropertyCategory_None;
            m_needPropertyPoint = 0;

            m_currCharacterPropertyPoint = 0;
        }

        /// <summary>
        /// Depends on the mode check having ruled out max level. Index m_characterPassiveSkillLevel
        /// points at the next level's entry and exists only while the level is below
        /// LevelInfoIdList.Count.
        /// </summary>
        protected void UpdateDataCache_SkillNotFullLevel()
        {
            int nextLevelInfo = m_characterPassiveSkill.LevelInfoIdList[m_characterPassiveSkillLevel];
            m_nextLevelSkillLevelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(nextLevelInfo);

            // AddRange appends to the list that was cleared at the start of UpdateDataCache, so
            // prerequisites are not duplicated across updates.
            m_prevSkillInfoList.AddRange(m_nextLevelSkillLevelInfo.DependPassiveSkillList);
            m_needPropertyCategory = m_nextLevelSkillLevelInfo.DependPropertiesBasicId;
            m_needPropertyPoint = m_nextLevelSkillLevelInfo.DependPropertiesBasicValue;

            LogicBlockCharacterBase characterCtx = PlayerCtx.GetLBCharacter();
            PropertiesId propertyId = CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(m_needPropertyCategory);
            float propertyPoint = 0;
            // A failed property lookup counts as 0 points, so a property that is not present fails
            // any nonzero requirement.
            if (characterCtx.GetStaticCaptain().GetPropertiesByIdAdd((int)propertyId, out propertyPoint) == false)
            {
                propertyPoint = 0;
            }

            m_currCharacterPropertyPoint = (int)propertyPoint;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Paths are added only when non-empty and not already listed, so a prerequisite
            // sharing the main skill's icon is loaded once.
            List<string> teamBtnIconResList = new List<string>();

            // 添加需要加载的技能图标
            string skillIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", m_characterPassiveSkill.IconArtResString);
            if (!string.IsNullOrEmpty(skillIconResPath) && !teamBtnIconResList.Contains(skillIconResPath))
                teamBtnIconResList.Add(skillIconResPath);

            // Full-level mode needs only the skill icon. The other modes also load prerequisite
            // skill icons, the avatar's circular icon and the required property's icon, which
            // UpdateView_SkillInfoForNotFull reads back from m_dynamicResCacheDict.
            switch (m_currMode)
            {
                case CharacterSkillDetailInfoUITaskMode_SkillLevelUp:
                case CharacterSkillDetailInfoUITaskMode_SkillNotReadyForLearning:
                    foreach (var idLevelInfo in m_prevSkillInfoList)
                    {
                        ConfigDataPassiveSkillInfo prevSkill = ConfigDataLoader.GetConfigDataPassiveSkillInfo(idLevelInfo.Id);
                        string prevSkillIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", prevSkill.IconArtResString);
                        if (!string.IsNullOrEmpty(prevSkillIconResPath) && !teamBtnIconResList.Contains(prevSkillIconResPath))
                            teamBtnIconResList.Add(prevSkillIconResPath);
                    }

                    int avatarId = PlayerCtx.m_avatarId;
                    string iconResFullPath = CharacterUIHelper.GetCircularIconFromAvatarId(avatarId);
                    if (!string.IsNullOrEmpty(iconResFullPath) && !teamBtnIconResList.Contains(iconResFullPath))
                        teamBtnIconResList.Add(iconResFullPath);

                    string characterPropertyIconPath = CommonPropertyUtil.GetCharacterBasePropertyIconPathByPropCategory(m_needPropertyCategory);
                    if (!string.IsNullOrEmpty(characterPropertyIconPath) && !teamBtnIconResList.Contains(characterPropertyIconPath))
                        teamBtnIconResList.Add(characterPropertyIconPath);
                    break;
            }

            return teamBtnIconResList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CharacterSkillDetailInfoUIController;
                RegisterUIEvent();
            }
        }

        protected override void UpdateView()
        {
            string skillIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", m_characterPassiveSkill.IconArtResString);

            UnityEngine.Object iconObj;
            // A path missing from the loaded cache leaves iconObj null, and the controller then
            // receives a null sprite.
            if (!m_dynamicResCacheDict.TryGetValue(skillIconResPath, out iconObj))
            {
                iconObj = null;
            }

            switch (m_currMode)
            {
                // Both non-full modes share one view method. Only the isCanUpgrade flag differs:
                // false for NotReadyForLearning and true for LevelUp.
                case CharacterSkillDetailInfoUITaskMode_SkillNotReadyForLearning:
                    UpdateView_SkillInfoForNotFull(iconObj as Sprite, false, m_characterPassiveSkill.Grade);
                    break;

                case CharacterSkillDetailInfoUITaskMode_SkillLevelUp:
                    UpdateView_SkillInfoForNotFull(iconObj as Sprite, true, m_characterPassiveSkill.Grade);
                    break;

                case CharacterSkillDetailInfoUITaskMode_SkillFullLevel:
                    UpdateView_SkillInfoForFullLevel(iconObj as Sprite, m_characterPassiveSkill.Grade);
                    break;

                default: break;
            }

            // On the init pipeline no show process is played. The flag makes PostUpdateView pause
            // the task, so the panel is revealed by a later pipeline such as
            // ShowSkillDetailPanel's.
            if (m_currPipeLineCtx.m_isInitPipeLine == true)
            {
                m_isTaskInit = true;
            }
            else
            {
                // !m_isPlayAnim turns the PlayAnim intent parameter into the immediate flag. The
                // callback then sets m_isPlayAnim back to true whatever the result.
                UIProcess process = m_mainCtrl.CreateMainWindowProcess(true, !m_isPlayAnim, true, UIProcess.ProcessExecMode.Parallel);
                PlayUIProcess(process, true, (UIProcess procss, bool ret) => { m_isPlayAnim = true; }, false);
            }
        }

        protected void UpdateView_SkillInfoForNotFull(Sprite iconSprite, bool isCanUpgrade, int skillGrade)
        {
            // false selects the not-full layout. UpdateView_SkillInfoForFullLevel passes true.
            m_mainCtrl.SetPanelMode(false);

            // 更新当前技能数据
            string prevSkillLevelEffect = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(m_skillModifyPropertyId, m_currSkillLevelPropertyModify);
            string nextSkillLevelEffect = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(m_skillModifyPropertyId, m_nextSkillLevelPropertyModify);

            // 更新技能框
            m_mainCtrl.SetSkillName(GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(m_characterPassiveSkill.NameStrKey));
            // The description comes from the next level's buff, index
            // m_characterPassiveSkillLevel. For an unlearned skill that is the level-1 entry.
            ConfigDataPassiveSkillLevelInfo configDataPassiveSkillLevelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(m_characterPassiveSkill.LevelInfoIdList[m_characterPassiveSkillLevel]);
            string skillDesc = string.Empty;
            if (configDataPassiveSkillLevelInfo != null)
            {
                ConfigDataBufInfo configDataBufInfo = ConfigDataLoader.GetConfigDataBufInfo(configDataPassiveSkillLevelInfo.BufId);
                skillDesc = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataBufInfo.PropertiesDescStrKey);
            }
            m_mainCtrl.SetSkillDesc(skillDesc);
            // The panel shows the level change as current to next. For example, an unlearned skill
            // reads 0 to 1, with effects 0 and the level-1 value.
            m_mainCtrl.SetSkillLevelForNotFull(m_characterPassiveSkillLevel, m_characterPassiveSkillLevel + 1);
            m_mainCtrl.SetSkillEffectForNotFull(prevSkillLevelEffect, nextSkillLevelEffect);
            m_mainCtrl.SetSkillIcon(iconSprite);
            m_mainCtrl.SetSkillBgState(skillGrade);

            // 更新拥有的货币
            m_mainCtrl.UpdateMoneyInfo(this.PlayerCtx.GetLBCharacter().GetBindMoney());

            // 更新条件
            Sprite prevSkillIconSprite = null;
            int needPrevSkillLevelCond = 0;
            int prevSkillCurrSkillLevel = 0;
            // Only the first prerequisite is shown. With no prerequisites both numbers stay 0, so
            // the check 0 >= 0 reports the condition as met.
            if (m_prevSkillInfoList != null && m_prevSkillInfoList.Count > 0)
            {
                ConfigDataPassiveSkillInfo prevSkillInfo = ConfigDataLoader.GetConfigDataPassiveSkillInfo(m_prevSkillInfoList[0].Id);
                string prevSkillIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/PassiveSkill/", prevSkillInfo.IconArtResString);
                prevSkillIconSprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, prevSkillIconResPath, false);
                LBPassiveSkill skill = PlayerCtx.GetLBCharacterSkill().GetPassiveSkill(m_prevSkillInfoList[0].Id);
                if (skill != null)
                    prevSkillCurrSkillLevel = skill.GetLevel();
                needPrevSkillLevelCond = m_prevSkillInfoList[0].Level;
            }
            m_mainCtrl.SetPreSkillCondition(prevSkillIconSprite, needPrevSkillLevelCond, prevSkillCurrSkillLevel >= needPrevSkillLevelCond);

            int avatarId = this.PlayerCtx.m_avatarId;
            string charIconResFullPath = CharacterUIHelper.GetCircularIconFromAvatarId(avatarId);
            Sprite charIconSprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, charIconResFullPath, false);
            int currCharLevel = this.PlayerCtx.GetLBCharacter().GetLevel();
            // The requirement shown is the next level's PlayerLevelRequire, the same value
            // IsHaveEnoughLevel checks.
            m_mainCtrl.SetCharacterCondition(charIconSprite, currCharLevel, m_nextLevelSkillLevelInfo.PlayerLevelRequire);

            string characterPropertyIconPath = CommonPropertyUtil.GetCharacterBasePropertyIconPathByPropCategory(m_needPropertyCategory);
            Sprite propertyIcon = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, characterPropertyIconPath, false);
            m_mainCtrl.SetPropertyCondition(propertyIcon, m_currCharacterPropertyPoint, m_needPropertyPoint);

            m_mainCtrl.SetCostBindCurrencyForNotFull(m_nextLevelSkillLevelInfo.BindMoneyCost);
            // isCanUpgrade comes from the mode, and GetDestModeAndSkill does not check player
            // level. For that reason OnLearnButtonClick checks IsHaveEnoughLevel again before
            // sending the request.
            m_mainCtrl.SetUpgradeButtonUIState(isCanUpgrade, IsHaveEnoughMoney);

            // The user-guide trigger fires only on init or resume pipelines, not on refreshes
            // started by learning or by closing the property panel.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterSkillDetailInfoUI);
            }

            return;
        }

        protected void UpdateView_SkillInfoForFullLevel(Sprite iconSprite, int skillGrade)
        {
            m_mainCtrl.SetPanelMode(true);

            // 更新当前技能数据
            string prevSkillLevelEffect = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(m_skillModifyPropertyId, m_currSkillLevelPropertyModify);

            // 更新技能框
            m_mainCtrl.SetSkillName(GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(m_characterPassiveSkill.NameStrKey));
            // At full level the description uses the current level's buff at index level - 1.
            // Level 0 is mapped to index 0 so the index cannot become -1. For example, level 3 of
            // 3 reads index 2.
            ConfigDataPassiveSkillLevelInfo configDataPassiveSkillLevelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(m_characterPassiveSkill.LevelInfoIdList[(m_characterPassiveSkillLevel == 0 ? m_characterPassiveSkillLevel : m_characterPassiveSkillLevel - 1)]);
            string skillDesc = string.Empty;
            if (configDataPassiveSkillLevelInfo != null)
            {
                ConfigDataBufInfo configDataBufInfo = ConfigDataLoader.GetConfigDataBufInfo(configDataPassiveSkillLevelInfo.BufId);
                skillDesc = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataBufInfo.PropertiesDescStrKey);
            }
            m_mainCtrl.SetSkillDesc(skillDesc);
            m_mainCtrl.SetSkillLevelForFull(m_characterPassiveSkillLevel);
            m_mainCtrl.SetSkillEffectForFull(prevSkillLevelEffect);
            m_mainCtrl.SetSkillIcon(iconSprite);
            m_mainCtrl.SetSkillBgState(skillGrade);

            // 更新拥有的货币
            m_mainCtrl.UpdateMoneyInfo(this.PlayerCtx.GetLBCharacter().GetBindMoney());
        }

        protected override void PostUpdateView()
        {
            // Ends the init pipeline by pausing the task, so the first load leaves it loaded but
            // paused. Later pipelines take the base path.
            if(m_isTaskInit == true)
            {
                Pause();
                m_isTaskInit = false;
                return;
            }
            base.PostUpdateView();
        }

        private void OnTipsButtonClick()
        {
            // Every input handler returns early while UI input is disabled, so clicks during
            // transitions are ignored.
            if (!this.IsUIInputEnable) return;
            m_mainCtrl.UpdateTipsWindow(true);

            // 更新前置技能，前置角色等级，前置角色属性显示
            // 更新前置技能
            if (m_prevSkillInfoList != null && m_prevSkillInfoList.Count > 0)
            {
                ConfigDataPassiveSkillInfo prevSkillInfo = ConfigDataLoader.GetConfigDataPassiveSkillInfo(m_prevSkillInfoList[0].Id);
                string name = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(prevSkillInfo.NameStrKey);
                LBPassiveSkill skill = PlayerCtx.GetLBCharacterSkill().GetPassiveSkill(m_prevSkillInfoList[0].Id);
                int currLevel = (skill == null ? 0 : skill.GetLevel());
                int needLevel = (m_prevSkillInfoList[0].Level);
                m_mainCtrl.UpdatePreSkillCondTipWindowInfo(name, currLevel, needLevel);
            }

            // 更新角色等级
            int currCharLevel = this.PlayerCtx.GetLBCharacter().GetLevel();
            // Reads m_nextLevelSkillLevelInfo, which UpdateDataCache_SkillNotFullLevel fills in
            // the non-full modes.
            m_mainCtrl.UpdateCharacterLevelCondTipWindowInfo(currCharLevel, m_nextLevelSkillLevelInfo.PlayerLevelRequire);

            // 更新属性
            m_mainCtrl.UpdatePropertyCondTipWindowInfo(m_needPropertyCategory, m_currCharacterPropertyPoint, m_needPropertyPoint);
        }
        private void OnCloseButtonClick()
        {
            if (EventOnCloseButtonClick != null)
                EventOnCloseButtonClick();
        }

        private void OnPreSkillTipGoButtonClick()
        {
            if (!this.IsUIInputEnable) return;
            // Closes the tips, then opens the detail for the first prerequisite skill through the
            // same static entry point. Its mode is worked out fresh for that skill.
            m_mainCtrl.UpdateTipsWindow(false);
            if (m_prevSkillInfoList != null && m_prevSkillInfoList.Count > 0)
            {
                ConfigDataPassiveSkillInfo prevSkillInfo = ConfigDataLoader.GetConfigDataPassiveSkillInfo(m_prevSkillInfoList[0].Id);
                StartCharacterSkillDetailInfoUITask(prevSkillInfo);
            }
        }

        private void OnPropertyConditionGoButtonClick()
        {
            if (!this.IsUIInputEnable) return;
            // If the add-property function is not open, the handler does nothing and the tips
            // window stays open.
            if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_CharacterAddProperty))
            {
                return;
            }

            m_mainCtrl.UpdateTipsWindow(false);
            // The handler is detached again inside OnCharacterAddPointPanelClose, so repeated
            // openings do not stack subscriptions.
            UITaskBase newTask = UIManager.Instance.StartUITask(new UIIntent("CharacterPropertyAddUITask", CharacterPropertyAddUITask.CharacterPropertyAddUITaskMode_Normal), false, false);
            if (newTask != null)
            {
                (newTask as CharacterPropertyAddUITask).EventOnPropertyAddPanelClose += OnCharacterAddPointPanelClose;
            }
        }

        private void OnDetailButtonClick()
        {
            if (!this.IsUIInputEnable) return;
            // Passes the skill and its current level so the controller can list the effect of
            // every level. The background click hides the list again with null and 0.
            m_mainCtrl.ShowSkillEveryLevelEffectInfoPanel(true, m_characterPassiveSkill, m_characterPassiveSkillLevel);
        }

        private void OnEffectDetailPanelBgClick()
        {
            if (!this.IsUIInputEnable) return;
            m_mainCtrl.ShowSkillEveryLevelEffectInfoPanel(false, null, 0);
        }

        private void OnBindMoneyAddButtonClick(UIControllerBase ctrl)
        {
            // Only forwards the click. Adding currency is handled by whoever subscribes to
            // EventOnBindMoneyButtonClick.
            if (EventOnBindMoneyButtonClick != null)
                EventOnBindMoneyButtonClick();
        }

        private void OnLearnButtonClick()
        {
            if (!this.IsUIInputEnable) return;
            // The checks run in order: location, money, level. Only the first failing check shows
            // its error tip, and no request is sent.
            if (this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-178);
                return;
            }

            if(!IsHaveEnoughMoney)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1426);
                return;
            }

            if(!IsHaveEnoughLevel)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-167);
                return;
            }

            // Requests the level after the current one, for example 1 for an unlearned skill. The
            // result arrives asynchronously through EventOnStop.
            CharSkillLearnReqNetTask task = new CharSkillLearnReqNetTask(m_characterPassiveSkill.ID, m_characterPassiveSkillLevel + 1);
            task.EventOnStop += (Task Ttask) =>
            {
                int reslut = (Ttask as CharSkillLearnReqNetTask).m_result;
                // On a network error the callback returns without any tip or refresh, and the
                // panel keeps its old state.
                if ((Ttask as CharSkillLearnReqNetTask).IsNetworkError)
                {
                    return;
                }
                if (reslut == 0)
                {
                    m_mainCtrl.PlaySkillUpgradeEffect();
                    PlayLogicalSoundUtil.PlaySoundReplacement(LogicalSoundResTableID.LogicalSoundResTableID_Char_SkillLevelUp);
                    if (EventOnLearningSkillChanged != null)
                        EventOnLearningSkillChanged();

                    // After a level-up the mode may move to FullLevel or NotReadyForLearning. The
                    // same intent, still carrying the same SkillId, is rerun so UpdateDataCache
                    // re-reads the new level.
                    string destMode = GetNextSkillDetailInfoModeAfterSkillLearning();

                    var intent = m_currIntent as UIIntentCustom;
                    intent.TargetMode = destMode;
                    this.StartUpdatePipeLine(intent);
                }
                else
                {
                    // Any nonzero result code from the request is shown directly as the error tip.
                    TipWindowUITask.ShowTipWindowWithErrorCode(reslut);
                }
            };

            task.Start();
        }

        /// <summary>
        /// Decides the mode before a task instance exists, so it reads the player context through
        /// GameManager instead of the instance properties.
        /// </summary>
        private static string GetDestModeAndSkill(ref ConfigDataPassiveSkillInfo skillInfo)
        {
            string destMode;

            if (skillInfo == null)
            {
                // With a null argument the skill becomes whichever entry the dictionary enumerates
                // first. An empty dictionary leaves it null.
                Dictionary<int, ConfigDataPassiveSkillInfo>  passiveSkillConfigDatas = ConfigDataLoader.GetAllConfigDataPassiveSkillInfo();
                foreach (var passiveSkillConfigData in passiveSkillConfigDatas)
                {
                    skillInfo = passiveSkillConfigData.Value;
                    break;
                }
            }

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockCharacterSkillClient lbCharSkill = playerCtx.GetLBCharacterSkill() as LogicBlockCharacterSkillClient;

            LBPassiveSkill nextSkill = lbCharSkill.GetPassiveSkill(skillInfo.ID, 1);
            // A learned skill whose level equals the number of level entries is at max. For
            // example, level 3 with three entries gives FullLevel, while level 2 goes on to check
            // level info at index 2.
            if (nextSkill != null && nextSkill.GetLevel() == skillInfo.LevelInfoIdList.Count)
            {
                destMode = CharacterSkillDetailInfoUITaskMode_SkillFullLevel;
            }
            else
            {
                bool isCanUpgrade = true;

                ConfigDataPassiveSkillLevelInfo levelInfo = null;
                // A skill that is not learned is checked against its level-1 requirements at index
                // 0.
                if (nextSkill == null)
                {
                    levelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(skillInfo.LevelInfoIdList[0]);
                }
                else
                {
                    levelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(skillInfo.LevelInfoIdList[nextSkill.GetLevel()]);
                }

                LogicBlockCharacterBase characterCtx = playerCtx.GetLBCharacter();
                PropertiesId propertyId = CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(levelInfo.DependPropertiesBasicId);
                float propertyPoint = 0;
                if(characterCtx.GetStaticCaptain().GetPropertiesByIdAdd((int)propertyId, out propertyPoint) == false)
                {
                    propertyPoint = 0;
                }

                int minRequirePoint = levelInfo.DependPropertiesBasicValue;

                // The property check is done first. Each prerequisite is then looked up with its
                // required level, and any null result marks the skill as not ready. Player level
                // is not part of this decision.
                isCanUpgrade = (propertyPoint >= minRequirePoint);
                foreach (var prevPassiveSkill in levelInfo.DependPassiveSkillList)
                {
                    LBPassiveSkill skill = lbCharSkill.GetPassiveSkill(prevPassiveSkill.Id, prevPassiveSkill.Level);
                    if (skill == null)
                    {
                        isCanUpgrade = false;
                        break;
                    }
                }

                if (isCanUpgrade)
                {
                    destMode = CharacterSkillDetailInfoUITaskMode_SkillLevelUp;
                }
                else
                {
                    destMode = CharacterSkillDetailInfoUITaskMode_SkillNotReadyForLearning;
                }
            }

            return destMode;
        }

        /// <summary>
        /// Compares the next level's BindMoneyCost, cast to ulong, with the bind-money currency
        /// balance. Equality counts as enough.
        /// </summary>
        private bool IsHaveEnoughMoney
        {
            get
            {
                LogicBlockCharacterBase characterCtx = PlayerCtx.GetLBCharacter();
                ulong currMoney = characterCtx.GetCurrencyByType(CurrencyType.CurrencyType_BindMoney);
                if((ulong)m_nextLevelSkillLevelInfo.BindMoneyCost > currMoney)
                {
                    return false;
                }
                return true;
            }
        }

        private bool IsHaveEnoughLevel
        {
            get
            {
                // Uses the next level's requirement, so it needs m_nextLevelSkillLevelInfo to be
                // set by a non-full update.
                return m_nextLevelSkillLevelInfo.PlayerLevelRequire <= PlayerCtx.GetLBCharacter().GetLevel();
            }
        }

        /// <summary>
        /// Called from InitAllUIControllers once m_mainCtrl exists. UnRegisterUIEvent mirrors each
        /// subscription, including the named button listener.
        /// </summary>
        private void RegisterUIEvent()
        {
            m_mainCtrl.EventOnTipsButtonClick += OnTipsButtonClick;
            m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
            m_mainCtrl.EventOnPreSkillTipGoButtonClick += OnPreSkillTipGoButtonClick;
            m_mainCtrl.EventOnPrePropPointTipGoButtonClick += OnPropertyConditionGoButtonClick;
            m_mainCtrl.EventOnDetailButtonClick += OnDetailButtonClick;
            m_mainCtrl.EventOnLearnButtonClick += OnLearnButtonClick;
            m_mainCtrl.EventOnEffectDetailPanelBgClick += OnEffectDetailPanelBgClick;
            // This button is wired by its object name through the controller, not through a
            // controller event, and UnRegisterUIEvent clears it by passing null.
            m_mainCtrl.SetButtonClickListener("BindMoneyAddButton", OnBindMoneyAddButtonClick);
        }

        private void UnRegisterUIEvent()
        {
            m_mainCtrl.EventOnTipsButtonClick -= OnTipsButtonClick;
            m_mainCtrl.EventOnCloseButtonClick -= OnCloseButtonClick;
            m_mainCtrl.EventOnPreSkillTipGoButtonClick -= OnPreSkillTipGoButtonClick;
            m_mainCtrl.EventOnPrePropPointTipGoButtonClick -= OnPropertyConditionGoButtonClick;
            m_mainCtrl.EventOnDetailButtonClick -= OnDetailButtonClick;
            m_mainCtrl.EventOnLearnButtonClick -= OnLearnButtonClick;
            m_mainCtrl.EventOnEffectDetailPanelBgClick -= OnEffectDetailPanelBgClick;
            m_mainCtrl.SetButtonClickListener("BindMoneyAddButton", null);
        }

        private void OnCharacterAddPointPanelClose(CharacterPropertyAddUITask task)
        {
            if (task != null)
            {
                // The handler detaches itself first, so it runs once for each time the property
                // panel is opened.
                task.EventOnPropertyAddPanelClose -= OnCharacterAddPointPanelClose;
            }

            // A paused or stopped task is not refreshed. Its data is rebuilt anyway by the next
            // pipeline, because IsNeedUpdateDataCache returns true.
            if(State == Task.TaskState.Running)
            {
                string destMode = GetNextSkillDetailInfoModeAfterSkillLearning();
                m_currIntent.TargetMode = destMode;
                this.StartUpdatePipeLine(m_currIntent);
            }
        }
        
        /// <summary>
        /// Gives the same mode decision as GetDestModeAndSkill, but for the task's own skill and
        /// including player level. The prerequisite loop is skipped once a check has already
        /// failed.
        /// </summary>
        private string GetNextSkillDetailInfoModeAfterSkillLearning()
        {
            string destMode;
            // Level counting works as in GetDestModeAndSkill. Level n equal to
            // LevelInfoIdList.Count means FullLevel. Otherwise index n, or index 0 for an
            // unlearned skill, is the level to check.
            LBPassiveSkill nextSkill = LBSkillClient.GetPassiveSkill(m_characterPassiveSkill.ID, 1);
            if (nextSkill != null && nextSkill.GetLevel() == m_characterPassiveSkill.LevelInfoIdList.Count)
            {
                destMode = CharacterSkillDetailInfoUITaskMode_SkillFullLevel;
            }
            else
            {
                bool isCanUpgrade = true;

                ConfigDataPassiveSkillLevelInfo levelInfo = null;
                if (nextSkill == null)
                {
                    levelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(m_characterPassiveSkill.LevelInfoIdList[0]);
                }
                else
                {
                    levelInfo = ConfigDataLoader.GetConfigDataPassiveSkillLevelInfo(m_characterPassiveSkill.LevelInfoIdList[nextSkill.GetLevel()]);
                }

                LogicBlockCharacterBase characterCtx = PlayerCtx.GetLBCharacter();
                PropertiesId propertyId = CommonLogicUtil.GetCharBasePropertyIdByPropertyCategory(levelInfo.DependPropertiesBasicId);
                float propertyPoint = 0;
                if(characterCtx.GetStaticCaptain().GetPropertiesByIdAdd((int)propertyId, out propertyPoint) == false)
                {
                    propertyPoint = 0;
                }

                int minRequirePoint = levelInfo.DependPropertiesBasicValue;

                isCanUpgrade = (propertyPoint >= minRequirePoint);

                // The player level is compared with the requirement of levelInfo above, the level
                // to be learned next.
                if(levelInfo.PlayerLevelRequire > PlayerCtx.GetLBCharacter().GetLevel())
                {
                    isCanUpgrade = false;
                }
                
                if (isCanUpgrade)
                {
                    foreach (var prevPassiveSkill in levelInfo.DependPassiveSkillList)
                    {
                        LBPassiveSkill skill = LBSkillClient.GetPassiveSkill(prevPassiveSkill.Id, prevPassiveSkill.Level);
                        if (skill == null)
                        {
                            isCanUpgrade = false;
                            break;
                        }
                    }
                }
                if (isCanUpgrade)
                {
                    destMode = CharacterSkillDetailInfoUITaskMode_SkillLevelUp;
                }
                else
                {
                    destMode = CharacterSkillDetailInfoUITaskMode_SkillNotReadyForLearning;
                }
            }

            return destMode;
        }

        /// <summary>
        /// The base class reads these descriptor arrays to build the layer and controller set up in
        /// the constructor.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // Looked up again on every access. The cast yields null when the current context
                // is another type.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        private LogicBlockCharacterBasicPropertiesBase LbCharBasicProperties
        {
            get
            {
                return PlayerCtx.GetLBCharacterBasicProperties();
            }
        }

        private LogicBlockCharacterSkillClient LBSkillClient
        {
            get
            {
                // The client-side skill block that GetNextSkillDetailInfoModeAfterSkillLearning
                // queries.
                return PlayerCtx.GetLBCharacterSkill() as LogicBlockCharacterSkillClient;
            }
        }

        /// <summary>
        /// StartCharacterSkillDetailInfoUITask builds its intent with this name.
        /// </summary>
        public const string TaskName = "CharacterSkillDetailInfoUITask";
    }
}
