/*
 * Runs a drag-to-rotate solar-system puzzle on a single non-UI background layer. The static
 * starter stores the solar-system id in an intent. OnStart or OnResume read the id back, and
 * UpdateView passes it to the main controller's Init. InitAllUIControllers takes the first
 * controller and subscribes to its gesture and matching-end events. Each gesture rotates the
 * system and compares the matching rate with the configured threshold, completing the puzzle once
 * that threshold is reached. After completion, OnMatchingEnd re-enables base input and raises the
 * completion event.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using System;
    using UnityEngine;

    public class PuzzleGameBGUITask : UITaskBase
    {
        public PuzzleGameBGUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// The id is written under ParamsKeySolarsystemId, but InitDataFromIntent reads it with the
        /// literal "SolarsystemId". The two strings must stay equal.
        /// </summary>
        public static UITaskBase StartPuzzleGameBGUITask(int solarSyatemId, Action redirectPipLineOnLoadAllResCompleted = null)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName, null);
            intent.SetParam<int>(ParamsKeySolarsystemId, solarSyatemId);
            return UIManager.Instance.StartUITask(intent, false, false, redirectPipLineOnLoadAllResCompleted, null);
        }

        /// <summary>
        /// While the axis is locked, gestures use only the vertical slide and rotate about a single
        /// axis.
        /// </summary>
        public void LockAxi(bool isLock)
        {
            this.m_isLockAxi = isLock;
        }

        public float GetMatchingRate()
        {
            return this.m_mainCtrl.GetMatchingRate();
        }

        /// <summary>
        /// WorldToScreenPoint returns a Vector2, so the z component of the result is always 0.
        /// </summary>
        public Vector3 GetTargetSolarSystemScreenPos()
        {
            return RectTransformUtility.WorldToScreenPoint(base.MainLayer.LayerCamera, this.m_mainCtrl.GetTargetSolarSystemPos());
        }

        public Vector3 GetCenterPos()
        {
            return RectTransformUtility.WorldToScreenPoint(base.MainLayer.LayerCamera, this.m_mainCtrl.GetCenterPos());
        }

        /// <summary>
        /// Sets m_isComplete as well as disabling input. The task's IsUIInputEnable checks that
        /// flag, so gestures stay ignored even after OnMatchingEnd re-enables base input, until a
        /// new intent resets the flag.
        /// </summary>
        public void CompletePuzzleGame()
        {
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_StarDataRecover_AutoMove, null, 1f);
            base.EnableUIInput(false, false);
            this.m_mainCtrl.CompletePuzzleGame();
            this.m_isComplete = true;
        }

        public void AddHintSolasystemCount(int addCount = 1)
        {
            this.m_mainCtrl.SetHintSolarSystem(addCount);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitDataFromIntent(intent as UIIntentCustom);
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Resuming re-reads the intent, which clears m_isComplete. It pushes the main layer back
        /// onto the scene stack if the layer has left it.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitDataFromIntent(intent as UIIntentCustom);
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Pause and stop both silence the rotation sound, so it does not outlast the active task.
        /// </summary>
        protected override void OnPause()
        {
            this.m_mainCtrl.StopMoveSound();
            base.OnPause();
        }

        protected override void OnStop()
        {
            this.m_mainCtrl.StopMoveSound();
            base.OnStop();
        }

        protected override void UpdateView()
        {
            // Reinitialises the controller from the id most recently read from an intent.
            this.m_mainCtrl.Init(this.m_solarsystemId);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // If there are no controllers, or the first one is not a PuzzleGameBGUIController, no
            // events are subscribed.
            if (base.m_uiCtrlArray.Length > 0)
            {
                this.m_mainCtrl = base.m_uiCtrlArray[0] as PuzzleGameBGUIController;
                if (this.m_mainCtrl != null)
                {
                    this.m_mainCtrl.EventOnTransformGestureSlipping += new Action<float, float>(this.OnScreenSlippingOperationHappend);
                    this.m_mainCtrl.EventOnMatcingEnd += new System.Action(this.OnMatchingEnd);
                }
            }
        }

        private void InitDataFromIntent(UIIntentCustom uiIntent)
        {
            // The flag is reset on every start and resume. A null intent keeps the previous id.
            this.m_isComplete = false;
            if (uiIntent != null)
            {
                this.m_solarsystemId = uiIntent.GetStructParam<int>("SolarsystemId");
            }
        }

        private void OnScreenSlippingOperationHappend(float slippingX, float slippingY)
        {
            float moveIntensity;
            if (this.IsUIInputEnable)
            {
                if (this.m_isLockAxi)
                {
                    // Example: slippingY 10 and m_rotateParamZ 0.5 give rotateZ 5, a rotation of
                    // (-5,0,0) and an intensity of 5.
                    float rotateZ = slippingY * this.m_mainCtrl.m_puzzleGameDesc.m_rotateParamZ;
                    moveIntensity = Math.Abs(rotateZ);
                    this.m_mainCtrl.RotateSolarsystem(Vector3.left * rotateZ);
                }
                else
                {
                    // Example: slippingX 4, slippingY -2 and both params 1 give rotateX 4 and
                    // rotateY -2. The rotation is (0,-4,-2) and the intensity is (2+4)/2 = 3.
                    float rotateY = slippingY * this.m_mainCtrl.m_puzzleGameDesc.m_rotateParamY;
                    float rotateX = slippingX * this.m_mainCtrl.m_puzzleGameDesc.m_rotateParamX;
                    moveIntensity = (Math.Abs(rotateY) + Math.Abs(rotateX)) / 2f;
                    this.m_mainCtrl.RotateSolarsystem((Vector3.forward * rotateY) + (Vector3.down * rotateX));
                }
                float matchingRate = this.GetMatchingRate();
                // Reaching the threshold completes the puzzle instead of updating the move voice.
                // The change event still fires with the rate measured before completion.
                if (matchingRate >= this.m_mainCtrl.m_puzzleGameDesc.m_completeMatchingRate)
                {
                    this.CompletePuzzleGame();
                }
                else
                {
                    this.m_mainCtrl.SetMoveVoice(moveIntensity);
                }
                if (this.EventOnMatcingChange != null)
                {
                    this.EventOnMatcingChange(matchingRate);
                }
            }
        }

        private void OnMatchingEnd()
        {
            base.EnableUIInput(true, true);
            if (this.EventOnMatcingComplete != null)
            {
                this.EventOnMatcingComplete();
            }
        }

        public event Action<float> EventOnMatcingChange;

        public event Action EventOnMatcingComplete;

        /// <summary>
        /// Hides the base property, adding the completion flag to the gesture handler's input
        /// check.
        /// </summary>
        protected bool IsUIInputEnable =>
            (!this.m_isComplete && base.IsUIInputEnable);

        protected override UITaskBase.LayerDesc[] LayerDescArray =>
            this.m_layerDescArray;

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray =>
            this.m_uiCtrlDescArray;

        public const string ParamsKeySolarsystemId = "SolarsystemId";
        private int m_solarsystemId;
        private bool m_isLockAxi;
        private bool m_isComplete;
        private PuzzleGameBGUIController m_mainCtrl;
        /// <summary>
        /// One non-UI layer is loaded from a prefab. Its controller attaches at the layer root, and
        /// InitAllUIControllers expects it at index 0.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[] { new UITaskBase.LayerDesc { m_layerName = "PuzzleBGLayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/ConstellationPuzzle_ABS/ConstellationPuzzle_Pfb.prefab", m_isUILayer = false } };
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[] { new UITaskBase.UIControllerDesc { m_attachLayerName = "PuzzleBGLayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.PuzzleGameBGUIController"), m_ctrlName = "PuzzleGameBGUIController" } };
        public const string TaskName = "PuzzleGameBGUITask";
    }
}
