/*
 * Drives the solar-system HUD overlay: floating damage numbers, per-object target tags, drop box
 * tags, the player's own tactical-view marker and the touch effect. Damage number controllers move
 * from the in-use dictionary to a three-second recovery list, then to a ten-second unused list,
 * and from there they are either reused or destroyed in Update. Target and drop box tags come from
 * a named object pool through two delegates that OnBindFiledsCompleted sets, so tag updates depend
 * on binding having finished. Each allocation stamps its pool's time so that ClearPool can halve
 * pools left idle. New target tags are capped at five per frame, and all positions are converted
 * from viewport coordinates to the centre of a cached canvas rect.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using UnityEngine.EventSystems;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.ClientSolarSystemNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemHUDLayerController : PrefabControllerBase
    {
        /// <summary>
        /// Prefab that AllocSolarSystemUIDamageCountController instantiates when the unused list
        /// has nothing to reuse.
        /// </summary>
        protected string m_damageCountAssetName = "SolarSystemDamageCountUIPrefab";

        /// <summary>
        /// Damage number controllers now showing, one for each target object id;
        /// SetDamageUICtrlToFree takes an entry out.
        /// </summary>
        protected Dictionary<uint, SolarSystemUIDamageCountController> m_damageCountUsedDic = new Dictionary<uint, SolarSystemUIDamageCountController>();

        /// <summary>
        /// Hidden controllers ready for reuse, each keyed by the Time.time at which Update destroys
        /// it. Entries are appended with Time.time + 10, and Time.time never goes backwards, so the
        /// list stays sorted and Update can stop at the first entry that isn't due.
        /// </summary>
        protected LinkedList<KeyValuePair<float, SolarSystemUIDamageCountController>> m_unusedDamageCountUIList
            = new LinkedList<KeyValuePair<float, SolarSystemUIDamageCountController>>();

        /// <summary>
        /// Freed controllers still on screen, each keyed by the Time.time at which they become
        /// hidden and move to the unused list; like the unused list, they are appended in deadline
        /// order.
        /// </summary>
        protected LinkedList<KeyValuePair<float, SolarSystemUIDamageCountController>> m_waitForRecoveryDamageCountUIList
            = new LinkedList<KeyValuePair<float, SolarSystemUIDamageCountController>>();

        protected string m_targetTagAssetName = "SolarSystemTargetTagPrefab";

        /// <summary>
        /// Tags for ordinary targets, filled by GetSolarSystemTagController and emptied by
        /// RemoveTargetTag.
        /// </summary>
        protected Dictionary<uint, SolarSystemTargetTagController> m_targetTagDic = new Dictionary<uint, SolarSystemTargetTagController>();

        /// <summary>
        /// Tags for config objects that aren't scene-type, filled by
        /// GetStaticSolarSystemTagController.
        /// </summary>
        protected Dictionary<uint, SolarSystemTargetTagController> m_staticTargetTagDic = new Dictionary<uint, SolarSystemTargetTagController>();

        /// <summary>
        /// Tags for scene-type config objects, removed one at a time by RemoveTGlobalSceneargetTag.
        /// </summary>
        protected Dictionary<uint, SolarSystemTargetTagController> m_globalSceneTargetTagDic = new Dictionary<uint, SolarSystemTargetTagController>();

        protected string m_touchEffectAssetName = "TouchScreenEffectPrefab";

        /// <summary>
        /// 动画展示完没用的对象放进来，好循环使用
        /// </summary>
        protected List<GameObject> m_touchEffectObjectList = new List<GameObject>();

        /// <summary>
        /// Scratch list that EnableClickEffect clears and refills with the touch root's children
        /// before it deactivates them.
        /// </summary>
        protected List<GameObject> m_disableTouchEffectObjectList = new List<GameObject>();

        protected string m_selfShipTacticalViewTagAssetName = "SelfShipTacticalViewUIPrefab";

        protected string m_dropBoxTargetTagAssetName = "DropItemUIPrefab";

        /// <summary>
        /// Drop box tags keyed by the drop box ObjId; RemoveTargetTag releases them when the id
        /// isn't in m_targetTagDic.
        /// </summary>
        protected Dictionary<uint, SolarSystemDropBoxTargetTagUIController> m_dropBoxTargetTagDic
            = new Dictionary<uint, SolarSystemDropBoxTargetTagUIController>();

        [AutoBind("./DamageCountUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_damageCountUIRoot;

        [AutoBind("./TargetTagRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_targetTagRoot;

        [AutoBind("./SelfShipRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_selfShipRoot;

        [AutoBind("./TouchEffectRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_touchEffectRoot;

        [AutoBind("./DropItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_dropItemRoot;

        /// <summary>
        /// Supplies every target and drop box tag object; the pool names below have to match pools
        /// set up on it.
        /// </summary>
        [AutoBind("./HUD_Pool", AutoBindAttribute.InitState.NotInit, false)]
        public MarchingBytes.EasyObjectPool m_HUD_Pool;

        /// <summary>
        /// This class allocates directly only from SolarSystemTargetTag and DropItemTargetTag,
        /// while ClearPool trims all six names.
        /// </summary>
        public const string PoolNameNormalTargetTag = "NormalTargetTag";
        public const string PoolNameNormalWithNameTargetTag = "NormalWithNameTargetTag";
        public const string PoolNameLockedTargetTag = "LockedTargetTag";
        public const string PoolNameSelectedTargetTag = "SelectedTargetTag";
        public const string PoolNameSolarSystemTargetTag = "SolarSystemTargetTag";
        public const string PoolNameDropItemTargetTag = "DropItemTargetTag";

        /// <summary>
        /// Realtime of the last allocation for each pool name; a pool that has never been allocated
        /// from has no entry, and ReducePoolCapacity skips it.
        /// </summary>
        private readonly Dictionary<string, float> m_lastCreatePoolObjectDictionary
            = new Dictionary<string, float>();

        /// <summary>
        /// Seconds a pool has to go without an allocation before ReducePoolCapacity halves it.
        /// </summary>
        private const float TargetTagClearTime = 60.0f;
        private const float PoolCheckIntervalTime = 3.0f;
        /// <summary>
        /// Realtime before which ClearPool returns at once; it starts at zero, so the first call
        /// does a full pass.
        /// </summary>
        private float m_nextCheckTime;

        /// <summary>
        /// Until this runs, both tag delegates are null, so no target, drop box or config tag can
        /// be allocated or freed.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Subscribing before CreatePools lets objects the pool creates from then on get their
            // controllers built by OnPoolObjectCreated.
            m_HUD_Pool.EventOnPoolObjectCreated += OnPoolObjectCreated;
            m_HUD_Pool.CreatePools();

            // Release path handed to the tag controllers and used by the remove methods; objects
            // go back to the pool and are not destroyed.
            m_freeTagItemFunc = (obj) =>
            {
                m_HUD_Pool.ReturnObjectToPool(obj, false);
            };

            // Stamps the pool's last-use time before fetching; that stamp is what
            // ReducePoolCapacity compares against to judge idleness.
            m_allocTagItemFunc = (poolName) =>
            {
                m_lastCreatePoolObjectDictionary[poolName] = Time.realtimeSinceStartup;
                return m_HUD_Pool.GetObjectFromPool(poolName);
            };
        }

        private System.Action<GameObject> m_freeTagItemFunc;
        private System.Func<string, GameObject> m_allocTagItemFunc;

        /// <summary>
        /// Null until CurrentCanvasRect is first read; after that it isn't recomputed, so a later
        /// canvas resize doesn't change the positions.
        /// </summary>
        protected Rect? m_currCanvasRect;

        private const int FrameCreateMaxHudCount = 5;          // 一帧最大生成HUD的数量
        /// <summary>
        /// New target tags created since the last Update; the three tag lookups share it and Update
        /// sets it back to zero.
        /// </summary>
        private int m_frameCreateHudCount;

        /// <summary>
        /// Created lazily by the first UpdateSelfShipTacticalViewTag call and kept from then on.
        /// </summary>
        protected GameObject m_selfShipTacticalViewTagObj;

        /// <summary>
        /// Subscribed to each damage controller's EventOnAvailableTimeEnd. The controller stays
        /// visible for 3 s on the recovery list, and an unknown id does nothing. Example: freed at
        /// Time.time 10, it is hidden at 13 and destroyed at 23 unless AddDamageCountText reuses it
        /// first.
        /// </summary>
        public void SetDamageUICtrlToFree(uint id)
        {
            SolarSystemUIDamageCountController ctrl = GetSolarSystemUIDamageCountController(id);
            if (ctrl != null)
            {
                m_waitForRecoveryDamageCountUIList.AddLast(
                    new KeyValuePair<float, SolarSystemUIDamageCountController>(Time.time + 3.0f, ctrl));
                m_damageCountUsedDic.Remove(id);
            }
        }

        public void UpdateDamageCountCtrlLocation(uint id, Vector3 goVPPos, bool isVisible)
        {
            SolarSystemUIDamageCountController ctrl;
            // Ids that have no live controller are ignored, so moving a number never creates one.
            if (m_damageCountUsedDic.TryGetValue(id, out ctrl))
            {
                ctrl.SetAvailable(isVisible);
                // Same centring as GetUIPos: on a 1920-wide canvas, viewport x 0.75 gives 1920 ×
                // 0.25 = 480 units right of centre.
                ctrl.gameObject.transform.localPosition = new Vector3(CurrentCanvasRect.width * (goVPPos.x - 0.5f),
                    CurrentCanvasRect.height * (goVPPos.y - 0.5f),
                    0f
                );
            }
        }

        /// <summary>
        /// Reuses the id's current controller or allocates a new one. A hit shows the damage in
        /// crit style when critical and normal style otherwise; a miss shows the string-table miss
        /// text in miss style.
        /// </summary>
        public void AddDamageCountText(uint id, LBSyncEventOnHitInfo hitInfo)
        {
            SolarSystemUIDamageCountController ctrl = GetSolarSystemUIDamageCountController(id);
            if (ctrl == null)
            {
                ctrl = AllocSolarSystemUIDamageCountController(id);
                m_damageCountUsedDic[id] = ctrl;
            }
            string damageCount;
            SolarSystemUIDamageCountController.DamagetCountType damageCountType = SolarSystemUIDamageCountController.DamagetCountType.Normal;
            if (hitInfo.IsHit())
            {
                uint damage = (uint)hitInfo.GetDamage();
                damageCount = damage.ToString();

                if (hitInfo.IsCritical())
                {
                    damageCountType = SolarSystemUIDamageCountController.DamagetCountType.Crit;
                }
            }
            else
            {
                damageCount = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DamageMiss);
                damageCountType = SolarSystemUIDamageCountController.DamagetCountType.Miss;
            }

            var countInfo = new SolarSystemUIDamageCountController.DamageCountInfo();
            countInfo.m_text = damageCount;
            countInfo.m_type = damageCountType;
            ctrl.AddDamageCount(countInfo);
        }

        protected SolarSystemUIDamageCountController GetSolarSystemUIDamageCountController(uint id)
        {
            SolarSystemUIDamageCountController retCtrl;
            if (m_damageCountUsedDic.TryGetValue(id, out retCtrl))
            {
                return retCtrl;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Takes the oldest unused controller if there is one; otherwise it instantiates the prefab
        /// under the damage root. Either way the controller is activated, reset, given the target
        /// id and wired back to SetDamageUICtrlToFree.
        /// </summary>
        protected SolarSystemUIDamageCountController AllocSolarSystemUIDamageCountController(uint targetObjId)
        {
            SolarSystemUIDamageCountController retCtrl = null;
            if (m_unusedDamageCountUIList.Count != 0)
            {
                // 可用list有东西
                var pair = m_unusedDamageCountUIList.First.Value;
                retCtrl = pair.Value;
                m_unusedDamageCountUIList.RemoveFirst();
            }
            else
            {
                var damageCountObj = GameObject.Instantiate(GetAssetInContainer(m_damageCountAssetName) as GameObject);
                damageCountObj.transform.SetParent(m_damageCountUIRoot.transform, false);
                // 这个动态创建的一定要执行
                PrefabControllerCreater.CreateAllControllers(damageCountObj);
                // A freshly instantiated object gets its controller only after
                // CreateAllControllers has run.
                retCtrl = damageCountObj.GetComponent<SolarSystemUIDamageCountController>();
            }
            retCtrl.gameObject.SetActive(true);
            retCtrl.Reset();
            retCtrl.SetTargetObjId(targetObjId);
            retCtrl.EventOnAvailableTimeEnd += SetDamageUICtrlToFree;
            return retCtrl;
        }

        /// <summary>
        /// Shows or hides the whole target tag root. While it is hidden, the four target tag
        /// updates and the drop box update return early, so no new tags are created or moved.
        /// </summary>
        public bool IsAllTagsVisible
        {
            get
            {
                return m_targetTagRoot.activeSelf;
            }
            set
            {
                m_targetTagRoot.SetActive(value);
            }
        }

        /// <summary>
        /// 指定时间内没有被使用，则缩减其一半的缓冲池容量
        /// </summary>
        public void ReducePoolCapacity(string poolName, float clearTime)
        {
            if (m_lastCreatePoolObjectDictionary.ContainsKey(poolName) &&
                Time.realtimeSinceStartup > m_lastCreatePoolObjectDictionary[poolName] + clearTime)
            {
                m_lastCreatePoolObjectDictionary[poolName] = Time.realtimeSinceStartup;
                var stack = m_HUD_Pool.GetObjectPoolByName(poolName);
                for (int i = ((stack.Count / 2) - 1); i >= 0; i--)
                {
                    var poolObj = stack.Pop();
                    GameObject.Destroy(poolObj.gameObject);
                }
            }
        }

        /// <summary>
        /// Calls within PoolCheckIntervalTime of the last pass return immediately; each pass checks
        /// all six pools against TargetTagClearTime.
        /// </summary>
        public void ClearPool()
        {
            // 低于执行间隔的不执行
            if (Time.realtimeSinceStartup < m_nextCheckTime)
                return;
            m_nextCheckTime = Time.realtimeSinceStartup + PoolCheckIntervalTime;

            ReducePoolCapacity(PoolNameNormalTargetTag, TargetTagClearTime);
            ReducePoolCapacity(PoolNameNormalWithNameTargetTag, TargetTagClearTime);
            ReducePoolCapacity(PoolNameLockedTargetTag, TargetTagClearTime);
            ReducePoolCapacity(PoolNameSelectedTargetTag, TargetTagClearTime);
            ReducePoolCapacity(PoolNameSolarSystemTargetTag, TargetTagClearTime);
            ReducePoolCapacity(PoolNameDropItemTargetTag, TargetTagClearTime);
        }

        /// <summary>
        /// Scene-type objects use the global-scene dictionary and all other types use the static
        /// one. A null controller means this frame's creation cap was reached, so the update is
        /// skipped and the tag is created on a later call. Crime state is always passed as Normal
        /// here.
        /// </summary>
        public void UpdateSolarSystemConfigObjects(bool isVisible,
            uint id,
            SpaceObjectType spcaObjectType,
            Vector3 pos,
            string name,
            bool isSelected,
            double distance)
        {
            SolarSystemTargetTagController ctrl;
            if (spcaObjectType == SpaceObjectType.SpaceObjectType_Scene)
                ctrl = GetGlobalSceneSolarSystemTagController(id, name);
            else
                ctrl = GetStaticSolarSystemTagController(id, name);
            if (ctrl == null)
            {
                return;
            }

            pos = GetUIPos(pos);
            if (isSelected)
            {
                ctrl.UpdateSelectedSolarSystemConfigObjectsState(
                    m_allocTagItemFunc, m_freeTagItemFunc,
                    isVisible, spcaObjectType,
                    pos, distance, UICrimeStateDefine.Normal);
            }
            else
            {
                ctrl.UpdateSolarSystemConfigObjectsState(
                    m_allocTagItemFunc, m_freeTagItemFunc,
                    isVisible, spcaObjectType,
                    pos, distance, UICrimeStateDefine.Normal);
            }
        }

        /// <summary>
        /// The four target tag updates share one path: return while tags are hidden, look up or
        /// create the id's tag, convert the viewport position and forward with the pool delegates.
        /// All four use m_targetTagDic, so an id that changes tag kind keeps the same controller.
        /// </summary>
        public void UpdateNormalTargetTag(uint tgtId, string tgtName, Vector3 goVpPos, SpaceObjectType objType, bool isFakeBuildingNpc,
            string HudSubscriptState, string HudColorState,
            string targetNoticeState, string targetCrimeState, bool isVisible, Sprite sprite)
        {
            if (!IsAllTagsVisible)
                return;

            var ctrl = GetSolarSystemTagController(tgtId, tgtName);
            if (ctrl == null)
            {
                return;
            }
            var pos = GetUIPos(goVpPos);
            ctrl.UpdateNormalTargetTagState(
                m_allocTagItemFunc, m_freeTagItemFunc,
                pos, objType, isFakeBuildingNpc, HudSubscriptState, HudColorState,
                targetNoticeState, targetCrimeState, isVisible, sprite);
        }

        public void UpdateNormalWithNameTargetTag(uint tgtId, string tgtName, Vector3 goVpPos, SpaceObjectType objType, bool isFakeBuildingNpc,
            string HudSubscriptState, string HudColorState,
            string targetNoticeState, string targetCrimeState,
            double dist, bool isVisible, Sprite sprite)
        {
            if (!IsAllTagsVisible)
                return;

            var ctrl = GetSolarSystemTagController(tgtId, tgtName);
            if (ctrl == null)
            {
                return;
            }
            var pos = GetUIPos(goVpPos);
            ctrl.UpdateNormalWithNameTagState(
                m_allocTagItemFunc, m_freeTagItemFunc,
                pos, objType, isFakeBuildingNpc, HudSubscriptState, HudColorState, isVisible,
                targetNoticeState, targetCrimeState, dist, sprite);
        }

        public void UpdateLockedTargetTag(uint tgtId, string tgtName, Vector3 goVpPos, SpaceObjectType objType, bool isFakeBuildingNpc,
            string HudSubscriptState, string HudColorState,
            string targetNoticeState, string targetCrimeState,
            double dist, float sheildPerc, float armorPerc, bool isVisible, Sprite sprite)
        {
            if (!IsAllTagsVisible)
                return;

            var ctrl = GetSolarSystemTagController(tgtId, tgtName);
            if (ctrl == null)
            {
                return;
            }
            var pos = GetUIPos(goVpPos);
            ctrl.UpdateLockedTargetTagState(
                m_allocTagItemFunc, m_freeTagItemFunc,
                pos, objType, isFakeBuildingNpc, HudSubscriptState, HudColorState,
                isVisible, targetNoticeState, targetCrimeState, dist, sprite, sheildPerc, armorPerc);
        }

        public void UpdateSelectedTargetTag(uint tgtId, string tgtName, Vector3 goVpPos, SpaceObjectType objType, bool isFakeBuildingNpc,
            string HudSubscriptState, string HudColorState,
            string targetNoticeState, string targetCrimeState,
            double dist, float sheildPerc, float armorPerc, bool isVisible, Sprite sprite)
        {
            if (!IsAllTagsVisible)
                return;

            var ctrl = GetSolarSystemTagController(tgtId, tgtName);
            if (ctrl == null)
            {
                return;
            }
            var pos = GetUIPos(goVpPos);
            ctrl.UpdateSelectedTargetTagState(
                m_allocTagItemFunc, m_freeTagItemFunc,
                pos, objType, isFakeBuildingNpc, HudSubscriptState, HudColorState,
                isVisible, targetNoticeState, targetCrimeState, dist, sprite, sheildPerc, armorPerc);
        }

        /// <summary>
        /// Creates the marker on first use, then positions it and switches its active state; it
        /// isn't pooled and doesn't depend on IsAllTagsVisible.
        /// </summary>
        public void UpdateSelfShipTacticalViewTag(Vector3 goVpPos, bool isVisible)
        {
            if (m_selfShipTacticalViewTagObj == null)
            {
                AllocSelfShipTacticalViewTag();
            }
            var pos = GetUIPos(goVpPos);
            m_selfShipTacticalViewTagObj.transform.localPosition = pos;

            UnityUtil.SetGameObjectActive(m_selfShipTacticalViewTagObj, isVisible);
        }

        /// <summary>
        /// Drop box tags are keyed by ObjId and aren't limited by the per-frame cap, unlike target
        /// tags.
        /// </summary>
        public void UpdateDropBoxTag(ClientSpaceDropBox dropBox, Vector3 goVpPos, bool isVisible)
        {
            if (!IsAllTagsVisible)
                return;

            var dropBoxTargetTag = GetDropBoxTagController(dropBox.ObjId);
            if (dropBoxTargetTag == null)
                return;
            var pos = GetUIPos(goVpPos);
            dropBoxTargetTag.UpdateDropBoxTagInfo(pos, dropBox.GetLBDropBox().GetSubRank(), isVisible);
        }

        /// <summary>
        /// Checks ordinary target tags first and drop box tags only when the id isn't found there,
        /// so one call frees at most one tag. Unknown ids are ignored, and static and global-scene
        /// tags are left alone.
        /// </summary>
        public void RemoveTargetTag(uint tgtId)
        {
            SolarSystemTargetTagController tagObjCtrl;
            if (!m_targetTagDic.TryGetValue(tgtId, out tagObjCtrl))
            {
                SolarSystemDropBoxTargetTagUIController dropBoxTagObjCtrl;
                if (m_dropBoxTargetTagDic.TryGetValue(tgtId, out dropBoxTagObjCtrl))
                {
                    m_dropBoxTargetTagDic.Remove(tgtId);
                    m_freeTagItemFunc(dropBoxTagObjCtrl.gameObject);
                }
                return;
            }
            m_targetTagDic.Remove(tgtId);
            m_freeTagItemFunc(tagObjCtrl.gameObject);
        }

        /// <summary>
        /// Frees a scene-type config tag back to the pool; an unknown id does nothing.
        /// </summary>
        public void RemoveTGlobalSceneargetTag(uint tgtId)
        {
            SolarSystemTargetTagController tagObjCtrl;
            if (!m_globalSceneTargetTagDic.TryGetValue(tgtId, out tagObjCtrl))
            {
                return;
            }
            m_globalSceneTargetTagDic.Remove(tgtId);
            m_freeTagItemFunc(tagObjCtrl.gameObject);
        }

        /// <summary>
        /// Creating a tag counts against FrameCreateMaxHudCount. Example: eight new targets in one
        /// frame get five tags, and the other three get null until a later frame's calls.
        /// </summary>
        protected SolarSystemTargetTagController GetSolarSystemTagController(uint tgtId, string tgtName)
        {
            SolarSystemTargetTagController ctrl;
            if (!m_targetTagDic.TryGetValue(tgtId, out ctrl))
            {
                if (m_frameCreateHudCount >= FrameCreateMaxHudCount)
                {
                    return null;
                }
                ++m_frameCreateHudCount;
                ctrl = AllocSolarSystemTagController(tgtName);
                m_targetTagDic.Add(tgtId, ctrl);
            }
            return ctrl;
        }

        protected SolarSystemTargetTagController GetStaticSolarSystemTagController(uint tgtId, string tgtName)
        {
            SolarSystemTargetTagController ctrl;
            if (!m_staticTargetTagDic.TryGetValue(tgtId, out ctrl))
            {
                if (m_frameCreateHudCount >= FrameCreateMaxHudCount)
                {
                    return null;
                }
                ++m_frameCreateHudCount;
                ctrl = AllocSolarSystemTagController(tgtName);
                m_staticTargetTagDic.Add(tgtId, ctrl);
            }
            return ctrl;
        }

        protected SolarSystemTargetTagController GetGlobalSceneSolarSystemTagController(uint tgtId, string tgtName)
        {
            SolarSystemTargetTagController ctrl;
            if (!m_globalSceneTargetTagDic.TryGetValue(tgtId, out ctrl))
            {
                if (m_frameCreateHudCount >= FrameCreateMaxHudCount)
                {
                    return null;
                }
                ++m_frameCreateHudCount;
                ctrl = AllocSolarSystemTagController(tgtName);
                m_globalSceneTargetTagDic.Add(tgtId, ctrl);
            }
            return ctrl;
        }

        /// <summary>
        /// Looks up or creates without a cap, so every call for an unknown id allocates from the
        /// drop item pool.
        /// </summary>
        protected SolarSystemDropBoxTargetTagUIController GetDropBoxTagController(uint tgtId)
        {
            SolarSystemDropBoxTargetTagUIController ctrl;
            if (!m_dropBoxTargetTagDic.TryGetValue(tgtId, out ctrl))
            {
                ctrl = AllocDropBoxTargetTag();
                m_dropBoxTargetTagDic.Add(tgtId, ctrl);
            }
            return ctrl;
        }

        /// <summary>
        /// All three target tag dictionaries draw from the same pool. The name is set only here, so
        /// a later name passed for an existing id is ignored.
        /// </summary>
        protected SolarSystemTargetTagController AllocSolarSystemTagController(string tgtName)
        {
            var tagObj = m_allocTagItemFunc(PoolNameSolarSystemTargetTag);
            tagObj.transform.SetParent(m_targetTagRoot.transform, false);

            var ctrl = tagObj.GetComponent<SolarSystemTargetTagController>();
            ctrl.TargetName = tgtName;

            return ctrl;
        }

        protected GameObject AllocSelfShipTacticalViewTag()
        {
            // Instantiated directly rather than taken from the HUD pool.
            var tacticalViewTagObj = GameObject.Instantiate(GetAssetInContainer(m_selfShipTacticalViewTagAssetName) as GameObject);
            tacticalViewTagObj.transform.SetParent(m_selfShipRoot.transform, false);
            tacticalViewTagObj.SetActive(true);
            m_selfShipTacticalViewTagObj = tacticalViewTagObj;
            return tacticalViewTagObj;
        }

        protected SolarSystemDropBoxTargetTagUIController AllocDropBoxTargetTag()
        {
            var tagObj = m_allocTagItemFunc(PoolNameDropItemTargetTag);
            tagObj.transform.SetParent(m_dropItemRoot.transform, false);

            var ctrl = tagObj.GetComponent<SolarSystemDropBoxTargetTagUIController>();
            return ctrl;
        }

        /// <summary>
        /// Converts a screen position to canvas-centred coordinates, so on a 1920×1080 canvas (960,
        /// 540) lands at (0, 0). When the tween finishes, the callback hides the object and puts it
        /// back on the free list for GetTouchEffectObject.
        /// </summary>
        public void ShowClickEffect(Vector3 scrPos)
        {
            var touchEffectObj = GetTouchEffectObject();
            touchEffectObj.SetActive(true);
            touchEffectObj.transform.localPosition = new Vector3(scrPos.x - CurrentCanvasRect.width / 2, scrPos.y - CurrentCanvasRect.height / 2, 0);
            EffectPlayManager emg = touchEffectObj.GetComponent<EffectPlayManager>();
            emg.AddEvent(delegate ()
            {
                emg.gameObject.SetActive(false);
                m_touchEffectObjectList.Add(emg.gameObject);
            });
            emg.ResetToBeginningTween();
            emg.PlayTween();
        }

        /// <summary>
        /// The children are copied into the scratch list first and then deactivated one by one,
        /// which hides effects that are still mid-tween when the root is switched off.
        /// </summary>
        public void EnableClickEffect(bool enable)
        {
            UnityUtil.SetGameObjectActive(m_touchEffectRoot, enable);
            if (!enable)
            {
                m_disableTouchEffectObjectList.Clear();
                for (int i = 0; i < m_touchEffectRoot.transform.childCount; i++)
                {
                    m_disableTouchEffectObjectList.Add(m_touchEffectRoot.transform.GetChild(i).gameObject);
                }
                foreach (var touchEffectObj in m_disableTouchEffectObjectList)
                {
                    UnityUtil.SetGameObjectActive(touchEffectObj, false);       
                }
            }
        }

        /// <summary>
        /// Reuses from the end of the list, so removal doesn't shift elements; when the list is
        /// empty, it instantiates a new effect under the touch root.
        /// </summary>
        public GameObject GetTouchEffectObject()
        {
            GameObject touchEffectObj = null;
            if (m_touchEffectObjectList.Count > 0)
            {
                touchEffectObj = m_touchEffectObjectList[m_touchEffectObjectList.Count - 1];
                m_touchEffectObjectList.RemoveAt(m_touchEffectObjectList.Count - 1);
            }
            else
            {
                touchEffectObj = AllocTouchEffectObject();
            }
            return touchEffectObj;
        }

        protected GameObject AllocTouchEffectObject()
        {
            var touchEffectObj = GameObject.Instantiate(GetAssetInContainer(m_touchEffectAssetName) as GameObject);
            touchEffectObj.transform.SetParent(m_touchEffectRoot.transform, false);
            touchEffectObj.gameObject.SetActive(true);
            return touchEffectObj;
        }

        /// <summary>
        /// Both lists are sorted by deadline, so each loop handles the due entries at the head and
        /// stops at the first future one. Recovered controllers are hidden and given 10 s in the
        /// unused list, while expired unused ones are destroyed. Resetting the frame counter last
        /// allows five more tag creations on the next frame.
        /// </summary>
        void Update()
        {
            float time = Time.time;
            while (m_waitForRecoveryDamageCountUIList.Count != 0)
            {
                var pair = m_waitForRecoveryDamageCountUIList.First.Value;
                if (time >= pair.Key)
                {
                    pair = m_waitForRecoveryDamageCountUIList.First.Value;

                    var ctrl = pair.Value;
                    ctrl.gameObject.SetActive(false);
                    m_unusedDamageCountUIList.AddLast(new KeyValuePair<float, SolarSystemUIDamageCountController>(time + 10f, ctrl));

                    m_waitForRecoveryDamageCountUIList.RemoveFirst();
                }
                else
                {
                    break;
                }
            }

            while (m_unusedDamageCountUIList.Count != 0)
            {
                var pair = m_unusedDamageCountUIList.First.Value;
                if (time >= pair.Key)
                {
                    pair = m_unusedDamageCountUIList.First.Value;

                    var ctrl = pair.Value;
                    m_unusedDamageCountUIList.RemoveFirst();

                    Destroy(ctrl.gameObject);
                }
                else
                {
                    break;
                }
            }
            m_frameCreateHudCount = 0;
        }

        /// <summary>
        /// Builds controllers on each pooled object as it is created, as is done for instantiated
        /// damage counts, so the GetComponent calls in the tag allocators find them.
        /// </summary>
        private void OnPoolObjectCreated(string str, GameObject obj)
        {
            PrefabControllerCreater.CreateAllControllers(obj);
        }

        /// <summary>
        /// Maps viewport (0.5, 0.5) to the canvas origin and (1, 1) to the top-right corner at half
        /// width and height; z is dropped.
        /// </summary>
        private Vector3 GetUIPos(Vector3 objPos)
        {
            return new Vector3(CurrentCanvasRect.width * (objPos.x - 0.5f),
                               CurrentCanvasRect.height * (objPos.y - 0.5f),
                               0f);
        }

        public void SetVisible(bool isVisible)
        {
            this.gameObject.SetActive(isVisible);
        }

        /// <summary>
        /// The search starts at the parent, so a Canvas on this object itself is never returned; it
        /// then walks upward until a Canvas is found.
        /// </summary>
        protected Canvas GetCurrentCanvas()
        {
            Canvas retCanvas = null;
            GameObject parentObj = this.transform.parent.gameObject;
            while (retCanvas == null && parentObj != null)
            {
                retCanvas = parentObj.GetComponent<Canvas>();
                if (retCanvas == null)
                {
                    parentObj = parentObj.transform.parent.gameObject;
                }
                else
                {
                    break;
                }
            }
            return retCanvas;
        }

        /// <summary>
        /// Reads the found canvas's RectTransform rect once and serves the cached value on every
        /// later call.
        /// </summary>
        protected Rect CurrentCanvasRect
        {
            get
            {
                if (m_currCanvasRect == null)
                {
                    m_currCanvasRect = GetCurrentCanvas().GetComponent<RectTransform>().rect;
                }
                return m_currCanvasRect.Value;
            }
        }
    }
}
