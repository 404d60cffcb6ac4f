/*
 * Rebuilds and positions the HUD for a list of guild buildings. UpdateGuildBuildingHud first
 * returns every group and its items to HudEasyPool. It then places each building into the first
 * existing group that accepts it, or into a new pooled group, along with the extra and battle info
 * looked up from the solar system info. OnTickUpdateGuildBuildingPos later moves each group to its
 * main building's screen position. SetCanvas must run before that tick, because the canvas world
 * camera is used for the conversion.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using MarchingBytes;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildBuildingHudUIController : UIControllerBase
    {
        private readonly List<GuildBuildingHudGroupUIController> m_hudItemGroupUICtrlList = new List<GuildBuildingHudGroupUIController>();
        private Canvas m_canvas;

        [AutoBind("./UnusedObjectRoot", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool HudEasyPool;

        [AutoBind("./Content", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemContentRoot;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform GuildBuildingHudRoot;

        public void UpdateGuildBuildingHud(List<GuildBuildingInfo> buildingInfos, GuildSolarSystemInfoClient guildSolarSystemInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The HUD is rebuilt from scratch on each call, and the earlier groups go back to the
            // pool first.
            this.ResetHudUIController();
            using (List<GuildBuildingInfo>.Enumerator enumerator1 = buildingInfos.GetEnumerator())
            {
                while (enumerator1.MoveNext())
                {
                    GuildBuildingInfo buildingInfo = enumerator1.Current;
                    GuildBuildingHudGroupUIController hudGroupUiController = null;
                    // Groups are tested in creation order, and only against each group's main
                    // item, so the order of buildingInfos decides the grouping. Example: take
                    // buildings A, B and C, where B is in range of A and C is in range of B but
                    // not of A. A and B share a group, and C starts its own.
                    using (List<GuildBuildingHudGroupUIController>.Enumerator enumerator2 = this.m_hudItemGroupUICtrlList.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            GuildBuildingHudGroupUIController groupCtrl = enumerator2.Current;
                            if (groupCtrl.IsHudItemMergeable2Group(buildingInfo))
                            {
                                hudGroupUiController = groupCtrl;
                                break;
                            }
                        }
                    }
                    if (null == hudGroupUiController)
                    {
                        // A building that no group accepts starts a new group, and it becomes that
                        // group's main item once UpdateBuildingHudItem adds it.
                        GameObject itemFromPool = this.HudEasyPool.GetObjectFromPool("GuildBuildingHudGroup");
                        hudGroupUiController = itemFromPool.GetComponent<GuildBuildingHudGroupUIController>();
                        hudGroupUiController.transform.SetParent(ItemContentRoot, false);
                        this.m_hudItemGroupUICtrlList.Add(hudGroupUiController);
                    }
                    // Extra info is looked up by the building's instance id, and battle info by
                    // its battle instance id.
                    hudGroupUiController.UpdateBuildingHudItem(buildingInfo, guildSolarSystemInfo.GetBuildingExInfoByBuildingInstanceId(buildingInfo.m_instanceId), guildSolarSystemInfo.GetBattleInfoByBattleInstanceId(buildingInfo.m_battleInstanceId), this.HudEasyPool);
                }
            }
        }

        public void OnTickUpdateGuildBuildingPos(Dictionary<ulong, Vector2> buildScreenPosDic)
        {
            using (List<GuildBuildingHudGroupUIController>.Enumerator enumerator = this.m_hudItemGroupUICtrlList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GuildBuildingHudGroupUIController current = enumerator.Current;
                    // Groups without a main item keep their last position. So do groups whose main
                    // building has no entry in buildScreenPosDic.
                    if (current.MainHudItemInstanceId != 0UL)
                    {
                        Vector2 screenPoint;
                        if (buildScreenPosDic.TryGetValue(current.MainHudItemInstanceId, out screenPoint))
                        {
                            Vector3 worldPoint;
                            // Converts the screen point to a world point on the plane of
                            // ItemContentRoot, using the canvas camera.
                            RectTransformUtility.ScreenPointToWorldPointInRectangle(ItemContentRoot, screenPoint, this.m_canvas.worldCamera, out worldPoint);
                            current.UpdateMainBuildingPosition(worldPoint);
                        }
                    }
                }
            }
        }

        public void SetCanvas(Canvas canvas)
        {
            this.m_canvas = canvas;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Subscribes before CreatePools so that objects made while the pools are created also
            // get their controllers. Subscribing afterwards would miss them.
            this.HudEasyPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.OnGuildBuildingHudCreate);
            this.HudEasyPool.CreatePools();
        }

        private void OnGuildBuildingHudCreate(string poolName, GameObject go)
        {
            PrefabControllerCreater.CreateAllControllers(go);
        }

        private void ResetHudUIController()
        {
            using (List<GuildBuildingHudGroupUIController>.Enumerator enumerator = this.m_hudItemGroupUICtrlList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    GuildBuildingHudGroupUIController current = enumerator.Current;
                    // The group's items are returned and its list and main item are cleared before
                    // the group itself goes back, so a reused group starts empty.
                    current.ResetHudGroupCtrl(this.HudEasyPool);
                    this.HudEasyPool.ReturnObjectToPool(current.gameObject, false);
                }
            }
            this.m_hudItemGroupUICtrlList.Clear();
        }
    }
}
