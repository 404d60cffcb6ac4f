using System;
using EllaLio.ConfigData;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// What the user guides ask of the solar system star map: taps on its tabs and buttons,
    /// whether a signal is listed, and where the listed signals and their strike buttons are.
    /// </summary>
    public partial class StarMapForSolarSystemUITask
    {
        public void ClickCeletialTabButton(Action<bool> onEnd)
        {
            OpenTabList(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_CELESTIAL, onEnd);
        }

        public void ClickQuestSignalTabButton(Action onEnd)
        {
            OpenTabList(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_QUESTSIGNAL, res =>
            {
                if (onEnd != null)
                {
                    onEnd();
                }
            });
        }

        /// <summary>
        /// The delegate scan probe's button: the guides' scan step (it waits for the scan's
        /// animation and needs a probe left), which lists the signals found.
        /// </summary>
        public void ClickDelegateSignalButton(Action<bool> onEnd)
        {
            StartDelegateSignalScan(onEnd);
        }

        /// <summary>
        /// Makes sure the delegate signal list is the one shown.
        /// </summary>
        public void ClickDelegateSignalList(Action onEnd)
        {
            EnsureTabListOpen(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_DELEGATESIGNAL, onEnd);
        }

        public void ClickPvpSignalButton(Action<bool> onEnd)
        {
            OpenTabList(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_PVPSIGNAL, onEnd);
        }

        public void ClickPvpSignalList(Action onEnd)
        {
            EnsureTabListOpen(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_PVPSIGNAL, onEnd);
        }

        public void ClickBackToStarfieldButton()
        {
            OnBackToStarfieldButtonClick();
        }

        public bool ExistDelegateSignalItem(SignalType signalType)
        {
            int index;
            return PopupMenuCtrl.GetDelegateSignalMenuItem(signalType, out index) != null;
        }

        public bool ExistPvpSignalItem()
        {
            int index;
            return PopupMenuCtrl.GetPVPSignalMenuItem(out index) != null;
        }

        public RectTransform GetFristDelegateSignalItemRect(SignalType signalType)
        {
            int index;
            return GetItemRect(PopupMenuCtrl.GetDelegateSignalMenuItem(signalType, out index));
        }

        public RectTransform GetFristDelegateSignalItemStikeButtonRect(SignalType signalType)
        {
            int index;
            DelegateSignalMenuItemUIController itemCtrl = PopupMenuCtrl.GetDelegateSignalMenuItem(signalType, out index);
            return itemCtrl == null ? null : itemCtrl.m_assignRectButton;
        }

        /// <summary>
        /// Opens the details of the first listed delegate signal of the type; onEnd gets false
        /// when none is listed.
        /// </summary>
        public void ClickFirstDelegateSignalItem(SignalType signalType, Action<bool> onEnd)
        {
            int index;
            ClickMenuItem(PopupMenuCtrl.GetDelegateSignalMenuItem(signalType, out index), onEnd);
        }

        /// <summary>
        /// Sends the first listed delegate signal of the type out; onEnd gets the strike's result,
        /// or false when none is listed.
        /// </summary>
        public void ClickFristDelegateSignalStikeButton(SignalType signalType, Action<bool> onEnd)
        {
            int index;
            DelegateSignalMenuItemUIController itemCtrl = PopupMenuCtrl.GetDelegateSignalMenuItem(signalType, out index);
            if (itemCtrl == null || itemCtrl.GetLBSignal() == null || EventOnStrikeForDelegateSignal == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            EventOnStrikeForDelegateSignal(itemCtrl.GetLBSignal().GetInstanceId(), onEnd);
        }

        public RectTransform GetFristPvpSignalItemRect()
        {
            int index;
            return GetItemRect(PopupMenuCtrl.GetPVPSignalMenuItem(out index));
        }

        public RectTransform GetFristPvpSignalItemStikeButtonRect()
        {
            int index;
            PvpSignalMenuItemUIController itemCtrl = PopupMenuCtrl.GetPVPSignalMenuItem(out index);
            return itemCtrl == null ? null : itemCtrl.m_assignRectButton;
        }

        public void ClickFirstPvpSignalItem(Action<bool> onEnd)
        {
            int index;
            ClickMenuItem(PopupMenuCtrl.GetPVPSignalMenuItem(out index), onEnd);
        }

        public RectTransform GetFirstEmergencyQuestSignalItemRect()
        {
            int index;
            return GetItemRect(PopupMenuCtrl.GetFirstEmergencySignalMenuItem(out index));
        }

        /// <summary>
        /// The first listed quest signal of the quest type (any type for QuestType_None).
        /// </summary>
        public RectTransform GetFirstFreeQuestSignalItemRect(QuestType questType)
        {
            int index;
            return GetItemRect(PopupMenuCtrl.GetFirstQuestSignalMenuItem(questType, out index));
        }

        /// <summary>
        /// Opens the accept dialog of the first listed quest signal, as a tap on it does; onEnd
        /// gets whether its quest was taken when the dialog ends (so the guide's dialog step starts
        /// from the dialog's own trigger point), false at once when none is listed. questType
        /// narrows the search to signals of that quest type (None: any).
        /// </summary>
        public void ClickFirstFreeQuestSignalItem(Action<bool> onEnd, QuestType questType = QuestType.QuestType_None)
        {
            int index;
            QuestSignalMenuItemUIController itemCtrl = PopupMenuCtrl.GetFirstQuestSignalMenuItem(questType, out index);
            if (itemCtrl == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            StartQuestSignalAcceptDialog(itemCtrl, onEnd);
        }

        /// <summary>
        /// Whether the player has accepted a free signal quest.
        /// </summary>
        public bool ExistAnyAcceptedFreeQuest()
        {
            return PlayerContext.GetLBQuest().GetProcessingQuestList().Exists(quest => quest.IsFreeSignalQuest());
        }

        public RectTransform GetFristAcceptFreeQuestItemRect(QuestType questType)
        {
            int index;
            return GetItemRect(PopupMenuCtrl.GetFirstFreeQuestMenuItem(questType, out index));
        }

        /// <summary>
        /// Opens the details of the first listed free signal quest; onEnd gets false when none
        /// is listed.
        /// </summary>
        public void ClickFirstAcceptFreeQuestItem(Action<bool> onEnd)
        {
            int index;
            ClickMenuItem(PopupMenuCtrl.GetFirstFreeQuestMenuItem(QuestType.QuestType_None, out index), onEnd);
        }

        public RectTransform GetFristAcceptFreeQuestItemStrikeButtonRect()
        {
            int index;
            QuestMenuItemUIController itemCtrl = PopupMenuCtrl.GetFirstFreeQuestMenuItem(QuestType.QuestType_None, out index);
            return itemCtrl == null ? null : PopupMenuCtrl.GetQuestMenuItemStrikeButtonTrans(index);
        }

        /// <summary>
        /// Sends the player to the first listed free signal quest, as its strike button does.
        /// </summary>
        public void ClickFristAcceptFreeQuestItemStrikeButton()
        {
            int index;
            QuestMenuItemUIController itemCtrl = PopupMenuCtrl.GetFirstFreeQuestMenuItem(QuestType.QuestType_None, out index);
            if (itemCtrl != null)
            {
                OnQuestAssignButtonClick((ulong)itemCtrl.GetLBQuest().GetInstanceId());
            }
        }

        /// <summary>
        /// Opens or closes the details of a listed item, as a tap on it does; onEnd gets false
        /// when the item is not listed (null).
        /// </summary>
        private void ClickMenuItem(MenuItemUIControllerBase itemCtrl, Action<bool> onEnd)
        {
            if (itemCtrl != null)
            {
                PopupMenuCtrl.SwitchDetailInfoVisibleState(itemCtrl);
            }
            if (onEnd != null)
            {
                onEnd(itemCtrl != null);
            }
        }

        private static RectTransform GetItemRect(MenuItemUIControllerBase itemCtrl)
        {
            return itemCtrl == null ? null : itemCtrl.transform as RectTransform;
        }

        public void EnableScrollView(bool isVisible)
        {
            PlayUIProcess(PopupMenuCtrl.SetScrollViewVisible(isVisible, true));
        }

        /// <summary>
        /// Goes to the starfield map oriented on the given solar system, where the guide goes on.
        /// </summary>
        public void EnterStarfieldUserGuide(int solarSystemId)
        {
            if (EventOnBackToStarfieldUITask != null)
            {
                EventOnBackToStarfieldUITask(solarSystemId, 0, m_threeDStarMapCtrl.GetSwitchToStarfieldFadeInTimeLength());
            }
        }

        private SpaceStationMenuItemUIController GetFirstSpaceStationMenuItem()
        {
            return PopupMenuCtrl.GetFirstScrollViewItemByType(MenuItemType.SpaceStation) as SpaceStationMenuItemUIController;
        }

        public RectTransform GetSpaceStationItemRect()
        {
            return GetItemRect(GetFirstSpaceStationMenuItem());
        }

        public void ClickStationItem(Action<bool> onEnd)
        {
            ClickMenuItem(GetFirstSpaceStationMenuItem(), onEnd);
        }

        public RectTransform GetSpaceStationBaseDeployButtonArea()
        {
            SpaceStationMenuItemUIController itemCtrl = GetFirstSpaceStationMenuItem();
            return itemCtrl == null ? null : itemCtrl.m_baseDeployBgButtonRect;
        }

        /// <summary>
        /// Starts moving the base to the first listed space station, as its button does; onEnd
        /// gets false when no station is listed.
        /// </summary>
        public void OnSpaceStationBaseDeployButtonClick(Action<bool> onEnd)
        {
            SpaceStationMenuItemUIController itemCtrl = GetFirstSpaceStationMenuItem();
            if (itemCtrl != null)
            {
                OnBaseDeployButtonClick(itemCtrl.GetGDBSpaceStationInfo());
            }
            if (onEnd != null)
            {
                onEnd(itemCtrl != null);
            }
        }

        private WormholeMenuItemUIController GetFirstWormholeMenuItem()
        {
            return PopupMenuCtrl.GetFirstScrollViewItemByType(MenuItemType.Wormhole) as WormholeMenuItemUIController;
        }

        public RectTransform GetWormholeItemRect()
        {
            return GetItemRect(GetFirstWormholeMenuItem());
        }

        public void ClickWormholeMenuItem(Action<bool> onEnd)
        {
            ClickMenuItem(GetFirstWormholeMenuItem(), onEnd);
        }

        public RectTransform GetJumpToWormholeRect()
        {
            WormholeMenuItemUIController itemCtrl = GetFirstWormholeMenuItem();
            return itemCtrl == null ? null : itemCtrl.m_jumpButtonShowArea;
        }

        public void ClickJumpToWormholeButton()
        {
            WormholeMenuItemUIController itemCtrl = GetFirstWormholeMenuItem();
            if (itemCtrl != null)
            {
                OnJumpToWormholeStargateButtonClick(itemCtrl);
            }
        }

        private void EnsureTabListOpen(string tabName, Action onEnd)
        {
            if (m_currSelectedTab == tabName)
            {
                if (onEnd != null)
                {
                    onEnd();
                }
                return;
            }
            OpenTabList(tabName, res =>
            {
                if (onEnd != null)
                {
                    onEnd();
                }
            });
        }
    }
}
