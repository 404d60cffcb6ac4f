/*
 * Registers and implements the callbacks behind the quest tutorial steps of a partial UI task
 * class. InitUserGuideStepFuncDict4Quest maps each step name to a UserGuideStepFuncInfo holding up
 * to three delegates: a Prepare4Step check that returns Execute or SkipGroup, a Prepare4StepExec
 * that sets up the step, and an OnUserGuideStepEnd that performs the step's own UI action. The
 * quest 1002 and quest 2000 chains share one pattern. They lock the quest list scroll view, open
 * the Quest tab of the action plan manager, expand the story quest group, and point at and select
 * the target quest item. Then they unlock scrolling and return SkipGroup if that quest is not
 * selected. Every Exec and end handler defined below re-enables global UI input through
 * EnableGlobalUIInputByUserGuide.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Runtime.UI
{
    public  partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// Fills m_userGuideStepFuncDict keyed by step name. Assigning through the indexer replaces
        /// any entry already stored under the same key, so running this again overwrites rather
        /// than duplicates. Delegates left out of an initializer keep their default null value; for
        /// example, AcceptQuest1002_Step1 supplies only Prepare4StepExec.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Quest()
        {
            // AcceptQuest1002
            m_userGuideStepFuncDict["AcceptQuest1002_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_AcceptQuest1002_Step1,
            };
            // Steps 2 and 3 each carry all three delegates: a precheck, an Exec that sets
            // isPassEventOnStepEnd to false, and an end handler that performs the UI action
            // itself.
            m_userGuideStepFuncDict["AcceptQuest1002_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_AcceptQuest1002_Step2,
                Prepare4StepExec = Prepare4StepExec_AcceptQuest1002_Step2,
                OnUserGuideStepEnd = OnUserGuideStepEnd_AcceptQuest1002_Step2,
            };
            m_userGuideStepFuncDict["AcceptQuest1002_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_AcceptQuest1002_Step3,
                Prepare4StepExec = Prepare4StepExec_AcceptQuest1002_Step3,
                OnUserGuideStepEnd = OnUserGuideStepEnd_AcceptQuest1002_Step3,
            };
            m_userGuideStepFuncDict["AcceptQuest1002_Step4"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_AcceptQuest1002_Step4,
                OnUserGuideStepEnd = OnUserGuideStepEnd_AcceptQuest1002_Step4,
            };
            // No keys for Step5 or Step6 are registered in this method. Step7 only has a precheck,
            // which re-enables scrolling and decides whether the rest of the group runs.
            m_userGuideStepFuncDict["AcceptQuest1002_Step7"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_AcceptQuest1002_Step7,
            };

            //2000////////////////////////////////////////////////////
            m_userGuideStepFuncDict["SolarSystem_EnterQuestListUI2000_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SolarSystem_EnterQuestListUI2000_Step1,
                Prepare4StepExec = Prepare4StepExec_SolarSystem_EnterQuestListUI2000_Step1,
                OnUserGuideStepEnd = OnUserGuideStepEnd_SolarSystem_EnterQuestListUI2000_Step1,
            };
            m_userGuideStepFuncDict["SolarSystem_EnterQuestListUI2000_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SolarSystem_EnterQuestListUI2000_Step2,
                Prepare4StepExec = Prepare4StepExec_SolarSystem_EnterQuestListUI2000_Step2,
                OnUserGuideStepEnd = OnUserGuideStepEnd_SolarSystem_EnterQuestListUI2000_Step2,
            };
            m_userGuideStepFuncDict["SolarSystem_EnterQuestListUI2000_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_SolarSystem_EnterQuestListUI2000_Step3,
                OnUserGuideStepEnd = OnUserGuideStepEnd_SolarSystem_EnterQuestListUI2000_Step3,
            };
            // Closes the quest 2000 chain that the three EnterQuestListUI2000 steps set up, in the
            // same way that Step7 closes the 1002 chain.
            m_userGuideStepFuncDict["SolarSystem_DoQuest2000_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SolarSystem_DoQuest2000_Step1,
            };

            // Station QuestListAccept2001
            m_userGuideStepFuncDict["Station_QuestListAccept2001_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_QuestListAccept2001_Step1,
                Prepare4StepExec = Prepare4StepExec_Station_QuestListAccept2001_Step1,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_QuestListAccept2001_Step1,
            };
            m_userGuideStepFuncDict["Station_QuestListAccept2001_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_QuestListAccept2001_Step2,
                Prepare4StepExec = Prepare4StepExec_Station_QuestListAccept2001_Step2,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_QuestListAccept2001_Step2,
            };
            m_userGuideStepFuncDict["Station_QuestListAccept2001_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_Station_QuestListAccept2001_Step3,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_QuestListAccept2001_Step3,
            };
            // As with the other DoQuest entries, only a Prepare4Step precheck is attached.
            m_userGuideStepFuncDict["Station_DoQuest2001_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Station_DoQuest2001_Step1,
            };
            //GroupOneHundredSeventy
            m_userGuideStepFuncDict["GroupOneHundredSeventy_Step0"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_GroupOneHundredSeventy_Step0,
            };
            //GroupOneHundredThirty
            m_userGuideStepFuncDict["GroupOneHundredThirty_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_GroupOneHundredThirty_Step2,
            };
        }
        /// <summary>
        /// Returns SkipGroup only when the target is a StoryUITask whose go button is not shown.
        /// Any other target, including one that is not a StoryUITask, gets Execute.
        /// </summary>
        protected static UserGuidePrepare4StepResultType Prepare4Step_GroupOneHundredThirty_Step2(UITaskBase targetTask, int stepId)
        {
            // A failed cast leaves storyTask null, and the null test below then lets the step run
            // instead of skipping it.
            StoryUITask storyTask = targetTask as StoryUITask;
            if (storyTask != null && !storyTask.IsGoButtonShow())
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }
        protected static void Prepare4StepExec_AcceptQuest1002_Step1(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // Here input is enabled before the default setup runs. The later Exec handlers call
            // DefaultPrepare4StepExec first and enable input after it.
            EnableGlobalUIInputByUserGuide(true);
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Freezes the quest list scroll view before the step runs. Scrolling stays disabled until
        /// Prepare4Step_AcceptQuest1002_Step7 turns it back on.
        /// </summary>
        protected static UserGuidePrepare4StepResultType Prepare4Step_AcceptQuest1002_Step2(UITaskBase targetTask, int stepId)
        {
            QuestListUITask taskInstance = targetTask as QuestListUITask;
            taskInstance.EnableScrollView(false);
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected static void Prepare4StepExec_AcceptQuest1002_Step2(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
            EnableGlobalUIInputByUserGuide(true);
            // The step-2, step-3 and step-4 handlers all clear this flag and pair it with an end
            // handler that carries out the step's action directly.
            stepInfo.isPassEventOnStepEnd = false;
        }

        protected static void OnUserGuideStepEnd_AcceptQuest1002_Step2(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            // The action plan manager is looked up by name rather than taken from targetUITask.
            // Its Quest tab is selected with a null second argument.
            var actionPlanUITask = UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask", true) as ActionPlanManagerUITask;
            actionPlanUITask.SelectActionPlanTab(ActionPlanTabType.Quest, null);
            // The default end logic runs after the custom tab switch, so the Quest tab is already
            // selected when it runs.
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }

        protected static UserGuidePrepare4StepResultType Prepare4Step_AcceptQuest1002_Step3(UITaskBase targetTask, int stepId)
        {
            QuestListUITask taskInstance = targetTask as QuestListUITask;
            taskInstance.EnableScrollView(false);
            // If the story group is already expanded, the precheck returns SkipGroup and skips the
            // expand prompt. For example, true gives SkipGroup and false gives Execute. Scrolling
            // is disabled in either case.
            var result = taskInstance.IsQuestTypeItemsExpand(QuestType.QuestType_Story);
            if (result == true)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected static void Prepare4StepExec_AcceptQuest1002_Step3(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {

            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
        }

        protected static void OnUserGuideStepEnd_AcceptQuest1002_Step3(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {

            EnableGlobalUIInputByUserGuide(true);
            QuestListUITask taskInstance = targetUITask as QuestListUITask;
            // Expands the story quest group in code as the step finishes, mirroring what the
            // guided tap would have done.
            taskInstance.ExpandQuestTypeItems(QuestType.QuestType_Story);
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }

        protected static void Prepare4StepExec_AcceptQuest1002_Step4(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // Unlike its sibling handlers, this one locates the quest list by name through
            // UIManager instead of casting targetTask.
            QuestListUITask questlistUITask = UIManager.Instance.FindUITaskWithName("QuestListUITask", true) as QuestListUITask;
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            if (questlistUITask != null)
            {
                var cam = questlistUITask.GetLayerCamera();
                // Quest id 1002 is hard-coded. It must match the id used by
                // OnUserGuideStepEnd_AcceptQuest1002_Step4 and Prepare4Step_AcceptQuest1002_Step7.
                var rect = questlistUITask.GetUnacceptQuestItemRectById(1002);
                if (cam != null && rect != null)
                {
                    // The operation area comes from the quest item rect projected through the
                    // layer camera, so both values must be non-null to use it.
                    stepInfo.SetOperationAreaInfo(cam, rect);
                }
                else
                {
                    // Falls back to the whole screen. Because the first vector is zero, the second
                    // is both the far corner and the size; on a 1920x1080 display it is (1920,
                    // 1080).
                    stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
                }

            }
            else
            {
                // The same full-screen fallback is used when no QuestListUITask is found by name.
                stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
            }
        }

        protected static void OnUserGuideStepEnd_AcceptQuest1002_Step4(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            QuestListUITask taskInstance = targetUITask as QuestListUITask;
            // Selects unaccepted quest 1002 in code before the default end logic runs.
            taskInstance.SelectUnaccpetQuestById(1002);
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }
        protected static UserGuidePrepare4StepResultType Prepare4Step_AcceptQuest1002_Step7(UITaskBase targetTask, int stepId)
        {
            QuestListUITask taskInstance = targetTask as QuestListUITask;
            // Re-enables the scroll view that the step-2 and step-3 prechecks froze. This happens
            // before the selection check, so scrolling is restored even when the group is skipped.
            taskInstance.EnableScrollView(true);
            // Selection state of quest 1002 decides the outcome: false returns SkipGroup and true
            // returns Execute.
            var IsSelect = taskInstance.GetAcceptQuestItemSelectState(1002);
            if (IsSelect == false)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }
        
         /// <summary>
         /// Opens the quest 2000 chain by freezing the quest list scroll view until the DoQuest2000
         /// precheck restores it.
         /// </summary>
         protected static UserGuidePrepare4StepResultType Prepare4Step_SolarSystem_EnterQuestListUI2000_Step1(UITaskBase targetTask, int stepId)
        {
            QuestListUITask taskInstance = targetTask as QuestListUITask;
            taskInstance.EnableScrollView(false);
            return UserGuidePrepare4StepResultType.Execute;
        }
        
        protected static void Prepare4StepExec_SolarSystem_EnterQuestListUI2000_Step1(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
        }
        /// <summary>
        /// Same tab switch as the 1002 step-2 end handler: it selects the Quest tab of the named
        /// ActionPlanManagerUITask and then runs the default end logic.
        /// </summary>
        protected static void OnUserGuideStepEnd_SolarSystem_EnterQuestListUI2000_Step1(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            var actionPlanUITask = UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask", true) as ActionPlanManagerUITask;
            actionPlanUITask.SelectActionPlanTab(ActionPlanTabType.Quest, null);
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }
        /// <summary>
        /// Unlike the 1002 step-3 precheck, this one does not touch the scroll view. It only
        /// returns SkipGroup when the story group is already expanded.
        /// </summary>
        protected static UserGuidePrepare4StepResultType Prepare4Step_SolarSystem_EnterQuestListUI2000_Step2(UITaskBase targetTask, int stepId)
        {
            QuestListUITask taskInstance = targetTask as QuestListUITask;
            var result = taskInstance.IsQuestTypeItemsExpand(QuestType.QuestType_Story);
            if (result == true)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected static void Prepare4StepExec_SolarSystem_EnterQuestListUI2000_Step2(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
        }

        protected static void OnUserGuideStepEnd_SolarSystem_EnterQuestListUI2000_Step2(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            QuestListUITask taskInstance = targetUITask as QuestListUITask;
            taskInstance.ExpandQuestTypeItems(QuestType.QuestType_Story);
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }

        /// <summary>
        /// Does not call DefaultPrepare4StepExec. It sets the operation area itself from the rect
        /// of unaccepted quest 2000.
        /// </summary>
        protected static void Prepare4StepExec_SolarSystem_EnterQuestListUI2000_Step3(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            // Here the quest list comes from casting targetTask, whereas the 1002 step-4 handler
            // looks it up through UIManager.
            QuestListUITask questlistUITask = targetTask as QuestListUITask;
            if (questlistUITask != null)
            {
                var cam = questlistUITask.GetLayerCamera();
                var rect = questlistUITask.GetUnacceptQuestItemRectById(2000);
                if (cam != null && rect != null)
                {
                    stepInfo.SetOperationAreaInfo(cam, rect);
                }
                else
                {
                    // Full-screen fallback from (0,0) to the current Screen.width and
                    // Screen.height when the camera or rect is null.
                    stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
                }

            }
            else
            {
                stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
            }
        }
        
        protected static void OnUserGuideStepEnd_SolarSystem_EnterQuestListUI2000_Step3(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            QuestListUITask taskInstance = targetUITask as QuestListUITask;
            // Selects unaccepted quest 2000, the same id used for the operation area and by the
            // DoQuest2000 precheck.
            taskInstance.SelectUnaccpetQuestById(2000);
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }
        protected static UserGuidePrepare4StepResultType Prepare4Step_SolarSystem_DoQuest2000_Step1(UITaskBase targetTask, int stepId)
        {
            QuestListUITask taskInstance = targetTask as QuestListUITask;
            // Scrolling is restored before the check, so the list is scrollable again whether the
            // group continues or is skipped.
            taskInstance.EnableScrollView(true);
            var IsSelect = taskInstance.GetAcceptQuestItemSelectState(2000);
            if (IsSelect == false)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected static UserGuidePrepare4StepResultType Prepare4Step_Station_QuestListAccept2001_Step1(UITaskBase targetTask, int stepId)
        {
            QuestListUITask taskInstance = targetTask as QuestListUITask;
            // This precheck tolerates a target that is not a QuestListUITask. It skips the scroll
            // lock and still returns Execute.
            if (taskInstance != null)
            {
                taskInstance.EnableScrollView(false);
            }
            return UserGuidePrepare4StepResultType.Execute;
        }
        protected static void Prepare4StepExec_Station_QuestListAccept2001_Step1(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
        }
        /// <summary>
        /// Matches the other tab-switch end handlers: it enables input, selects the Quest tab, and
        /// then runs the default end logic.
        /// </summary>
        protected static void OnUserGuideStepEnd_Station_QuestListAccept2001_Step1(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            var actionPlanUITask = UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask", true) as ActionPlanManagerUITask;
            actionPlanUITask.SelectActionPlanTab(ActionPlanTabType.Quest, null);
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }
        protected static UserGuidePrepare4StepResultType Prepare4Step_Station_QuestListAccept2001_Step2(UITaskBase targetTask, int stepId)
        {
            QuestListUITask taskInstance = targetTask as QuestListUITask;
            // An already expanded story group returns SkipGroup; a collapsed one returns Execute,
            // so the expand prompt is shown only when needed.
            var result = taskInstance.IsQuestTypeItemsExpand(QuestType.QuestType_Story);
            if (result == true)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }
    }
}
