/*
 * Opens the tech upgrade flow for one tech id and returns true only when a UI task was started. It
 * needs a ProjectX player context, a character that is not in space and stays with the mothership,
 * and the tech function open. It then opens the speed-up screen when the tech component has
 * upgrade info for the id, and the upgrade info screen otherwise.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUIHelper
    {
        public static bool StartTechUpgradeUIById(int techId, UIIntent returnIntent, IUIBackgroundManager backgroundManager = null)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx == null)
                return false;
            // Failing the location check only shows a tip, then drops through to the final return
            // false.
            if (playerCtx.GetLBCharacter().IsInSpace() || !playerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_YouMustBeAtTheBaseStationForScientificResearchOperations));
            }
            else
            {
                Debug.Log("<color=white>跳转到科技界面</color>");
                if (!playerCtx.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_Tech))
                {
                    TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Tech);
                    return false;
                }

                var techUpgradeInfo = playerCtx.GetLBTech().GetUpgradeInfo(techId);
                if (techUpgradeInfo != null)
                {
                    return TechUpgradeSpeedUpUITask.StartTechUpgradeSpeedUpUITask(returnIntent, techId) != null;
                }
                else
                {
                    return TechUpgradeInfoUITask.StartTechUpgradeInfoUITask(returnIntent, techId, null, backgroundManager) != null;
                }
            }
            return false;
        }
    }

}
