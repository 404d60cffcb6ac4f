/*
 * Fills one row of a space station player list with the player's name, guild tag, level and
 * captain icon. The captain icon prefab is instantiated once, when binding completes, and reused
 * by every later UpdateView call.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationPlayerListItemUIController : UIControllerBase
    {
        public CommonCaptainIconUIController m_captainIconCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public ScrollItemBaseUIController ScrollItemCtrl;

        // 等级
        [AutoBind("./LvText")]
        public Text LvText;
        // 玩家名
        [AutoBind("./PlayerNameText")]
        public Text PlayerNameText;
        // []公会简称
        [AutoBind("./GuildCodeNameText")]
        public Text GuildCodeNameText;
        // 列表中的指挥官相关信息
        [AutoBind(".")]
        public CommonUIStateController ItemStateCtrl;

        // CommonCaptainUIPrefab 的相关挂接点
        [AutoBind("./CaptainIconDummy")]
        public Transform CaptainIconDummy;

        /// <summary>
        /// Depends on OnBindFiledsCompleted having created m_captainIconCtrl before this call.
        /// </summary>
        public void UpdateView(PlayerSimplestInfo info, Dictionary<string, UnityEngine.Object> resDict)
        {
            PlayerNameText.text = info.m_name;

            // Without a guild code, a localized string from the string table is shown; otherwise
            // the code is wrapped in brackets, for example "ABC" becomes "[ABC]".
            var guildStr = string.IsNullOrEmpty(info.m_guildCodeName) ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PlayerNotBelongToAnyGuild) : $"[{info.m_guildCodeName}]";
            GuildCodeNameText.text = guildStr;

            LvText.text = info.m_level.ToString();

            // resDict is passed through unchanged for the icon controller to use.
            m_captainIconCtrl.SetCommanderInfo(info, resDict);


        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            GameObject resGo = GetAssetInContainer<GameObject>("CommonCaptainUIPrefab");
            GameObject captainGo = Object.Instantiate(resGo);
            // Controllers are created before GetComponent runs, so the
            // CommonCaptainIconUIController lookup can find one.
            PrefabControllerCreater.CreateAllControllers(captainGo);
            // Passing false keeps the prefab's local transform values under the dummy instead of
            // its world position.
            captainGo.transform.SetParent(CaptainIconDummy, false);
            m_captainIconCtrl = captainGo.GetComponent<CommonCaptainIconUIController>();
            m_captainIconCtrl.Init(false);
        }
    }
}
