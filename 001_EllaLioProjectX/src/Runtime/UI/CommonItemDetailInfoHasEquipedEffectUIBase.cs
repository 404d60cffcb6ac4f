/*
 * Shows an item's property rows in a detail panel, split between a positive and a negative root.
 * Rows come from a pool of controllers cloned from PropertyItemPrefab and reused by index. A
 * subclass must set PropertyItemPrefab and call PrepareDynamicPropertyGoList before any update,
 * because new rows are first parented under PropertyRootGo. UpdatePropertyList shows names and
 * formatted values. UpdatePropertyCompareList also passes each row's difference from a second
 * list. The arrow helpers toggle a pair of arrow objects by the sign of a change.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    class CommonItemDetailInfoHasEquipedEffectUIBase : UIControllerBase
    {
        /// <summary>
        /// Parent for rows whose property is not negative; new rows are created here first.
        /// </summary>
        public GameObject PropertyRootGo;
        /// <summary>
        /// Parent for negative rows; it is the same object as PropertyRootGo when no separate root
        /// was passed.
        /// </summary>
        public GameObject NegativePropertyRootGo;
        public GameObject PropertyItemPrefab;

        /// <summary>
        /// Row pool indexed like the property list. It only grows, and rows past the current list
        /// are hidden rather than destroyed.
        /// </summary>
        public List<CommonItemDetailOnePropertyUICtroller> DynamicPropertyCtrlList = new List<CommonItemDetailOnePropertyUICtroller>();

        /// <summary>
        /// Only grows the pool and never shrinks it; roots are assigned only when growth happens,
        /// so a call with count already met leaves them unchanged. The defaults (chosen: no
        /// separate negative root, three rows) are what the other panels pass.
        /// </summary>
        protected virtual void PrepareDynamicPropertyGoList(GameObject propertyRootGo , GameObject negativePropertyRootGo = null, int count = 3)
        {
            if (DynamicPropertyCtrlList.Count < count)
            {
                PropertyRootGo = propertyRootGo;
                // With no negative root, both fields point at one object, and the root-visibility
                // rules in the update methods test for that case.
                NegativePropertyRootGo = negativePropertyRootGo == null ? propertyRootGo : negativePropertyRootGo;
                for (int i = DynamicPropertyCtrlList.Count; i < count; ++i)
                {
                    DynamicPropertyCtrlList.Add(CreatePropertyItemUIController());
                }
            }
        }

        /// <summary>
        /// An empty list hides both roots and leaves the pooled rows in their current state.
        /// </summary>
        protected void UpdatePropertyList(List<CommonPropertyInfo> propertyList)
        {
            if (propertyList.Count > 0)
            {
                int positiveCount = 0;
                int negativeCount = 0;
                // Runs to the larger of the list and the pool, so leftover pooled rows from a
                // longer earlier list are reached and hidden.
                for (int i = 0; i < propertyList.Count || i < DynamicPropertyCtrlList.Count; ++i)
                {
                    var propertyItemCtrl = GetActivePropertyItemCtrlByIndex(i);
                    if (i < propertyList.Count)
                    {
                        var propertyName = CommonPropertyUtil.GetPropertyNameById(propertyList[i].Id);
                        var propertyValue = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(
                            propertyList[i].Id, propertyList[i].Value);
                        propertyItemCtrl.UpdateProperty(propertyName, propertyValue);
                        if (CommonPropertyUtil.IsNegativeProperty(propertyList[i].Id))
                        {
                            // Rows are re-parented on each update, because a pooled row may hold a
                            // positive property one time and a negative one the next.
                            propertyItemCtrl. transform.SetParent( NegativePropertyRootGo.transform, false);
                            UnityUtil.SetGameObjectActive(NegativePropertyRootGo, true);
                            negativeCount++;
                        }
                        else
                        {
                            propertyItemCtrl.transform.SetParent(PropertyRootGo.transform, false);
                            UnityUtil.SetGameObjectActive(PropertyRootGo, true);
                            positiveCount++;
                        }
                    }
                    else
                    {
                        propertyItemCtrl.gameObject.SetActive(false);
                    }
                    // Recomputed on each pass; only the state after the last pass, which reflects
                    // the full counts, matters.
                    UnityUtil.SetGameObjectActive(PropertyRootGo, positiveCount>0);
                    UnityUtil.SetGameObjectActive(NegativePropertyRootGo, negativeCount > 0 || (NegativePropertyRootGo == PropertyRootGo && positiveCount > 0));
                }

            }
            else
            {
                UnityUtil.SetGameObjectActive(PropertyRootGo, false);
                UnityUtil.SetGameObjectActive(NegativePropertyRootGo, false);
            }
        }

        protected void UpdatePropertyCompareList(List<CommonPropertyInfo> propertyList, List<CommonPropertyInfo> propertyCompareList)
        {
            var maxCount = Math.Max(propertyList.Count, propertyCompareList.Count);
            // The pool count is included so pooled rows beyond both lists get hidden; maxCount is
            // 0 only when all three are empty.
            maxCount = Math.Max(maxCount, DynamicPropertyCtrlList.Count);
            if (maxCount == 0)
            {
                UnityUtil.SetGameObjectActive(PropertyRootGo, false);
                UnityUtil.SetGameObjectActive(NegativePropertyRootGo, false);
                return;
            }

            int positiveCount = 0;
            int negativeCount = 0;
            for (int i = 0; i < maxCount; ++i)
            {
                if (i < propertyList.Count)
                {
                    // Rows are fetched only for indices that hold data, so indices covered only by
                    // the compare list never create new rows.
                    var propertyItemCtrl = GetActivePropertyItemCtrlByIndex(i);

                    var propertyId = propertyList[i].Id;
                    float propertyValue = propertyList[i].Value;
                    if (CommonPropertyUtil.IsNegativeProperty(propertyId))
                    {
                        propertyItemCtrl.transform.SetParent(NegativePropertyRootGo.transform, false);
                        negativeCount++;
                    }
                    else
                    {
                        propertyItemCtrl.transform.SetParent(PropertyRootGo.transform, false);
                        positiveCount++;
                    }
                    var valueStr = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(propertyId, propertyValue);
                    var propertyNameStr = CommonPropertyUtil.GetPropertyNameById(propertyId);
                    float compareValue = 0;
                    // Takes the first compare entry with the same Id; properties missing from the
                    // compare list leave compareValue at 0.
                    foreach (var item in propertyCompareList)
                    {
                        if (item.Id == propertyId)
                        {
                            compareValue = item.Value;
                            break;
                        }
                    }
                    // A missing or zero compare value reports no change. For example, value 12
                    // against compare 8 passes 12 - 8 = 4.
                    if (compareValue == 0)
                    {
                        propertyItemCtrl.UpdateProperty(propertyNameStr, valueStr, 0);
                    }
                    else
                    {
                        propertyItemCtrl.UpdateProperty(propertyNameStr, valueStr, propertyValue - compareValue);
                    }
                }
                else
                {
                    HidePropertyItemCtrlByIndex( i );
                }
            }
            UnityUtil.SetGameObjectActive(PropertyRootGo, positiveCount > 0);
            UnityUtil.SetGameObjectActive(NegativePropertyRootGo, negativeCount > 0 || (NegativePropertyRootGo == PropertyRootGo && positiveCount > 0));
        }

        /// <summary>
        /// Both callers walk indices upward from 0, so an index past the pool equals its Count and
        /// the new row lands at that position.
        /// </summary>
        protected CommonItemDetailOnePropertyUICtroller GetActivePropertyItemCtrlByIndex(int index)
        {
            CommonItemDetailOnePropertyUICtroller itemUICtrl = null;
            if (index < DynamicPropertyCtrlList.Count)
            {
                itemUICtrl = DynamicPropertyCtrlList[index];
            }
            else
            {
                itemUICtrl = CreatePropertyItemUIController();
                DynamicPropertyCtrlList.Add(itemUICtrl);
            }
            itemUICtrl.gameObject.SetActive(true);
            return itemUICtrl;
        }

        protected void HidePropertyItemCtrlByIndex(int index)
        {
            if (index < DynamicPropertyCtrlList.Count)
            {
                DynamicPropertyCtrlList[index].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A negative change shows the up arrow and a positive change shows the down arrow.
        /// </summary>
        protected void UpdateArrowWithChangeValue(GameObject downArrow, GameObject upArrow, float changeValue = 0)
        {
            if (downArrow == null || upArrow == null)
            {
                return;
            }

            // Truncates toward zero at two decimals, so 0.004 becomes 0 and shows no arrow, while
            // -1.237 becomes -1.23.
            changeValue = (int)(changeValue * 100);
            changeValue /= 100;
            if (changeValue == 0)
            {
                downArrow.SetActive(false);
                upArrow.SetActive(false);
            }
            else if (changeValue < 0)
            {
                downArrow.SetActive(false);
                upArrow.SetActive(true);
            }
            else if (changeValue > 0)
            {
                downArrow.SetActive(true);
                upArrow.SetActive(false);
            }
        }

        /// <summary>
        /// Same arrow mapping as the float version, applied to the int without any rounding.
        /// </summary>
        protected void UpdateArrowWithChangeValue(GameObject downArrow, GameObject upArrow, int compareValue = 0)
        {
            if (downArrow == null || upArrow == null)
            {
                return;
            }

            if (compareValue == 0)
            {
                downArrow.SetActive(false);
                upArrow.SetActive(false);
            }
            else if (compareValue < 0)
            {
                downArrow.SetActive(false);
                upArrow.SetActive(true);
            }
            else if (compareValue > 0)
            {
                downArrow.SetActive(true);
                upArrow.SetActive(false);
            }
        }

        /// <summary>
        /// New rows start inactive under PropertyRootGo; their controllers are built before
        /// GetComponent looks one up.
        /// </summary>
        private CommonItemDetailOnePropertyUICtroller CreatePropertyItemUIController()
        {
            var propertyItemUI = GameObject.Instantiate<GameObject>(PropertyItemPrefab);
            propertyItemUI.transform.SetParent(PropertyRootGo.transform, false);
            PrefabControllerCreater.CreateAllControllers(propertyItemUI);
            propertyItemUI.SetActive(false);
            return propertyItemUI.GetComponent<CommonItemDetailOnePropertyUICtroller>();
        }
    }
}
