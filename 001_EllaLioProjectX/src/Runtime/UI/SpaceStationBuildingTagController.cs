/*
 * Shows a building's name on its tag through a bound Text component.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationBuildingTagController : UIControllerBase
    {

        /// <summary>
        /// Bound to the child text under the controller's object.
        /// </summary>
        [AutoBind("./BuildingTagNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuildingNameTag;

        public void SetBuildingName(string name)
        {
            BuildingNameTag.text = name;
        }
    }
}
