using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.Utils;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
// 主权战开始界面控制器


namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildSovereignBattleStartUIController : UIControllerBase
    {
        public enum ButtonType        //与下标相关联
        {
            SummarizeButtonState ,  //小结
            PrepareButtonState,     //准备
            FightButtonSate,        //开战
            TruceButtonState,       //暂停
            DecisiveBattleButtonState,     //决战
            DeclareButtonState,            //宣战
            AvoigWarButtonState,           //避战
        }
        //用于存放奖励List信息
        List<QuestRewardInfo> m_rewardInfoList = new List<QuestRewardInfo>();
        //用于存放道具奖励生成的Ctrl
        List<CommonItemIconUIController> m_rewardItemCtrlList = new List<CommonItemIconUIController>();
        
        //triggered when item click item and outter controller will do something
        public event Action<QuestRewardInfo> EventOnOccupiedItemIconClick
        {
            add
            {
    #if DelegateBridge
                if (__Hotfix_add_EventOnOccupiedItemIconClick != null)
                {
                    __Hotfix_add_EventOnOccupiedItemIconClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
    #endif
                m_eventOnOccupiedItemIconClick += value;
            }
            remove
            {
    #if DelegateBridge
                if (__Hotfix_remove_EventOnOccupiedItemIconClick != null)
                {
                    __Hotfix_remove_EventOnOccupiedItemIconClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
    #endif
                m_eventOnOccupiedItemIconClick -= value;
            }
        }

        protected override void OnBindFiledsCompleted()
        {
    #if DelegateBridge
            if (__Hotfix_OnBindFiledsCompleted != null)
            {
                __Hotfix_OnBindFiledsCompleted.__Gen_Delegate_Imp1(this);
                return;
            }
    #endif
            base.OnBindFiledsCompleted();
            PrefabControllerCreater.CreateAllControllers(m_mainStateCtrl.gameObject);
            m_declareGuildLogo = this.m_declareWarGuildLogoObj.GetComponent<GuildLogoController>();
            m_leftGuildLogo = this.m_leftGuildLogoObj.GetComponent<GuildLogoController>();
            m_rightGuildLogo = this.m_rightGuildLogoObj.GetComponent<GuildLogoController>();
            GameObject commonItemUIPrefab = this.CommonItemRes.GetAsset<GameObject>("CommonItemUIPrefab");
            m_commonItemRes = GameObject.Instantiate(commonItemUIPrefab);
            PrefabControllerCreater.CreateAllControllers(m_commonItemRes);
            m_commonItemRes.transform.SetParent(CommonItemDummy.transform, false);
            CommonItemIconUIController firstCommonItemIconUICtrl = m_commonItemRes.GetComponent<CommonItemIconUIController>();
            firstCommonItemIconUICtrl.Init(true);
            firstCommonItemIconUICtrl.RegisterItemClickEvent(OnOccupiedItemIconClick);
            UnityUtil.SetGameObjectActive(firstCommonItemIconUICtrl.gameObject, false);
            m_rewardItemCtrlList.Add(firstCommonItemIconUICtrl);
        }
        
        public void SetPanelData(ButtonType curChooseType, GuildSolarSystemInfoClient guildSolarSystemInfo,
            SovereignBattleSimpleInfo sovereignBattleSimpleInfo, ConfigDataGuildBenefitsConfigInfo occupiedRewardInfo,
            ConfigDataGuildBenefitsConfigInfo sovereignDailySupplyInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
    #if DelegateBridge
            if (__Hotfix_SetPanelData != null)
            {
                __Hotfix_SetPanelData.__Gen_Delegate_Imp5053(this, curChooseType, guildSolarSystemInfo, sovereignBattleSimpleInfo, occupiedRewardInfo, sovereignDailySupplyInfo, dynamicResCacheDict);
                return;
            }
    #endif
            m_solarSystemClientInfo = guildSolarSystemInfo;
            m_sovereignBattleSimpleInfo = sovereignBattleSimpleInfo;
            m_curChooseType = curChooseType;
            SetTitleContentText(curChooseType);  //设置标题下内容文本(区域 描述)
            SetButtonGroupState();              //页签切换
            if (sovereignBattleSimpleInfo != null)   //是否处于战争期间
            {
                m_titleStateCtrl.SetToUIStateExtra("War");
                SetGuildWarMode(sovereignBattleSimpleInfo, dynamicResCacheDict);
            }
            else  //处于非战争期间
            {
                m_titleStateCtrl.SetToUIStateExtra("DeclareWar");  //设置为宣战模式  
                if (guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc == false) //玩家军团占领
                {
                    SetDeclareGuildMode(guildSolarSystemInfo, dynamicResCacheDict);
                }
                else  //npc军团占领
                {
                    SetDeclareNpcGuildMode(guildSolarSystemInfo, dynamicResCacheDict);
                }
            }
            if (curChooseType == ButtonType.SummarizeButtonState)
            {
                UpdateOccupiedReward(occupiedRewardInfo, guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc, dynamicResCacheDict);
                UpdateSovereignDailySupply(sovereignDailySupplyInfo);
            }
        }

        //设置小提示信息
        public void SetHintGroupInfo(bool isItCanDeclareWar, string solaryName, GuildSolarSystemInfoClient guildSolarSystemInfo, long costMoney, UInt64 currMoney)
        {
    #if DelegateBridge
            if (__Hotfix_SetHintGroupInfo != null)
            {
                __Hotfix_SetHintGroupInfo.__Gen_Delegate_Imp5054(this, isItCanDeclareWar, solaryName, guildSolarSystemInfo, costMoney, currMoney);
                return;
            }
    #endif
            string guildCodeName;
            string guildName;
            //判断占领军团是否为Npc
            if (guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc)
            {
                var npcGuildConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo((int)guildSolarSystemInfo.m_occupyGuildInfo.m_guildId);
                guildCodeName = npcGuildConfig.CodeName;
                guildName = npcGuildConfig.Name;
            }
            else
            {
                guildCodeName = guildSolarSystemInfo.m_occupyGuildInfo.m_guildCodeName;
                guildName = guildSolarSystemInfo.m_occupyGuildInfo.m_guildName;
            }
            m_hintGroupConfirmButtonStateCtrl.SetToUIStateExtra(isItCanDeclareWar ? "Normal" : "Black");
            string stringInStringTableWithId = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_GuildSovereignBattleStartTips, new object  [0]);
            m_hintGroupHintText.text = string.Format(stringInStringTableWithId, solaryName, guildCodeName, guildName);
            m_hintGroupCostText.text = DigitFormatUtil.GetDigitFormatResult(DigitFormatUtil.DigitFormatType.Abbreviation, ref costMoney);
            GuildTradeMoneyValueText.text = currMoney.ToString();
        }

        public UIProcess GetGuildInfoPanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
    #if DelegateBridge
            if (__Hotfix_GetGuildInfoPanelUIProcess != null)
            {
                return __Hotfix_GetGuildInfoPanelUIProcess.__Gen_Delegate_Imp4209(this, isShow, isImmediateComplete, allowToRefreshSameState);
            }
    #endif
            if (isShow)
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_mainStateCtrl, "Show", isImmediateComplete, allowToRefreshSameState));
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_mainStateCtrl, "Close", isImmediateComplete, allowToRefreshSameState));
        }

        public UIProcess GetHintGroupUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
    #if DelegateBridge
            if (__Hotfix_GetHintGroupUIProcess != null)
            {
                return __Hotfix_GetHintGroupUIProcess.__Gen_Delegate_Imp4209(this, isShow, isImmediateComplete, allowToRefreshSameState);
            }
    #endif
            if (isShow)
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_hintGroupStateCtrl, "Show", isImmediateComplete, allowToRefreshSameState));
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_hintGroupStateCtrl, "Close", isImmediateComplete, allowToRefreshSameState));
        }
        
        public UIProcess GetDeclareWarButtonUIProcess(bool isEnable, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
    #if DelegateBridge
            if (__Hotfix_GetDeclareWarButtonUIProcess != null)
            {
                return __Hotfix_GetDeclareWarButtonUIProcess.__Gen_Delegate_Imp4209(this, isEnable, isImmediateComplete, allowToRefreshSameState);
            }
    #endif
            if (isEnable)
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_declareWarButtonStateCtrl, "Normal", isImmediateComplete, allowToRefreshSameState));
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.m_declareWarButtonStateCtrl, "Gray", isImmediateComplete, allowToRefreshSameState));
        }

        public UIProcess GetRewardDetailPanelUIProcess(bool isShow)
        {
    #if DelegateBridge
            if (__Hotfix_GetRewardDetailPanelUIProcess != null)
            {
                return __Hotfix_GetRewardDetailPanelUIProcess.__Gen_Delegate_Imp4327(this, isShow);
            }
    #endif
            if (isShow)
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.RewardTipPanelCtrl, "Open", false, true));
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.RewardTipPanelCtrl, "Close", false, true));
        }

        public UIProcess GetSovereignDailySupplyDetailPanelUIProcess(bool isShow)
        {
    #if DelegateBridge
            if (__Hotfix_GetSovereignDailySupplyDetailPanelUIProcess != null)
            {
                return __Hotfix_GetSovereignDailySupplyDetailPanelUIProcess.__Gen_Delegate_Imp4327(this, isShow);
            }
    #endif
            if (isShow)
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.SupplyTipPanelCtrl, "Open", false, true));
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(this.SupplyTipPanelCtrl, "Close", false, true));
        }
        
        private void Update()
        {
    #if DelegateBridge
            if (__Hotfix_Update != null)
            {
                __Hotfix_Update.__Gen_Delegate_Imp1(this);
                return;
            }
    #endif
            UpdateCountdownTime();
        }

        private void UpdateOccupiedReward(ConfigDataGuildBenefitsConfigInfo benefitsInfo, bool isOccupiedByNpc, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
    #if DelegateBridge
            if (__Hotfix_UpdateOccupiedReward != null)
            {
                __Hotfix_UpdateOccupiedReward.__Gen_Delegate_Imp40(this, benefitsInfo, isOccupiedByNpc, dynamicResCacheDict);
                return;
            }
    #endif
            if (isOccupiedByNpc)
            {
                //设置npc Sovereign(领地)收益
                m_rewardInfoList.Clear();
                foreach (var questRewardInfo in benefitsInfo.Benefits)
                {
                    if (questRewardInfo.RewardType == QuestRewardType.QuestRewardType_Item || questRewardInfo.RewardType == QuestRewardType.QuestRewardType_BindItem)
                    {
                        this.m_rewardInfoList.Add(questRewardInfo);
                    }
                }
                if (m_rewardItemCtrlList.Count < m_rewardInfoList.Count)
                {
                    int needCreateCount = m_rewardInfoList.Count - m_rewardItemCtrlList.Count;
                    for (int i = 0; i < needCreateCount; i++)
                    {
                        GameObject itemRoot = GameObject.Instantiate<GameObject>(CommonItemDummy);
                        itemRoot.transform.SetParent(ItemScrollContent.transform, false);
                        GameObject.Destroy(itemRoot.transform.GetChild(m_commonItemRes.transform.GetSiblingIndex()).gameObject);
                        GameObject itemObj = GameObject.Instantiate<GameObject>(m_commonItemRes);
                        itemObj.transform.SetParent(itemRoot.transform, false);
                        CommonItemIconUIController itemController = itemObj.GetComponent<CommonItemIconUIController>();
                        itemController.Init(true);
                        itemController.RegisterItemClickEvent(OnOccupiedItemIconClick);
                        m_rewardItemCtrlList.Add(itemController);
                    }
                }

                for(int i=0; i< m_rewardItemCtrlList.Count; i++)
                {
                    CommonItemIconUIController commonItemCtrl = m_rewardItemCtrlList[i];
                    if (i < m_rewardInfoList.Count)
                    {
                        commonItemCtrl.SetItemIndex(i);
                        var reward = m_rewardInfoList[i];
                        object item = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)reward.P1, reward.P2);
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem((StoreItemType)reward.P1, item, reward.RewardType == QuestRewardType.QuestRewardType_BindItem, false, commonItemCtrl, dynamicResCacheDict, reward.P3, false);
                        UnityUtil.SetGameObjectActive(commonItemCtrl.gameObject, true);
                    }
                    else
                    {
                        UnityUtil.SetGameObjectActive(commonItemCtrl.gameObject, false);
                    }
                }
            }
            else
            {
                foreach (var questRewardInfo in benefitsInfo.Benefits)
                {
                    if (questRewardInfo.RewardType == QuestRewardType.QuestRewardType_Currency)
                    {
                        SummarizeDescInfoCurrencyText.text = questRewardInfo.P2.ToString();
                        break;
                    }
                }
            }

            UnityUtil.SetGameObjectActive(SummarizeDescInfoItemGroup, isOccupiedByNpc);
            UnityUtil.SetGameObjectActive(SummarizeDescInfoCurrencyGroup, !isOccupiedByNpc);
        }

        private void UpdateSovereignDailySupply(ConfigDataGuildBenefitsConfigInfo benefitsInfo)
        {
    #if DelegateBridge
            if (__Hotfix_UpdateSovereignDailySupply != null)
            {
                __Hotfix_UpdateSovereignDailySupply.__Gen_Delegate_Imp5(this, benefitsInfo);
                return;
            }
    #endif
            foreach (var questRewardInfo in benefitsInfo.Benefits)
            {
                if (questRewardInfo.RewardType == QuestRewardType.QuestRewardType_Currency)
                {
                    SovereignDailySupplyValueText.text = questRewardInfo.P2.ToString();
                    break;
                }
            }
        }
        
        //更新倒计时 
        void UpdateCountdownTime()
        {
    #if DelegateBridge
            if (__Hotfix_UpdateCountdownTime != null)
            {
                __Hotfix_UpdateCountdownTime.__Gen_Delegate_Imp1(this);
                return;
            }
    #endif
            //判断当前行星 主星战信息为空(无主星战信息) 且 当前行星不处于结算阶段
            if (m_sovereignBattleSimpleInfo == null && !GuildUIHelper.IsSolarSystemInSettlementStage(m_solarSystemClientInfo))
            {
                UnityUtil.SetGameObjectActive(m_TimeText.gameObject, false);
                return;
            }
            //判断页签是否为已经 开启的页签
            if (m_curChooseType == this.m_curUnderwayButton)
            {
                if (IsNeedShowTextCountdown() || IsNeedShowButtonCountdown() || GuildUIHelper.IsSolarSystemInSettlementStage(this.m_solarSystemClientInfo))  //判断是否需要显示文本倒计时 or 需要显示按钮倒计时 or 当前行星处于结算时期
                {
                    UnityUtil.SetGameObjectActive(this.m_TimeText.gameObject, true);
                    TimeSpan timeSpan;
                    IsCountDownMode((this.IsNeedShowButtonCountdown() || GuildUIHelper.IsSolarSystemInSettlementStage(this.m_solarSystemClientInfo)));   
                    //获取军团的下一次领地战开启最小时间()
                    if (m_curUnderwayButton == ButtonType.AvoigWarButtonState)
                    {
                    //游戏端军团的下一次 领地战开启最小时间  //判断军团信息是否为空  //军团的下一次领地战开启最小时间
                    DateTime date = m_solarSystemClientInfo == null ? DateTime.MinValue : m_solarSystemClientInfo.m_nextSovereignBattleStartMinTime;
                    timeSpan = date > PlayerCtx.GetCurrServerTime() ? date.Subtract(PlayerCtx.GetCurrServerTime()) : TimeSpan.Zero;
                    }
                    else
                    {
                    //判断是否需要显示文本Countddown
                    if (this.IsNeedShowTextCountdown())
                    {
                            TimeSpan elapsedTime;
                            //判断当前服务器时间是否大于领地战开启时间
                            if (PlayerCtx.GetCurrServerTime() > this.m_sovereignBattleSimpleInfo.m_currStatusStartTime)  // 当前服务器时间 - 领地战开启时间 = elapsedTime
                            {    
                                DateTime currServerTime = PlayerCtx.GetCurrServerTime();
                                elapsedTime = currServerTime.Subtract(this.m_sovereignBattleSimpleInfo.m_currStatusStartTime);
                            }
                            else
                            {
                                elapsedTime = TimeSpan.Zero;
                            }
                    timeSpan = elapsedTime;
                    }
                    else
                    {
                            //判断当前服务器时间是否小于领地战当前状态结束时间
                    timeSpan = ((PlayerCtx.GetCurrServerTime() < this.m_sovereignBattleSimpleInfo.m_currStatusEndTime) ? this.m_sovereignBattleSimpleInfo.m_currStatusEndTime.Subtract(PlayerCtx.GetCurrServerTime()) : TimeSpan.Zero);
                        }
                    
                    }
                    
                    //负值时归零
                    timeSpan = ((timeSpan <= TimeSpan.Zero) ? TimeSpan.Zero : timeSpan);
                    //时间显示格式为: 00:00:00表达式
                    this.m_TimeText.text = StringFormatUtil.ConvertTimpSpanToString(timeSpan);
                }
                else
                {
                    //否则不显示文本倒计时任何内容
                    UnityUtil.SetGameObjectActive(this.m_TimeText.gameObject, false);
                }
            }
            else
            {
                //非进行中的页签不显示文本倒计时
                UnityUtil.SetGameObjectActive(this.m_TimeText.gameObject, false);
            }
            //判断是否需要显示按钮倒计时和当前CD图片及光标是否存在
            if (this.IsNeedShowButtonCountdown() && this.m_curCdImage != null && this.m_cdLightImage != null)
            {
                double elapsedSeconds;
                //判断当前服务器时间是否小于领地战当前状态结束时间
                if (PlayerCtx.GetCurrServerTime() < this.m_sovereignBattleSimpleInfo.m_currStatusEndTime)
                {
                    //当前服务器时间 - 领地战当前状态开始时间(获得时间差值)
                    var timeSpan = PlayerCtx.GetCurrServerTime().Subtract(this.m_sovereignBattleSimpleInfo.m_currStatusStartTime);
                    elapsedSeconds = timeSpan.TotalSeconds;  //获得领地战当前状态 所花时间
                }
                else
                {
                    elapsedSeconds = 0.0;   //否则时间为0
                }
                var statusDuration = this.m_sovereignBattleSimpleInfo.m_currStatusEndTime.Subtract(this.m_sovereignBattleSimpleInfo.m_currStatusStartTime);
                double totalSeconds = statusDuration.TotalSeconds;   //领地战当前状态总时长
                //判断使用时间<=0 or 总时长<=0
                double progress;
                if (elapsedSeconds <= 0.0 || totalSeconds <= 0.0)
                {
                    //进度条填满
                    progress = 1.0;
                    if (this.m_EventOnProgressFull != null && m_progressFullEndTime != this.m_sovereignBattleSimpleInfo.m_currStatusEndTime)
                    {
                        m_progressFullEndTime = this.m_sovereignBattleSimpleInfo.m_currStatusEndTime;
                        this.m_EventOnProgressFull.Invoke();
                    }
                }
                else
                {   //进度条进度 = 领地战使用时间 / 领地战当前状态总时长
                    progress = elapsedSeconds / totalSeconds;
                    m_progressFullEndTime = DateTime.MinValue;   //阶段进行中, 结束时可再次触发填满事件
                }
                this.m_curCdImage.fillAmount = (float)progress;
                CommonUIUtil.SetRectTransformRotationByNormalizationNum(this.m_cdLightImage, (float)progress, 90f, 0f);
            }
        }

        //如果是正在倒计时的文本内容，显示出结束时间；如果不是正在倒计时的文本，显示出进行时长
        void IsCountDownMode(bool value)
        {
    #if DelegateBridge
            if (__Hotfix_IsCountDownMode != null)
            {
                __Hotfix_IsCountDownMode.__Gen_Delegate_Imp18(this, value);
                return;
            }
    #endif
            UnityUtil.SetGameObjectActive(this.m_TimeText1, value);
            UnityUtil.SetGameObjectActive(this.m_TimeText2, !value);
        }
          /// <summary>
          /// 返回文本倒计时的显示是否需要
          /// </summary>
          /// <returns></returns>
        bool IsNeedShowTextCountdown()
        {
    #if DelegateBridge
            if (__Hotfix_IsNeedShowTextCountdown != null)
            {
                return __Hotfix_IsNeedShowTextCountdown.__Gen_Delegate_Imp9(this);
            }
    #endif
            return !(this.m_sovereignBattleSimpleInfo == null) && (this.m_sovereignBattleSimpleInfo.m_status == GuildBattleStatus.FirstHalf || this.m_sovereignBattleSimpleInfo.m_status == GuildBattleStatus.SecondHalf);
        }
            /// <summary>
            /// 返回进度条倒计时的显示是否需要
            /// </summary>
            /// <returns></returns>
        bool IsNeedShowButtonCountdown()
        {
    #if DelegateBridge
            if (__Hotfix_IsNeedShowButtonCountdown != null)
            {
                return __Hotfix_IsNeedShowButtonCountdown.__Gen_Delegate_Imp9(this);
            }
    #endif
            //判断是否处于准备阶段 or 增援阶段 or 宣战阶段
            return !(this.m_sovereignBattleSimpleInfo == null) && (this.m_sovereignBattleSimpleInfo.m_status == GuildBattleStatus.Prepare || this.m_sovereignBattleSimpleInfo.m_status == GuildBattleStatus.Reinforcement || this.m_sovereignBattleSimpleInfo.m_status == GuildBattleStatus.Declaration);
        }
        
        //设置宣战模式下的玩家军团信息
        void SetDeclareGuildMode(GuildSolarSystemInfoClient guildSolarSystemInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)  
        {
    #if DelegateBridge
            if (__Hotfix_SetDeclareGuildMode != null)
            {
                __Hotfix_SetDeclareGuildMode.__Gen_Delegate_Imp26(this, guildSolarSystemInfo, dynamicResCacheDict);
                return;
            }
    #endif
            //设置宣战模式中玩家军团Logo显示
            this.m_declareGuildLogo.SetLogo(guildSolarSystemInfo.m_occupyGuildInfo.m_guildLogoInfo, dynamicResCacheDict, true);
            //设置宣战模式中玩家军团CodeName
            m_declareWarGuildCodeName.text = SetGuildCodeName(guildSolarSystemInfo.m_occupyGuildInfo.m_guildCodeName);
               //设置宣战模式中玩家军团Name
            m_declareWarGuildName.text = guildSolarSystemInfo.m_occupyGuildInfo.m_guildName;
        }
         //设置宣战模式下的Npc军团信息
        void SetDeclareNpcGuildMode(GuildSolarSystemInfoClient guildSolarSystemInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)  
        {
    #if DelegateBridge
            if (__Hotfix_SetDeclareNpcGuildMode != null)
            {
                __Hotfix_SetDeclareNpcGuildMode.__Gen_Delegate_Imp26(this, guildSolarSystemInfo, dynamicResCacheDict);
                return;
            }
    #endif
            //通过Npc军团Id获取Npc军团信息
            ConfigDataNpcGuildInfo npcGuildConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo((int)guildSolarSystemInfo.m_occupyGuildInfo.m_guildId);
            if (npcGuildConfig == null)
            {
                Debug.LogError("设置宣战模式标题(NPC军团占领) npcGuildConfig==null");
                return;
            }
            this.m_declareGuildLogo.SetLogo(npcGuildConfig.LogoIconAssetPath, dynamicResCacheDict);
            this.m_declareWarGuildCodeName.text = SetGuildCodeName(npcGuildConfig.CodeName);
            this.m_declareWarGuildName.text = npcGuildConfig.Name;
        }

        string SetGuildCodeName(string CodeName)
        {
    #if DelegateBridge
            if (__Hotfix_SetGuildCodeName != null)
            {
                return __Hotfix_SetGuildCodeName.__Gen_Delegate_Imp44(this, CodeName);
            }
    #endif
            return string.Format("[{0}]", CodeName);
        }

        void SetGuildWarMode(SovereignBattleSimpleInfo sovereignBattleSimpleInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
    #if DelegateBridge
            if (__Hotfix_SetGuildWarMode != null)
            {
                __Hotfix_SetGuildWarMode.__Gen_Delegate_Imp26(this, sovereignBattleSimpleInfo,
                    dynamicResCacheDict);
                return;
            }
    #endif
            //主动军团判断行星军团是否为Npc Id  //通过主动军团判断是否为NpcId
            if (CommonLogicUtil.CheckNpcGuildId((uint) sovereignBattleSimpleInfo.m_npcGuildConfigId))
            {
                var npcGuildConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo(sovereignBattleSimpleInfo.m_npcGuildConfigId);  //Npc军团配置数据
                if (npcGuildConfig == null)
                {
                    Debug.LogError("设置战争模式标题 npcGuildConfig==null");
                }
                else
                {
                    this.m_leftGuildLogo.SetLogo(npcGuildConfig.LogoIconAssetPath, dynamicResCacheDict);
                    m_leftGuildCodeName.text = SetGuildCodeName(npcGuildConfig.CodeName);
                    m_leftGuildName.text = npcGuildConfig.Name;
                }
            }
            else
            {
                this.m_leftGuildLogo.SetLogo(sovereignBattleSimpleInfo.m_defenderGuildInfo.m_logoInfo, dynamicResCacheDict, true);   //玩家军团Logo
                m_leftGuildCodeName.text = GuildUIHelper.GetGuildCodeNameShowStr(sovereignBattleSimpleInfo.m_defenderGuildInfo.m_codeName);   //玩家军团CodeName
                m_leftGuildName.text = sovereignBattleSimpleInfo.m_defenderGuildInfo.m_name;  //Name
            }
             //进攻军团
            this.m_rightGuildLogo.SetLogo(sovereignBattleSimpleInfo.m_attackerGuildInfo.m_logoInfo, dynamicResCacheDict, true);   //玩家军团Logo
            m_rightGuildCodeName.text = GuildUIHelper.GetGuildCodeNameShowStr(sovereignBattleSimpleInfo.m_attackerGuildInfo.m_codeName);  //玩家军团CodeName
            m_rightGuildName.text = sovereignBattleSimpleInfo.m_attackerGuildInfo.m_name;  //Name
        }

        //设置下方文本描述
        void SetTitleContentText(ButtonType curChooseType) 
        {
    #if DelegateBridge
            if (__Hotfix_SetTitleContentText != null)
            {
                __Hotfix_SetTitleContentText.__Gen_Delegate_Imp5055(this, curChooseType);
                return;
            }
    #endif
            //文本描述
            string titleName = string.Empty;
            string contentText = string.Empty;
            string summarizeText = string.Empty;
            switch (curChooseType)
            {
                case ButtonType.SummarizeButtonState:         //小结
                    titleName = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Summarize_title);  //军团领地标题
                    summarizeText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Summarize_content);  //军团领地内容
                    break;
                case ButtonType.PrepareButtonState:           //准备
                    titleName = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Prepare_title);  //准备标题
                    contentText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Prepare_content);  //准备内容
                    break;
                case ButtonType.FightButtonSate:             //开战
                    titleName = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Fight_title);  //开战标题
                    contentText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Fight_content);  //开战内容
                    break;
                case ButtonType.TruceButtonState:           //增援
                    titleName = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Truce_title);  //增援标题
                    contentText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Truce_content);  //增援内容
                    break;
                case ButtonType.DecisiveBattleButtonState:        //决战
                    titleName = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_DecisiveBattle_title);  //决战标题
                    contentText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_DecisiveBattle_content);  //决战内容
                    break;
                case ButtonType.DeclareButtonState:      //宣战
                    titleName = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Declare_title);  //宣战标题
                    contentText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_Declare_content);  //宣战内容
                    break;
                default:                            //避战
                    titleName = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_AvoigWar_title);  //避战标题
                    contentText = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SovereignBattle_AvoigWar_content);  //避战内容
                    break;
            }
            m_titleText.text = titleName;   //标题
            m_describeText.text = contentText;  //下方内容文本
            SummarizeDescText.text = summarizeText;  //小结文本内容
                
            UnityUtil.SetGameObjectActive(OtherBattleStateDescInfo, curChooseType != ButtonType.SummarizeButtonState);
            UnityUtil.SetGameObjectActive(SummarizeDescInfo, curChooseType == ButtonType.SummarizeButtonState);
        }

        //页签按钮切换
        void SetButtonGroupState()  
        {
    #if DelegateBridge
            if (__Hotfix_SetButtonGroupState != null)
            {
                __Hotfix_SetButtonGroupState.__Gen_Delegate_Imp1(this);
                return;
            }
    #endif
            SetButtonState(this.SummarizeButtonStateCtrl, this.SummarizeButtonChooseStateCtrl, this.SummarizeButtonCD, this.SummarizeButtonCDLight, ButtonType.SummarizeButtonState);  //设置按钮状态
            SetButtonState(this.PrepareButtonStateCtrl, this.PrepareButtonChooseStateCtrl, this.PrepareButtonCD, this.PrepareButtonCDLight, ButtonType.PrepareButtonState);  //设置按钮状态
            SetButtonState(this.FightButtonSateCtrl, this.FightButtonChooseSateCtrl, this.FightButtonCD, this.FightButtonCDLight, ButtonType.FightButtonSate);  //设置按钮状态
            SetButtonState(this.TruceButtonStateCtrl, this.TruceButtonChooseStateCtrl, this.TruceButtonCD, this.TruceButtonCDLight, ButtonType.TruceButtonState);  //设置按钮状态
            SetButtonState(this.DecisiveBattleButtonStateCtrl, this.DecisiveBattleButtonChooseStateCtrl, this.DecisiveBattleCD, this.DecisiveBattleCDLight, ButtonType.DecisiveBattleButtonState);  //设置按钮状态
            SetButtonState(this.DeclareButtonStateCtrl, this.DeclareButtonChooseStateCtrl, this.DeclareButtoncd, this.DeclareButtoncdLight, ButtonType.DeclareButtonState);  //设置按钮状态
            SetButtonState(this.AvoigWarButtonStateCtrl, this.AvoigWarButtonChooseStateCtrl, this.AvoigWarButtonCD, this.AvoigWarButtonCDLight, ButtonType.AvoigWarButtonState);  //设置按钮状态
        }

        //设置页签按钮状态
        void SetButtonState(CommonUIStateController stateCtrl, CommonUIStateController chooseStateCtrl, Image cdImage, RectTransform cdLightImage, ButtonType selfButtonType)
        {
    #if DelegateBridge
            if (__Hotfix_SetButtonState != null)
            {
                __Hotfix_SetButtonState.__Gen_Delegate_Imp5056(this, stateCtrl, chooseStateCtrl, cdImage, cdLightImage, selfButtonType);
                return;
            }
    #endif
            //判断当前页签是否为进行中的页签
            bool isUnderway = (m_sovereignBattleSimpleInfo != null || GuildUIHelper.IsSolarSystemInSettlementStage(m_solarSystemClientInfo)) && selfButtonType == m_curUnderwayButton;
            bool isCurrChoose = selfButtonType == this.m_curChooseType;
            //判断当前点击状态
            chooseStateCtrl.SetToUIStateExtra(isCurrChoose ? "Show" : "Close");
            //判断 //使用cd倒计时  or 进行中
            if (isUnderway)
            {
                if (IsNeedShowButtonCountdown())
                {
                    stateCtrl.SetToUIStateExtra("Cd");
                    m_curCdImage = cdImage;
                    m_cdLightImage = cdLightImage;
                    UpdateCountdownTime();
                }
                else
                {
                    stateCtrl.SetToUIStateExtra("Underway");
                }
            }
            else
            {
                stateCtrl.SetToUIStateExtra("NotStarted");
            }
        }
        
        void OnOccupiedItemIconClick(UIControllerBase ctrl)
        {
    #if DelegateBridge
            if (__Hotfix_OnOccupiedItemIconClick != null)
            {
                __Hotfix_OnOccupiedItemIconClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
    #endif
            var itemCtrl = ctrl as CommonItemIconUIController;
            if (m_eventOnOccupiedItemIconClick != null)
            {
                m_eventOnOccupiedItemIconClick(m_rewardInfoList[itemCtrl.ScrollItemCtrl.ItemIndex]);
            }
        }
        //当前玩家数据
        public ProjectXPlayerContext PlayerCtx 
        {
            get
            {
    #if DelegateBridge
                if (__Hotfix_get_PlayerCtx != null)
                {
                    return __Hotfix_get_PlayerCtx.__Gen_Delegate_Imp1306(this);
                }
    #endif
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        //当前进行中的按钮ButtonType
        ButtonType m_curUnderwayButton  
        {
            get
            {
    #if DelegateBridge
                if (__Hotfix_get_m_curUnderwayButton != null)
                {
                    return __Hotfix_get_m_curUnderwayButton.__Gen_Delegate_Imp5057(this);
                }
    #endif
                if (GuildUIHelper.IsSolarSystemInSettlementStage(this.m_solarSystemClientInfo))  //判断是否处于结算期
                {
                    return ButtonType.AvoigWarButtonState;  //返回避战状态
                }
                switch (this.m_sovereignBattleSimpleInfo.m_status)    //判断主星战状态
                {
                    case GuildBattleStatus.Prepare:
                        return ButtonType.PrepareButtonState;
                    case GuildBattleStatus.FirstHalf:
                        return ButtonType.FightButtonSate;
                    case GuildBattleStatus.Reinforcement:
                        return ButtonType.TruceButtonState;
                    case GuildBattleStatus.SecondHalf:
                        return ButtonType.DecisiveBattleButtonState;
                    case GuildBattleStatus.Declaration:
                        return ButtonType.DeclareButtonState;
                    default:
                        return ButtonType.SummarizeButtonState;   //否则按钮显示为(小结)
                }
            }
        }

        //接入预制件
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;  //CommonUIStateController(公共界面状态控制器)

        [AutoBind("./TitleWarGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_titleStateCtrl;

        //宣战的左军团Logo
        [AutoBind("./TitleWarGroup/DeclareWarGroup/LeftSovereigntyGroup/SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        GameObject m_declareWarGuildLogoObj;

        //宣战模式下的左军团CodeName
        [AutoBind("./TitleWarGroup/DeclareWarGroup/LeftSovereigntyGroup/LeftSovereigntyTextGroup/GuilgNameText", AutoBindAttribute.InitState.NotInit, false)]
        Text m_declareWarGuildCodeName;

        //宣战模式下左军团Name
        [AutoBind("./TitleWarGroup/DeclareWarGroup/LeftSovereigntyGroup/LeftSovereigntyTextGroup/LeftNameText", AutoBindAttribute.InitState.NotInit, false)]
        Text m_declareWarGuildName;

        //标题左方军团Logo图标
        [AutoBind("./TitleWarGroup/ContentGroup/LeftSovereigntyGroup/SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        GameObject m_leftGuildLogoObj;

        //战争模式下左军团的CodeName
        [AutoBind("./TitleWarGroup/ContentGroup/LeftSovereigntyGroup/LeftGuildNameText", AutoBindAttribute.InitState.NotInit, false)]
        Text m_leftGuildCodeName;

        //标题左方军团名称
        [AutoBind("./TitleWarGroup/ContentGroup/LeftSovereigntyGroup/LeftNameText", AutoBindAttribute.InitState.NotInit, false)]
        Text m_leftGuildName;

        //左军团Logo点击查看军团详情
        [AutoBind("./TitleWarGroup/ContentGroup/LeftSovereigntyGroup/ClickImage", AutoBindAttribute.InitState.NotInit, false)]
        ButtonEx m_leftGuildClickButtonEx;

        //标题右方敌人Logo军团
        [AutoBind("./TitleWarGroup/ContentGroup/RightSovereigntyGroup/SignGroup", AutoBindAttribute.InitState.NotInit, false)]
        GameObject m_rightGuildLogoObj;

        //战争模式下右敌人军团的CodeName
        [AutoBind("./TitleWarGroup/ContentGroup/RightSovereigntyGroup/RightGuildNameText", AutoBindAttribute.InitState.NotInit, false)]
        Text m_rightGuildCodeName;

        //标题右方敌人名称
        [AutoBind("./TitleWarGroup/ContentGroup/RightSovereigntyGroup/RightNameText", AutoBindAttribute.InitState.NotInit, false)]
        Text m_rightGuildName;

        //右军团Logo点击查看军团详情
        [AutoBind("./TitleWarGroup/ContentGroup/RightSovereigntyGroup/ClickImage", AutoBindAttribute.InitState.NotInit, false)]
        ButtonEx m_rightGuildClickButtonEx;

        //关闭按钮
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        //宣战按钮
        [AutoBind("./TitleWarGroup/DeclareWarGroup/DeclareWarImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_declareWarButton;

        //宣战按钮状态
        [AutoBind("./TitleWarGroup/DeclareWarGroup/DeclareWarImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_declareWarButtonStateCtrl;


        //倒计时文本
        [AutoBind("./DescribeGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_TimeText;
        
        [AutoBind("./DescribeGroup/TimeText/TimeTitleText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_TimeText1;

        [AutoBind("./DescribeGroup/TimeText/TimeTitleText (1)", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_TimeText2;

        //标题文本
        [AutoBind("./DescribeGroup/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_titleText;
        
        //描述文本
        [AutoBind("./DescribeGroup/Scroll View/Viewport/Content/DescribeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_describeText;

        //小结按钮
        [AutoBind("./BookmarkGroup/SummarizeButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SummarizeButton;
   
        //小结按钮状态
        [AutoBind("./BookmarkGroup/SummarizeButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SummarizeButtonStateCtrl;
      
        //小结按钮点亮
        [AutoBind("./BookmarkGroup/SummarizeButtonGroup/ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SummarizeButtonChooseStateCtrl;
      
        //小结按钮cd
        [AutoBind("./BookmarkGroup/SummarizeButtonGroup/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image SummarizeButtonCD;
  
        //小结按钮cd光标
        [AutoBind("./BookmarkGroup/SummarizeButtonGroup/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform SummarizeButtonCDLight;  
        
        //准备按钮
        [AutoBind("./BookmarkGroup/PrepareButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PrepareButton;    
    
        //准备按钮状态
        [AutoBind("./BookmarkGroup/PrepareButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PrepareButtonStateCtrl;
   
        //准备按钮点亮
        [AutoBind("./BookmarkGroup/PrepareButtonGroup/ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PrepareButtonChooseStateCtrl;
     
        //准备按钮cd
        [AutoBind("./BookmarkGroup/PrepareButtonGroup/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image PrepareButtonCD;
   
        //准备按钮cd光标
        [AutoBind("./BookmarkGroup/PrepareButtonGroup/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform PrepareButtonCDLight;   
        
        //开战按钮
        [AutoBind("./BookmarkGroup/FightButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FightButton;  
 
        //开战按钮状态
        [AutoBind("./BookmarkGroup/FightButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FightButtonSateCtrl;
 
        //开战按钮点亮
        [AutoBind("./BookmarkGroup/FightButtonGroup/ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FightButtonChooseSateCtrl;
        
        //开战按钮cd
        [AutoBind("./BookmarkGroup/FightButtonGroup/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image FightButtonCD;
    
        //开战按钮cd光标
        [AutoBind("./BookmarkGroup/FightButtonGroup/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform FightButtonCDLight;  
        
        //暂停按钮
        [AutoBind("./BookmarkGroup/TruceButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TruceButton;   
   
        //暂停按钮状态
        [AutoBind("./BookmarkGroup/TruceButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TruceButtonStateCtrl;
  
        //暂停按钮点亮
        [AutoBind("./BookmarkGroup/TruceButtonGroup/ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TruceButtonChooseStateCtrl;
    
        //暂停按钮cd
        [AutoBind("./BookmarkGroup/TruceButtonGroup/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image TruceButtonCD;
   
        //暂停按钮cd光标
        [AutoBind("./BookmarkGroup/TruceButtonGroup/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform TruceButtonCDLight;    
        
        //决战按钮
        [AutoBind("./BookmarkGroup/DecisiveBattleButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DecisiveBattleButton;   
    
        //决战按钮状态
        [AutoBind("./BookmarkGroup/DecisiveBattleButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DecisiveBattleButtonStateCtrl;
 
        //决战按钮点亮
        [AutoBind("./BookmarkGroup/DecisiveBattleButtonGroup/ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DecisiveBattleButtonChooseStateCtrl;
     
        //决战按钮cd
        [AutoBind("./BookmarkGroup/DecisiveBattleButtonGroup/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image DecisiveBattleCD;
    
        //决战按钮cd光标
        [AutoBind("./BookmarkGroup/DecisiveBattleButtonGroup/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform DecisiveBattleCDLight;    
        
        //宣战按钮
        [AutoBind("./BookmarkGroup/DeclareButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DeclareButton;    
   
        //宣战按钮状态
        [AutoBind("./BookmarkGroup/DeclareButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DeclareButtonStateCtrl;
     
        //宣战按钮点亮
        [AutoBind("./BookmarkGroup/DeclareButtonGroup/ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DeclareButtonChooseStateCtrl;
     
        //宣战按钮cd
        [AutoBind("./BookmarkGroup/DeclareButtonGroup/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image DeclareButtoncd;
      
        //宣战按钮cd光标
        [AutoBind("./BookmarkGroup/DeclareButtonGroup/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform DeclareButtoncdLight;   
        
        //避战按钮
        [AutoBind("./BookmarkGroup/AvoigWarButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AvoigWarButton;     
  
        //避战按钮状态
        [AutoBind("./BookmarkGroup/AvoigWarButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AvoigWarButtonStateCtrl;
      
        //避战按钮点亮
        [AutoBind("./BookmarkGroup/AvoigWarButtonGroup/ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AvoigWarButtonChooseStateCtrl;
     
        //避战按钮cd
        [AutoBind("./BookmarkGroup/AvoigWarButtonGroup/UnderwayIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image AvoigWarButtonCD;
      
        //避战按钮cd光标
        [AutoBind("./BookmarkGroup/AvoigWarButtonGroup/BeginImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform AvoigWarButtonCDLight;   


        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/RewardGroup/ButtonIcon", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx OccupiedRewardTipButton;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/RewardGroup/ItemGroup/Viewport/Content/ItemDummmy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonItemDummy;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/RewardGroup/ItemGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemScrollContent;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/RewardGroup/ItemGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public PrefabResourceContainer CommonItemRes;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/SupplyGroup/CurrencyGroup/Viewport/Content/CurrencyItem/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SovereignDailySupplyValueText;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/SummaryGroup/SummaryScrollText/Viewport/Content/DetailText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SummarizeDescText;

        [AutoBind("./SummaryDetailPanelGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SummarizeDescInfo;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/RewardGroup/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SummarizeDescInfoItemGroup;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/RewardGroup/CurrencyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SummarizeDescInfoCurrencyGroup;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/RewardGroup/CurrencyGroup/Viewport/Content/CurrencyItem/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SummarizeDescInfoCurrencyText;

        [AutoBind("./SummaryDetailPanelGroup/SummaryDetail/SupplyGroup/ButtonIcon", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SupplyTipButton;

        [AutoBind("./DescribeGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject OtherBattleStateDescInfo;

        [AutoBind("./SummaryDetailPanelGroup/RewardDetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController RewardTipPanelCtrl;

        [AutoBind("./SummaryDetailPanelGroup/SupplyDetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SupplyTipPanelCtrl;

        [AutoBind("./SimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SimpleInfoDummy;

        [AutoBind("./SummaryDetailPanelGroup/RewardDetailInfoPanel/DetailInfoPanelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx OccupiedRewardTipBgButton;

        [AutoBind("./SummaryDetailPanelGroup/SupplyDetailInfoPanel/DetailInfoPanelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SupplyTipBgButton;

        //战争小提示信息
        [AutoBind("./HintGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_hintGroupStateCtrl;

        //战争提示文本
        [AutoBind("./HintGroup/ContentGroup/HintText02", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_hintGroupHintText;
        
        //手续费按钮状态
        [AutoBind("./HintGroup/ContentGroup/Buttons/ConfirmButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_hintGroupConfirmButtonStateCtrl;
   
        //手续费文本
        [AutoBind("./HintGroup/ContentGroup/Buttons/ConfirmButtonGroup/ConfirmButton/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_hintGroupCostText;
        
        [AutoBind("./HintGroup/ContentGroup/Buttons/ConfirmButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_hintGroupConfirmButton;
       
        [AutoBind("./HintGroup/ContentGroup/Buttons/ConfirmButtonGroup/BlackImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_hintGroupConfirmBlackButton;
     
        [AutoBind("./HintGroup/ContentGroup/Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_hintGroupCancelButton;
    
        [AutoBind("./HintGroup/MoneyGroup/SMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GuildTradeMoneyAddButton;  
    
        [AutoBind("./HintGroup/MoneyGroup/SMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text GuildTradeMoneyValueText;

        GuildLogoController m_declareGuildLogo;   //宣战模式下的主角军团logo图标
        GuildLogoController m_leftGuildLogo;   //左军团Logo图标
        GuildLogoController m_rightGuildLogo;  //右军团Logo图标 
        GameObject m_commonItemRes;   //占领奖励下物品道具
        Action<QuestRewardInfo> m_eventOnOccupiedItemIconClick; 

        public Action m_EventOnProgressFull;
        DateTime m_progressFullEndTime;   //已触发进度条填满事件的状态结束时间

        SovereignBattleSimpleInfo m_sovereignBattleSimpleInfo; //主星战信息
        Image m_curCdImage;  //当前CD按钮
        RectTransform m_cdLightImage;   //当前CD按钮光标

        GuildSolarSystemInfoClient m_solarSystemClientInfo;  //公会行星系统信息
        ButtonType m_curChooseType;        //当前选择type
       
        #region HotFix
        
    #if DelegateBridge
        private static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static DelegateBridge __Hotfix_SetPanelData;
        private static DelegateBridge __Hotfix_SetHintGroupInfo;
        private static DelegateBridge __Hotfix_GetGuildInfoPanelUIProcess;
        private static DelegateBridge __Hotfix_GetHintGroupUIProcess;
        private static DelegateBridge __Hotfix_GetDeclareWarButtonUIProcess;
        private static DelegateBridge __Hotfix_GetRewardDetailPanelUIProcess;
        private static DelegateBridge __Hotfix_GetSovereignDailySupplyDetailPanelUIProcess;
        private static DelegateBridge __Hotfix_Update;
        private static DelegateBridge __Hotfix_UpdateOccupiedReward;
        private static DelegateBridge __Hotfix_UpdateSovereignDailySupply;
        private static DelegateBridge __Hotfix_UpdateCountdownTime;
        private static DelegateBridge __Hotfix_IsCountDownMode;
        private static DelegateBridge __Hotfix_IsNeedShowTextCountdown;
        private static DelegateBridge __Hotfix_IsNeedShowButtonCountdown;
        private static DelegateBridge __Hotfix_SetDeclareGuildMode;
        private static DelegateBridge __Hotfix_SetDeclareNpcGuildMode;
        private static DelegateBridge __Hotfix_SetGuildCodeName;
        private static DelegateBridge __Hotfix_SetGuildWarMode;
        private static DelegateBridge __Hotfix_SetTitleContentText;
        private static DelegateBridge __Hotfix_SetButtonGroupState;
        private static DelegateBridge __Hotfix_SetButtonState;
        private static DelegateBridge __Hotfix_OnOccupiedItemIconClick;
        private static DelegateBridge __Hotfix_add_EventOnOccupiedItemIconClick;
        private static DelegateBridge __Hotfix_remove_EventOnOccupiedItemIconClick;
        private static DelegateBridge __Hotfix_get_PlayerCtx;
        private static DelegateBridge __Hotfix_get_m_curUnderwayButton;
    #endif

        #endregion
    }
}
