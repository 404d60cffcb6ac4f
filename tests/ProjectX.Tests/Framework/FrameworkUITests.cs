using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Framework
{
    // One class, so the tests that share UIManager.Instance do not run at the same time.
    public class FrameworkUITests
    {
        [Fact]
        public void StartUITaskRunsTheRegisteredTaskAndReturnResumesTheOneBelow()
        {
            var manager = UIManager.Instance;
            manager.RegisterUITaskWithGroup("FwuiTestMainTask", new TypeDNName(typeof(FwuiTestUITask).FullName), 0, null);
            manager.RegisterUITaskWithGroup("FwuiTestSubTask", new TypeDNName(typeof(FwuiTestUITask).FullName), 0, null);

            bool? pipelineEnd = null;
            var mainIntent = new UIIntent("FwuiTestMainTask");
            var main = manager.StartUITask(mainIntent, true, false, null, (res) => pipelineEnd = res) as FwuiTestUITask;
            Assert.NotNull(main);
            Assert.True(pipelineEnd);
            Assert.Equal(1, main.UpdateViewCount);
            Assert.Same(main, manager.FindUITaskWithName("FwuiTestMainTask"));
            // The pipeline turned global input off while it ran and gave it back at its end.
            Assert.True(manager.IsGlobalUIInputEnable());

            // A pushed intent of another task pauses the task below it; returning resumes it.
            var subIntent = new UIIntentReturnable(mainIntent, "FwuiTestSubTask");
            var sub = manager.StartUITask(subIntent, true) as FwuiTestUITask;
            Assert.Equal(Task.TaskState.Paused, main.State);
            Assert.Equal(Task.TaskState.Running, sub.State);
            Assert.Same(main, manager.ReturnUITask(subIntent.PrevTaskIntent));
            Assert.Equal(Task.TaskState.Running, main.State);
            Assert.Equal(Task.TaskState.Paused, sub.State);
            Assert.Equal(2, main.UpdateViewCount);

            Assert.Null(manager.StartUITask(new UIIntent("FwuiTestNotRegisteredTask")));
            main.Stop();
            sub.Stop();
            Assert.Null(manager.FindUITaskWithName("FwuiTestMainTask"));
        }

        [Fact]
        public void AutoBindBindsTheControllerFieldsToTheObjectsAtTheirPaths()
        {
            var root = new GameObject("AppScoreUIPrefab");
            var stateCtrl = root.AddComponent<CommonUIStateController>();
            var closeButton = AddChild(root, "CloseButton").AddComponent<ButtonEx>();
            var confirmButton = AddChild(root, "ConfirmButton").AddComponent<ButtonEx>();
            var showPanel = AddChild(root, "Panel");
            stateCtrl.UIStateDescList.Add(new UIStateDesc { StateName = "Show", SetToShowGameObjectList = { showPanel } });
            stateCtrl.UIStateDescList.Add(new UIStateDesc { StateName = "Close" });

            var ctrl = PrefabControllerBase.AddControllerToGameObject(root, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AppScoreUIController"), "AppScoreUIController") as AppScoreUIController;
            Assert.NotNull(ctrl);
            ctrl.BindFields();
            Assert.Same(stateCtrl, ctrl.AppScoreStateCtrl);
            Assert.Same(closeButton, ctrl.CloseButton);
            Assert.Same(confirmButton, ctrl.ConfirmButton);

            UIControllerBase clicked = null;
            ctrl.SetButtonClickListener("ConfirmButton", (c) => clicked = c);
            ctrl.ConfirmButton.onClick.Invoke();
            Assert.Same(ctrl, clicked);

            showPanel.SetActive(false);
            ctrl.ShowAppScorePanel(true);
            Assert.Equal("Show", stateCtrl.GetCurrentUIState().StateName);
            Assert.True(showPanel.activeSelf);
            ctrl.ShowAppScorePanel(false);
            Assert.False(showPanel.activeSelf);
        }

        private static GameObject AddChild(GameObject parent, string name)
        {
            var go = new GameObject(name);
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

        protected override bool IsNeedLoadStaticRes()
        {
            return false;
        }

        protected override void UpdateView()
        {
            UpdateViewCount++;
        }
    }
}
