/*
 * Shows only a buff's icon. The sprite is looked up in the passed resource dictionary by the
 * buff's icon path, and the title, description and effects are not displayed.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
namespace EllaLio.ProjectX.Runtime.UI
{
    public class VirtuallBuffIconUIController : UIControllerBase
    {
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_iconImage;

        public void UpdateVirtualBuffItemUI(VirtualBuffDesc virtualBuffDesc, Dictionary<string, Object> resDic)
        {
            m_iconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDic, virtualBuffDesc.m_bufIconPath);
        }
    }
}
