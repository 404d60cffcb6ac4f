using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Registers the UITasks by name and starts, returns to, pauses and stops them. It keeps the
    /// stack of intents to return along, the groups and tags of the tasks, which groups may not
    /// run together, the global UI input switch, the queue of UI actions (popups that run one at
    /// a time) and the full-screen action that runs now.
    /// </summary>
    public class UIManager
    {
        private static UIManager m_instance;

        private readonly Dictionary<string, UITaskRegItem> m_uiTaskRegDict = new Dictionary<string, UITaskRegItem>();
        private readonly Dictionary<string, UITaskBase> m_uiTaskDict = new Dictionary<string, UITaskBase>();
        private readonly List<UIIntent> m_uiIntentStack = new List<UIIntent>();
        private readonly Dictionary<uint, List<uint>> m_groupConflictDict = new Dictionary<uint, List<uint>>();

        // Names that turned global UI input off; input is on only while none is left.
        private readonly HashSet<string> m_globalUIInputBlockSet = new HashSet<string>();
        private ulong m_globalUIInputBlockUntilTick;

        private readonly List<UIActionQueueItem> m_uiActionQueue = new List<UIActionQueueItem>();
        private UIActionQueueItem m_currRunningUIAction;
        private DateTime? m_currUIActionTimeOutTime;
        private const string UIActionWaitingBlockName = "UIManager.UIActionWaiting";

        private FullScreenActionInfo m_currFullScreenAction;
        private readonly List<FullScreenActionInfo> m_pendingFullScreenActionList = new List<FullScreenActionInfo>();

        public event Action<UITaskBase, string, string> EventOnUITaskNotify;

        // Raised when the game has to go back to the login UI; the argument tells whether the
        // player's data is dirty.
        public event Action<bool> EventReturnToLoginUI;

        public static UIManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new UIManager();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Called once a tick: runs the UI action queue and times out the running action.
        /// </summary>
        public void Tick()
        {
            TickUIActionQueue();
        }

        #region register

        public bool RegisterUITaskWithGroup(string name, TypeDNName typeDNName, int group, string luaModuleName = null)
        {
            if (string.IsNullOrEmpty(name) || typeDNName == null)
            {
                Debug.LogError("UIManager.RegisterUITaskWithGroup fail: empty name or type");
                return false;
            }
            UITaskRegItem item;
            if (!m_uiTaskRegDict.TryGetValue(name, out item))
            {
                item = new UITaskRegItem();
                item.m_name = name;
                m_uiTaskRegDict.Add(name, item);
            }
            item.m_typeDNName = typeDNName;
            item.m_group = group;
            item.m_luaModuleName = luaModuleName;
            return true;
        }

        /// <summary>
        /// Gives a registered task a tag, so PauseUITaskByTag keeps it running.
        /// </summary>
        public void RegisterUITaskTag(string taskName, string tag)
        {
            UITaskRegItem item;
            if (!m_uiTaskRegDict.TryGetValue(taskName, out item))
            {
                Debug.LogError(string.Format("UIManager.RegisterUITaskTag fail: task {0} is not registered", taskName));
                return;
            }
            if (!item.m_tagList.Contains(tag))
            {
                item.m_tagList.Add(tag);
            }
        }

        /// <summary>
        /// Tasks of the two groups may not run together: starting a task of one stops the running
        /// tasks of the other.
        /// </summary>
        public void SetUITaskGroupConflict(uint group1, uint group2)
        {
            AddGroupConflict(group1, group2);
            AddGroupConflict(group2, group1);
        }

        private void AddGroupConflict(uint group, uint conflictGroup)
        {
            List<uint> list;
            if (!m_groupConflictDict.TryGetValue(group, out list))
            {
                list = new List<uint>();
                m_groupConflictDict.Add(group, list);
            }
            if (!list.Contains(conflictGroup))
            {
                list.Add(conflictGroup);
            }
        }

        #endregion

        #region start, return, pause, stop

        /// <summary>
        /// Starts the task that the intent names, resumes it if it is paused, or gives a running
        /// task the new intent. With pushIntentToStack the intent goes on the return stack and the
        /// task of the intent below it is paused (not while a task is starting); clearIntentStack
        /// empties the stack first. onLoadAllResCompleted, if given, takes over the task's pipeline
        /// once its resources are loaded (the task goes on at
        /// ReturnFromRedirectPipLineOnLoadAllResCompleted). Returns the task, or null when it can
        /// not be started.
        /// </summary>
        public UITaskBase StartUITask(UIIntent intent, bool pushIntentToStack = false, bool clearIntentStack = false,
            Action onLoadAllResCompleted = null, Action<bool> onPipeLinePushing = null)
        {
            if (intent == null)
            {
                Debug.LogError("UIManager.StartUITask fail: intent == null");
                return null;
            }
            var task = GetOrCreateUITask(intent.TargetTaskName);
            if (task == null)
            {
                return null;
            }
            StopConflictGroupTasks(task);

            if (clearIntentStack)
            {
                m_uiIntentStack.Clear();
            }
            if (pushIntentToStack)
            {
                PushIntentToStack(intent);
            }
            if (onLoadAllResCompleted != null)
            {
                task.RedirectPipLineOnAllResReady(onLoadAllResCompleted);
            }
            if (!StartOrResumeTask(task, intent, onPipeLinePushing))
            {
                return null;
            }
            return task;
        }

        /// <summary>
        /// Lets the task prepare for the intent (PrepareForStartOrResume) and starts it when the
        /// preparation succeeds. onPrepareEnd gets the result of the preparation.
        /// </summary>
        public UITaskBase StartUITaskWithPrepare(UIIntent intent, Action<bool> onPrepareEnd = null, bool pushIntentToStack = false,
            Action<bool> onPipelineEnd = null, Action redirectPipLineOnAllResReady = null)
        {
            // A panel that the top task opens from its own pipeline (the trade screen's guild port
            // info) is its panel also when it starts after its preparation's answers.
            var top = m_uiIntentStack.Count > 0 && intent != null ? FindUITaskWithName(m_uiIntentStack[m_uiIntentStack.Count - 1].TargetTaskName) : null;
            if (top != null && top.Name != intent.TargetTaskName && top.IsAnyPipeLineRuning())
            {
                m_panelOwners[intent.TargetTaskName] = top.Name;
            }
            return PrepareUITask("StartUITaskWithPrepare", intent, onPrepareEnd,
                () => StartUITask(intent, pushIntentToStack, false, redirectPipLineOnAllResReady, onPipelineEnd));
        }

        /// <summary>
        /// StartUITask as some screens name its options (UIManagerOptionOverloads forwards their
        /// calls here). The callback names are one callback each:
        /// onPipelineEnd, onPipeLineEnd, onEnd and onUIAnimEnd get the end of the task's pipeline;
        /// onResLoadEnd, onLoadAllResCompleted and loadDynamicResOnBlackScreenMask take over the
        /// pipeline once the task's resources are loaded (the caller hands it back with
        /// ReturnFromRedirectPipLineOnLoadAllResCompleted). fillBackStack puts the intent on the
        /// return stack and destroyPrevUITasks empties the stack first; forceRestart, or
        /// isNeedResume false, starts a task that is already there afresh instead of resuming
        /// it; dependencyCheck false leaves the tasks of conflicting groups running;
        /// isNeedBlurEffect blurs the 3D layers under the task; isContinuePreTaskState false
        /// pauses the task whose intent is on top of the stack. prepareEndCallback gets whether
        /// the task started.
        /// </summary>
        internal UITaskBase StartUITaskByOptions(UIIntent intent,
            bool isNeedResume = true, bool isNeedBlurEffect = false, Action loadDynamicResOnBlackScreenMask = null,
            bool destroyPrevUITasks = false, bool fillBackStack = false, bool isContinuePreTaskState = true,
            bool dependencyCheck = true, bool forceRestart = false,
            Action onResLoadEnd = null, Action onLoadAllResCompleted = null, Action<bool> prepareEndCallback = null,
            Action<bool> onPipelineEnd = null, Action<bool> onPipeLineEnd = null, Action<bool> onEnd = null,
            Action<bool> onUIAnimEnd = null)
        {
            if (intent == null)
            {
                Debug.LogError("UIManager.StartUITask fail: intent == null");
                if (prepareEndCallback != null)
                {
                    prepareEndCallback(false);
                }
                return null;
            }
            var existTask = FindUITaskWithName(intent.TargetTaskName);
            if (existTask != null && (forceRestart || (!isNeedResume && existTask.State == Task.TaskState.Paused)))
            {
                existTask.Stop();
            }
            if (!isContinuePreTaskState && m_uiIntentStack.Count > 0)
            {
                var top = m_uiIntentStack[m_uiIntentStack.Count - 1];
                if (top.TargetTaskName != intent.TargetTaskName && m_startingTasks.Count == 0)
                {
                    PauseUITask(top.TargetTaskName);
                }
            }
            var redirect = CombineActions(onResLoadEnd, onLoadAllResCompleted, loadDynamicResOnBlackScreenMask);
            var pipelineEnd = CombineActions(onPipelineEnd, onPipeLineEnd, onEnd, onUIAnimEnd);
            UITaskBase task;
            if (dependencyCheck)
            {
                task = StartUITask(intent, fillBackStack, destroyPrevUITasks, redirect, pipelineEnd);
            }
            else
            {
                task = StartUITaskWithoutGroupCheck(intent, fillBackStack, destroyPrevUITasks, redirect, pipelineEnd);
            }
            if (task != null && isNeedBlurEffect)
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            if (prepareEndCallback != null)
            {
                prepareEndCallback(task != null);
            }
            return task;
        }

        /// <summary>
        /// StartUITaskWithPrepare as some screens name its options: onPrepareEnd, onPrepareDone and
        /// onPrepareComplete all get the result of the preparation; onPipelineEnd and
        /// onPipeLineEnd the end of the pipeline; needPushStack puts the intent on the return
        /// stack; onResLoadEnd takes over the pipeline once the resources are loaded; showMask
        /// keeps global UI input off while the task prepares.
        /// </summary>
        internal UITaskBase StartUITaskWithPrepareByOptions(UIIntent intent, Action<bool> onPrepareEnd = null,
            bool showMask = false, bool needPushStack = false,
            Action<bool> onPrepareDone = null, Action<bool> onPrepareComplete = null,
            Action<bool> onPipelineEnd = null, Action<bool> onPipeLineEnd = null, Action onResLoadEnd = null)
        {
            var prepareEnd = CombineActions(onPrepareEnd, onPrepareDone, onPrepareComplete);
            if (showMask && intent != null)
            {
                var maskName = "UIManager.PrepareMask." + intent.TargetTaskName;
                GlobalUIInputEnable(maskName, false);
                var callerPrepareEnd = prepareEnd;
                prepareEnd = (ret) =>
                {
                    GlobalUIInputEnable(maskName, true);
                    if (callerPrepareEnd != null)
                    {
                        callerPrepareEnd(ret);
                    }
                };
            }
            return StartUITaskWithPrepare(intent, prepareEnd, needPushStack, CombineActions(onPipelineEnd, onPipeLineEnd), onResLoadEnd);
        }

        private UITaskBase StartUITaskWithoutGroupCheck(UIIntent intent, bool pushIntentToStack, bool clearIntentStack,
            Action redirectPipLineOnAllResReady, Action<bool> onPipeLinePushing)
        {
            var task = GetOrCreateUITask(intent.TargetTaskName);
            if (task == null)
            {
                return null;
            }
            if (clearIntentStack)
            {
                m_uiIntentStack.Clear();
            }
            if (pushIntentToStack)
            {
                PushIntentToStack(intent);
            }
            if (redirectPipLineOnAllResReady != null)
            {
                task.RedirectPipLineOnAllResReady(redirectPipLineOnAllResReady);
            }
            return StartOrResumeTask(task, intent, onPipeLinePushing) ? task : null;
        }

        private static Action CombineActions(params Action[] actions)
        {
            Action combined = null;
            foreach (var action in actions)
            {
                if (action != null)
                {
                    combined += action;
                }
            }
            return combined;
        }

        private static Action<bool> CombineActions(params Action<bool>[] actions)
        {
            Action<bool> combined = null;
            foreach (var action in actions)
            {
                if (action != null)
                {
                    combined += action;
                }
            }
            return combined;
        }

        /// <summary>
        /// Goes back to the intent on the return stack: the intents above it are taken off and
        /// their tasks paused, then the intent's task is resumed (or started) with it. An intent
        /// that is not on the stack is pushed as the new top. A running task's intent changes the
        /// stack only when the top is its own or was opened from it. A screen opened over the panels
        /// of the task it returns to (IsOverOwnerPanels) takes only itself off.
        /// </summary>
        public UITaskBase ReturnUITask(UIIntent intent, Action<bool> onPipelineEnd = null)
        {
            if (intent == null)
            {
                Debug.LogError("UIManager.ReturnUITask fail: intent == null");
                return null;
            }
            var task = GetOrCreateUITask(intent.TargetTaskName);
            if (task == null)
            {
                return null;
            }
            StopConflictGroupTasks(task);

            int index = m_uiIntentStack.LastIndexOf(intent);
            var top = m_uiIntentStack.Count > 0 ? m_uiIntentStack[m_uiIntentStack.Count - 1] : null;
            // A running task beside a top screen not opened from it takes the intent from a screen
            // on no stack (the black market's month card tab, back from its subscription screen; the
            // star map manager, back from the strike screen over its solar system map); the stack
            // and its top stay as they were.
            var topReturnable = top as UIIntentReturnable;
            var besideTop = task.State == Task.TaskState.Running && top != null && top.TargetTaskName != intent.TargetTaskName
                && (topReturnable == null || topReturnable.PrevTaskIntent != intent);
            if (index < 0)
            {
                if (!besideTop)
                {
                    PushIntentToStack(intent);
                }
            }
            else if (besideTop)
            {
                // Nothing above the task leaves the stack: the top screen is not the one returning.
            }
            else if (m_intentsOverOwnerPanels.Contains(top) && ((UIIntentReturnable)top).PrevTaskIntent == intent)
            {
                // A screen that returns to the task it was opened over: only it leaves, the
                // task's panels under it stay as they were (the star map's map under the redeploy).
                m_uiIntentStack.Remove(top);
                m_intentsOverOwnerPanels.Remove(top);
                PauseUITask(top.TargetTaskName);
            }
            else
            {
                for (int i = m_uiIntentStack.Count - 1; i > index; --i)
                {
                    var upperIntent = m_uiIntentStack[i];
                    m_uiIntentStack.RemoveAt(i);
                    if (upperIntent.TargetTaskName != intent.TargetTaskName)
                    {
                        PauseUITask(upperIntent.TargetTaskName);
                    }
                }
            }
            if (!StartOrResumeTask(task, intent, onPipelineEnd))
            {
                return null;
            }
            return task;
        }

        public UITaskBase ReturnUITaskWithPrepare(UIIntent intent, Action<bool> onPrepareEnd = null, Action<bool> onPipelineEnd = null)
        {
            return PrepareUITask("ReturnUITaskWithPrepare", intent, onPrepareEnd, () => ReturnUITask(intent, onPipelineEnd));
        }

        /// <summary>
        /// Lets the intent's task prepare for it (PrepareForStartOrResume), tells onPrepareEnd the
        /// result and, when the preparation succeeded, goes on with onPrepared. A task with no
        /// preparation of its own (UITaskBase's is empty and never answers) is ready at once.
        /// </summary>
        private UITaskBase PrepareUITask(string caller, UIIntent intent, Action<bool> onPrepareEnd, Action onPrepared)
        {
            if (intent == null)
            {
                Debug.LogError(string.Format("UIManager.{0} fail: intent == null", caller));
                return null;
            }
            var task = GetOrCreateUITask(intent.TargetTaskName);
            if (task == null)
            {
                return null;
            }
            if (task.GetType().GetMethod("PrepareForStartOrResume").DeclaringType == typeof(UITaskBase))
            {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(true);
                }
                onPrepared();
                return task;
            }
            task.PrepareForStartOrResume(intent, (ret) =>
            {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(ret);
                }
                if (ret)
                {
                    onPrepared();
                }
            });
            return task;
        }

        /// <summary>
        /// Returns to the topmost intent on the stack whose task has the name.
        /// </summary>
        public UITaskBase ReturnUITaskWithTaskName(string taskName)
        {
            for (int i = m_uiIntentStack.Count - 1; i >= 0; --i)
            {
                if (m_uiIntentStack[i].TargetTaskName == taskName)
                {
                    return ReturnUITask(m_uiIntentStack[i]);
                }
            }
            Debug.LogError(string.Format("UIManager.ReturnUITaskWithTaskName fail: no intent of {0} in the stack", taskName));
            return null;
        }

        public void RemoveIntentFromStack(UIIntent intent)
        {
            m_uiIntentStack.Remove(intent);
        }

        public UITaskBase FindUITaskWithName(string taskName)
        {
            if (string.IsNullOrEmpty(taskName))
            {
                return null;
            }
            UITaskBase task;
            m_uiTaskDict.TryGetValue(taskName, out task);
            return task;
        }

        /// <summary>
        /// With onlyStarted the task counts only once it has been started: a task that
        /// StartUITaskWithPrepare created and that still prepares (Init) is not returned.
        /// </summary>
        public UITaskBase FindUITaskWithName(string taskName, bool onlyStarted)
        {
            var task = FindUITaskWithName(taskName);
            if (task != null && onlyStarted && task.State == Task.TaskState.Init)
            {
                return null;
            }
            return task;
        }

        public void PauseUITask(string taskName)
        {
            var task = FindUITaskWithName(taskName);
            if (task != null && task.State == Task.TaskState.Running)
            {
                task.Pause();
            }
        }

        public void PauseUITaskByGroup(int group)
        {
            foreach (var task in GetTasksWhere((reg) => reg.m_group == group))
            {
                if (task.State == Task.TaskState.Running)
                {
                    task.Pause();
                }
            }
        }

        /// <summary>
        /// Pauses the running tasks that do not carry the tag: a screen's reset to its normal
        /// state keeps its base set (the tasks tagged for it, as BGWatchingUITask, whose tick
        /// the teleport and the quest completion go on with) and pauses the rest.
        /// </summary>
        public void PauseUITaskByTag(string tag)
        {
            foreach (var task in GetTasksWhere((reg) => !reg.m_tagList.Contains(tag)))
            {
                if (task.State == Task.TaskState.Running)
                {
                    task.Pause();
                }
            }
        }

        public void StopUITask(string taskName)
        {
            var task = FindUITaskWithName(taskName);
            if (task != null)
            {
                task.Stop();
            }
        }

        public void StopUITaskByGroup(int group)
        {
            foreach (var task in GetTasksWhere((reg) => reg.m_group == group))
            {
                task.Stop();
            }
        }

        private List<UITaskBase> GetTasksWhere(Predicate<UITaskRegItem> match)
        {
            var list = new List<UITaskBase>();
            foreach (var pair in m_uiTaskDict)
            {
                UITaskRegItem reg;
                if (m_uiTaskRegDict.TryGetValue(pair.Key, out reg) && match(reg))
                {
                    list.Add(pair.Value);
                }
            }
            return list;
        }

        private UITaskBase GetOrCreateUITask(string taskName)
        {
            var task = FindUITaskWithName(taskName);
            if (task != null)
            {
                return task;
            }
            UITaskRegItem reg;
            if (taskName == null || !m_uiTaskRegDict.TryGetValue(taskName, out reg))
            {
                Debug.LogError(string.Format("UIManager can not find registered UITask {0}", taskName));
                return null;
            }
            var type = ClassLoader.Instance.LoadType(reg.m_typeDNName);
            if (type == null || !typeof(UITaskBase).IsAssignableFrom(type))
            {
                Debug.LogError(string.Format("UIManager can not load UITask type {0} for {1}", reg.m_typeDNName, taskName));
                return null;
            }
            task = Activator.CreateInstance(type, taskName) as UITaskBase;
            task.InitlizeBeforeManagerStartIt();
            task.EventOnStop += OnUITaskStop;
            m_uiTaskDict.Add(taskName, task);
            return task;
        }

        private void OnUITaskStop(Task task)
        {
            UITaskBase uiTask;
            if (m_uiTaskDict.TryGetValue(task.Name, out uiTask) && uiTask == task)
            {
                m_uiTaskDict.Remove(task.Name);
                m_uiIntentStack.RemoveAll((intent) => intent.TargetTaskName == task.Name);
                m_intentsOverOwnerPanels.RemoveWhere((intent) => intent.TargetTaskName == task.Name);
                m_panelOwners.Remove(task.Name);
            }
        }

        private bool StartOrResumeTask(UITaskBase task, UIIntent intent, Action<bool> onPipelineEnd)
        {
            switch (task.State)
            {
                case Task.TaskState.Running:
                    return task.OnNewIntent(intent, onPipelineEnd);
                case Task.TaskState.Paused:
                    return task.Resume(intent, onPipelineEnd);
                default:
                    if (m_startingTasks.Count > 0)
                    {
                        m_panelOwners[task.Name] = m_startingTasks[m_startingTasks.Count - 1].Name;
                    }
                    m_startingTasks.Add(task);
                    try
                    {
                        return task.Start(intent, onPipelineEnd);
                    }
                    finally
                    {
                        m_startingTasks.Remove(task);
                    }
            }
        }

        // The tasks whose start is running: the panels a task starts on the stack while it starts
        // (ActionPlanManagerUITask's tabs) pause neither it nor each other. Nor is a task paused
        // by a panel it starts while its pipeline runs (CaptainShipManageUITask's unlock panel).
        private readonly List<UITaskBase> m_startingTasks = new List<UITaskBase>();

        // The panels started by a task while it started, to that task: such a panel shown again
        // later on the stack (GuildMemberUITask's tabs) does not pause its owner either.
        private readonly Dictionary<string, string> m_panelOwners = new Dictionary<string, string>();

        private void PushIntentToStack(UIIntent intent)
        {
            if (m_uiIntentStack.Count > 0)
            {
                var top = m_uiIntentStack[m_uiIntentStack.Count - 1];
                if (top == intent)
                {
                    return;
                }
                var topTask = FindUITaskWithName(top.TargetTaskName);
                string owner;
                var isOwnPanel = m_panelOwners.TryGetValue(intent.TargetTaskName, out owner) && owner == top.TargetTaskName;
                // Nor is a task handed to the new one in its intent, under its name (the star map
                // manager takes over the map it is given).
                var isHandedOver = topTask != null && intent is UIIntentCustom && ((UIIntentCustom)intent).GetClassParam<UITaskBase>(top.TargetTaskName) == topTask;
                // Nor by a dialog that reports back to a task through a callback in its intent (the
                // guild star map's building deploy, upgrade and recycle dialogs).
                isHandedOver |= topTask != null && intent is UIIntentCustom && ((UIIntentCustom)intent).HasUITaskCallback();
                // Nor by a task of a group that conflicts with no other: an overlay that stands
                // beside any screen (the log out box, from the setting screen or the back key,
                // pauses only itself on Cancel; nothing would resume the screen under it).
                isHandedOver |= IsOverlayTask(intent.TargetTaskName);
                // Nor by a screen that a running task lower in the stack opens over its own panels
                // and returns to (the star map manager's base redeploy over its solar system map,
                // which it hides and refreshes when the redeploy returns).
                if (IsOverOwnerPanels(intent, top))
                {
                    m_intentsOverOwnerPanels.Add(intent);
                    isHandedOver = true;
                }
                if (top.TargetTaskName != intent.TargetTaskName && m_startingTasks.Count == 0 && !isOwnPanel && !isHandedOver && (topTask == null || !topTask.IsAnyPipeLineRuning()))
                {
                    PauseUITask(top.TargetTaskName);
                }
            }
            m_uiIntentStack.Remove(intent);
            m_uiIntentStack.Add(intent);
        }

        // The intents of screens opened by a running task over its own panels (IsOverOwnerPanels).
        private readonly HashSet<UIIntent> m_intentsOverOwnerPanels = new HashSet<UIIntent>();

        private bool IsOverOwnerPanels(UIIntent intent, UIIntent top)
        {
            var returnable = intent as UIIntentReturnable;
            if (returnable == null || returnable.PrevTaskIntent == null || returnable.PrevTaskIntent == top
                || !m_uiIntentStack.Contains(returnable.PrevTaskIntent))
            {
                return false;
            }
            var owner = FindUITaskWithName(returnable.PrevTaskIntent.TargetTaskName);
            return owner != null && owner.State == Task.TaskState.Running;
        }

        private bool IsOverlayTask(string taskName)
        {
            UITaskRegItem reg;
            return m_uiTaskRegDict.TryGetValue(taskName, out reg) && reg.m_group >= 0 && !m_groupConflictDict.ContainsKey((uint)reg.m_group);
        }

        private void StopConflictGroupTasks(UITaskBase task)
        {
            UITaskRegItem reg;
            List<uint> conflictGroups;
            if (!m_uiTaskRegDict.TryGetValue(task.Name, out reg)
                || reg.m_group < 0
                || !m_groupConflictDict.TryGetValue((uint)reg.m_group, out conflictGroups))
            {
                return;
            }
            foreach (var group in conflictGroups)
            {
                StopUITaskByGroup((int)group);
            }
        }

        #endregion

        #region notify

        public void OnUITaskNotify(UITaskBase task, UITaskNotifyType notifyType, string desc)
        {
            if (EventOnUITaskNotify != null)
            {
                EventOnUITaskNotify(task, notifyType.ToString(), desc);
            }
        }

        #endregion

        #region global ui input

        /// <summary>
        /// Turns global UI input off for the name, or gives the name's block back. Input is on
        /// only when no name holds a block.
        /// </summary>
        public void GlobalUIInputEnable(string name, bool isEnable)
        {
            if (isEnable)
            {
                m_globalUIInputBlockSet.Remove(name);
            }
            else
            {
                m_globalUIInputBlockSet.Add(name);
            }
        }

        public void GlobalUIInputBlockClear(string name)
        {
            m_globalUIInputBlockSet.Remove(name);
        }

        /// <summary>
        /// Keeps global UI input off for the next tickCount ticks.
        /// </summary>
        public void GlobalUIInputBlockForTicks(ulong tickCount)
        {
            var until = Timer.m_currTick + tickCount;
            if (until > m_globalUIInputBlockUntilTick)
            {
                m_globalUIInputBlockUntilTick = until;
            }
        }

        public void GlobalUIInputClearForReLogin()
        {
            m_globalUIInputBlockSet.Clear();
            m_globalUIInputBlockUntilTick = 0;
        }

        public bool IsGlobalUIInputEnable()
        {
            return m_globalUIInputBlockSet.Count == 0
                && Timer.m_currTick >= m_globalUIInputBlockUntilTick;
        }

        #endregion

        #region ui action queue

        /// <summary>
        /// Queues the action; higher m_priority runs first, equal priorities in the order they
        /// came. A running action ends with OnEnd (or its m_processTimeOut in ms).
        /// </summary>
        public void RegisterUIAction(UIActionQueueItem item)
        {
            if (item == null)
            {
                return;
            }
            item.m_manager = this;
            int index = m_uiActionQueue.FindIndex((queued) => queued.m_priority < item.m_priority);
            if (index < 0)
            {
                m_uiActionQueue.Add(item);
            }
            else
            {
                m_uiActionQueue.Insert(index, item);
            }
            UpdateUIActionWaitingBlock();
        }

        public bool IsUIActionQueueItemExist(string name)
        {
            if (m_currRunningUIAction != null && m_currRunningUIAction.m_name == name)
            {
                return true;
            }
            return m_uiActionQueue.Exists((item) => item.m_name == name);
        }

        public void ClearActionQueue()
        {
            m_uiActionQueue.Clear();
            m_currRunningUIAction = null;
            m_currUIActionTimeOutTime = null;
            UpdateUIActionWaitingBlock();
        }

        /// <summary>
        /// Drops the running action without calling its end callback, so the next one can start.
        /// </summary>
        public void ClearCurrRunningUIAction()
        {
            m_currRunningUIAction = null;
            m_currUIActionTimeOutTime = null;
            UpdateUIActionWaitingBlock();
        }

        private void OnUIActionEnd(UIActionQueueItem item)
        {
            if (m_currRunningUIAction != item)
            {
                return;
            }
            m_currRunningUIAction = null;
            m_currUIActionTimeOutTime = null;
            UpdateUIActionWaitingBlock();
            if (item.m_cbOnEnd != null)
            {
                item.m_cbOnEnd();
            }
        }

        private void TickUIActionQueue()
        {
            if (m_currRunningUIAction != null)
            {
                if (m_currUIActionTimeOutTime != null && m_currUIActionTimeOutTime <= Timer.m_currTime)
                {
                    OnUIActionEnd(m_currRunningUIAction);
                }
                UpdateUIActionWaitingBlock();
                return;
            }
            for (int i = 0; i < m_uiActionQueue.Count; ++i)
            {
                var item = m_uiActionQueue[i];
                bool canStart = item.m_cbCanStart == null || item.m_cbCanStart();
                if (!canStart)
                {
                    if (item.m_onlyTryOnce)
                    {
                        m_uiActionQueue.RemoveAt(i);
                        --i;
                    }
                    continue;
                }
                m_uiActionQueue.RemoveAt(i);
                m_currRunningUIAction = item;
                m_currUIActionTimeOutTime = item.m_processTimeOut > 0
                    ? Timer.m_currTime.AddMilliseconds(item.m_processTimeOut)
                    : null;
                UpdateUIActionWaitingBlock();
                if (item.m_cbOnStart != null)
                {
                    item.m_cbOnStart();
                }
                break;
            }
            UpdateUIActionWaitingBlock();
        }

        // Waiting actions that ask for it keep global UI input off while they wait for their turn
        // (one that can not start yet waits for no turn), unless the running action lets input
        // through while it runs.
        private void UpdateUIActionWaitingBlock()
        {
            bool block = m_uiActionQueue.Exists((item) => item.m_blockGlobalUIInputForWaiting
                && (item.m_cbCanStart == null || item.m_cbCanStart()));
            if (block && m_currRunningUIAction != null && m_currRunningUIAction.m_ignoreBlockGlobalUIInputForWaitingInProcessing)
            {
                block = false;
            }
            GlobalUIInputEnable(UIActionWaitingBlockName, !block);
        }

        #endregion

        #region full screen action

        /// <summary>
        /// Runs onStart now when no full-screen action runs. A running one of lower priority is
        /// interrupted first (onInterrupt gets the continuation to call when it has stopped); one
        /// of the same or higher priority makes this one wait until OnFullScreenActionEnd.
        /// </summary>
        public void StartFullScreenAction(Action onStart, Action<Action> onInterrupt, FullScreenActionPriority priority)
        {
            var info = new FullScreenActionInfo();
            info.m_onStart = onStart;
            info.m_onInterrupt = onInterrupt;
            info.m_priority = priority;
            if (m_currFullScreenAction == null)
            {
                RunFullScreenAction(info);
                return;
            }
            if (m_currFullScreenAction.m_priority < priority)
            {
                var curr = m_currFullScreenAction;
                // The continuation starts the new action once the interrupted one has ended.
                m_pendingFullScreenActionList.Insert(0, info);
                if (curr.m_onInterrupt != null)
                {
                    curr.m_onInterrupt(() =>
                    {
                        if (m_currFullScreenAction == curr)
                        {
                            OnFullScreenActionEnd();
                        }
                    });
                }
                else
                {
                    OnFullScreenActionEnd();
                }
                return;
            }
            int index = m_pendingFullScreenActionList.FindIndex((pending) => pending.m_priority < priority);
            if (index < 0)
            {
                m_pendingFullScreenActionList.Add(info);
            }
            else
            {
                m_pendingFullScreenActionList.Insert(index, info);
            }
        }

        public void OnFullScreenActionEnd()
        {
            m_currFullScreenAction = null;
            if (m_pendingFullScreenActionList.Count > 0)
            {
                var next = m_pendingFullScreenActionList[0];
                m_pendingFullScreenActionList.RemoveAt(0);
                RunFullScreenAction(next);
            }
        }

        public void ClearFullScreenActionInfo()
        {
            m_currFullScreenAction = null;
            m_pendingFullScreenActionList.Clear();
        }

        private void RunFullScreenAction(FullScreenActionInfo info)
        {
            m_currFullScreenAction = info;
            if (info.m_onStart != null)
            {
                info.m_onStart();
            }
        }

        #endregion

        private class UITaskRegItem
        {
            public string m_name;
            public TypeDNName m_typeDNName;
            public int m_group;
            public string m_luaModuleName;
            public List<string> m_tagList = new List<string>();
        }

        private class FullScreenActionInfo
        {
            public Action m_onStart;
            public Action<Action> m_onInterrupt;
            public FullScreenActionPriority m_priority;
        }

        public enum UITaskNotifyType
        {
            UpdateViewComplete,
        }

        // Later entries rank higher.
        public enum FullScreenActionPriority
        {
            SimpleNpcDialog,
            QuestAcceptDialog,
        }

        /// <summary>
        /// A UI action (popup, dialog, animation) that waits in the queue until it can start and
        /// runs alone until it ends.
        /// </summary>
        public class UIActionQueueItem
        {
            public string m_name;
            public int m_priority;
            // Milliseconds after which a running action counts as ended; 0 for no limit.
            public int m_processTimeOut;
            public Func<bool> m_cbCanStart;
            public Action m_cbOnStart;
            public Action m_cbOnEnd;
            public bool m_blockGlobalUIInputForWaiting;
            public bool m_ignoreBlockGlobalUIInputForWaitingInProcessing;
            // Dropped from the queue the first time it can not start.
            public bool m_onlyTryOnce;

            internal UIManager m_manager;

            /// <summary>
            /// The action calls this when it is done, so the next one can start.
            /// </summary>
            public void OnEnd()
            {
                if (m_manager != null)
                {
                    m_manager.OnUIActionEnd(this);
                }
            }
        }
    }
}
