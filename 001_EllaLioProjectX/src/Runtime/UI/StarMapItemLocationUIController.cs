/*
 * Places a star map location marker and chooses its icons. Callers first pass in a reference
 * transform and the star map's corner points, both in that transform's local space. They then call
 * DoOrientedToStarMapPos with a world position. If the marker fits wholly inside the map, it sits
 * straight above the target with its arrow unrotated. Otherwise it is pulled back along the ray
 * from the reference origin and its arrow is turned toward the target. SetItemIconState picks one
 * main icon state by a fixed priority and shows the other present kinds as side icons, and clicks
 * on the arrow element are forwarded to EventOnLocationUIClick until Clear removes its
 * subscribers.
 */
using System;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapItemLocationUIController : UIControllerBase
    {
        #region UIBindField

        /// <summary>
        /// Root state controller; its named states are the main icon variants chosen in
        /// SetItemIconStateByLocationUIInfoType, such as "MotherShipIcon" or "SOSSignal".
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_itemCtrl;

        /// <summary>
        /// Parent of the arrow; the outward direction is converted into this object's space before
        /// the arrow is rotated, so a rotated parent does not skew the arrow.
        /// </summary>
        [AutoBind("./CenterPosRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_centerPosRoot;
        
        //控制箭头显示的gameObject
        [AutoBind("./CenterPosRoot/PosArrowRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_posArrowRoot;

        /// <summary>
        /// Bound to the same path as m_posArrowRoot, so the clickable area is the arrow element
        /// itself; it is hooked to OnLocationItemUIClick in OnBindFiledsCompleted.
        /// </summary>
        [AutoBind("./CenterPosRoot/PosArrowRoot", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_locationUIButton;

        //箭头左下角圆心与左下BorderGameObject的是偏移
        [AutoBind("./CenterPosRoot/BorderRoot/LeftBottomBorderObj", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_leftBottomBorderTrans;

        /// <summary>
        /// Its world offset from this marker, measured in SetReferenceTransform, gives the marker's
        /// top-right extent used by the visibility test.
        /// </summary>
        [AutoBind("./CenterPosRoot/BorderRoot/RightTopBorderObj", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_rightTopBorderTrans;

        /// <summary>
        /// After DoOrientedToStarMapPos exactly one of this and m_rightGroupTrans is active, chosen
        /// by which side of the reference origin the marker lands on.
        /// </summary>
        [AutoBind("./CenterPosRoot/LeftGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_leftGroupTrans;

        [AutoBind("./CenterPosRoot/RightGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_rightGroupTrans;
        
        /// <summary>
        /// Each side icon has one copy in both groups; the two copies are always toggled together,
        /// so whichever group is active shows the same set.
        /// </summary>
        [AutoBind("./CenterPosRoot/LeftGroup/SOSSignal", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_selfRescueIconOnLeftGroup;

        [AutoBind("./CenterPosRoot/RightGroup/SOSSignal", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_selfRescueIconOnRightGroup;
        
        [AutoBind("./CenterPosRoot/LeftGroup/SOSSignalAlly", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_allianceRescueIconOnLeftGroup;

        [AutoBind("./CenterPosRoot/RightGroup/SOSSignalAlly", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_allianceRescueIconOnRightGroup;
        
        [AutoBind("./CenterPosRoot/LeftGroup/EmegencySignal", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_selfEmegencySignalIconOnLeftGroup;

        [AutoBind("./CenterPosRoot/RightGroup/EmegencySignal", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_selfEmegencySignalIconOnRightGroup;
        
        [AutoBind("./CenterPosRoot/LeftGroup/GuildBase", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_guildBaseIconOnLeftGroup;

        [AutoBind("./CenterPosRoot/RightGroup/GuildBase", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_guildBaseIconOnRightGroup;
        
        [AutoBind("./CenterPosRoot/LeftGroup/TradeShip", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_tradeShipIconOnLeftGroup;

        [AutoBind("./CenterPosRoot/RightGroup/TradeShip", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_tradeShipIconOnRightGroup;
        
        [AutoBind("./CenterPosRoot/LeftGroup/FlagShipHangar", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_flagShipHangarIconOnLeftGroup;

        [AutoBind("./CenterPosRoot/RightGroup/FlagShipHangar", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_flagShipHangarIconOnRightGroup;
        #endregion

        /// <summary>
        /// Star map rectangle corners, expected in m_referenceTrans local space, because every
        /// position compared against them has been converted into that space first.
        /// </summary>
        private Vector2 m_starMapLeftBottomPos;

        private Vector2 m_starMapRightTopPos;

        /// <summary>
        /// Half the arrow root's rect height, read in SetReferenceTransform; together with the
        /// fixed gap it sets how far the marker sits from its target.
        /// </summary>
        private float m_arrowRotationRadius;

        /// <summary>
        /// Extra gap, in reference local units, added beyond the arrow's rotation radius when
        /// offsetting the marker from the target.
        /// </summary>
        const float m_arrowTopToTargetDistance = 25;

        /// <summary>
        /// Solar system this marker stands for, stored by SetLocationSolarSystemId.
        /// </summary>
        public int m_solarSystemId;

		/// <summary>
		/// Space in which target positions, star map corners and border offsets are all expressed;
		/// SetReferenceTransform must run before DoOrientedToStarMapPos, which dereferences it.
		/// </summary>
		private RectTransform m_referenceTrans;
        private Vector2 m_leftBottomBorderOffsetVec;
        private Vector2 m_rightTopBorderOffsetVec;

        /// <summary>
        /// Kinds of info a marker can carry; a field of this type records which kind currently
        /// holds the main icon.
        /// </summary>
        private enum LocationUIInfoType
        {
            None,
            ShipOrMSLocation,
            SelfRescue,
            AllianceRescue,
            EmegencySignal,
            GuildBase,
            TradeShip,
            FlagShipHangar,
        }

        /// <summary>
        /// Stays None until some kind claims the main icon during SetItemIconState; each later kind
        /// reads it to decide between setting the main state and toggling its side icons.
        /// </summary>
        private LocationUIInfoType m_currMajorInfoType;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Hooks the arrow-area button to OnLocationItemUIClick once the bound fields exist.
            SetButtonClickListener("m_locationUIButton", OnLocationItemUIClick);
        }


        /// <summary>
        /// The call order is the priority. The first kind present takes the main icon, and later
        /// kinds only toggle their side icons. All side icons are switched off first, so a kind
        /// that is absent or takes the main icon shows no side icon.
        /// </summary>
        public void SetItemIconState(LogicBlockStarMapInfoClient.LocationItemInfo itemInfo)
        {
            // Reset first so the previous item's main kind cannot block this item's kinds. If no
            // kind is present at all, m_itemCtrl receives no new state and keeps its last one.
            m_currMajorInfoType = LocationUIInfoType.None;
            m_selfRescueIconOnLeftGroup.SetActive(false);
            m_selfRescueIconOnRightGroup.SetActive(false);
            m_allianceRescueIconOnLeftGroup.SetActive(false);
            m_allianceRescueIconOnRightGroup.SetActive(false);
            m_selfEmegencySignalIconOnLeftGroup.SetActive(false);
            m_selfEmegencySignalIconOnRightGroup.SetActive(false);
            UnityUtil.SetGameObjectActive(m_guildBaseIconOnLeftGroup, false);
            UnityUtil.SetGameObjectActive(m_guildBaseIconOnRightGroup, false);
            UnityUtil.SetGameObjectActive(m_tradeShipIconOnLeftGroup, false);
            UnityUtil.SetGameObjectActive(m_tradeShipIconOnRightGroup, false);
            UnityUtil.SetGameObjectActive(m_flagShipHangarIconOnLeftGroup, false);
            UnityUtil.SetGameObjectActive(m_flagShipHangarIconOnRightGroup, false);
            SetItemIconStateByLocationUIInfoType(itemInfo,LocationUIInfoType.ShipOrMSLocation);
            SetItemIconStateByLocationUIInfoType(itemInfo,LocationUIInfoType.SelfRescue);
            SetItemIconStateByLocationUIInfoType(itemInfo,LocationUIInfoType.AllianceRescue);
            SetItemIconStateByLocationUIInfoType(itemInfo,LocationUIInfoType.EmegencySignal);
            SetItemIconStateByLocationUIInfoType(itemInfo,LocationUIInfoType.GuildBase);
            SetItemIconStateByLocationUIInfoType(itemInfo,LocationUIInfoType.TradeShip);
            SetItemIconStateByLocationUIInfoType(itemInfo,LocationUIInfoType.FlagShipHangar);
        }

        public void SetLocationSolarSystemId(int solarSystemId)
        {
            m_solarSystemId = solarSystemId;
        }

        /// <summary>
        /// Caches layout-dependent values: the arrow radius and both border offsets. The offsets
        /// are world vectors from this marker to its border objects, turned into reference-space
        /// vectors, so they include the reference's scale; they stay fixed until the next call.
        /// </summary>
        public void SetReferenceTransform(RectTransform trans)
        {
            m_referenceTrans = trans;
            m_arrowRotationRadius = ((RectTransform)m_posArrowRoot.transform).rect.height / 2;
            m_leftBottomBorderOffsetVec = m_referenceTrans.InverseTransformVector(m_leftBottomBorderTrans.position - this.transform.position);
            m_rightTopBorderOffsetVec = m_referenceTrans.InverseTransformVector(m_rightTopBorderTrans.position - this.transform.position);
        }

        public void SetStarMapLeftBottomPos(Vector2 pos)
        {
            m_starMapLeftBottomPos = pos;
        }

        public void SetStarMapRightTopPos(Vector2 pos)
        {
            m_starMapRightTopPos = pos;
        }

        //调整Location UI的位置 使其尽可能地显示在StarMap范围内  以及调整Location UI中指定位置方向图标的指示方向
        public void DoOrientedToStarMapPos(Vector3 pos)
        {
            // From here on all math is in reference-local coordinates, and the reference origin is
            // the center from which the outward arrow direction is measured.
            pos = m_referenceTrans.InverseTransformPoint(pos); //目标位置的本地坐标

            // First candidate puts the marker straight above the target by radius plus gap; with
            // radius 20, a target at (100, 50) gives a marker at (100, 95).
            Vector2 targetPos = new Vector2(pos.x,pos.y + m_arrowRotationRadius + m_arrowTopToTargetDistance);
            // Both border corners must lie inside the map for the marker to stay above the target;
            // the arrow then keeps its default orientation.
            if (IsLocationUIAllVisible(targetPos))
            {
                //LocationUI全部可视化 就显示真实的位置
                m_posArrowRoot.transform.localRotation = Quaternion.identity;
            }
            else 
            { 
                Vector2 crossPosPoint = Vector2.zero;
                // A target inside the map keeps its own point even though the marker overflows; a
                // target outside is clamped to where the ray from the origin leaves the map.
                if (IsPosStarMapUIInner(pos))
                {
                    crossPosPoint = pos;
                }
                else
                {
                    crossPosPoint = GetCrossPointForLineWithStarMapRect(pos);
                }
                // Outward direction from the reference origin; the marker is pulled back from the
                // crossing point along it. With map (-500,-300) to (500,300), radius 20 and target
                // (0,400), the crossing is (0,300), the direction (0,1) and the marker lands at
                // (0,255).
                Vector2 normalSelfVec = (pos - Vector3.zero).normalized;
                targetPos = -normalSelfVec * (m_arrowTopToTargetDistance + m_arrowRotationRadius) + crossPosPoint;

                //方向图标指示方向 
                var arrowDownInCenterPosSpace = m_centerPosRoot.transform.InverseTransformDirection(normalSelfVec);
                // Rotates the arrow so its local down axis lies along the outward direction,
                // pointing at the target.
                m_posArrowRoot.transform.localRotation = Quaternion.FromToRotation(Vector3.down, new Vector3(arrowDownInCenterPosSpace.x, arrowDownInCenterPosSpace.y, 0));
            }

            // Shows the group named Right when the marker sits left of the origin and the Left
            // group otherwise.
            if (targetPos.x < 0)
            {
                m_rightGroupTrans.gameObject.SetActive(true);
                m_leftGroupTrans.gameObject.SetActive(false);
            }
            else
            {
                m_rightGroupTrans.gameObject.SetActive(false);
                m_leftGroupTrans.gameObject.SetActive(true);
            }
            
            // The Vector2 is widened to a Vector3 with z set to 0, so the marker's local z is
            // reset on every call.
            this.gameObject.transform.localPosition = targetPos;
        }

        //判断指定位置的LocationUI是否全部可视化
        private bool IsLocationUIAllVisible(Vector2 uiPos)
        {
            // Corners come from adding the cached border offsets to the candidate position; all
            // four bounds are inclusive, so touching an edge still counts as visible.
            Vector2 leftBottomBoderPos = uiPos + m_leftBottomBorderOffsetVec;
            Vector2 rightTopBorderPos = uiPos + m_rightTopBorderOffsetVec;
            return leftBottomBoderPos.x >= m_starMapLeftBottomPos.x && leftBottomBoderPos.y >= m_starMapLeftBottomPos.y
                && rightTopBorderPos.x <= m_starMapRightTopPos.x && rightTopBorderPos.y <= m_starMapRightTopPos.y; 
        }

        //判断指定位置是否在StarMap的位置内
        private bool IsPosStarMapUIInner(Vector2 pos)
        {
            // Inclusive on every edge, so a point lying on the map border counts as inside.
            return pos.x >= m_starMapLeftBottomPos.x && pos.y >= m_starMapLeftBottomPos.y
                && pos.x <= m_starMapRightTopPos.x && pos.y <= m_starMapRightTopPos.y; 
        }

        //点<pos.x,pos.y>与StarMap的矩形区域为边界 边界范围构成一个矩形 求解点<pos.x,pos.y>延伸到矩形边界的交点
        private Vector2 GetCrossPointForLineWithStarMapRect(Vector2 pos)
        {
            // Works on the ray from the origin through pos and assumes the origin lies inside the
            // map rectangle. Axis-aligned positions are handled first, so the slope divisions
            // below never divide by a zero coordinate.
            Vector2 interSectionPoint = Vector2.zero;
            if (pos.x == 0)
            {
                //pos在垂直方向上
                if (pos.y > 0)
                {
                    interSectionPoint = new Vector2(0,m_starMapRightTopPos.y);
                }
                else
                {
                    interSectionPoint = new Vector2(0, m_starMapLeftBottomPos.y);
                }
            }
            else if (pos.y == 0)
            {
                //pos在水平方向上
                if (pos.x > 0)
                {
                    interSectionPoint = new Vector2(m_starMapRightTopPos.x, 0);
                }
                else
                {
                    interSectionPoint = new Vector2(m_starMapLeftBottomPos.x, 0);
                }
            }
            else
            {
                Vector3 selfVec = new Vector3(pos.x,pos.y,0) - Vector3.zero; //每次方法调用传入的pos本质上就是目标点的坐标 因为做过坐标转换后 原点策划就变成了目标点
                //每次方法调用传入的pos本质上就是目标点的坐标 因为做过坐标转换后 原点策划就变成了目标点
                if (pos.x > 0 && pos.y > 0)
                {
                    // The cross product's z is pos.x*corner.y - pos.y*corner.x; negative means the
                    // ray is steeper than the diagonal to the top-right corner and leaves through
                    // the top edge. Corner (500,300) and pos (200,600) give z = 60000 - 300000 <
                    // 0, so the crossing is (200/600*300, 300) = (100,300).
                    var rightTopVec = new Vector3(m_starMapRightTopPos.x ,m_starMapRightTopPos.y, 0) - Vector3.zero; //第一象限内StarMap区域右上角顶点的坐标向量
                    var direction = Vector3.Cross(selfVec, rightTopVec);
                    if (direction.z < 0)
                    {
                        interSectionPoint = new Vector2(pos.x / pos.y * m_starMapRightTopPos.y, m_starMapRightTopPos.y);
                    }
                    else
                    {
                        interSectionPoint = new Vector2(m_starMapRightTopPos.x, pos.y / pos.x * m_starMapRightTopPos.x);
                    }
                }
                else if (pos.x < 0 && pos.y > 0)
                {
                    // Same test against the top-left corner; here negative z means the ray is
                    // shallower than the diagonal and leaves through the left edge, otherwise
                    // through the top edge.
                    var leftTopVec = new Vector3(m_starMapLeftBottomPos.x, m_starMapRightTopPos.y, 0) - Vector3.zero; //第二象限内StarMap区域左上角顶点的坐标向量
                    var direction = Vector3.Cross(selfVec, leftTopVec);
                    if (direction.z < 0)
                    {
                        interSectionPoint = new Vector2(m_starMapLeftBottomPos.x, pos.y / pos.x * m_starMapLeftBottomPos.x);
                    }
                    else
                    {
                        interSectionPoint = new Vector2(pos.x / pos.y * m_starMapRightTopPos.y, m_starMapRightTopPos.y);
                    }
                }
                else if (pos.x < 0 && pos.y < 0)
                {
                    // Against the bottom-left corner negative z means the ray is steeper and
                    // leaves through the bottom edge; otherwise it leaves through the left edge.
                    var leftBottomVec = new Vector3(m_starMapLeftBottomPos.x, m_starMapLeftBottomPos.y, 0) - Vector3.zero; //第三象限内StarMap区域左下角顶点的坐标向量
                    var direction = Vector3.Cross(selfVec, leftBottomVec);
                    if (direction.z < 0)
                    {
                        interSectionPoint = new Vector2(pos.x / pos.y * m_starMapLeftBottomPos.y, m_starMapLeftBottomPos.y);
                    }
                    else
                    {
                        interSectionPoint = new Vector2(m_starMapLeftBottomPos.x, pos.y / pos.x * m_starMapLeftBottomPos.x);
                    }
                }
                else
                {
                    // Reached only for x > 0 and y < 0, since zero coordinates were handled above;
                    // negative z means the ray is shallower and leaves through the right edge,
                    // otherwise through the bottom edge.
                    var rightBottomVec = new Vector3(m_starMapRightTopPos.x, m_starMapLeftBottomPos.y, 0); //第四象限内StarMap区域右下角顶点的坐标向量
                    var direction = Vector3.Cross(selfVec, rightBottomVec);
                    if (direction.z < 0)
                    {
                        interSectionPoint = new Vector2(m_starMapRightTopPos.x, pos.y / pos.x * m_starMapRightTopPos.x);
                    }
                    else
                    {
                        interSectionPoint = new Vector2(pos.x / pos.y * m_starMapLeftBottomPos.y, m_starMapLeftBottomPos.y);
                    }
                }
            }
            return interSectionPoint;
        }

        //根据LocationUIInfoType来设置当前ItemLocationUI图片Icon的表现部分
        private void SetItemIconStateByLocationUIInfoType(LogicBlockStarMapInfoClient.LocationItemInfo itemInfo, LocationUIInfoType type)
        {
            // Ship info sets the main state without checking m_currMajorInfoType, relying on being
            // called first. Every other case either claims the main icon when none is claimed yet
            // or toggles its own side icons.
            switch (type)
            {
                case LocationUIInfoType.ShipOrMSLocation:
                    {
                        if (itemInfo.IsExistShipOrMotherShipInfo())
                        {
                            // The main state depends on mother ship presence, the player count (0,
                            // 1, more) and whether the own ship is here; a mother ship with 3
                            // players including the own ship gives
                            // "SelfMultiPlayersAndMotherShipIcon".
                            if (itemInfo.m_isMotherShipPos)
                            {
                                if (itemInfo.m_playerCount == 0)
                                {
                                    m_itemCtrl.SetToUIStateExtra("MotherShipIcon");
                                }
                                else if (itemInfo.m_playerCount == 1)
                                {
                                    m_itemCtrl.SetToUIStateExtra(itemInfo.m_isSelfShipHere ? "SelfPlayerAndMotherShipIcon" : "SinglePlayerAndMotherShipIcon");
                                }
                                else
                                {
                                    m_itemCtrl.SetToUIStateExtra(itemInfo.m_isSelfShipHere ? "SelfMultiPlayersAndMotherShipIcon" : "MultiPlayersAndMotherShipIcon");
                                }
                            }
                            else
                            {
                                // With no mother ship and zero players, only an error is logged
                                // and the main state is left as it was.
                                if (itemInfo.m_playerCount == 0)
                                {
                                    Debug.LogError("StarMapItemLocationUIController.SetItemIconState failed!");
                                }
                                else if (itemInfo.m_playerCount == 1)
                                {
                                    m_itemCtrl.SetToUIStateExtra(itemInfo.m_isSelfShipHere ? "SelfPlayer" : "SinglePlayer");
                                }
                                else
                                {
                                    m_itemCtrl.SetToUIStateExtra(itemInfo.m_isSelfShipHere ? "SelfAndMultiPlayersIcon" : "MultiPlayersIcon");
                                }
                            }
                            m_currMajorInfoType = LocationUIInfoType.ShipOrMSLocation;
                        }
                    }
                    break;
                case LocationUIInfoType.SelfRescue:
                    {
                        if (m_currMajorInfoType == LocationUIInfoType.None)
                        {
                            if (itemInfo.m_rescueExistForSelf)
                            {
                                m_itemCtrl.SetToUIStateExtra("SOSSignal");
                                m_currMajorInfoType = LocationUIInfoType.SelfRescue;
                            }
                        }
                        else
                        {
                            m_selfRescueIconOnLeftGroup.SetActive(itemInfo.m_rescueExistForSelf);
                            m_selfRescueIconOnRightGroup.SetActive(itemInfo.m_rescueExistForSelf);
                        }
                    }
                    break;
                case LocationUIInfoType.AllianceRescue:
                    {
                        if (m_currMajorInfoType == LocationUIInfoType.None)
                        {
                            if (itemInfo.m_rescueExistForAlliance)
                            {
                                m_itemCtrl.SetToUIStateExtra("SOSSignalAlly");
                                m_currMajorInfoType = LocationUIInfoType.AllianceRescue;
                            }
                        }
                        else
                        {
                            m_allianceRescueIconOnLeftGroup.SetActive(itemInfo.m_rescueExistForAlliance);
                            m_allianceRescueIconOnRightGroup.SetActive(itemInfo.m_rescueExistForAlliance);
                        }

                    }
                    break;
                case LocationUIInfoType.EmegencySignal:
                    {
                        if (m_currMajorInfoType == LocationUIInfoType.None)
                        {
                            if (itemInfo.m_emegencySignalExist)
                            {
                                m_itemCtrl.SetToUIStateExtra("EmegencySignal");
                                m_currMajorInfoType = LocationUIInfoType.EmegencySignal;
                            }
                        }
                        else
                        {
                            m_selfEmegencySignalIconOnLeftGroup.SetActive(itemInfo.m_emegencySignalExist);
                            m_selfEmegencySignalIconOnRightGroup.SetActive(itemInfo.m_emegencySignalExist);
                        }
                    }
                    break;
                case LocationUIInfoType.GuildBase:
                    {
                        if (m_currMajorInfoType == LocationUIInfoType.None)
                        {
                            if (itemInfo.m_isGuildBase)
                            {
                                m_itemCtrl.SetToUIStateExtra("GuildBase");
                                m_currMajorInfoType = LocationUIInfoType.GuildBase;
                            }
                        }
                        else
                        {
                            UnityUtil.SetGameObjectActive(m_guildBaseIconOnLeftGroup, itemInfo.m_isGuildBase);
                            UnityUtil.SetGameObjectActive(m_guildBaseIconOnRightGroup, itemInfo.m_isGuildBase);
                        }
                    }
                    break;
                case LocationUIInfoType.TradeShip:
                    {
                        // A null list and an empty list both count as having no trade ship.
                        bool isExistMyTradeShip = itemInfo.m_tradeShipList != null && itemInfo.m_tradeShipList.Any();
                        if (m_currMajorInfoType == LocationUIInfoType.None)
                        {
                            if (isExistMyTradeShip)
                            {
                                m_itemCtrl.SetToUIStateExtra("TradeShip");
                                m_currMajorInfoType = LocationUIInfoType.TradeShip;
                            }
                        }
                        else
                        {
                            UnityUtil.SetGameObjectActive(m_tradeShipIconOnLeftGroup, isExistMyTradeShip);
                            UnityUtil.SetGameObjectActive(m_tradeShipIconOnRightGroup, isExistMyTradeShip);
                        }
                    }
                    break;
                case LocationUIInfoType.FlagShipHangar:
                    {
                        // A non-zero hangar instance id counts as having a hangar here; zero means
                        // none.
                        bool isExistOwnFlagShipHangar = itemInfo.m_flagShipHangarInstId != 0;
                        if (m_currMajorInfoType == LocationUIInfoType.None)
                        {
                            if (isExistOwnFlagShipHangar)
                            {
                                m_itemCtrl.SetToUIStateExtra("FlagShipHangar");
                                m_currMajorInfoType = LocationUIInfoType.FlagShipHangar;
                            }
                        }
                        else
                        {
                            UnityUtil.SetGameObjectActive(m_flagShipHangarIconOnLeftGroup, isExistOwnFlagShipHangar);
                            UnityUtil.SetGameObjectActive(m_flagShipHangarIconOnRightGroup, isExistOwnFlagShipHangar);
                        }
                    }
                    break;
            }
        }

        #region UIEvent

        private void OnLocationItemUIClick(UIControllerBase ctrl)
        {
            // The null check skips the call when nobody has subscribed.
            if (EventOnLocationUIClick != null)
            {
                EventOnLocationUIClick(ctrl);
            }
        }

        public event Action<UIControllerBase> EventOnLocationUIClick;

        #endregion

        public override void Clear()
        {
            // Removes all click subscribers before base cleanup, so later clicks reach no earlier
            // handler.
            EventOnLocationUIClick = null;
            base.Clear();
        }
    }
}
