/*
 * Fills a pooled list of mineral rows, each showing an icon and a name for one mineral type id.
 * The template row is hidden once its fields are bound. Clones of it are made on demand and kept
 * in the list across calls, so later calls reuse them. After filling, any rows past the last
 * filled one are hidden. Icons are looked up in the passed resource dictionary by full icon path,
 * so the caller must have loaded every icon sprite beforehand, or the indexer throws.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SSNodePopMenuMineralTypeInfoUIController : UIControllerBase
    {
        [AutoBind("./DetailGroup")]
        public Transform m_mineralTypeRootTrans;
        [AutoBind("./DetailGroup/MineralInfo")]
        public GameObject m_mineralTypeInfoItemObj;

        List<GameObject> m_mineralTypeInfoItemObjList = new List<GameObject>();

        protected override void OnBindFiledsCompleted()
        {
            // The template is only a source for clones and never shows itself.
            m_mineralTypeInfoItemObj.SetActive(false);
            base.OnBindFiledsCompleted();
        }

        public void SetMineralTypeInfoToUI(List<int> mineralTypeList, Dictionary<string, UnityEngine.Object> resDict)
        {
            var index = 0;
            for (int i = 0; i < mineralTypeList.Count; i++)
            {
                GameObject mineralTypeInfoItemObj = null;
                // index counts slots consumed, not mineral types. It advances before the name and
                // icon checks and steps back for a skipped type, so that slot is reused or hidden.
                if (index < m_mineralTypeInfoItemObjList.Count)
                {
                    mineralTypeInfoItemObj = m_mineralTypeInfoItemObjList[index++];
                    mineralTypeInfoItemObj.SetActive(true);
                }
                else
                {
                    // A new clone is appended at the end, so index is now its position in the
                    // list.
                    CreateMineralTypeInfoItemObjToPool();
                    mineralTypeInfoItemObj = m_mineralTypeInfoItemObjList[index++];
                }

                string typeName = StarMapUIHelper.GetMineralTypeName(mineralTypeList[i]);
                if (string.IsNullOrEmpty(typeName))
                {
                    // A slot skipped here is handed back, to be reused or hidden at the end.
                    index--;
                    continue;
                }

                string iconFullPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(
                    EllaLio.ConfigData.StoreItemType.StoreItemType_Mineral, mineralTypeList[i]);
                if (string.IsNullOrEmpty(iconFullPath))
                {
                    index--;
                    continue;
                }
                Image iconImage = mineralTypeInfoItemObj.transform.Find("IconImage").GetComponent<Image>();
                Text nameText = mineralTypeInfoItemObj.transform.Find("NameText").GetComponent<Text>();
                // A resource that is not a Sprite turns into null, leaving the icon blank.
                iconImage.sprite = resDict[iconFullPath] as Sprite;
                nameText.text = typeName;
            }

            // Example: with a pool of 4 and types [a, unnamed, c], a uses slot 0, the unnamed type
            // gives back slot 1, and c takes slot 1. Index ends at 2, so slots 2 and 3 are hidden.
            for (int i = index; i < m_mineralTypeInfoItemObjList.Count; i++)
            {
                m_mineralTypeInfoItemObjList[i].SetActive(false);
            }
        }

        private void CreateMineralTypeInfoItemObjToPool()
        {
            var srvObj = GameObject.Instantiate<GameObject>(m_mineralTypeInfoItemObj);
            // Passing false keeps the template's local position and scale under the new parent.
            srvObj.transform.SetParent(m_mineralTypeRootTrans, false);
            srvObj.SetActive(true);
            m_mineralTypeInfoItemObjList.Add(srvObj);
        }
    }
}
