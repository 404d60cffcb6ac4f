/*
 * Keeps at most one chat bubble object under this controller's transform and swaps it when the
 * kind of message or its side changes. GetItemPrefabByContentType reuses the current instance when
 * the requested content type and sender flag match the cached pair. Otherwise it destroys the old
 * one, maps the pair to an asset name through GetPrefabName, instantiates that asset from the
 * container, attaches it here and creates its controllers. The four fields m_currPrefab,
 * m_contentType, m_isSelf and m_isHasChildPrefab form the cache and are updated together only
 * after a new instance is built.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChatItemManagerUIController : UIControllerBase
    {
        [AutoBind(".")] public ScrollItemBaseUIController m_scrollItemCtrl;
        
        //消息类型
        private ChatContentType m_contentType;
        
        //是否发送者
        private bool m_isSelf;

        //当前预制
        private GameObject m_currPrefab;
        
        //是否存在子预制
        private bool m_isHasChildPrefab;
        
        #region 聊天预制名称
        //右侧类型——链接
        private const string RightLinkPrefabName = "RightChatLinkPrefab";
        //右侧类型——文字
        private const string RightTextPrefabName = "RightChatTextPrefab";
        //右侧类型——语音
        private const string RightSoundPrefabName = "RightChatSoundPrefab";
        
        //左侧类型——链接
        private const string LeftLinkPrefabName = "LeftChatLinkPrefab";
        //左侧类型——文字
        private const string LeftTextPrefabName = "LeftChatTextPrefab";
        //左侧类型——语音
        private const string LeftSoundPrefabName = "LeftChatSoundPrefab";
        #endregion
        
        public GameObject GetItemPrefabByContentType(ChatContentType contentType, bool isSelf)
        {
            // The cache is consulted only once a child exists, so the default field values are
            // never compared on first use.
            if (m_isHasChildPrefab)
            {
                if (m_contentType == contentType && m_isSelf == isSelf)
                {
                    return m_currPrefab;
                }
                // The old bubble is destroyed before the new one is built, so two bubbles are
                // never attached at once; if the new name turns out empty, the method returns null
                // with no child left.
                Destroy(m_currPrefab);
                m_currPrefab = null;
                m_isHasChildPrefab = false;
            }
            
            var prefabName = GetPrefabName(contentType, isSelf);

            if (string.IsNullOrEmpty(prefabName))
            {
                return null;
            }

            var prefab = GetAssetInContainer<GameObject>(prefabName);

            var itemObj = Instantiate(prefab);
            // Passing false keeps the instance's local position, rotation and scale instead of
            // preserving its world placement.
            itemObj.transform.SetParent(transform, false);
            
            PrefabControllerCreater.CreateAllControllers(itemObj);
            m_currPrefab = itemObj;
            m_contentType = contentType;
            m_isSelf = isSelf;
            m_isHasChildPrefab = true;

            return m_currPrefab;
        }
        
        /// <summary>
        /// Self messages map to the right-hand assets and others to the left, and all the listed
        /// object types share one link asset. For example, (Voice, false) gives
        /// LeftSoundPrefabName. Any other content type returns string.Empty, which the caller
        /// treats as no bubble.
        /// </summary>
        private string GetPrefabName(ChatContentType contentType, bool isSelf)
        {
            string currIndex = string.Empty;
            switch (contentType)
            {
                //文字
                case ChatContentType.Text:
                    currIndex = isSelf ? RightTextPrefabName : LeftTextPrefabName;
                    break;
                //语音
                case ChatContentType.Voice:
                    currIndex = isSelf ? RightSoundPrefabName : LeftSoundPrefabName;
                    break;
                //特殊对象消息类型
                case ChatContentType.Player:
                case ChatContentType.Location:
                case ChatContentType.Item:
                case ChatContentType.Ship:
                case ChatContentType.TeamInvite:
                case ChatContentType.KillRecord:
	            case ChatContentType.DelegateMission:
	            case ChatContentType.Guild:
	            case ChatContentType.SailReport:
                case ChatContentType.GuildBattleReport:
                    currIndex = isSelf ? RightLinkPrefabName : LeftLinkPrefabName;
                    break;
                default:
                    break;
            }

            return currIndex;
        }
    }
}
