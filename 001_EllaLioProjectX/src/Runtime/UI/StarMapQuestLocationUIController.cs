/*
 * Shows a quest's localized name and icon on the star map and switches between a normal view and a
 * detail view. InitController must run first: it fills the text and sprite, applies "FirstState"
 * and resets the tracked show state. ShowQuestDetail then uses that tracked state to skip requests
 * that would not change anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapQuestLocationUIController : UIControllerBase
    {
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        CommonUIStateController m_uiStateController;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        Text m_questNameText;

        [AutoBind("./NameBGImage", AutoBindAttribute.InitState.NotInit, false)]
        Image m_questIcon;

        bool m_currShowState = false;

        public void InitController(LBProcessingQuestBase questInfo, Dictionary<string, Object> resDict)
        {
            m_questNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questInfo.GetConfInfo().NameStrKey);
            string iconSpritePath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/", questInfo.GetConfInfo().IconResPath);
            // resDict must already hold the sprite under the full path built above; a missing key
            // makes the dictionary indexer throw, and a value that is not a Sprite leaves the icon
            // null.
            m_questIcon.sprite = resDict[iconSpritePath] as Sprite;
            m_uiStateController.SetToUIStateExtra("FirstState", false, true, null);
            m_currShowState = false;
        }

        public void ShowQuestDetail(bool show)
        {
            // Example: right after InitController, ShowQuestDetail(false) returns here, while
            // ShowQuestDetail(true) switches to "ShowDetail".
            if (show == m_currShowState)
            {
                return;
            }
            m_currShowState = show;
            if (show)
            {
                m_uiStateController.SetToUIStateExtra("ShowDetail", false, true, null);
            }
            else
            {
                m_uiStateController.SetToUIStateExtra("Normal", false, true, null);
            }
        }
    }
}
