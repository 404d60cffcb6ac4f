/*
 * Shows a popup that marks which ship classes are allowed, greying out the icons of classes that
 * are not. Once fields are bound, the popup hides itself and links six ship types to the state
 * controller of each type's icon. ShowAllowInShipTypePanel makes it visible and sets every mapped
 * icon to "Normal" or "Grey" based on the given type list. It then returns a serial process that
 * plays the root controller's "Show" state. GetEffectProcess returns the matching "Close" process,
 * and SetPostion places the panel by its anchored position.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllowInShipGroupUIController : CommonPopupWndUIControllerBase
    {
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Starts hidden, and only ShowAllowInShipTypePanel turns the object back on.
            base.gameObject.SetActive(false);
            // The map is filled here because the AutoBind icon fields are set only after binding
            // completes. A ShipType missing from this map never has its icon updated.
            m_allowInShipTypeDict[ShipType.ShipType_Frigate] = AllowInShipTypeFrigate;
            m_allowInShipTypeDict[ShipType.ShipType_Destroyer] = AllowInShipTypeDestroyer;
            m_allowInShipTypeDict[ShipType.ShipType_Cruiser] = AllowInShipTypeCruiser;
            m_allowInShipTypeDict[ShipType.ShipType_BattleCruiser] = AllowInShipTypeBattleCruiser;
            m_allowInShipTypeDict[ShipType.ShipType_BattleShip] = AllowInShipTypeBattleShip;
            m_allowInShipTypeDict[ShipType.ShipType_Industry] = AllowInShipTypeIndustryShip;
        }

        public CommonUIStateEffectProcess ShowAllowInShipTypePanel(List<ShipType> shipTypeList)
        {
            base.gameObject.SetActive(true);
            foreach (var keyValue in m_allowInShipTypeDict)
            {
                // CommonLogicUtil decides the match. For example, if Frigate matches the given
                // list, its icon goes to "Normal", while a Cruiser that does not match goes to
                // "Grey".
                if (CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(shipTypeList, keyValue.Key))
                {
                    keyValue.Value.SetToUIStateExtra(AllowInImageUIState_AllowIn, false, true);
                }
                else
                {
                    keyValue.Value.SetToUIStateExtra(AllowInImageUIState_NotAllowIn, false, true);
                }
            }
            // Builds a serial process around the root controller's "Show" state and hands it back
            // to the caller.
            var info = new UIPlayingEffectInfo(m_stateCtrl,"Show",false,false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                info
            );
        }
        public void  SetPostion(Vector2 anchorPosition)
        {
            // The object must have a RectTransform, as any UI element does. Otherwise the as-cast
            // gives null and the next line throws.
            var rect = this.transform as RectTransform;
            rect.anchoredPosition = anchorPosition;
        }
        public CommonUIStateEffectProcess GetEffectProcess()
        {
            // Counterpart to the process in ShowAllowInShipTypePanel, built the same way but with
            // the "Close" state.
            var info = new UIPlayingEffectInfo(m_stateCtrl,"Close",false,false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                info
            );
        }
        /// <summary>
        /// Maps a ship type to its icon controller and is filled in OnBindFiledsCompleted. The
        /// ShipTypeComparer is supplied as the key comparer.
        /// </summary>
        protected Dictionary<ShipType, CommonUIStateController> m_allowInShipTypeDict = new Dictionary<ShipType, CommonUIStateController>(new CommonEnumComparerUtil.ShipTypeComparer());
        /// <summary>
        /// State names set on each icon controller: "Normal" marks an allowed class and "Grey" a
        /// class that is not allowed.
        /// </summary>
        private const string AllowInImageUIState_AllowIn = "Normal";
        private const string AllowInImageUIState_NotAllowIn = "Grey";
        /// <summary>
        /// "./" binds the controller on the popup's own root, which plays the Show and Close
        /// states.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        protected CommonUIStateController m_stateCtrl;
        [AutoBind("./InfoGroup/FF", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeFrigate;

        [AutoBind("./InfoGroup/DD", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeDestroyer;

        [AutoBind("./InfoGroup/CA", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeCruiser;

        [AutoBind("./InfoGroup/BC", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeBattleCruiser;

        [AutoBind("./InfoGroup/BB", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeBattleShip;

        [AutoBind("./InfoGroup/IN", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeIndustryShip;
        [AutoBind("./BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;
    }


}
