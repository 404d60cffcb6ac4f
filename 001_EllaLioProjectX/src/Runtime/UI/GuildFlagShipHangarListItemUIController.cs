/*
 * Renders one hangar row of a guild flagship hangar list: the solar system name, a destroyed
 * marker and a horizontal group of ship slot rows. Click, fill and index bookkeeping are handed to
 * the attached scroll item controller. After field binding, OnBindFiledsCompleted clones the
 * ShipItem asset into a hidden template, pre-builds five slot rows from it and fetches the scroll
 * item controller, so Init and the event registration methods depend on it having run first.
 * UpdateGuildHangarListItem fills the slots by one of two paths, chosen by whether the hangar is
 * destroyed. Both paths grow m_shipList from the template on demand and hide surplus rows.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipHangarListItemUIController : UIControllerBase,
        IClickableScrollItem
    {
        /// <summary>
        /// UI state names applied through SelectedStateCtrl by SetSelectState: "Choose" when
        /// selected, "Normal" otherwise.
        /// </summary>
        private const string SelectedState = "Choose";
        private const string UnselectedState = "Normal";

        /// <summary>
        /// Inactive, controller-initialised copy of the ShipItem asset; every slot row, whether
        /// pre-built or added later, is cloned from it.
        /// </summary>
        public GameObject m_templeteGameObject;
        /// <summary>
        /// Reassigned in OnBindFiledsCompleted from the component on this GameObject; the click,
        /// fill and index methods all forward to it.
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;
        private const string ShipItemAssetName = "ShipItem";

        [AutoBind("./DestoryedGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DestoryedGroupGameObject;

        [AutoBind("./ChooseImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SelectedStateCtrl;

        [AutoBind("./GuilgHangarShipListItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform FlagShipGroup;

        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        /// <summary>
        /// Slot rows in display order, where row i shows entry i of the current ship list. Rows are
        /// only ever added, so after binding the count is at least five and grows to the longest
        /// list seen.
        /// </summary>
        public List<GuildFlagShipHangarShipListItemUIController> m_shipList = new List<GuildFlagShipHangarShipListItemUIController>();

        public void UpdateGuildHangarListItem(IGuildFlagShipHangarDataContainer hangarInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            NameText.text = CommonLogicUtil.GetSolarSystemName(hangarInfo.GetReadOnlyBasicInfo().m_solarSystemId);
            // Slots are filled before the destroyed marker is toggled; both read the same
            // m_isDestroyed flag.
            UpdateHangarShipList(hangarInfo, dynamicResCacheDict);
            UnityUtil.SetGameObjectActive(DestoryedGroupGameObject, hangarInfo.GetReadOnlyBasicInfo().m_isDestroyed);
        }

        public void SetSelectState(bool select)
        {
            SelectedStateCtrl.SetToUIStateExtra(select ? SelectedState : UnselectedState, false);
        }

        public void Init(bool isCareClick = true)
        {
            // Relies on OnBindFiledsCompleted having run, since m_scrollCtrl is fetched there.
            m_scrollCtrl.Init(this, isCareClick);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            // Read by the list's fill handler to find which hangar this row should show.
            return m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            m_scrollCtrl.ItemIndex = itemIndex;
        }

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            var shipItemPrefab = GetAssetInContainer<GameObject>(ShipItemAssetName);
            // The template is parented under this row but kept inactive, so it never shows itself;
            // clones of an inactive object also start inactive.
            m_templeteGameObject = GameObject.Instantiate(shipItemPrefab);
            PrefabControllerCreater.CreateAllControllers(m_templeteGameObject);
            m_templeteGameObject.transform.SetParent(transform, false);
            m_templeteGameObject.gameObject.SetActive(false);

            // Pre-builds five slot rows under FlagShipGroup; longer ship lists add rows on demand
            // in the update paths.
            for (int i = 0; i < 5; i++)
            {
                var shipListItemGameObject = GameObject.Instantiate(m_templeteGameObject);
                shipListItemGameObject.transform.SetParent(FlagShipGroup, false);
                m_shipList.Add(shipListItemGameObject.GetComponent<GuildFlagShipHangarShipListItemUIController>());
            }

            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
        }

        private void UpdateHangarShipList(IGuildFlagShipHangarDataContainer shipHangar, Dictionary<string, UnityEngine.Object> resDic)
        {
            if (shipHangar.GetReadOnlyBasicInfo().m_isDestroyed)
            {
                UpdateHangarShipListForDestoryedHangar(shipHangar, resDic);
            }
            else
            {
                UpdateHangarShipListForNormalHangar(shipHangar, resDic);
            }
        }

        private void UpdateHangarShipListForNormalHangar(IGuildFlagShipHangarDataContainer shipHangar, Dictionary<string, UnityEngine.Object> resDic)
        {
            // Unlock count and building level come from the guild logic block and are passed
            // unchanged to every slot row.
            var logicBlockGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
            var hangarUnlockCount = logicBlockGuild.GetHangarUnlockSlotCount(shipHangar);
            var buildLevel = shipHangar.GetReadOnlyBasicInfo().m_buildingLevel;
            var list = logicBlockGuild.GetStaticFlagShipList(shipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId);
            // Example: a list of 7 with 5 existing rows clones rows 5 and 6 from the template,
            // growing m_shipList to 7; a later list of 3 reuses rows 0–2 and hides rows 3–6.
            for (int i = 0; i < list.Count; ++i)
            {
                if (i >= m_shipList.Count)
                {
                    var shipListItemGameObject = GameObject.Instantiate(m_templeteGameObject);
                    shipListItemGameObject.transform.SetParent(FlagShipGroup, false);
                    m_shipList.Add(shipListItemGameObject.GetComponent<GuildFlagShipHangarShipListItemUIController>());
                }

                m_shipList[i].SetItemIndex(i);
                // A filled entry shows its ship directly. An empty entry asks GuildUIHelper
                // whether a destroyed ship should still appear in that slot, and otherwise the row
                // is drawn with null data.
                if (list[i] != null) 
                    m_shipList[i].UpdateGuildFlagShipHangarShipListItemInfo(list[i], resDic, hangarUnlockCount, buildLevel, false);
                else if (
                    GuildUIHelper.IsFlagShipShowDestroyState(shipHangar, i, out IStaticFlagShipDataContainer shipData)) 
                {
                    m_shipList[i].UpdateGuildFlagShipHangarShipListItemInfo(shipData, resDic, hangarUnlockCount, buildLevel, false);
                }
                else
                {
                    // The cast picks the overload that takes IStaticFlagShipDataContainer for the
                    // null argument.
                    m_shipList[i].UpdateGuildFlagShipHangarShipListItemInfo((IStaticFlagShipDataContainer)null, resDic, hangarUnlockCount, buildLevel, false);
                }
            }

            // Rows past the list length are hidden rather than destroyed, so a later, longer list
            // can reuse them.
            for (int i = list.Count; i < m_shipList.Count; ++i)
            {
                UnityUtil.SetGameObjectActive(m_shipList[i].gameObject, false);
            }
        }

        private void UpdateHangarShipListForDestoryedHangar(IGuildFlagShipHangarDataContainer shipHangar, Dictionary<string, UnityEngine.Object> resDic)
        {
            // Stays 0 unless the level's config lists a logic effect, in which case it holds that
            // first effect's P2. Slot rows receive it in the argument position where the normal
            // path passes the unlock count.
            int buildHealthDesc = 0;
            var playerCtx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            var logicBlockGuild = playerCtx.GetLBGuild();

            int buildLevel = shipHangar.GetReadOnlyBasicInfo().m_buildingLevel;
            var buildingInfo = ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)GuildBuildingType.GuildBuildingType_GuildFlagShipHangar);
            // Levels are 1-based indexes into LevelDetailInfoList, so level 1 reads element 0.
            if (buildLevel > 0 && buildLevel <= buildingInfo.LevelDetailInfoList.Count)
            {
                var levelInfo = ConfigDataLoader.GetConfigDataGuildBuildingLevelDetailInfo(buildingInfo.LevelDetailInfoList[buildLevel - 1]);
                if(levelInfo != null && levelInfo.GuildLogicEffectList.Count > 0)
                {
                     buildHealthDesc = (int)levelInfo.GuildLogicEffectList[0].P2 ;
                }
            }
            else
            {
                // Out-of-range levels are clamped. With five configured levels, level 7 becomes 5
                // and level 0 or below becomes 0; buildHealthDesc stays 0 in both cases.
                buildLevel = buildLevel > buildingInfo.LevelDetailInfoList.Count ? buildingInfo.LevelDetailInfoList.Count : 0;
            }

            // This path reads the hangar's flagship instance infos rather than the static flagship
            // list used for intact hangars.
            var flagShipList = logicBlockGuild.GetShipHangarFlagShipInstanceInfoList(shipHangar.GetReadOnlyBasicInfo().m_buildingInstanceId);
            for (int i = 0; i < flagShipList.Count; ++i)
            {
                if (i >= m_shipList.Count)
                {
                    var shipListItemGameObject = GameObject.Instantiate(m_templeteGameObject);
                    shipListItemGameObject.transform.SetParent(FlagShipGroup, false);
                    m_shipList.Add(shipListItemGameObject.GetComponent<GuildFlagShipHangarShipListItemUIController>());
                }
                m_shipList[i].SetItemIndex(i);
                // Stays null, giving an empty slot, for a missing entry or for a ship destroyed
                // before the hangar's deployment time or whose destruction is already marked read.
                IStaticFlagShipDataContainer showShipData = null;
                var shipData = flagShipList[i];
                if (shipData != null) {
                    // 如果舰船没有被摧毁
                    if (!shipData.IsFlagShipDestroyed()) {
                        // 直接显示机库中的舰船
                        showShipData = shipData;
                    }
                    // 如果舰船已经被摧毁
                    else {
                        // 并且在本次部署后被摧毁 并且摧毁信息尚未查看时
                        if (flagShipList[i].GetReadOnlyShipInstanceInfo().m_shipDestroyedTime > shipHangar.GetReadOnlyBasicInfo().m_deployedTime && 
                            !playerCtx.GetLBClientCustomData().IsDestoryedGuildFlagShipRead(shipData.GetInstanceId())) {
                            // 显示被摧毁数据
                            showShipData = shipData;
                        }
                    }
                    
                }

                m_shipList[i].UpdateGuildFlagShipHangarShipListItemInfo(showShipData, resDic, buildHealthDesc, buildLevel, false);
            }

            // Surplus rows are hidden, the same way the intact-hangar path does it.
            for (int i = flagShipList.Count; i < m_shipList.Count; ++i)
            {
                UnityUtil.SetGameObjectActive(m_shipList[i].gameObject, false);
            }
        }
    }
}
