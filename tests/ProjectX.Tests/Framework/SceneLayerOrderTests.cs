/*
 * Checks two framework rules. Layer ordering goes through IsLowPriorityThan, where the
 * LayerLayoutDesc on a layer's GameObject supplies StayOnTop and Priority. A map-scene update
 * pipeline with no static resources to load returns true from StartUpdatePipeLine and reaches
 * UpdateView on each run.
 */
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Framework
{
    public class SceneLayerOrderTests
    {
        [Fact]
        public void AStayOnTopLayerRanksAboveANormalLayerOfHigherPriority()
        {
            var onTop = NewLayer("OnTop", true, 0);
            var normal = NewLayer("Normal", false, 5);
            // StayOnTop outranks the numeric priority, here 0 against 5, and the comparison agrees
            // in both directions.
            Assert.False(onTop.IsLowPriorityThan(normal));
            Assert.True(normal.IsLowPriorityThan(onTop));
        }

        [Fact]
        public void AMapScenePipelineWithNothingToLoadEndsSoTheNextOneRuns()
        {
            var task = new NothingToLoadMapSceneTask("NothingToLoadMapSceneTask");
            Assert.True(task.Run());
            // A second run on the same task also ends and updates the view again, so the count
            // reaches 2.
            Assert.True(task.Run());
            Assert.Equal(2, task.UpdateViewCount);
        }

        private static SceneLayerBase NewLayer(string name, bool stayOnTop, int priority)
        {
            var go = new GameObject(name);
            // The layout desc is added and filled before SceneLayerBase, so it is already on the
            // GameObject when the layer component is added.
            var desc = go.AddComponent<LayerLayoutDesc>();
            desc.StayOnTop = stayOnTop;
            desc.Priority = priority;
            return go.AddComponent<SceneLayerBase>();
        }
    }

    public class NothingToLoadMapSceneTask : MapSceneTaskBase
    {
        public NothingToLoadMapSceneTask(string name)
            : base(name)
        {
        }

        public int UpdateViewCount { get; private set; }

        public bool Run()
        {
            return StartUpdatePipeLine();
        }

        protected override bool IsNeedLoadStaticRes()
        {
            // Returning false leaves the pipeline nothing to load before the view update.
            return false;
        }

        protected override void UpdateView(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            UpdateViewCount++;
        }
    }
}
