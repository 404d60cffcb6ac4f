/*
 * Drives a panel where the player picks how many of an item to use. On binding, it instantiates an
 * item icon prefab under a dummy transform and copies long-press timing from a LongPressDesc on
 * the same object to the add and remove buttons. It also forwards slider changes through
 * EventOnItemCountSliderValueChanged. Callers fill the panel with UpdateItemUsePanelInfo and
 * refresh only the numbers with UpdateItemUseCount. GetLongPressValueChangSpeed maps how long a
 * button has been held to a step speed from the desc's stages.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonItemUseUIController : UIControllerBase
    {
        [AutoBind("./BlackBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;

        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;

        [AutoBind("./ItemCountOperatePanel/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddButton;

        [AutoBind("./ItemCountOperatePanel/RemoveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RemoveButton;

        [AutoBind("./ItemCountOperatePanel/MaxButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx MaxButton;

        [AutoBind("./ItemCountOperatePanel/ItemCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemCountText;

        [AutoBind("./DetailPanel/ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemNameText;

        [AutoBind("./CommonItemUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform CommonItemDummy;

        [AutoBind("./ItemCountOperatePanel/CountSlider", AutoBindAttribute.InitState.NotInit, false)]
        public Slider CountSlider;

        protected CommonItemIconUIController m_commonItemCtrl;

        protected LongPressDesc m_longPressDescList;
        public int m_currentSelectedItemCount = 1;

        protected override void OnBindFiledsCompleted()
        {
            // This is set before the base call, so the flag is already in place while the base
            // completes its binding.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            GameObject commonItemUIPrefab = this.GetAssetInContainer<GameObject>("CommonItemUIPrefab");

            GameObject commonItemUIObj = Object.Instantiate(commonItemUIPrefab);
            // Controllers are created on the fresh instance before it is attached and activated,
            // so m_commonItemCtrl can be read from it below.
            PrefabControllerCreater.CreateAllControllers(commonItemUIObj);
            // With worldPositionStays false, the prefab keeps its own local layout relative to the
            // dummy.
            commonItemUIObj.transform.SetParent(this.CommonItemDummy, false);
            commonItemUIObj.SetActive(true);


            m_commonItemCtrl = commonItemUIObj.GetComponent<CommonItemIconUIController>();
            m_longPressDescList = GetComponent<LongPressDesc>();

            // Add and remove share one trigger gap, taken from the same desc that supplies the
            // speed stages.
            AddButton.m_longPressingTriggerTimeGap = m_longPressDescList.m_longPressTriggerTime;
            RemoveButton.m_longPressingTriggerTimeGap = m_longPressDescList.m_longPressTriggerTime;

            CountSlider.onValueChanged.AddListener(OnItemInfoSliderValueChanged);
        }


        public int GetLongPressValueChangSpeed(float longPressTime)
        {
            if (m_longPressDescList.m_descList == null || m_longPressDescList.m_descList.Count == 0)
            {
                Debug.LogError("CommonItemUseUIController::LongPressDescList.m_descList is NULL or 0 !");
                return 0;
            }

            // index counts stages from the front whose start time is at or before the hold time,
            // and stops at the first later one, so the stages are read in list order. Example:
            // start times 0, 1 and 3 with speeds 1, 5 and 10; a hold of 2 stops at the third stage
            // with index 2, giving speed 5.
            int index = 0;
            foreach (var item in m_longPressDescList.m_descList)
            {
                if (item.m_startTime > longPressTime)
                {
                    break;
                }

                index++;
            }

            // A hold shorter than the first stage's start leaves index at 0, and the first stage's
            // speed is used instead of zero.
            if (index == 0)
            {
                return m_longPressDescList.m_descList[0].m_longPressChangeSpeed;
            }
            else
            {
                return m_longPressDescList.m_descList[index - 1].m_longPressChangeSpeed;
            }
        }

        public void UpdateItemUsePanelInfo(ILBStoreItemClient item, int itemTotalCount, int itemCurrCount,
            Dictionary<string, Object> resDict)
        {
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item, m_commonItemCtrl, resDict, true, false);
            ItemNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                ClientStoreItemBaseHelper.GetItemNameStringKey(item)
            );

            UpdateItemUseCount(itemTotalCount, itemCurrCount);
        }

        public void UpdateItemUseCount(int itemTotalCount, int itemCurrCount)
        {
            // For example, a current count of 3 and a total of 12 show "3/12" and set the slider
            // to 0.25. With a total of 0, the float division gives NaN or infinity instead of
            // throwing.
            ItemCountText.text = string.Format("{0}/{1}", itemCurrCount, itemTotalCount);
            // Setting the slider value raises onValueChanged when the value changes, so this
            // update also reaches EventOnItemCountSliderValueChanged subscribers.
            CountSlider.value = itemCurrCount / (float) itemTotalCount;
        }

        private void OnItemInfoSliderValueChanged(float value)
        {
            // When there are no subscribers, the slider change is dropped.
            if (EventOnItemCountSliderValueChanged != null)
            {
                EventOnItemCountSliderValueChanged(value);
            }
        }

        public event Action<float> EventOnItemCountSliderValueChanged;
    }
}
