/*
 * Drives the UI framework directly, without the game loop: UIManager task start, pause and return,
 * field binding of prefab controllers, button and double-click events, popup end callbacks, the
 * action queue's hold on global input, and the update pipeline's part masks. The two task classes
 * at the end are the ones these tests register with the manager. FwuiTestUITask skips static
 * resources and counts UpdateView calls, and FwuiMaskTestUITask builds on it to record, per
 * pipeline run, which update-mask parts were marked and what a refresh requested mid-run returned.
 */
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Framework
{
    // One class, so the tests that share UIManager.Instance do not run at the same time; in the
    // GameManager collection, whose tests put a new UI manager in place.
    [Xunit.Collection("GameManager")]
    public class FrameworkUITests
    {
        [Fact]
        public void StartUITaskRunsTheRegisteredTaskAndReturnResumesTheOneBelow()
        {
            var manager = UIManager.Instance;
            // A screen's group, paired with another as the game's are (a task of a group paired
            // with none stands beside any screen and pauses nothing).
            manager.SetUITaskGroupConflict(5u, 4u);
            // Both names map to one task class; the manager makes an instance per name, as main
            // and sub holding different states below shows.
            manager.RegisterUITaskWithGroup("FwuiTestMainTask", new TypeDNName(typeof(FwuiTestUITask).FullName), 5, null);
            manager.RegisterUITaskWithGroup("FwuiTestSubTask", new TypeDNName(typeof(FwuiTestUITask).FullName), 5, null);

            bool? pipelineEnd = null;
            var mainIntent = new UIIntent("FwuiTestMainTask");
            // Without resources to load, the pipeline finishes inside StartUITask, so its end
            // callback has already set pipelineEnd when the call returns.
            var main = manager.StartUITask(mainIntent, true, false, null, (res) => pipelineEnd = res) as FwuiTestUITask;
            Assert.NotNull(main);
            Assert.True(pipelineEnd);
            // One UpdateView for the start's pipeline run.
            Assert.Equal(1, main.UpdateViewCount);
            Assert.Same(main, manager.FindUITaskWithName("FwuiTestMainTask"));
            // The pipeline turned global input off while it ran and gave it back at its end.
            Assert.True(manager.IsGlobalUIInputEnable());

            // A pushed intent of another task pauses the task below it; returning resumes it.
            var subIntent = new UIIntentReturnable(mainIntent, "FwuiTestSubTask");
            var sub = manager.StartUITask(subIntent, true) as FwuiTestUITask;
            Assert.Equal(Task.TaskState.Paused, main.State);
            Assert.Equal(Task.TaskState.Running, sub.State);
            // Returning to the previous intent hands back the paused main task and runs its
            // pipeline again, hence a second UpdateView.
            Assert.Same(main, manager.ReturnUITask(subIntent.PrevTaskIntent));
            Assert.Equal(Task.TaskState.Running, main.State);
            Assert.Equal(Task.TaskState.Paused, sub.State);
            Assert.Equal(2, main.UpdateViewCount);

            // A name never registered gives null instead of a task.
            Assert.Null(manager.StartUITask(new UIIntent("FwuiTestNotRegisteredTask")));
            main.Stop();
            sub.Stop();
            // A stopped task is no longer found by its name.
            Assert.Null(manager.FindUITaskWithName("FwuiTestMainTask"));
        }

        [Fact]
        public void AutoBindBindsTheControllerFieldsToTheObjectsAtTheirPaths()
        {
            // The children's names are the paths the controller's fields bind to, so BindFields
            // finds them under the root.
            var root = new GameObject("AppScoreUIPrefab");
            var stateCtrl = root.AddComponent<CommonUIStateController>();
            var closeButton = AddChild(root, "CloseButton").AddComponent<ButtonEx>();
            var confirmButton = AddChild(root, "ConfirmButton").AddComponent<ButtonEx>();
            var showPanel = AddChild(root, "Panel");
            stateCtrl.UIStateDescList.Add(new UIStateDesc { StateName = "Show", SetToShowGameObjectList = { showPanel } });
            stateCtrl.UIStateDescList.Add(new UIStateDesc { StateName = "Close" });

            // The path "./" puts the controller on the root itself.
            var ctrl = PrefabControllerBase.AddControllerToGameObject(root, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AppScoreUIController"), "AppScoreUIController") as AppScoreUIController;
            Assert.NotNull(ctrl);
            ctrl.BindFields();
            Assert.Same(stateCtrl, ctrl.AppScoreStateCtrl);
            Assert.Same(closeButton, ctrl.CloseButton);
            Assert.Same(confirmButton, ctrl.ConfirmButton);

            UIControllerBase clicked = null;
            // The listener is keyed by the button field's name and receives the controller itself,
            // not the button.
            ctrl.SetButtonClickListener("ConfirmButton", (c) => clicked = c);
            ctrl.ConfirmButton.onClick.Invoke();
            Assert.Same(ctrl, clicked);

            // The panel starts hidden so that switching to Show, which lists it, visibly turns it
            // on.
            showPanel.SetActive(false);
            ctrl.ShowAppScorePanel(true);
            Assert.Equal("Show", stateCtrl.GetCurrentUIState().StateName);
            Assert.True(showPanel.activeSelf);
            // Close does not list the panel, so switching to it turns the panel off again.
            ctrl.ShowAppScorePanel(false);
            Assert.False(showPanel.activeSelf);
        }

        [Fact]
        public void ACrewIconsDoubleClickHandlerRunsOnADoubleClickAndNotOnAClick()
        {
            var root = new GameObject("CommonCrewIconUIPrefab");
            var button = root.AddComponent<ButtonEx>();
            // The button and the scroll item share the root; Init ties the scroll item to the icon
            // controller so the button's events reach the icon.
            var scrollItem = root.AddComponent<ScrollItemBaseUIController>();
            var icon = PrefabControllerBase.AddControllerToGameObject(root, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CommonCrewIconUIController"), "CommonCrewIconUIController") as CommonCrewIconUIController;
            icon.BindFields();
            scrollItem.Init(icon);

            var doubleClicks = 0;
            icon.RegisterItemDoubleClickEvent(c => doubleClicks++);
            // A single click must not count as a double click.
            button.onClick.Invoke();
            Assert.Equal(0, doubleClicks);
            button.onDoubleClick.Invoke();
            Assert.Equal(1, doubleClicks);
        }

        [Fact]
        public void APopupsEndCallbackMayStartTheNextShowHideOrStateWhoseEndStillRuns()
        {
            var root = new GameObject("PopupWndUIPrefab");
            var stateCtrl = root.AddComponent<CommonUIStateController>();
            stateCtrl.UIStateDescList.Add(new UIStateDesc { StateName = "Show" });
            stateCtrl.UIStateDescList.Add(new UIStateDesc { StateName = "Close" });
            var wnd = root.AddComponent<CommonPopupWndUIControllerBase>();
            wnd.BindFields();
            bool started;
            var ends = new System.Collections.Generic.List<string>();
            // Each end callback starts a second Show whose own end callback records. The first
            // OnShowFinished ends the outer one, which starts the inner; the second ends the
            // inner, so "show" is recorded only if a start made inside an end callback still gets
            // its end.
            wnd.Show("Show", null, () => wnd.Show("Close", null, () => ends.Add("show"), true, false, out started), true, false, out started);
            wnd.OnShowFinished();
            wnd.OnShowFinished();
            wnd.Hide("Close", null, () => wnd.Hide("Show", null, () => ends.Add("hide"), true, false, out started), true, false, out started);
            wnd.OnHideFinished();
            wnd.OnHideFinished();
            wnd.StartState("Show", null, () => wnd.StartState("Close", null, () => ends.Add("state"), true, false, out started), true, false, out started);
            wnd.OnStateFinished();
            wnd.OnStateFinished();
            Assert.Equal(new[] { "show", "hide", "state" }, ends);
        }

        [Fact]
        public void AQueuedActionKeepsInputOffOnlyWhileItWaitsForItsTurn()
        {
            var manager = UIManager.Instance;
            // Starts from an empty queue, since UIManager.Instance is shared with the other tests.
            manager.ClearActionQueue();
            // The station's app score action before its quest is done: it can not
            // start, so it waits for no turn and keeps no input off.
            bool appScoreCanStart = false;
            // While m_cbCanStart returns false the item is not waiting for its turn, so its input
            // block does not apply yet.
            var appScore = new UIManager.UIActionQueueItem { m_name = "FwuiAppScore", m_blockGlobalUIInputForWaiting = true, m_cbCanStart = () => appScoreCanStart };
            manager.RegisterUIAction(appScore);
            manager.Tick();
            Assert.True(manager.IsGlobalUIInputEnable());

            // A quest dialog that can start waits its turn behind a running action and keeps input off.
            var running = new UIManager.UIActionQueueItem { m_name = "FwuiRunning", m_priority = 1 };
            // Priority 1 and no start check: the next Tick starts it, and it then runs until
            // OnEnd.
            manager.RegisterUIAction(running);
            manager.Tick();
            var quest = new UIManager.UIActionQueueItem { m_name = "FwuiQuest", m_blockGlobalUIInputForWaiting = true };
            // Registering alone turns input off, before any Tick, because the quest can start and
            // waits behind the running item.
            manager.RegisterUIAction(quest);
            Assert.False(manager.IsGlobalUIInputEnable());
            running.OnEnd();
            // With the running item ended, this Tick starts the quest; nothing waits, so input
            // comes back.
            manager.Tick();
            Assert.True(manager.IsGlobalUIInputEnable());

            // The app score, able to start while the quest dialog runs, waits its turn from the next tick.
            appScoreCanStart = true;
            // Now able to start but behind the running quest, the app score waits from this Tick
            // and turns input off.
            manager.Tick();
            Assert.False(manager.IsGlobalUIInputEnable());
            quest.OnEnd();
            manager.Tick();
            // After the quest ends and a Tick, the app score is still in the queue but no longer
            // waiting, so input is on.
            Assert.True(manager.IsUIActionQueueItemExist("FwuiAppScore"));
            Assert.True(manager.IsGlobalUIInputEnable());
            // Leaves the queue empty for the tests that follow.
            manager.ClearActionQueue();
        }

        [Fact]
        public void EachPipelineRunUpdatesTheViewPartsMarkedForItAndARequestMidRunWaitsItsTurn()
        {
            UIManager.Instance.RegisterUITaskWithGroup("FwuiMaskTestTask", new TypeDNName(typeof(FwuiMaskTestUITask).FullName), 0, null);
            var task = UIManager.Instance.StartUITask(new UIIntent("FwuiMaskTestTask")) as FwuiMaskTestUITask;
            Assert.NotNull(task);
            // The start's own pipeline run marks no part and records an empty string.
            Assert.Equal(new[] { "" }, task.Runs);

            // Parts 3 and 40 of 64; the next run starts with no part marked.
            Assert.True(task.Refresh(3, 40));
            // A refresh without parts records "" again, so the marks of the run before did not
            // carry over.
            Assert.True(task.Refresh());
            Assert.Equal(new[] { "", "3,40", "" }, task.Runs);

            // A request while a run goes on is refused, queued and run after it, in order.
            task.RequestsDuringNextRun = 2;
            // During the run for part 5, UpdateView asks for two more runs. Both calls return
            // false, yet both runs follow in order with nothing marked, giving "", "3,40", "",
            // "5", "", "".
            Assert.True(task.Refresh(5));
            Assert.Equal(new[] { "", "3,40", "", "5", "", "" }, task.Runs);
            Assert.Equal(new[] { false, false }, task.MidRunResults);
            task.Stop();
        }

        private static GameObject AddChild(GameObject parent, string name)
        {
            var go = new GameObject(name);
            // False keeps the child's local transform as created instead of keeping its world
            // position.
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }

    // A task with no layers: its pipeline goes straight to UpdateView.
    public class FwuiTestUITask : UITaskBase
    {
        public FwuiTestUITask(string name)
            : base(name)
        {
        }

        public int UpdateViewCount { get; private set; }

        /// <summary>
        /// False skips the static resource load, so the pipeline needs no assets to reach
        /// UpdateView.
        /// </summary>
        protected override bool IsNeedLoadStaticRes()
        {
            return false;
        }

        protected override void UpdateView()
        {
            UpdateViewCount++;
        }
    }

    // Marks view parts on its pipeline context before each run, as the game's tasks do, and
    // writes down the parts each UpdateView found marked.
    public class FwuiMaskTestUITask : FwuiTestUITask
    {
        public FwuiMaskTestUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// One entry per UpdateView: the marked part numbers joined by commas, or "" when none were
        /// marked.
        /// </summary>
        public readonly System.Collections.Generic.List<string> Runs = new System.Collections.Generic.List<string>();
        /// <summary>
        /// What each refresh requested from inside UpdateView returned, in order.
        /// </summary>
        public readonly System.Collections.Generic.List<bool> MidRunResults = new System.Collections.Generic.List<bool>();
        /// <summary>
        /// Counted down to zero inside the next UpdateView, so only that run makes requests; the
        /// runs it queues see zero.
        /// </summary>
        public int RequestsDuringNextRun;

        /// <summary>
        /// Marks the parts on the current pipeline context, then starts a run and returns whether
        /// it started.
        /// </summary>
        public bool Refresh(params int[] parts)
        {
            foreach (int part in parts)
            {
                m_currPipeLineCtx.AddUpdateMask(part);
            }
            return StartUpdatePipeLine(null, true);
        }

        protected override void UpdateView()
        {
            var marked = new System.Collections.Generic.List<string>();
            // Scans part numbers 0 to 63, the 64 parts the mask is read for.
            for (int i = 0; i < 64; i++)
            {
                if (m_currPipeLineCtx.IsNeedUpdate(i))
                {
                    marked.Add(i.ToString());
                }
            }
            // The scan and IsUpdateMaskClear must agree: an empty scan means a clear mask, and any
            // marked part means it is not.
            Assert.Equal(marked.Count == 0, m_currPipeLineCtx.IsUpdateMaskClear());
            Runs.Add(string.Join(",", marked));
            for (; RequestsDuringNextRun > 0; RequestsDuringNextRun--)
            {
                MidRunResults.Add(StartUpdatePipeLine(null, true));
            }
        }
    }
}
