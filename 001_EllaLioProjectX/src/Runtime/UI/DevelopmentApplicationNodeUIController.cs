/*
 * Fills one entry of a development project list from a ConfigDataDevelopmentProjectInfo: icon,
 * title, one or two rank and sub-rank badges, and a red point. Init must run first, because it
 * caches the ScrollItemBaseUIController that ItemIndex reads. UpdateViewOnNode stores the config
 * as NodeInfo and looks up each sprite by its resource path in the caller's resDict. The lower
 * badge comes from ResultRange[0], and the upper badge and divider line appear only when a second
 * range exists.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class DevelopmentApplicationNodeUIController : UIControllerBase
    {
        /// <summary>
        /// Several fields bind the same node: QualityImage02 is bound as a GameObject and as a
        /// state controller, and TechImage02 as a GameObject and as an Image. Hiding the GameObject
        /// therefore also hides that badge.
        /// </summary>
        [AutoBind("./ExploitDescText/InfoGroup/QualityImage02", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_upperSubRankGo;

        [AutoBind("./ExploitDescText/InfoGroup/TechImage02", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_upperRankGo;

        [AutoBind("./ExploitDescText/InfoGroup/LineImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_lineGo;

        [AutoBind("./RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_redPointGo;

        [AutoBind("./ExploitDescText/InfoGroup/TechImage02", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_upperRankImage;

        [AutoBind("./ExploitDescText/InfoGroup/QualityImage02/SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_upperSubRankImage;

        [AutoBind("./ExploitDescText/InfoGroup/QualityImage02", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_upperSubRankStateCtrl;

        [AutoBind("./ExploitDescText/InfoGroup/TechImage01", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_lowerRankImage;

        [AutoBind("./ExploitDescText/InfoGroup/QualityImage01/SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_lowerSubRankImage;

        [AutoBind("./ExploitDescText/InfoGroup/QualityImage01", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_lowerSubRankStateCtrl;

        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_titleText;

        [AutoBind("./PreviewButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_applyButton;

        [AutoBind("./FunctionIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_iconImage;

        /// <summary>
        /// Set by Init from a component on the same GameObject; ItemIndex reads it.
        /// </summary>
        private ScrollItemBaseUIController m_scrollItemBaseUICtrl;

        public DevelopmentApplicationNodeUIController()
        {
        }

        public void Init()
        {
            m_scrollItemBaseUICtrl = base.GetComponent<ScrollItemBaseUIController>();
        }

        public void UpdateViewOnNode(ConfigDataDevelopmentProjectInfo nodeInfo, bool nodeAvaliable, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The config is stored first so callers can later read which project this entry shows.
            NodeInfo = nodeInfo;
            string iconResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/", nodeInfo.NameIcon
            );
            m_iconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconResPath, true);
            m_titleText.text = StringTableProvider.GetStringInDefaultStringTable(nodeInfo.DescStrKey);

            // Index 0 is read unconditionally, so ResultRange must hold at least one entry.
            ResultRange lowerRank = nodeInfo.ResultRange[0];

            // Picks the badge state whose name is the sub-rank's ToString text.
            m_lowerSubRankStateCtrl.SetToUIStateExtra(lowerRank.SubRank.ToString(), true, false, null);
            string strLSRSystemPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(lowerRank.SubRank);
            m_lowerSubRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, strLSRSystemPath, true);
            string strLRSystemPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(lowerRank.Rank);
            m_lowerRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, strLRSystemPath, true);

            // With exactly one range, the upper badge and line are hidden. With two or more, only
            // indexes 0 and 1 are shown and any later entries are ignored.
            if (nodeInfo.ResultRange.Count == 1)
            {
                UnityUtil.SetGameObjectActive(m_lineGo, false);
                UnityUtil.SetGameObjectActive(m_upperRankGo, false);
                UnityUtil.SetGameObjectActive(m_upperSubRankGo, false);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_lineGo, true);
                UnityUtil.SetGameObjectActive(m_upperRankGo, true);
                UnityUtil.SetGameObjectActive(m_upperSubRankGo, true);

                ResultRange upperRank = nodeInfo.ResultRange[1];
                m_upperSubRankStateCtrl.SetToUIStateExtra(upperRank.SubRank.ToString(), true, false, null);
                string strUSRSystemPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(upperRank.SubRank);
                m_upperSubRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, strUSRSystemPath, true);
                string strURSystemPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(upperRank.Rank);
                m_upperRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, strURSystemPath, true);
            }

            // The red point is visible exactly when nodeAvaliable is true and hidden otherwise.
            UnityUtil.SetGameObjectActive(m_redPointGo, nodeAvaliable);
        }

        public ConfigDataDevelopmentProjectInfo NodeInfo { get; private set; }

        /// <summary>
        /// Position of this entry in its scroll list, taken from the scroll item component; Init
        /// must have run before this is read.
        /// </summary>
        public int ItemIndex
        {
            get
            {
                return m_scrollItemBaseUICtrl.ItemIndex;
            }
        }
    }
}
