/*
 * Fills one entry in a guild fleet list, either from a GuildFleetSimpleInfo or as a numbered empty
 * placeholder. SetItemInfo sets name, commander, member count and commander icon, and switches
 * each sub-element's state controller between filled and "Empty". SetItemNullState numbers the
 * slot and switches the whole entry to its empty state. The guild logic block is fetched from the
 * player context on each use.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildFleetItemController : UIControllerBase
    {
        /// <summary>
        /// Read again on every access. Because of the "as" cast, a player context of another type
        /// gives null and makes the GetLBGuild call throw.
        /// </summary>
        private LogicBlockGuildClient lbGuild => PlayerCtx.GetLBGuild();
        ProjectXPlayerContext PlayerCtx => GameManager.Instance.PlayerContext as ProjectXPlayerContext;

        #region Auto bind Properties

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_button;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_mainStateCtrl;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_teamNameStateCtrl;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit)]
        public Text m_teamNameText;

        [AutoBind("./TextGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_nameStateCtrl;

        [AutoBind("./TextGroup/TeamText", AutoBindAttribute.InitState.NotInit)]
        public Text m_nameText;

        [AutoBind("./PeopleText", AutoBindAttribute.InitState.NotInit)]
        public Text m_peopleCountText;

        [AutoBind("./NumberBgText", AutoBindAttribute.InitState.NotInit)]
        public Text m_nullStateNumberText;

        [AutoBind("./CaptainGroup", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_captainPhotoStateCtrl;

        [AutoBind("./CaptainGroup/CommonCaptainImage", AutoBindAttribute.InitState.NotInit)]
        public Image m_captainPhoto;
        #endregion
        public void SetItemInfo(GuildFleetSimpleInfo data, Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict)
        {
            // Resets the main state first, since SetItemNullState may have left a reused entry in
            // "Empty".
            this.m_mainStateCtrl.SetToUIStateExtra("Nomal", false, true);
            // The fleet the player belongs to is highlighted by matching its instance id against
            // the guild's current fleet id.
            this.m_teamNameStateCtrl.SetToUIStateExtra(data.m_fleetInstanceId == lbGuild.GetGuildFleetId() ? "MySelf" : "Normal", false, true);
            this.m_teamNameText.text = GuildUIHelper.GetGuildFleetName(data.m_fleetCustomName, data.m_fleetSeqId);
            // With no commander name the text is left untouched and the group switches to its
            // "Empty" state.
            if (string.IsNullOrEmpty(data.m_fleetCommanderName))
            {
                this.m_nameStateCtrl.SetToUIStateExtra("Empty", false, true);
            }
            else
            {
                this.m_nameText.text = data.m_fleetCommanderName;
                this.m_nameStateCtrl.SetToUIStateExtra("Normal", false, true);
            }
            // The capacity shown is a fixed 50, so a fleet with 12 members reads "12/50".
            this.m_peopleCountText.text = string.Format("{0}/{1}", data.m_fleetMemberCount, 50);

            var pic = CharacterUIHelper.GetCircularIconFromAvatarId(data.m_fleetCommanderAvatarId);
            // The icon must already be in the cache passed in. This method loads nothing, so an
            // uncached path falls through to the empty state.
            if (!string.IsNullOrEmpty(pic) && m_dynamicResCacheDict.ContainsKey(pic))
            {
                this.m_captainPhoto.sprite = m_dynamicResCacheDict[pic] as Sprite;
                this.m_captainPhotoStateCtrl.SetToUIStateExtra("Normal", false, true);
            }
            else
            {
                // The missing icon is logged along with the avatar id and resolved path to help
                // find absent resources.
                this.m_captainPhotoStateCtrl.SetToUIStateExtra("Empty", true, true);
                Debug.Log(string.Format("GuildFleetItemController AvatarId={0} 头像资源不存在({1})", data.m_fleetCommanderAvatarId, pic));
            }
        }

        public void SetItemNullState(int index)
        {
            // Pads to two digits, so index 3 shows as "03" and index 12 as "12".
            this.m_nullStateNumberText.text = string.Format("{0:00}", index);
            this.m_mainStateCtrl.SetToUIStateExtra("Empty", false, true);
        }
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
    }
}
