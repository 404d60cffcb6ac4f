using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The small window a loss warning button opens: it says whether the ship may be lost where the
    /// player is going ("Danger") or not ("Safety"). It opens beside the button and closes on any
    /// tap.
    /// </summary>
    public class LossWarningWindowUITask : UITaskBase
    {
        public const string TaskName = "LossWarningWindowUITask";

        private const string ParamKeyIsDanger = "IsDanger";
        private const string ParamKeyPos = "WindowPos";
        private const string ParamKeyRectSize = "RectSize";
        private const string ParamKeySpaceSize = "SpaceSize";
        private const string ParamKeyPosType = "PosType";

        /// <summary>
        /// Where the window opens: at the given position, or beside the given rect (left or
        /// right of it, spaceSize apart).
        /// </summary>
        public enum LossWarningWindowPos
        {
            UseInput,
            Left,
            Right,
        }

        private readonly LayerDesc[] m_layerDescArray =
        {
            new LayerDesc
            {
                m_layerName = "LossWarningWindowUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/LossWarningWindowUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        private readonly UIControllerDesc[] m_uiCtrlDescArray =
        {
            new UIControllerDesc
            {
                m_attachLayerName = "LossWarningWindowUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.LossWarningWindowUIController"),
                m_ctrlName = "LossWarningWindowUIController",
            },
        };

        private LossWarningWindowUIController m_mainCtrl;
        private Action m_onClose;

        public LossWarningWindowUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Opens the window for a dangerous or a safe place at pos; with Left or Right it opens
        /// beside the rect of rectSize centred at pos. onClose runs when the player closes it.
        /// </summary>
        public static LossWarningWindowUITask ShowLossWarningWindowUITask(bool isDanger, Vector3 pos, Vector2 rectSize,
            float spaceSize, LossWarningWindowPos posType, Action onClose = null)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(ParamKeyIsDanger, isDanger);
            intent.SetParam(ParamKeyPos, pos);
            intent.SetParam(ParamKeyRectSize, rectSize);
            intent.SetParam(ParamKeySpaceSize, spaceSize);
            intent.SetParam(ParamKeyPosType, posType);
            var task = UIManager.Instance.StartUITask(intent) as LossWarningWindowUITask;
            if (task == null)
            {
                Debug.LogError("ShowLossWarningWindowUITask: LossWarningWindowUITask start fail");
                return null;
            }
            task.m_onClose = onClose;
            return task;
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_mainCtrl == null && m_uiCtrlArray != null && m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as LossWarningWindowUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                }
            }
        }

        protected override void UpdateView()
        {
            var intent = m_currIntent as UIIntentCustom;
            if (m_mainCtrl == null || intent == null)
            {
                return;
            }
            var posType = intent.GetStructParam<LossWarningWindowPos>(ParamKeyPosType);
            var pos = intent.GetStructParam<Vector3>(ParamKeyPos);
            var rectSize = intent.GetStructParam<Vector2>(ParamKeyRectSize);
            var spaceSize = intent.GetStructParam<float>(ParamKeySpaceSize);
            m_mainCtrl.ShowWindow(intent.GetStructParam<bool>(ParamKeyIsDanger), GetWindowPos(posType, pos, rectSize, spaceSize));
        }

        /// <summary>
        /// The window's position: the input one, or half the rect and the space to its left or
        /// right.
        /// </summary>
        private Vector3 GetWindowPos(LossWarningWindowPos posType, Vector3 pos, Vector2 rectSize, float spaceSize)
        {
            switch (posType)
            {
                case LossWarningWindowPos.Left:
                    return new Vector3(pos.x - rectSize.x * 0.5f - spaceSize, pos.y, pos.z);
                case LossWarningWindowPos.Right:
                    return new Vector3(pos.x + rectSize.x * 0.5f + spaceSize, pos.y, pos.z);
                default:
                    return pos;
            }
        }

        private void OnCloseButtonClick()
        {
            Pause();
            var onClose = m_onClose;
            m_onClose = null;
            if (onClose != null)
            {
                onClose();
            }
        }

        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnCloseButtonClick -= OnCloseButtonClick;
            }
            base.OnStop();
        }
    }
}
