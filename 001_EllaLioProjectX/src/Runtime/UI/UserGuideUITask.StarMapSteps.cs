/*
 * Builds the lookup that ties each new-player guide step, named by a string key such as
 * "Solar_BaseRedeploy_Step1", to a UserGuideStepFuncInfo holding up to three handlers in
 * Prepare4Step, Prepare4StepExec and OnUserGuideStepEnd. Keys are grouped into chains by prefix:
 * base redeploy, free quest, wormhole, scientist quest, delegated mining, delegated fighting, PVP
 * signal and random quest, each numbered by step. Many handlers are reused across chains, so a
 * change to a shared handler alters every step that names it. Nothing here runs a step; the method
 * only fills m_userGuideStepFuncDict for later lookup by key.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    // 新手引导
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// Fills m_userGuideStepFuncDict by indexer assignment, one entry per step key, and each
        /// initializer sets only the handlers a step needs. Step numbers are not contiguous:
        /// Solar_BaseRedeploy has no Step5 and Station_WormHole has no Step4, so those keys get no
        /// entry here. The Station_BaseRedeploy branch registers only Step1 and Step2, whose end
        /// handlers open the star map from the station, while Solar_BaseRedeploy goes on from Step3
        /// to Step9. Several entries, such as Solar_BaseRedeploy_Step7 and Step8, set no
        /// OnUserGuideStepEnd at all.
        /// </summary>
        protected void InitUserGuideStepFuncDict4StarMap()
        {
            //进驻一颗星球
            //太阳系-基本界面
            m_userGuideStepFuncDict["Solar_BaseRedeploy_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SolarSystemCloseMenu,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                OnUserGuideStepEnd = OnUserGuideStepEnd_OpenSolarMenu
            };
            //太阳系-打开飞船菜单选项
            m_userGuideStepFuncDict["Solar_BaseRedeploy_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                OnUserGuideStepEnd = OnUserGuideStepEnd_OpenStarMapAtSolar
            };
            //空间站-基本界面
            m_userGuideStepFuncDict["Station_BaseRedeploy_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton,
            };
            //空间站-打开星图
            m_userGuideStepFuncDict["Station_BaseRedeploy_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                OnUserGuideStepEnd = OnUserGuideStepEnd_OpenStarMapAtStation
            };
            //太阳系-设置星场
            m_userGuideStepFuncDict["Solar_BaseRedeploy_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                OnUserGuideStepEnd = OnUserGuideStepEnd_OpenStarField
            };
            //太阳系-点击中心太阳系
            m_userGuideStepFuncDict["Solar_BaseRedeploy_Step4"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_SelectCenterPoint,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickCenterSolarSystem,
            };
            //太阳系-开打开天体列表
            m_userGuideStepFuncDict["Solar_BaseRedeploy_Step6"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickOpenCeletialListButton
            };
            //太阳系-选择目标空间站
            m_userGuideStepFuncDict["Solar_BaseRedeploy_Step7"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_BaseRedeploy_SelectStation,
            };
            //太阳系-打开目标空间站菜单
            m_userGuideStepFuncDict["Solar_BaseRedeploy_Step8"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_BaseRedeploy_RedeployButton
            };
            //确认空间站跳转
            m_userGuideStepFuncDict["Solar_BaseRedeploy_Step9"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_BaseRedeploy_RedeployConfirm
            };

            //////////////////////////////////////////////////////////////////////////////////////////
            // 空间站-任务
            m_userGuideStepFuncDict["Station_FreeQuest_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationStrikeButton
            };
            // Step2 of the free quest chain is the only one of its first four steps with a
            // Prepare4Step, and it pairs Prepare4Step_ClickMannualSignalButton with the end
            // handler of the same suffix. Steps 1, 2 and 4 share
            // Prepare4StepExec_DisablePassEvent, whereas the base redeploy chain mostly uses the
            // variant ending in CancelWithOutsideClick, so changing either shared handler affects
            // every step that names it. Step1 ends with
            // OnUserGuideStepEnd_ClickStationStrikeButton, the same end handler as Step1 of the
            // scientist, delegated mining, delegated fighting, PVP signal and random quest chains.
            // Step5 and Step6 use handlers named only for this chain.
            m_userGuideStepFuncDict["Station_FreeQuest_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_ClickMannualSignalButton,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickMannualSignalButton
            };
            //指向第一个信号
            m_userGuideStepFuncDict["Station_FreeQuest_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_SetFristQuestSignalMenuItemArea,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFristQuestSignalMenuItem
            };
            //点击信号对话框第一句话
            m_userGuideStepFuncDict["Station_FreeQuest_Step4"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickQuestAcceptDlgFirstText
            };
            //空间站-指向目标空间站
            m_userGuideStepFuncDict["Station_FreeQuest_Step5"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_FreeQuest_Step5,
                Prepare4StepExec = Prepare4StepExec_Station_FreeQuest_Step5,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_FreeQuest_Step5
            };
            //空间站-从信号界面打开星图
            m_userGuideStepFuncDict["Station_FreeQuest_Step6"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_FreeQuest_Step6,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_FreeQuest_Step6
            };

            //////////////////////////////////////////////////////////////////////////////////////////
            // 空间站-虫洞
            m_userGuideStepFuncDict["Station_WormHole_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton
            };
            //点击打开星图按钮
            m_userGuideStepFuncDict["Station_WormHole_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationStarMapButton
            };
            //点击星图中的星域标签，返回星域界面
            m_userGuideStepFuncDict["Station_WormHole_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStarMapForSolarSystemBackToStarfieldButton
            };
            //空间站-指向目标空间站
            m_userGuideStepFuncDict["Station_WormHole_Step5"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_WormHole_Step5,
                Prepare4StepExec = Prepare4StepExec_Station_WormHole_Step5,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_WormHole_Step5
            };
            //空间站-太阳系-指向虫洞飞船
            m_userGuideStepFuncDict["Station_WormHole_Step6"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_WormHole_Step6,
                Prepare4StepExec = Prepare4StepExec_SetOrientedSolarSystemRect,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickOrientedSolarSystem
            };
            //空间站-太阳系-点击飞船菜单进入星图
            m_userGuideStepFuncDict["Station_WormHole_Step7"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickSSNodePopMenu_EnterStarMapForSSButton
            };
            //空间站-选中目标飞船
            m_userGuideStepFuncDict["Station_WormHole_Step8"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickOpenCeletialListButton
            };
            //空间战-虫洞跳转按钮
            m_userGuideStepFuncDict["Station_WormHole_Step9"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_WormHole_Step9,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_WormHole_Step9
            };
            //空间战-虫洞跳转确认
            m_userGuideStepFuncDict["Station_WormHole_Step10"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_WormHole_Step10,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_WormHole_Step10
            };

            //////////////////////////////////////////////////////////////////////////////////////////
            // 空间站-科学家支援任务
            //总栏
            m_userGuideStepFuncDict["Station_FreeQuest_Scientist_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_FreeQuest_Scientist_Step1,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationStrikeButton
            };

            //公司任务栏
            m_userGuideStepFuncDict["Station_FreeQuest_Scientist_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
            };
            //////////////////////////////////////////////////////////////////////////////////////////
            // 空间站-委托挖矿

            m_userGuideStepFuncDict["Station_DelegateMineral_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DelegateMineral_Step1,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationStrikeButton
            };

            // Delegated mining Step1 to Step3 each set a chain-specific Prepare4Step but share
            // Prepare4StepExec_DisablePassEvent, and Step2 and Step3 end with
            // OnUserGuideStepEnd_ClickDelegateSignalButton and
            // OnUserGuideStepEnd_ClickOpenDelegateSingnalListButton, which delegated fighting
            // Step2 and Step3 name too. Step4 and Step5 use handlers named for this chain only.
            // The chain ends at Step6, which sets Prepare4Step_Station_StrikeForDelagateMission
            // together with the CancelWithOutsideClick exec handler and no OnUserGuideStepEnd.
            m_userGuideStepFuncDict["Station_DelegateMineral_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DelegateMineral_Step2,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickDelegateSignalButton
            };

            // Step3 is the last mining step with a generic exec handler: from Step4 on,
            // Prepare4StepExec and OnUserGuideStepEnd are both chain-specific methods, and Step4
            // also has its own Prepare4Step while Step5 has none. The labels above Step4 and Step5
            // match those on free quest Step3 and Step4, pointing at the first signal and clicking
            // the dialog's first line, yet these keys register separate handlers rather than the
            // free quest ones.
            m_userGuideStepFuncDict["Station_DelegateMineral_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DelegateMineral_Step3,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickOpenDelegateSingnalListButton
            };

            //指向第一个信号
            m_userGuideStepFuncDict["Station_DelegateMineral_Step4"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DelegateMineral_Step4,
                Prepare4StepExec = Prepare4StepExec_Station_DelegateMineral_Step4,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_DelegateMineral_Step4
            };

            //点击信号对话框第一句话
            m_userGuideStepFuncDict["Station_DelegateMineral_Step5"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_DelegateMineral_Step5,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_DelegateMineral_Step5
            };

            //指向指向空间战按钮
            m_userGuideStepFuncDict["Station_DelegateMineral_Step6"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick,
                Prepare4Step = Prepare4Step_Station_StrikeForDelagateMission,
            };


            //////////////////////////////////////////////////////////////////////////////////////////
            // 空间站-委托战斗

            m_userGuideStepFuncDict["Station_DelegateFight_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DelegateFight_Step1,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationStrikeButton
            };

            // Delegated fighting repeats the mining chain step for step: Step1 to Step3 give each
            // step its own Prepare4Step, share Prepare4StepExec_DisablePassEvent, and end with the
            // same three end handlers used by mining, ClickStationStrikeButton,
            // ClickDelegateSignalButton and ClickOpenDelegateSingnalListButton. A change to any of
            // those shared end handlers therefore affects both chains, and a step added to one
            // chain that should behave alike in the other needs a matching entry there, since each
            // key is registered on its own.
            m_userGuideStepFuncDict["Station_DelegateFight_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DelegateFight_Step2,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickDelegateSignalButton
            };

            // The two delegated chains part ways at Step6: fighting Step6 sets only
            // Prepare4Step_Station_StrikeForDelagateMission, while mining Step6 also sets the
            // CancelWithOutsideClick exec handler, so the fighting step has neither an exec
            // handler nor an end handler. After this the method moves to the PVP signal chain,
            // which registers only Step1, and the random quest chain, whose Step2 to Step4 reuse
            // the wormhole chain's back-to-starfield, oriented solar system and ship menu handlers
            // before ending with Step6, which sets only its own exec handler.
            m_userGuideStepFuncDict["Station_DelegateFight_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DelegateFight_Step3,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickOpenDelegateSingnalListButton
            };

            //指向第一个信号
            m_userGuideStepFuncDict["Station_DelegateFight_Step4"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DelegateFight_Step4,
                Prepare4StepExec = Prepare4StepExec_Station_DelegateFight_Step4,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_DelegateFight_Step4
            };

            //点击信号对话框第一句话
            m_userGuideStepFuncDict["Station_DelegateFight_Step5"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_DelegateFight_Step5,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_DelegateFight_Step5
            };

            //指向指向空间战按钮
            m_userGuideStepFuncDict["Station_DelegateFight_Step6"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_StrikeForDelagateMission
            };

            //////////////////////////////////////////////////////////////////////////////////////////
            // 空间站-PVP信号

            m_userGuideStepFuncDict["Station_PVPSignal_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_PVPSignal_Step1,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationStrikeButton
            };

            //////////////////////////////////////////////////////////////////////////////////////////
            // 空间站-随机公开探索

            m_userGuideStepFuncDict["Station_RandomQuest_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_RandomQuest_Step1,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationStrikeButton
            };

            //点击星图中的星域标签，返回星域界面
            m_userGuideStepFuncDict["Station_RandomQuest_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStarMapForSolarSystemBackToStarfieldButton
            };
            //指向目标太阳系
            m_userGuideStepFuncDict["Station_RandomQuest_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_RandomQuest_Step3,
                Prepare4StepExec = Prepare4StepExec_SetOrientedSolarSystemRect,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickOrientedSolarSystem
            };

            //空间站-太阳系-点击飞船菜单进入星图
            m_userGuideStepFuncDict["Station_RandomQuest_Step4"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickSSNodePopMenu_EnterStarMapForSSButton
            };

            //笔记强提示
            m_userGuideStepFuncDict["Station_RandomQuest_Step5"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_RandomQuest_Step5
            };

            //随机链接
            m_userGuideStepFuncDict["Station_RandomQuest_Step6"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_RandomQuest_Step6,
            };
        }
    }
}
