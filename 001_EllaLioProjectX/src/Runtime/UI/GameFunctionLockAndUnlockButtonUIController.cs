using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class GameFunctionLockAndUnlockButtonUIController : UIControllerBase
    {
        public SystemFuncType m_systemFunType;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public Button GameFunctionLockButton;

        [AutoBind("./ClickCollider", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform GameFunctionLockArea;

        public void Init()
        {
            // Each call adds another listener, so calling Init twice would show the tip twice per
            // click.
            GameFunctionLockButton.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(m_systemFunType);
        }

        public void UpdateLockArea(UnityEngine.Vector3 centerLocalPos, RectTransform buttonTransform
            , UnityEngine.Vector3 centerLocalPos2, RectTransform clickTransform)
        {
            // The root and the click area each take the pivot and rect size of their source
            // transform, the given local position and unit scale, so they cover the source without
            // inheriting its scale.
            Vector2 size = buttonTransform.rect.size;

            (this.GameFunctionLockButton.transform as RectTransform).pivot = buttonTransform.pivot;
            (this.GameFunctionLockButton.transform as RectTransform).sizeDelta = size;
            this.GameFunctionLockButton.transform.localPosition = centerLocalPos;
            this.GameFunctionLockButton.transform.localScale = Vector3.one;

            Vector2 size2 = clickTransform.rect.size;
            (this.GameFunctionLockArea.transform as RectTransform).pivot = clickTransform.pivot;
            (this.GameFunctionLockArea.transform as RectTransform).sizeDelta = size2;
            this.GameFunctionLockArea.transform.localPosition = centerLocalPos2;
            this.GameFunctionLockArea.transform.localScale = Vector3.one;
        }
    }
}
