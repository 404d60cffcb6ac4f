/*
 * Drives a message box that lists items to be consumed, each in an ItemSlot, and reports whether
 * every listed item is sufficient. OnShowMsgBoxStart sets the title, grows a pool of slots cloned
 * from the Slot0 template as needed, fills one slot per item, hides the rest and activates the
 * window. Icon clicks from the slots are forwarded through a single handler set by
 * SetIconClickAction. SetOpenState and CreatCloseBothOrConfirmProcess drive the window's state
 * controller for opening and for the two closing variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemConsumptionMsgBoxUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;

        [AutoBind("./DetailPanel/PanelNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_text;

        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_confirmButton;

        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_cancelButton;

        [AutoBind("./DetailPanel/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_slotRoot;

        [AutoBind("./DetailPanel/ItemGroup/Slot0", AutoBindAttribute.InitState.NotInit, false)]
        public ItemSlot m_slotTemplate;

        private const string NameFormat = "Slot{0}";

        /// <summary>
        /// Holds the cloned slots, which are reused across calls. The pool never shrinks, and
        /// surplus slots are only deactivated; the template itself is not in it.
        /// </summary>
        private readonly List<ItemSlot> m_slotList = new List<ItemSlot>();

        public void OnShowMsgBoxStart(string title, ICollection<KeyValuePair<ILBItem, int>> items
            , Dictionary<string, UnityEngine.Object> resDict)
        {
            m_text.text = title;
            int index = 0;
            foreach (var pair in items)
            {
                // Clones are made only while the pool is shorter than the current position. For
                // example, with an empty pool and three items, Slot1, Slot2 and Slot3 are created,
                // and a later call with two items reuses the first two.
                while (m_slotList.Count <= index)
                {
                    GameObject slot = UnityEngine.Object.Instantiate(m_slotTemplate.gameObject);
                    slot.transform.SetParent(m_slotRoot);
                    slot.name = string.Format(NameFormat, index + 1);
                    // SetParent keeps the world transform by default, so local position and scale
                    // are reset to place the clone at the parent's origin at unit scale.
                    slot.transform.localPosition = Vector3.zero;
                    slot.transform.localScale = Vector3.one;
                    slot.transform.SetAsLastSibling();
                    var itemSlot = slot.GetComponent<ItemSlot>();
                    itemSlot.Init();
                    m_slotList.Add(itemSlot);
                }

                m_slotList[index].SetDataAndActivate(pair.Key, pair.Value, resDict);
                // The click handler is reassigned on every show, reused slots included.
                m_slotList[index].SetIconClickAction(OnIconClick);
                index++;
            }

            // Slots past the last item are deactivated, so IsItemEnough ignores them.
            for (int i = index; i < m_slotList.Count; i++)
            {
                m_slotList[i].SetDeactive();
            }

            gameObject.SetActive(true);
        }

        public bool IsItemEnough()
        {
            // Only active slots count, and with no active slot the result is true.
            foreach (var itemSlot in m_slotList)
            {
                if (itemSlot.IsActive && !itemSlot.IsEnough)
                {
                    return false;
                }
            }

            return true;
        }

        public void SetOpenState(bool isOpen, Action onComplete = null)
        {
            // The callback's result argument is ignored, so onComplete runs either way.
            m_windowStateCtrl.SetToUIStateExtra(isOpen ? PanelOpen : PanelClose, false, true
                , (bool res) =>
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
        }

        private const string PanelOpen = "PanelOpen";
        private const string PanelClose = "PanelClose";

        public UIPlayingEffectInfo CreatCloseBothOrConfirmProcess(bool isCloseBoth)
        {
            return new UIPlayingEffectInfo(m_windowStateCtrl, isCloseBoth ? "CloseBoth" : "CloseConfirm", false,
                false);
        }


        private event Action<FakeLBStoreItem, Vector3> OnItemDetailOpen;

        public void OnIconClick(FakeLBStoreItem item, Vector3 position)
        {
            if (OnItemDetailOpen != null)
            {
                OnItemDetailOpen(item, position);
            }
        }

        public void SetIconClickAction(Action<FakeLBStoreItem, Vector3> action)
        {
            // Clearing first leaves at most one handler, so each call replaces the previous one,
            // and passing null removes it.
            OnItemDetailOpen = null;
            if (action != null)
            {
                OnItemDetailOpen += action;
            }
        }
    }
}
