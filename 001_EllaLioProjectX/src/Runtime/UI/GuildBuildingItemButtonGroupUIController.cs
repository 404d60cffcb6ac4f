/*
 * Sets up the action buttons for a selected guild building. UpdateGuildBuildingItemButtonGroup
 * picks a UI state for either a guild building or a control hub building. For guild buildings it
 * also sets whether upgrade and recycle can be pressed, and at the end it decides whether the
 * activate button is visible. Membership is judged by comparing the given guild id with the
 * player's own guild from the player context.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingItemButtonGroupUIController : UIControllerBase
    {
        [AutoBind("./RecycleButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RecycleButton;

        [AutoBind("./UpgradeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UpgradeButton;

        [AutoBind("./JumpToButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx JumpToButton;

        [AutoBind("./DetailInfoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DetailInfoButton;

        [AutoBind("./AttackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AttackButton;

        [AutoBind("./ActivateButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ActivateButton;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildBuildingItemButtonGroupStateCtrl;

        public void UpdateGuildBuildingItemButtonGroup(uint guildId, GuildBuildingInfo buildingInfo)
        {
            if (GuildUIHelper.IsGuildBuilding(buildingInfo.m_buildingType))
                this.UpdateButtonGroupForGuildBuilding(guildId, buildingInfo);
            else
                this.UpdateButtonGroupForControlHubBuilding(guildId, buildingInfo);
            // Activate visibility is set after either branch, so it is also decided for control
            // hub buildings.
            this.ActivateButton.gameObject.SetActive(this.CanOperateActivate(guildId, buildingInfo));
        }

        private bool CanOperateActivate(uint guildId, GuildBuildingInfo buildingInfo)
        {
            LogicBlockGuildClient lbGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
            // A guildId of 0 never counts as the player's guild, whatever GetGuildId returns.
            bool isSameGuild = lbGuild != null && guildId > 0U && lbGuild.GetGuildId() == guildId;
            // Activate is shown only when all of these hold: same guild, the anti-teleport
            // activate permission, an anti-teleport station, and Normal status.
            if (isSameGuild && lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_AntiTeleportActivate) && buildingInfo.m_buildingType == GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation)
            {
                if (buildingInfo.m_status == GuildBuildingStatus.Normal)
                {
                    bool isInProcessing = false;
                    // Only the effect with the same instance id is checked. If no effect matches,
                    // the building counts as not processing and the button is shown.
                    foreach (GuildAntiTeleportEffectInfo antiTeleportEffect in lbGuild.GetAllGuildAntiTeleportEffectList())
                    {
                        if (antiTeleportEffect.m_instanceId == buildingInfo.m_instanceId)
                        {
                            isInProcessing = GuildUIHelper.IsGuildBuildingInProcessing(buildingInfo, antiTeleportEffect);
                            break;
                        }
                    }
                    if (isInProcessing)
                        return false;
                    return true;
                }
            }
            return false;
        }

        private void UpdateButtonGroupForGuildBuilding(uint guildId, GuildBuildingInfo buildingInfo)
        {
            LogicBlockGuildClient lbGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
            bool isSameGuild = lbGuild != null && guildId > 0U && lbGuild.GetGuildId() == guildId;
            bool canOperate = true;
            // Statuses other than Normal, Recycling and Deploying leave the UI state as it was.
            switch (buildingInfo.m_status)
            {
                case GuildBuildingStatus.Normal:
                case GuildBuildingStatus.Recycling:
                    if (isSameGuild)
                    {
                        this.GuildBuildingItemButtonGroupStateCtrl.SetToUIStateExtra("GuildBuildingForMember", false, true, (object)null);
                        break;
                    }
                    this.GuildBuildingItemButtonGroupStateCtrl.SetToUIStateExtra("GuildBuildingForVisitor", false, true, (object)null);
                    break;
                case GuildBuildingStatus.Deploying:
                    // A deploying building at level 0 gets the in-deploy state. A deploying
                    // building with a level gets the member or visitor state, just like a normal
                    // one.
                    if (buildingInfo.m_level == 0)
                    {
                        this.GuildBuildingItemButtonGroupStateCtrl.SetToUIStateExtra("GuildBuildingInDeploy", false, true, (object)null);
                        break;
                    }
                    this.GuildBuildingItemButtonGroupStateCtrl.SetToUIStateExtra(isSameGuild ? "GuildBuildingForMember" : "GuildBuildingForVisitor", false, true, (object)null);
                    break;
            }
            // Only a normal building may be upgraded or recycled (the dialogs' own checks ask the
            // same); deploying and recycling ones lock both buttons.
            if (!canOperate || buildingInfo.m_status != GuildBuildingStatus.Normal || buildingInfo.m_status == GuildBuildingStatus.Recycling)
            {
                // Example: a Deploying building at level 2 gets the member state but still has
                // both buttons locked here.
                this.UpgradeButton.interactable = false;
                this.RecycleButton.interactable = false;
            }
            else
            {
                this.UpgradeButton.interactable = true;
                this.RecycleButton.interactable = true;
            }
            // Level 5 or higher disables upgrade even for a normal building. Example: Normal at
            // level 5 keeps recycle enabled with upgrade disabled, while Normal at level 4 enables
            // both.
            if (buildingInfo.m_level < 5)
                return;
            this.UpgradeButton.interactable = false;
        }

        private void UpdateButtonGroupForControlHubBuilding(uint guildId, GuildBuildingInfo buildingInfo)
        {
            // Ignores both arguments and leaves upgrade and recycle interactability as they were.
            this.GuildBuildingItemButtonGroupStateCtrl.SetToUIStateExtra("ControllHubBuilding", false, true, (object)null);
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already true while the base method runs.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }
    }
}
