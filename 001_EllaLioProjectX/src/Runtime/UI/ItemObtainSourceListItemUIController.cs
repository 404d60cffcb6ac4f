/*
 * Shows one clickable row in the obtain-source list: a title and an icon for one source type, and
 * it reports that type when the row is clicked. Call Init once to connect the button.
 * UpdateItemObtainSourceList then stores the row's type and fills the text and sprite, and the
 * click handler raises EventOnItemClick with the stored type.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Protocol;
using EllaLio.ConfigData;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemObtainSourceListItemUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemButton;
        [AutoBind("./Title", AutoBindAttribute.InitState.NotInit, false)]
        public Text Title;
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;
        /// <summary>
        /// Backing field for SrcType, which is set only by UpdateItemObtainSourceList. The click
        /// handler reads this field directly.
        /// </summary>
        ItemObtainSourceType m_srcType;

        public ItemObtainSourceType SrcType
        {
            get
            {
                return m_srcType;
            }
            private set
            {
                m_srcType = value;
            }
        }

        public event Action<ItemObtainSourceType> EventOnItemClick;

        public void Init()
        {
            // AddListener adds a new listener on every call, so calling Init twice would make each
            // click raise EventOnItemClick twice.
            ItemButton.onClick.AddListener(OnItemClick);
        }

        public void UpdateItemObtainSourceList(Dictionary<string, UnityEngine.Object> resDict, ConfigDataItemObtainSourceTypeInfo itemObtainSourceTypeInfo)
        {
            // The type is stored here so that a reused row reports the type it currently shows,
            // not the one from an earlier fill.
            SrcType = itemObtainSourceTypeInfo.ItemObtainSourceTypeId;
            Title.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(itemObtainSourceTypeInfo.TitleStrKey);
            // The sprite is looked up in resDict under the path that StoreItemUIHelper builds from
            // this type info.
            IconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict
                , StoreItemUIHelper.GetItemObtainSourcePath(itemObtainSourceTypeInfo), true);
        }

        protected void OnItemClick()
        {
            // With no subscribers, a click is ignored.
            if (EventOnItemClick != null)
                EventOnItemClick(m_srcType);
        }
    }
}
