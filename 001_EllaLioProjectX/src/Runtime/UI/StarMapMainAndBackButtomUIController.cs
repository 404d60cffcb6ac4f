/*
 * Holds bound references to a main button and a back button under this object; it has no behavior
 * of its own, so click handling is attached elsewhere.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapMainAndBackButtomUIController : UIControllerBase
    {
        #region UIBindField

        [AutoBind("./MainButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_mainButton;

        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backButton;
        #endregion

    }
}
