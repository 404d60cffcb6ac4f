/*
 * Renders a pannable, zoomable 2D star map on a UI canvas. It draws solar-system points, jump
 * links, route and trade-path polylines and name labels that fade with zoom. It also shows region
 * color blocks, guild or alliance overlays, a tunnel effect and a per-system popup menu. The whole
 * view is one transform, m_currCenterPos plus m_currScale. The mouse wheel, DoScale, DoSlipping,
 * InitStarMapForStarfield, UpdateStarMapCenterPos and the fade animation change it and call
 * SetStarfieldNeedRedraw, and LateUpdate then runs StarfieldMapDrawingPipeLine at most once per
 * frame. Binding must finish before InitStarMapForStarfield, and SetStarMapDrawingRes and
 * SetUICanvas must come before the first draw that uses materials and the canvas.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Hotfix;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using EllaLio.Utils;
using Dest.Math;
using Quaternion = UnityEngine.Quaternion;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapForStarfieldUIController : UIControllerBase
    {
        /// <summary>
        /// Ordered route of systems. Its order decides which neighbouring pairs count as route
        /// links in IsNavigationSolarSystemPair and the vertex order of the simple route line. It
        /// is null when InitStarMapForStarfield gets no route.
        /// </summary>
        private List<GDBSolarSystemSimpleInfo> m_navigationSolarSystemInfoList = new List<GDBSolarSystemSimpleInfo>();
        /// <summary>
        /// Ids of the route list, for constant-time membership tests. It is rebuilt on each
        /// InitStarMapForStarfield and stays empty when no route is given, so the route-only
        /// branches return before reading the possibly null list.
        /// </summary>
        private HashSet<int> m_navigationSSIdSet = new HashSet<int>();

        /// <summary>
        /// Guards the one-time setup in InitStarMapForStarfield: map bounds, overlay configuration
        /// and region meshes. Later calls only reset the view, route and markers.
        /// </summary>
        private bool m_starfieldMapNeedInit = true;
        /// <summary>
        /// Deadline used by SetStarfieldNeedRedraw4Input to throttle list-change reports. Starting
        /// at MinValue makes the first input always pass the check and request a redraw that
        /// reports list changes.
        /// </summary>
        private DateTime m_requestDataDelayTime = DateTime.MinValue;

        /// <summary>
        /// Scale thresholds, alphas, widths and colors read by nearly every drawing step. Nothing
        /// checks it for null, so it has to be bound before the first draw.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapDrawingStarfieldDesc m_drawingConfig;

        /// <summary>
        /// Delays, durations, curves and minimum distance and scale deltas for the animated switch
        /// between this map and a solar-system view.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapForStarfieldToSolarSystemFadeInOutDesc m_switchToSolarSystemFadeInOutConfig;

        /// <summary>
        /// Reference for panel-local conversions. Its lossy scale also sets the overlay scale of
        /// the guild and alliance views during the first init.
        /// </summary>
        [AutoBind("./Panel", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_panelTrans;
        /// <summary>
        /// Its Transformed event is hooked during binding and unhooked in Clear.
        /// </summary>
        [AutoBind("./Panel", AutoBindAttribute.InitState.NotInit, false)]
        public TransformGesture m_transformGesture;
        /// <summary>
        /// Clicks that reach the panel itself, rather than a point or menu, are reported as
        /// empty-area clicks.
        /// </summary>
        [AutoBind("./Panel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_panelButton;

        [AutoBind("./Panel/StarMapNavigationLineRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starMapNavigationLineRoot;
        [AutoBind("./Panel/StarMapTradeShipTraceRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starMapTradeShipTraceRoot;

        [AutoBind("./Panel/StarMapRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starMapRoot;

        [AutoBind("./Panel/StarMapRoot/StarMapLineRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starMapLineRoot;
        [AutoBind("./Panel/StarMapRoot/StarMapSSPointRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starMapSSPointRoot;
        [AutoBind("./Panel/StarMapRoot/StarMapSSSimplePointRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starMapSSSimplePointRoot;
        [AutoBind("./Panel/StarMapRoot/StarMapDetailNavigationLineRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starMapDetailNavigationLineRoot;

        /// <summary>
        /// The local positions of this and the right-top root are read once during binding and
        /// given to every location marker as the canvas bounds.
        /// </summary>
        [AutoBind("./Panel/LeftBottomRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_leftBottomTrans;
        [AutoBind("./Panel/RightTopRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_rightTopTrans;
        /// <summary>
        /// The world positions of this and the right-top root define the visible drawing rectangle.
        /// Map points are culled against it, and lines are clipped to the AABB built from it during
        /// binding.
        /// </summary>
        [AutoBind("./Panel/DrawingSSLeftBottomRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_drawingSSLeftBottomTrans;
        [AutoBind("./Panel/DrawingSSRightTopRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_drawingSSRightTopTrans;

        [AutoBind("./Panel/StarfieldBrushInfoUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_starfieldBrushInfoUITrans;
        [AutoBind("./Panel/OrientationUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_orientationUIRoot;
        
        [AutoBind("./Panel/WndRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_wndRootTrans;

        [AutoBind("./Panel/SolarSystemNameTextGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_solarSystemNameTextRoot;
        [AutoBind("./Panel/StargroupNameTextGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_stargroupNameTextRoot;
        [AutoBind("./Panel/StarfieldNameTextGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starfieldNameTextRoot;
        [AutoBind("./Panel/SolarSystemQuestIconGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_solarSystemQuestIconRoot;

        [AutoBind("./Panel/StarfieldColorBlockRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starfieldColorBlockRoot;
        /// <summary>
        /// Polygon controller on the color block root; it receives the converted region mesh once
        /// and is moved and scaled by DoTransform on each redraw.
        /// </summary>
        [AutoBind("./Panel/StarfieldColorBlockRoot", AutoBindAttribute.InitState.NotInit, false)]
        public StarfieldBlockPolygonController m_starfieldColorBlockCtrl;
        [AutoBind("./Panel/StarfieldColorBlockBorderLineRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starfieldColorBlockBorderLineRoot;
        /// <summary>
        /// Polygon controller for the region border mesh, driven the same way as the color block
        /// controller.
        /// </summary>
        [AutoBind("./Panel/StarfieldColorBlockBorderLineRoot", AutoBindAttribute.InitState.NotInit, false)]
        public StarfieldBlockPolygonController m_starfieldColorBlockBorderLineCtrl;
        /// <summary>
        /// Both overlay views get m_drawingSolarSystemList by reference during binding, so they see
        /// its contents whenever a redraw refills it.
        /// </summary>
        [AutoBind("./Panel/GuildView", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapForStarfieldGuildViewController m_guildView;
        [AutoBind("./Panel/AllianceView", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapForStarfieldGuildViewController m_allianceView;

        /// <summary>
        /// Templates for the three name-label pools. Each clone needs a child named TextSource
        /// holding a Text, and the stargroup and system templates also need an Image for the
        /// background.
        /// </summary>
        [AutoBind("./Panel/SolarSystemNameTextGroup/TextInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_solarSystemNameObj;
        [AutoBind("./Panel/StargroupNameTextGroup/TextInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_stargroupNameObj;
        [AutoBind("./Panel/StarfieldNameTextGroup/TextInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starfieldNameObj;
        [AutoBind("./Panel/SolarSystemQuestIconGroup/QuestIcon", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_solarSystemQuestIcon;
        /// <summary>
        /// Switched between its Show and Close states by ShowOrHideDestinateEffect instead of being
        /// toggled active.
        /// </summary>
        [AutoBind("./Panel/DestinationEffectGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_destinationEffectStateCtrl;

        [AutoBind("./Panel/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./Panel/GuildIconView", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_guildIconRoot;
        /// <summary>
        /// Icon template handed to the guild view together with its root; the alliance pair below
        /// is used the same way.
        /// </summary>
        [AutoBind("./Panel/GuildIconView/GuildIcon", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapIconController m_guildIconTemplate;

        [AutoBind("./Panel/AllianceIconView", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_allianceIconRoot;
        [AutoBind("./Panel/AllianceIconView/AllianceIcon", AutoBindAttribute.InitState.NotInit, false)]
        public StarMapIconController m_allianceIconTemplate;
        
        [AutoBind("./Panel/StarMapSearchUIRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_starMapSearchUITrans;

        /// <summary>
        /// SetEffect reports whether the tunnel changed. Its star, range and star list are read
        /// back and written during drawing.
        /// </summary>
        [AutoBind("./Panel/TunnelEffect", AutoBindAttribute.InitState.NotInit, false)]
        public TunnelEffectUIController m_tunnelEffectCtrl;
        [AutoBind("./Panel/TunnelEffect", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_tunnelEffectTrans;

        /// <summary>
        /// Created from the SSNodeClickPopMenu asset during binding and parented under
        /// m_wndRootTrans. Its active state is what IsSSNodeClickPopMenuEnable reports.
        /// </summary>
        public SSNodePopMenuUIController m_SSNodePopMenuCtrl;
        /// <summary>
        /// Created from the StarfieldBrushInfoUIPrefab asset during binding.
        /// InitStarMapForStarfield and UpdateStarMapBrushType call into it, so both must run after
        /// binding.
        /// </summary>
        public StarMapForStarfieldBrushInfoUIController m_brushInfoUICtrl;

        /// <summary>
        /// Canvas every Vectrosity line is attached to; set through SetUICanvas.
        /// </summary>
        private Canvas m_canvas;
        private Camera m_camrea;
        
        /// <summary>
        /// Dirty flag read in LateUpdate. Several requests in one frame lead to a single pipeline
        /// run.
        /// </summary>
        private bool m_isNeedDrawStarfieldStarMap;
        /// <summary>
        /// Sticky until the next pipeline run: once any request asks to re-collect the visible
        /// systems, later requests in the same frame cannot cancel it.
        /// </summary>
        private bool m_isCollectDrawingSolarSystemList;

        /// <summary>
        /// Chooses which overlay is shown, the point colors and the popup content.
        /// </summary>
        private GEBrushType m_brushType;

        /// <summary>
        /// Set by SetStarMapDrawingRes. The point and normal link lines take their material only
        /// when first created. The region materials are applied during the one-time init.
        /// </summary>
        private Material m_starMapLineMaterial;
        private Material m_starMapPointMaterial;
        private Material m_starMapNavigationLineMaterial;
        private Material m_starMapStarfieldColorBlockMaterial;
        private Material m_starMapStarfieldBorderLineMaterial;
        /// <summary>
        /// Vectrosity lines created on first use and then updated in place through points2, width
        /// and colors.
        /// </summary>
        private VectorLine m_starfieldLines;
        private VectorLine m_starfieldSSPoints;
        private VectorLine m_starfieldSimpleNavigationLine;
        private VectorLine m_starfieldDetailNavigationLine;
        /// <summary>
        /// One line per trade path index. When the number of paths shrinks, the lines are kept and
        /// emptied.
        /// </summary>
        private readonly List<VectorLine> m_starfieldTradeShipsLine = new List<VectorLine>();
        private readonly Color[] m_tradeShipTraceColor =
            {Color.red, Color.green, Color.yellow, Color.blue};
        /// <summary>
        /// Inactive template under the point root. Pooled prefabs are cloned from it, and in
        /// simple-point mode its controller supplies the point size, name offset and line offset
        /// for every point.
        /// </summary>
        private GameObject m_starfieldPointTempObj;
        private StarMapForStarfieldSSPointUIController m_starfieldPointTempCtrl;
        /// <summary>
        /// Systems inside the drawing rectangle at the last collection, in Z order. The position,
        /// color and prefab lists below share its indices. It is refilled in place and never
        /// reassigned, because the overlay views and GetDrawingSolarSystemList callers keep the
        /// reference.
        /// </summary>
        private readonly List<GDBSolarSystemSimpleInfo> m_drawingSolarSystemList = new List<GDBSolarSystemSimpleInfo>();
        /// <summary>
        /// View-space positions, one per entry of the list above and at the same index.
        /// </summary>
        private List<Vector2> m_drawingSolarSystemPosList = new List<Vector2>();
        private List<Color32> m_drawingSolarSystemColorList = new List<Color32>();
        /// <summary>
        /// Pool of point prefabs. It grows as needed and never shrinks, and surplus entries are
        /// deactivated.
        /// </summary>
        private List<StarMapForStarfieldSSPointUIController> m_drawingSolarSystemPoints =
            new List<StarMapForStarfieldSSPointUIController>();
        /// <summary>
        /// Id to prefab for the last prefab pass. Link drawing uses it to tell whether an end of a
        /// link has a drawn prefab.
        /// </summary>
        private Dictionary<int, StarMapForStarfieldSSPointUIController> m_drawingSolarSystemPointDict =
            new Dictionary<int, StarMapForStarfieldSSPointUIController>();
        /// <summary>
        /// Ids drawn as simple points in the last simple pass; the simple-point counterpart of the
        /// dictionary above.
        /// </summary>
        private HashSet<int> m_drawingSolarSystemSimplePointSet = new HashSet<int>();
        /// <summary>
        /// Links that are not route links, each undirected pair once.
        /// </summary>
        private List<KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>>
            m_drawingNormalSolarSystemLinkInfoList =
                new List<KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>>();
        /// <summary>
        /// Route links, stored with the system that comes earlier in the route as Key.
        /// </summary>
        private List<KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>>
            m_drawingNavigationSolarSystemLinkInfoList =
                new List<KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>>();
        /// <summary>
        /// Source id to the destination ids already taken in this pass, used for undirected
        /// de-duplication.
        /// </summary>
        private Dictionary<int, HashSet<int>> m_drawingSolarSystemLinkInfoDict = new Dictionary<int, HashSet<int>>();

        /// <summary>
        /// View transform: a map point p appears at (p - center) * scale. Callers use the result as
        /// a world position.
        /// </summary>
        private Vector2 m_currCenterPos;
        /// <summary>
        /// Kept inside the global min and max scale by every setter except the fade animation.
        /// </summary>
        private float m_currScale;
        public const float MapScale = 7f;

        /// <summary>
        /// Canvas-local corners captured during binding for the location markers.
        /// </summary>
        private Vector2 m_starMapCanvasLeftBottomLocalPos;
        private Vector2 m_starMapCanvasRightTopLocalPos;
        
        /// <summary>
        /// Minimum and maximum of all system positions in map space, computed on the first init.
        /// DoSlipping clamps the center to this box.
        /// </summary>
        private Vector2 m_starfieldDrawingLeftBottomPos;
        private Vector2 m_starfieldDrawingRightTopPos;

        /// <summary>
        /// Drawing rectangle in world space, captured once during binding from the two corner
        /// transforms. Later moves of those corner objects are not seen by line clipping.
        /// </summary>
        private AAB2 m_starMapDrawingAABB;

        /// <summary>
        /// Label pools reused on every redraw. Entries past the count used in a pass are
        /// deactivated.
        /// </summary>
        private List<GameObject> m_starfieldNameTextObjs = new List<GameObject>();
        private List<GameObject> m_stargroupNameTextObjs = new List<GameObject>();
        private List<GameObject> m_solarSystemNameTextObjs = new List<GameObject>();

        /// <summary>
        /// Region color mesh in map space, with triangles and vertex colors, built once at init.
        /// </summary>
        private Vector2[] m_starfieldColorBlockMeshVerticalCanvasPosList;
        private int[] m_starfieldColorBlockMeshTriangles;
        private Color[] m_starfieldColorBlockMeshColors;
        /// <summary>
        /// Same data for the region border mesh.
        /// </summary>
        private Vector2[] m_starfieldBorderLineMeshVerticalCanvasPosList;
        private int[] m_starfieldBorderLineMeshTriangles;
        private Color[] m_starfieldBorderLineMeshColors;

        /// <summary>
        /// Pool of location markers. Each new marker is subscribed to clicks once, when it is
        /// created.
        /// </summary>
        public List<StarMapItemLocationUIController> m_locationUIItemList =
            new List<StarMapItemLocationUIController>();

        /// <summary>
        /// Marker data set by UpdateOrientationUIInfo and laid out on every pipeline run.
        /// </summary>
        private List<LogicBlockStarMapInfoClient.LocationItemInfo> m_locationUIInfoList = 
            new List<LogicBlockStarMapInfoClient.LocationItemInfo>();

        /// <summary>
        /// Created on the first non-null info passed to ShowBaseRedeployInfo and reused after that.
        /// </summary>
        public BaseRedeploySimpleInfoUIController m_baseRedeployInfoUIController = null;

        public event Action EventOnBaseRedeployInfoButtonClick;
        /// <summary>
        /// Lays out and fades the starfield names. At or below the minimum scale the whole group is
        /// hidden. Otherwise each starfield that is not flagged hidden and lies inside the drawing
        /// rectangle takes the next pooled label. The position is GLocation X,Z times 0.1 in map
        /// space, then the view transform, then converted into parent-local space with z forced to
        /// 0.
        /// </summary>
        private void UpdateStarfieldNameTextVisibilty()
        {
            if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapStarfieldNameConfig.m_starfieldNameTextVisibleScaleMin)//当前比例小于等于starfield名称的消失比例
            {
                m_starfieldNameTextRoot.SetActive(false);
                return;
            }
            else
            {
                if (!m_starfieldNameTextRoot.activeSelf)
                {
                    m_starfieldNameTextRoot.SetActive(true);
                }
            }

            GDBGalaxyInfo gdbGalaxyInfo = ConfigDataHelper.GDBDataLoader.GetGDBGalaxyInfo();
            List<GDBStarfieldsSimpleInfo> starfieldList = gdbGalaxyInfo.Starfields;
            // Index into the label pool; it counts only the labels actually used.
            int count = 0;
            foreach (GDBStarfieldsSimpleInfo starfield in starfieldList)
            {
                if(starfield.IsHideInStarMap)
                {
                    continue;
                }

                Vector2 pos = GetPointAfterTranslationAndScaling(new Vector2(starfield.GLocationX,starfield.GLocationZ) * 0.1f);//得到位置
                if (!IsPosVisibleOnDrawingRange(pos))//如果该点不在绘制区域内，则跳过
                {
                    continue;
                }

                GameObject nameTextObj;
                if (count < m_starfieldNameTextObjs.Count)//如果个数小于之前的个数
                {
                    nameTextObj = m_starfieldNameTextObjs[count];
                }
                else
                {
                    nameTextObj = GameObject.Instantiate(m_starfieldNameObj);
                    nameTextObj.transform.SetParent(m_starfieldNameTextRoot.transform,false);
                    m_starfieldNameTextObjs.Add(nameTextObj);
                }

                Vector3 localPos = nameTextObj.transform.parent.InverseTransformPoint(pos);
                localPos.z = 0;
                nameTextObj.transform.localPosition = localPos;

                Text nameTextSource = nameTextObj.transform.Find("TextSource").GetComponent<Text>();
                nameTextSource.text = StarMapUIHelper.GetStarfieldName(starfield);//设置名称
                // Alpha ramps linearly between the visible-scale minimum and maximum. With min 2,
                // max 6, alpha max 0.8 and scale 4, it is (4-2)/(6-2)*0.8 = 0.4. At or above the
                // maximum, the alpha max is used.
                float alpha = 0;
                if (m_currScale >= m_drawingConfig.m_starMapNameTextConfig.m_starMapStarfieldNameConfig.m_starfieldNameTextVisibleScaleMax)//如果到了最大比例，应该就是显示到最大阈值m_starfieldNameTextAlphaMax
                {
                    alpha = m_drawingConfig.m_starMapNameTextConfig.m_starMapStarfieldNameConfig.m_starfieldNameTextAlphaMax;
                }
                else
                {
                    if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapStarfieldNameConfig.m_starfieldNameTextVisibleScaleMin)//小于等于最小比例表示不显示
                    {
                        alpha = 0;
                    }
                    else
                    {
                        alpha = ((m_currScale - m_drawingConfig.m_starMapNameTextConfig.m_starMapStarfieldNameConfig.m_starfieldNameTextVisibleScaleMin) / (m_drawingConfig.m_starMapNameTextConfig.m_starMapStarfieldNameConfig.m_starfieldNameTextVisibleScaleMax - m_drawingConfig.m_starMapNameTextConfig.m_starMapStarfieldNameConfig.m_starfieldNameTextVisibleScaleMin)) * m_drawingConfig.m_starMapNameTextConfig.m_starMapStarfieldNameConfig.m_starfieldNameTextAlphaMax; //显示比率为当前比例在小于最大显示比例和大于最小显示比例之间的比值转换成阈值内的值
                    }
                }
                nameTextSource.color = new Color(nameTextSource.color.r, nameTextSource.color.g, nameTextSource.color.b, alpha);//最后设置颜色的显示比率

                nameTextObj.SetActive(true);//显示
                count++;
            }

            for (; count < m_starfieldNameTextObjs.Count; count++)//处于不绘制区域内的不绘制
            {
                m_starfieldNameTextObjs[count].SetActive(false);
            }
        }
        /// <summary>
        /// Stargroup names are laid out like starfield names, but only for groups that own at least
        /// one system in the last collected list. A HashSet removes duplicates when several drawn
        /// systems share a group. The background image fades on the same ramp as the text, but with
        /// its own maximum alpha.
        /// </summary>
        private void UpdateStargroupNameTextVisibilty()
        {
            if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMin)//如果当前比例小等于stargroup名称的消失比例
            {
                m_stargroupNameTextRoot.SetActive(false);
                return;
            }
            else
            {
                if (!m_stargroupNameTextRoot.activeSelf)
                {
                    m_stargroupNameTextRoot.SetActive(true);
                }
            }
            HashSet<GDBStargroupInfo> stargroupInfos = new HashSet<GDBStargroupInfo>();//记录可以绘制的星群集合
            foreach (GDBSolarSystemSimpleInfo item in m_drawingSolarSystemList)//对绘制列表中的每个星系
            {
                GDBStargroupInfo currGDBStargroupInfo = EllaLio.ProjectX.Common.ConfigDataHelper.GDBDataLoader.GetOwnerStargroupBySolarSystemId(item.Id);
                // The group's type is taken from its first member only, so the code expects every
                // group to have at least one system.
                if (currGDBStargroupInfo.SolarSystems[0].SolarsystemType == (int)ZoneType.DeepSpace)
                {
                    continue;
                }
                stargroupInfos.Add(currGDBStargroupInfo);
            }

            int count = 0;

            // HashSet order is not fixed, so which pooled label a group gets can change between
            // redraws. Position, text and alpha are rewritten each time.
            foreach (GDBStargroupInfo item in stargroupInfos)//对每个星群
            {
                if (item.IsHideInStarMap)
                {
                    continue;
                }
                Vector2 pos = GetPointAfterTranslationAndScaling(new Vector2(item.GLocationX,item.GLocationZ) * 0.1f);//得到位置
                if (!IsPosVisibleOnDrawingRange(pos))//如果该点不在绘制区域内，则跳过
                {
                    continue;
                }
                GameObject nameTextObj = null;
                if (count < m_stargroupNameTextObjs.Count)//如果个数小于之前的个数
                {
                    nameTextObj = m_stargroupNameTextObjs[count];
                }
                else
                {
                    nameTextObj = GameObject.Instantiate(m_stargroupNameObj);
                    nameTextObj.transform.SetParent(m_stargroupNameTextRoot.transform,false);
                    m_stargroupNameTextObjs.Add(nameTextObj);
                }

                Vector3 localPos = nameTextObj.transform.parent.InverseTransformPoint(pos);
                localPos.z = 0;
                nameTextObj.transform.localPosition = localPos;

                Text nameTextSource = nameTextObj.transform.Find("TextSource").GetComponent<Text>();
                nameTextSource.text = StarMapUIHelper.GetStargroupName(item);//设置名称
                Image nameTextBG = nameTextObj.GetComponent<Image>();

                #region 文字
                float alphaText = 0;
                if (m_currScale >= m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMax)//如果到了最大比例，应该就是显示到最大阈值m_starfieldNameTextAlphaMax
                {
                    alphaText = m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextAlphaMax;
                }
                else
                {
                    if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMin)//小于等于最小比例表示不显示
                    {
                        alphaText = 0;
                    }
                    else
                    {
                        alphaText = ((m_currScale - m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMin) / (m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMax - m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMin)) * m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextAlphaMax; //显示比率为当前比例在小于最大显示比例和大于最小显示比例之间的比值转换成阈值内的值
                    }
                }
                nameTextSource.color = new Color(nameTextSource.color.r, nameTextSource.color.g, nameTextSource.color.b, alphaText);//最后设置颜色的显示比率
                #endregion


                #region BG
                float alphaBG = 0;
                if (m_currScale >= m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMax)//如果到了最大比例，应该就是显示到最大阈值m_starfieldNameTextAlphaMax
                {
                    alphaBG = m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameBGAlphaMax;
                }
                else
                {
                    if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMin)//小于等于最小比例表示不显示
                    {
                        alphaBG = 0;
                    }
                    else
                    {
                        alphaBG = ((m_currScale - m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMin) / (m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMax - m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameTextVisibleScaleMin)) * m_drawingConfig.m_starMapNameTextConfig.m_starMapStargroupNameConfig.m_stargroupNameBGAlphaMax; //显示比率为当前比例在小于最大显示比例和大于最小显示比例之间的比值转换成阈值内的值
                    }
                }
                nameTextBG.color = new Color(nameTextBG.color.r, nameTextBG.color.g, nameTextBG.color.b, alphaBG);//最后设置颜色的显示比率
                #endregion

                nameTextObj.SetActive(true);//显示
                count++;
            }

            for (; count < m_stargroupNameTextObjs.Count; count++)//处于不绘制区域内的不绘制
            {
                m_stargroupNameTextObjs[count].SetActive(false);
            }
        }
        /// <summary>
        /// One label per drawn system, in list order, so the pool index equals the system index.
        /// Labels are placed by world position first and then have local z cleared, which keeps
        /// them on the canvas plane.
        /// </summary>
        private void UpdateSolarSystemNameTextVisibility()
        {
            
            if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)//如果当前比例小等于星系名称的消失比例
            {
                m_solarSystemNameTextRoot.SetActive(false);
                return;
            }
            else
            {
                if (!m_solarSystemNameTextRoot.activeSelf)
                {
                    m_solarSystemNameTextRoot.SetActive(true);
                }
            }

            int count = 0;
            foreach (GDBSolarSystemSimpleInfo item in m_drawingSolarSystemList)//对每个星系
            {
                //此处使用名称固定坐标的方式计算位置
                Vector3 pos = Vector3.zero;
                // In prefab mode the label follows the prefab's name anchor. Otherwise it uses the
                // simple point plus the template's name offset. Both branches rely on the point
                // pass having run earlier in the same pipeline run at the same scale, so the
                // prefab pool or position list lines up with this list.
                if (IsNeedDrawingSSPrefabPoint())
                {
                    StarMapForStarfieldSSPointUIController ssPointController = m_drawingSolarSystemPoints[count];
                    pos = ssPointController.m_solarSystemNamePosTrans.position;
                }
                else
                {
                    Vector2 pos2d = m_drawingSolarSystemPosList[count];
                    pos = pos2d + m_starfieldPointTempCtrl.GetSolarSystemNameOffset();
                }

                GameObject nameTextObj = null;
                if (count < m_solarSystemNameTextObjs.Count)//如果个数小于之前的个数
                {
                    nameTextObj = m_solarSystemNameTextObjs[count];
                }
                else
                {
                    nameTextObj = GameObject.Instantiate(m_solarSystemNameObj);
                    nameTextObj.transform.SetParent(m_solarSystemNameTextRoot.transform,false);
                    m_solarSystemNameTextObjs.Add(nameTextObj);
                }

                nameTextObj.transform.position = pos;
                nameTextObj.transform.localPosition = new Vector3(nameTextObj.transform.localPosition.x,nameTextObj.transform.localPosition.y,0);

                Text nameTextSource = nameTextObj.transform.Find("TextSource").GetComponent<Text>();
                nameTextSource.text = StarMapUIHelper.GetSolarSystemName(item);//设置名称
                Image nameTextBG = nameTextObj.GetComponent<Image>();

                #region 文字大小
                // Label size follows the point-width scale band. With a band of 2..6, text scale
                // 0.5..1 and scale 3, partRate is 0.25, giving 0.5 + 0.5*0.25 = 0.625.
                float scaleRate = 0;
                if (m_currScale >= m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForPointWidthMax)
                {
                    scaleRate = m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextScaleMax;
                }
                else
                {
                    if (m_currScale <= m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForPointWidthMin)
                    {
                        scaleRate = m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextScaleMin;
                    }
                    else
                    {
                        float partRate = ((m_currScale - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForPointWidthMin) / (m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForPointWidthMax - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForPointWidthMin));
                        scaleRate = m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextScaleMin + (m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextScaleMax - m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextScaleMin) * partRate;
                    }
                }

                nameTextSource.transform.localScale = new Vector3(scaleRate,scaleRate,1f);
                #endregion

                #region 文字
                // Text alpha uses the system-name ramp; the background below uses the same ramp
                // with its own maximum.
                float alphaText = 0;
                if (m_currScale >= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMax)//如果到了最大比例，应该就是显示到最大阈值m_starfieldNameTextAlphaMax
                {
                    alphaText = m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextAlphaMax;
                }
                else
                {
                    if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)//小于等于最小比例表示不显示
                    {
                        alphaText = 0;
                    }
                    else
                    {
                        alphaText = ((m_currScale - m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin) / (m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMax - m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)) * m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextAlphaMax; //显示比率为当前比例在小于最大显示比例和大于最小显示比例之间的比值转换成阈值内的值
                    }
                }
                nameTextSource.color = new Color(nameTextSource.color.r, nameTextSource.color.g, nameTextSource.color.b, alphaText);//最后设置颜色的显示比率
                #endregion


                #region BG
                float alphaBG = 0;
                if (m_currScale >= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMax)//如果到了最大比例，应该就是显示到最大阈值m_starfieldNameTextAlphaMax
                {
                    alphaBG = m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameBGAlphaMax;
                }
                else
                {
                    if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)//小于等于最小比例表示不显示
                    {
                        alphaBG = 0;
                    }
                    else
                    {
                        alphaBG = ((m_currScale - m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin) / (m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMax - m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)) * m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameBGAlphaMax; //显示比率为当前比例在小于最大显示比例和大于最小显示比例之间的比值转换成阈值内的值
                    }
                }
                nameTextBG.color = new Color(nameTextBG.color.r, nameTextBG.color.g, nameTextBG.color.b, alphaBG);//最后设置颜色的显示比率
                #endregion

                nameTextObj.SetActive(true);//显示
                count++;
            }

            for (; count < m_solarSystemNameTextObjs.Count; count++)//处于不绘制区域内的不绘制
            {
                m_solarSystemNameTextObjs[count].SetActive(false);
            }
        }

        private int m_selQuestSolarSystemId;
        private int m_destinateSolarSystemId;

        /// <summary>
        /// Places the quest icon over the selected system. The system has to be drawn as a prefab,
        /// and the scale has to be above the name cutoff. Id 0 means there is no quest. The icon
        /// takes the point's position, the name-text alpha and the prefab's local scale, so it
        /// grows and fades with the point. It is hidden when the system is not in the drawn list.
        /// </summary>
        private void UpdateQuestIcon()
        {
            if (m_selQuestSolarSystemId == 0)
            {
                m_solarSystemQuestIcon.gameObject.SetActive(false);
                return;
            }
            if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)//如果当前比例小等于星系名称的消失比例
            {
                m_solarSystemQuestIcon.gameObject.SetActive(false);
                return;
            }
            if (!IsNeedDrawingSSPrefabPoint())
            {
                m_solarSystemQuestIcon.gameObject.SetActive(false);
                return;
            }
            bool isOnDraw = false;
            int count = 0;
            // count tracks the index of the current item, so the matching position and prefab can
            // be read from the parallel lists.
            foreach (GDBSolarSystemSimpleInfo item in m_drawingSolarSystemList)//对每个星系
            {
                if (m_selQuestSolarSystemId != item.Id)
                {
                    count++;
                    continue;
                }
                isOnDraw = true;
                Vector2 pos = m_drawingSolarSystemPosList[count];

                #region 文字
                float alphaText = 0;
                if (m_currScale >= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMax)//如果到了最大比例，应该就是显示到最大阈值m_starfieldNameTextAlphaMax
                {
                    alphaText = m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextAlphaMax;
                }
                else
                {
                    if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)//小于等于最小比例表示不显示
                    {
                        alphaText = 0;
                    }
                    else
                    {
                        alphaText = ((m_currScale - m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin) / (m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMax - m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)) * m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextAlphaMax; //显示比率为当前比例在小于最大显示比例和大于最小显示比例之间的比值转换成阈值内的值
                    }
                }
                #endregion
                // World position first, then local z cleared, so the icon stays on the canvas
                // plane.
                m_solarSystemQuestIcon.transform.position = pos;
                m_solarSystemQuestIcon.transform.localPosition = new Vector3(m_solarSystemQuestIcon.transform.localPosition.x, m_solarSystemQuestIcon.transform.localPosition.y, 0);
                m_solarSystemQuestIcon.color = new Color(m_solarSystemQuestIcon.color.r, m_solarSystemQuestIcon.color.g, m_solarSystemQuestIcon.color.b, alphaText);//最后设置颜色的显示比率
                m_solarSystemQuestIcon.transform.localScale = m_drawingSolarSystemPoints[count].transform.localScale;

                break;
            }

            m_solarSystemQuestIcon.gameObject.SetActive(isOnDraw);
        }

        /// <summary>
        /// Same lookup and conditions as the quest icon, but it drives the destination effect's
        /// state and sets no alpha.
        /// </summary>
        private void UpdateDestinationIcon()
        {
            if (m_destinateSolarSystemId == 0)
            {
                ShowOrHideDestinateEffect(false);
                return;
            }
            if (m_currScale <= m_drawingConfig.m_starMapNameTextConfig.m_starMapSolarSystemNameConfig.m_solarSystemNameTextVisibleScaleMin)//如果当前比例小等于星系名称的消失比例
            {
                ShowOrHideDestinateEffect(false);
                return;
            }
            if (!IsNeedDrawingSSPrefabPoint())
            {
                ShowOrHideDestinateEffect(false);
                return;
            }
            bool isOnDraw = false;
            int count = 0;
            foreach (GDBSolarSystemSimpleInfo item in m_drawingSolarSystemList)//对每个星系
            {
                if (m_destinateSolarSystemId != item.Id)
                {
                    count++;
                    continue;
                }
                isOnDraw = true;
                Vector2 pos = m_drawingSolarSystemPosList[count];

                m_destinationEffectStateCtrl.transform.position = pos;
                m_destinationEffectStateCtrl.transform.localPosition = new Vector3(m_destinationEffectStateCtrl.transform.localPosition.x, m_destinationEffectStateCtrl.transform.localPosition.y, 0);
                // The effect copies the prefab's scale, which is why it needs prefab mode.
                m_destinationEffectStateCtrl.transform.localScale = m_drawingSolarSystemPoints[count].transform.localScale;
                break;
            }

            ShowOrHideDestinateEffect(isOnDraw);
        }

        private Vector3 TransformWorldPosToPanelLocalPos(Vector3 worldPos)
        {
            return m_panelTrans.InverseTransformPoint(worldPos);
        }

        /// <summary>
        /// Inclusive on all four edges. It compares against the corner transforms' world positions,
        /// which is why transformed map points are treated as world positions throughout.
        /// </summary>
        private bool IsPosVisibleOnDrawingRange(Vector2 pos)//判断该点是否在绘制区域内
        {
            return pos.x >= m_drawingSSLeftBottomTrans.position.x &&
                   pos.y >= m_drawingSSLeftBottomTrans.position.y &&
                   pos.x <= m_drawingSSRightTopTrans.position.x &&
                   pos.y <= m_drawingSSRightTopTrans.position.y;
        }

        /// <summary>
        /// Sets up a view of the map. Center and scale come from the arguments, with the scale
        /// clamped to the global range, and a route list refills the route id set. On the first
        /// call only, it loads shared data, computes map bounds, configures the guild and alliance
        /// overlays and builds the region meshes. Every call then requests a full redraw and sets
        /// the quest and destination targets, where 0 means none.
        /// </summary>
        public void InitStarMapForStarfield(int selQuestSolarSystemId, int destinateSolarSystemId, GEBrushType brushType,
            GameObject colorBlockMeshObj, GameObject colorBlockBorderLineMeshObj,
            float initScale = 1.0f, float initCenterX = 0f, float initCenterY = 0f,
            List<GDBSolarSystemSimpleInfo> navigationInfo = null)
        {
            m_currCenterPos = new Vector2(initCenterX, initCenterY);
            UpdateStarMapBrushType(brushType);
            m_brushInfoUICtrl.HideDropDownList();

            // Kept by reference. The order in this list drives route-link classification and the
            // simple route line.
            m_navigationSolarSystemInfoList = navigationInfo;
            
            m_navigationSSIdSet.Clear();
            if (navigationInfo != null)
            {
                foreach (var SSinfo in navigationInfo)
                {
                    m_navigationSSIdSet.Add(SSinfo.Id);
                }
            }
            
            // Clamp example: with a range of 1..50, an initial scale of 80 becomes 50 and 0.5
            // becomes 1.
            if (initScale > m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue)//保证是在下界上界之间
            {
                initScale = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue;
            }
            else
            {
                if (initScale < m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue)
                {
                    initScale = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue;
                }
            }

            m_currScale = initScale;

            if (m_starfieldMapNeedInit)
            {
                StarMapCommonData.TryInitialize();

                #region 计算此时的绘制范围
                // The bounds come from StarMapCommonData, so TryInitialize has to run first.
                CalcStarfieldDrawingPosRange(ref m_starfieldDrawingLeftBottomPos, ref m_starfieldDrawingRightTopPos);
                #endregion

                #region 设置星区底色绘制内容
                // Overlay content is scaled by the inverse of the panel's world scale; a lossy
                // scale of 0.5 gives 2.
                m_guildView.m_mapGlobalScale = 1 / m_panelTrans.lossyScale.x;
                m_guildView.SetIconPanel(m_guildIconRoot, m_guildIconTemplate);
                m_guildView.InitColorMap(GetAssetInContainer<Texture2D>("ColorMap"));
                // The overlays receive the drawing rectangle in local coordinates, unlike the
                // world-space AABB used for line clipping.
                m_guildView.m_leftBottom = m_drawingSSLeftBottomTrans.localPosition;
                m_guildView.m_rightTop = m_drawingSSRightTopTrans.localPosition;

                m_allianceView.m_mapGlobalScale = 1 / m_panelTrans.lossyScale.x;
                m_allianceView.SetIconPanel(m_allianceIconRoot, m_allianceIconTemplate);
                m_allianceView.InitColorMap(GetAssetInContainer<Texture2D>("ColorMap"));
                m_allianceView.m_leftBottom = m_drawingSSLeftBottomTrans.localPosition;
                m_allianceView.m_rightTop = m_drawingSSRightTopTrans.localPosition;


                GuildViewHelper.InitData();

                // Each mesh has to be converted before its Generate call hands the arrays to the
                // polygon controllers. The region materials set by SetStarMapDrawingRes are
                // applied here, so that call has to come first.
                InitStarfieldColorBlockInfo(colorBlockMeshObj);
                GenerateStarfieldColorBlockOnCanvas();
                InitStarfieldBorderLineInfo(colorBlockBorderLineMeshObj);
                GenerateStarfieldBorderLineOnCanvas();
                #endregion

                m_starfieldMapNeedInit = false;
            }

            // Full redraw that re-collects systems and reports list changes.
            SetStarfieldNeedRedraw(true, false);
            // The quest icon is switched on before its position is known; the next pipeline run
            // places it or hides it.
            m_solarSystemQuestIcon.gameObject.SetActive(selQuestSolarSystemId != 0);
            m_selQuestSolarSystemId = selQuestSolarSystemId;

            m_destinateSolarSystemId = destinateSolarSystemId;
            ShowOrHideDestinateEffect(m_destinateSolarSystemId != 0);
        }

        /// <summary>
        /// Stores materials only. Already created point and normal link lines keep theirs, while
        /// the route, trade-path and detail route lines read the stored material when they are
        /// built or updated.
        /// </summary>
        public void SetStarMapDrawingRes(Material lineMaterial, Material pointMaterial, Material navigationLineMaterial, Material starfieldColorBlockMaterial, Material starfieldBorderLineMaterial)
        {
            m_starMapLineMaterial = lineMaterial;
            m_starMapPointMaterial = pointMaterial;
            m_starMapNavigationLineMaterial = navigationLineMaterial;
            m_starMapStarfieldColorBlockMaterial = starfieldColorBlockMaterial;
            m_starMapStarfieldBorderLineMaterial = starfieldBorderLineMaterial;
        }
        /// <summary>
        /// Moves the view to a center and scale, with a default scale of 45 clamped to the global
        /// range, and replaces the trade paths. Unlike Init, it leaves the route, brush and markers
        /// alone.
        /// </summary>
        public void UpdateStarMapCenterPos(
            Vector2 centerPos, float initScale = 45f, 
            List<int> traceToList = null, int from = 0)//from是主键不是顺序
        {
            if (initScale > m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue)//保证是在下界上界之间
            {
                initScale = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue;
            }
            else
            {
                if (initScale < m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue)
                {
                    initScale = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue;
                }
            }

            m_currScale = initScale;
            m_currCenterPos = centerPos;
            SetStarfieldNeedRedraw(true, false);
            SetTrace(traceToList, from);
        }

        /// <summary>
        /// Builds one path per target through the player context's GDB helper. With no targets or a
        /// from of 0, it drops all paths. The redraw does not re-collect systems, because paths do
        /// not change which systems are visible.
        /// </summary>
        public void SetTrace(List<int> traceToList = null, int from = 0)
        {
            if (traceToList != null && from != 0)
            {
                // One path is kept per target, all starting from the same system. A null path
                // draws no line.
                m_tradeShipTraces = new List<GDBSolarSystemSimpleInfo>[traceToList.Count];
                for (int i = 0; i < traceToList.Count; i++)
                {
                    m_tradeShipTraces[i] = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GDBHelper.FindPath(from, traceToList[i]);
                }
            }
            else
            {
                m_tradeShipTraces = null;
            }
            
            SetStarfieldNeedRedraw(false, false);
        }

        /// <summary>
        /// Drops the paths without requesting a redraw. The existing lines stay until the next
        /// pipeline run, which empties them.
        /// </summary>
        public void ClearTrace()
        {
            m_tradeShipTraces = null;
        }
        /// <summary>
        /// A brush change only recolors, so the visible systems are not re-collected. The popup
        /// menu is refreshed only when it is open and a resource dictionary is given.
        /// </summary>
        public void UpdateStarMapBrushType(GEBrushType brushType, Dictionary<string, UnityEngine.Object> resDict = null)
        {
            m_brushType = brushType;
            m_brushInfoUICtrl.SetBrushType(brushType, true);
            SetStarfieldNeedRedraw(collectDrawingSolarSystemList: false);

            if (resDict != null)
            {
                if (IsSSNodeClickPopMenuEnable())
                {
                    m_SSNodePopMenuCtrl.SetUIInfoByBrushType(m_brushType, resDict);
                }
            }
        }

        /// <summary>
        /// Handles mouse-wheel zoom and advances the fade animation. Drawing waits for LateUpdate,
        /// so every change made in a frame is drawn once.
        /// </summary>
        private void Update()
        {
            // Each frame with the wheel up multiplies the scale by 1.02, so 10 becomes 10.2,
            // capped at the maximum. Wheel down multiplies by 0.98, floored at the minimum. Zoom
            // is ignored while the search UI reports open.
            if (Input.mouseScrollDelta.y > 0)
            {
                if (m_searchFieldUICtr == null || !m_searchFieldUICtr.IsOpened())
                {
                    m_currScale = Mathf.Min(m_currScale * 1.02f, m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue);//放大
                    SetStarfieldNeedRedraw4Input();
                }
            }

            if (Input.mouseScrollDelta.y < 0)
            {
                if (m_searchFieldUICtr == null || !m_searchFieldUICtr.IsOpened())
                {
                    m_currScale = Mathf.Max(m_currScale * 0.98f, m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue);//缩小
                    SetStarfieldNeedRedraw4Input();
                }
            }

            TickForSwitchToSolarSystem();
        }

        private void LateUpdate()
        {
            if (m_isNeedDrawStarfieldStarMap)
            {
                // The flag is cleared after the pipeline, so a redraw requested from inside it,
                // for example by a list-changed listener, does not carry over to the next frame.
                StarfieldMapDrawingPipeLine();
                m_isNeedDrawStarfieldStarMap = false;
            }

            // Runs every frame, not only on redraw, so the open popup follows its system during
            // pans and zooms.
            UpdateSSNodeClickPopMenuPos();
        }

        /// <summary>
        /// Runs once the bound fields are ready. It wires the gesture and buttons, captures corner
        /// positions and the world AABB, and instantiates the popup menu, point template, brush
        /// info UI and search UI from the asset container. Finally it hands the shared
        /// visible-system list to both overlays.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            m_transformGesture.Transformed += OnScreenTransformGestureTransformed;
            m_starMapCanvasLeftBottomLocalPos = new Vector2(m_leftBottomTrans.transform.localPosition.x, m_leftBottomTrans.transform.localPosition.y);
            m_starMapCanvasRightTopLocalPos = new Vector2(m_rightTopTrans.transform.localPosition.x, m_rightTopTrans.transform.localPosition.y);
            m_starMapDrawingAABB = new AAB2(m_drawingSSLeftBottomTrans.position.x, m_drawingSSRightTopTrans.position.x, m_drawingSSLeftBottomTrans.position.y, m_drawingSSRightTopTrans.position.y);

            SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            SetButtonClickListener("m_panelButton",OnEmptyPosClick);

            #region 初始化星点部分

            // Controllers are created before GetComponent, so the popup's own bound fields exist
            // when its buttons are wired.
            var ssNodeObj = GetAssetInContainer<GameObject>("SSNodeClickPopMenu");
            var ssNodeCtrl = GameObject.Instantiate(ssNodeObj);
            PrefabControllerCreater.CreateAllControllers(ssNodeCtrl);
            ssNodeCtrl.SetActive(false);
            ssNodeCtrl.transform.SetParent(m_wndRootTrans, false);
            m_SSNodePopMenuCtrl = ssNodeCtrl.GetComponent<SSNodePopMenuUIController>();
            m_SSNodePopMenuCtrl.SetButtonClickListener("m_detailInfoButton",OnSSNodePopMenu_DetailInfoButtonClick);
            m_SSNodePopMenuCtrl.SetButtonClickListener("m_jumpButton",OnSSNodePopMenu_JumpButtonClick);
            m_SSNodePopMenuCtrl.SetButtonClickListener("m_baseRedeployButton",OnSSNodePopMenu_BaseRedeployButton);
            m_SSNodePopMenuCtrl.SetButtonClickListener("m_enterStarMapForSSButton",OnSSNodePopMenu_EnterStarMapForSSButtonClick);
            m_SSNodePopMenuCtrl.SetButtonClickListener("m_btnTunnelJump",OnSSNodePopMenu_TunnelJumpButtonClick);

            // The template stays inactive under the point root. Pooled prefabs are cloned from it
            // and call BindFields themselves.
            var go = GetAssetInContainer<GameObject>("SolarSystemPointPrefab");
            m_starfieldPointTempObj = GameObject.Instantiate(go);
            PrefabControllerCreater.CreateAllControllers(m_starfieldPointTempObj);

            m_starfieldPointTempObj.SetActive(false);
            m_starfieldPointTempObj.transform.SetParent(m_starMapSSPointRoot.transform,false);
            m_starfieldPointTempCtrl = m_starfieldPointTempObj.GetComponent<StarMapForStarfieldSSPointUIController>();
            #endregion

            #region 星区笔刷信息
            var brushInfoUIGo = GetAssetInContainer<GameObject>("StarfieldBrushInfoUIPrefab");
            var brushInfoUI = GameObject.Instantiate(brushInfoUIGo);
            PrefabControllerCreater.CreateAllControllers(brushInfoUI);

            brushInfoUI.SetActive(true);
            brushInfoUI.transform.SetParent(m_starfieldBrushInfoUITrans, false);
            m_brushInfoUICtrl = brushInfoUI.GetComponent<StarMapForStarfieldBrushInfoUIController>();
            #endregion

            #region search
            var searchUIGo = GetAssetInContainer<GameObject>("StarMapSearchUIPrefab");
            var searchUI = GameObject.Instantiate(searchUIGo);
            PrefabControllerCreater.CreateAllControllers(searchUI);

            searchUI.SetActive(true);
            searchUI.transform.SetParent(m_starMapSearchUITrans, false);
            m_searchFieldUICtr = searchUI.GetComponent<StarMapForStarfieldSearchUIController>();
            #endregion

            // The overlays keep this list reference; the list is only refilled in place
            // afterwards.
            m_guildView.m_mapType = GuildViewHelper.MapType.Guild;
            m_allianceView.m_mapType = GuildViewHelper.MapType.Alliance;
            m_guildView.SetVisibleSolarSystemRefence(m_drawingSolarSystemList);
            m_allianceView.SetVisibleSolarSystemRefence(m_drawingSolarSystemList);
        }

        /// <summary>
        /// Creates the info UI on the first non-null info and reuses it after that. A null info is
        /// passed to an existing UI and ignored when none exists yet.
        /// </summary>
        public void ShowBaseRedeployInfo(MSRedeployInfo redeployInfo)
        {
            if (redeployInfo != null)
            {
                if (m_baseRedeployInfoUIController == null)
                {
                    var baseRedeployInfoUIPrefab = GetAssetInContainer<GameObject>("BaseRedeployInfoUIPrefab");
                    GameObject baseRedeployInfoUIGo = GameObject.Instantiate(baseRedeployInfoUIPrefab);
                    PrefabControllerCreater.CreateAllControllers(baseRedeployInfoUIGo);
                    baseRedeployInfoUIGo.SetActive(true);
                    baseRedeployInfoUIGo.transform.SetParent(this.transform, false);
                    baseRedeployInfoUIGo.transform.localPosition = Vector3.zero;
                    m_baseRedeployInfoUIController = baseRedeployInfoUIGo.GetComponent<BaseRedeploySimpleInfoUIController>();
                    m_baseRedeployInfoUIController.SetButtonClickListener("RedeployInfoButton",OnBaseRedeployInfoButtonClick);
                }

                m_baseRedeployInfoUIController.ShowBaseRedeployInfo(redeployInfo);
            }
            else
            {
                if (m_baseRedeployInfoUIController != null)
                {
                    m_baseRedeployInfoUIController.ShowBaseRedeployInfo(null);
                }
            }
        }

        /// <summary>
        /// Resolves the tunnel star id. An id of 0 or one not found becomes 0 with no star info.
        /// The tunnel data for the jump panel is stored either way, and a redraw is requested only
        /// when the effect controller reports a change.
        /// </summary>
        public void SetTunnelEffect(int tunnelStar, ulong tunnelId, float effectRange = 0f)
        {
            GDBSolarSystemSimpleInfo tunnelStarInfo = null;
            if (tunnelStar != 0)
            {
                ConfigDataHelper.GDBDataLoader.GetAllGDBSolarSystemSimpleInfo().TryGetValue(tunnelStar, out tunnelStarInfo);
            }

            if (tunnelStarInfo == null)
            {
                tunnelStar = 0;
            }

            SetCurrentTunnel(tunnelId, effectRange, tunnelStarInfo);
            if (m_tunnelEffectCtrl.SetEffect(tunnelStar, effectRange))
            {
                SetStarfieldNeedRedraw(false, false);
            }
        }

        public float GetCurrStarMapScale()
        {
            return m_currScale;
        }

        public Vector2 GetCurrStarMapCenterPos()
        {
            return m_currCenterPos;
        }

        /// <summary>
        /// Scans every system for the x extremes. The y bounds come from the first and last
        /// entries, which relies on the list being sorted by Z in increasing order. The list must
        /// hold at least one system.
        /// </summary>
        private void CalcStarfieldDrawingPosRange(ref Vector2 leftBottomPos, ref Vector2 rightTopPos)
        {
            float minX = float.MaxValue;
            float maxX = float.MinValue;
            foreach (GDBSolarSystemSimpleInfo item in StarMapCommonData.SolarSystemInfoListForPosZIncreasing)
            {
                Vector2 pos = TransformSolarSystemPosToUnityPos(item);
                if (pos.x < minX)
                {
                    minX = pos.x;
                }

                if (pos.x > maxX)
                {
                    maxX = pos.x;
                }
            }

            leftBottomPos.x = minX;
            leftBottomPos.y = TransformSolarSystemPosToUnityPos(StarMapCommonData.SolarSystemInfoListForPosZIncreasing[0]).y;
            rightTopPos.x = maxX;
            rightTopPos.y = TransformSolarSystemPosToUnityPos(StarMapCommonData.SolarSystemInfoListForPosZIncreasing[StarMapCommonData.SolarSystemInfoListForPosZIncreasing.Length - 1]).y;
        }

        /// <summary>
        /// Map space to view: (p - center) * scale. Example: p (12,5), center (10,5) and scale 7
        /// give (14,0).
        /// </summary>
        private Vector2 GetPointAfterTranslationAndScaling(Vector2 pos)
        {
            return pos * m_currScale - m_currCenterPos * m_currScale;
        }

        /// <summary>
        /// Inverse of the map-to-view transform: (14,0) with the same center and scale gives back
        /// (12,5). Used to map the drawing rectangle corners back into map space.
        /// </summary>
        private Vector2 GetPointBeforeTranslationAndScaling(Vector2 pos)
        {
            return (pos + m_currCenterPos * m_currScale) / m_currScale;
        }

        private void ShowOrHideDestinateEffect(bool show)
        {
            m_destinationEffectStateCtrl.SetToUIStateExtra(show ? "Show" : "Close", false, false, null);
        }

        private void OnBaseRedeployInfoButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBaseRedeployInfoButtonClick != null)
            {
                EventOnBaseRedeployInfoButtonClick();
            }
        }

        public void SetUICanvas(Canvas canvas)
        {
            m_canvas = canvas;
        }

        public void SetUICamera(Camera camera)
        {
            m_camrea = camera;
        }

        /// <summary>
        /// Unhooks the gesture, drops the listeners of the listed events, and clears the popup menu
        /// and the redeploy UI, along with its button listener, before the base clear.
        /// </summary>
        public override void Clear()
        {
            m_transformGesture.Transformed -= OnScreenTransformGestureTransformed;
            EventOnSolarSystemNodeClick = null;
            EventOnSolarSystemNode3DTouch = null;
            EventOnSSNodePopMenu_BaseRedeployButtonClick = null;
            EventOnTransformGestureScale = null;
            EventOnSSNodePopMenu_DetailInfoButtonClick = null;
            EventOnEmptyAreaClick = null;
            EventOnTransformGestureSlipping = null;
            EventOnSSNodePopMenu_EnterStarMapForSSButtonClick = null;
            EventOnSSNodePopMenu_JumpButtonClick = null;
            EventOnStarMapItemLocationUIClick = null;
            EventOnBaseRedeployInfoButtonClick = null;

            m_SSNodePopMenuCtrl.Clear();
            if (m_baseRedeployInfoUIController != null)
            {
                m_baseRedeployInfoUIController.SetButtonClickListener("RedeployInfoButton", null);
                m_baseRedeployInfoUIController.Clear();
            }

            base.Clear();
        }

        /// <summary>
        /// Returns a deferred step. When executed, it animates from the current view toward the
        /// target system at the configured target scale as a fade-out. Its end callback fires after
        /// the fade-out delay, not when the camera settles.
        /// </summary>
        public UIProcessExecutor GetStarfieldFadeOutProcessExecutor(int targetSolarSystemId)
        {
            UIProcessExecutor ret = new UIProcessExecutor(onEnd =>
                {
                    GDBSolarSystemSimpleInfo solarInfo =
                        ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(targetSolarSystemId);
                    StartStarfieldFadeInOutProcess(m_currCenterPos,
                        m_currScale, 
                        TransformSolarSystemPosToUnityPos(solarInfo),
                        m_switchToSolarSystemFadeInOutConfig.m_targetCameraScaleValue,
                        onEnd, false);
                
                }
            );
            return ret;
        }
        /// <summary>
        /// Fade-in between two explicit views. It ends when the later of move and scale finishes.
        /// </summary>
        public UIProcessExecutor GetStarfieldFadeInProcessExecutor(Vector2 startCenterPos, float startScale, Vector2 endCenterPos, float endScale)
        {
            UIProcessExecutor ret = new UIProcessExecutor(onEnd =>
                {
                    StartStarfieldFadeInOutProcess(startCenterPos,
                        startScale,
                        endCenterPos,
                        endScale, onEnd, true);
                });
            return ret;
        }
        /// <summary>
        /// Fade-in that starts zoomed in on the given system and returns to whatever view is
        /// current when the executor runs.
        /// </summary>
        public UIProcessExecutor GetStarfieldFadeInProcessExecutor(int orientedSolarSystemId)
        {
            UIProcessExecutor ret = new UIProcessExecutor(onEnd =>
                {
                    GDBSolarSystemSimpleInfo solarInfo =
                        ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(orientedSolarSystemId);
                    StartStarfieldFadeInOutProcess(TransformSolarSystemPosToUnityPos(solarInfo), 
                        m_switchToSolarSystemFadeInOutConfig.m_targetCameraScaleValue,
                        m_currCenterPos,
                        m_currScale, onEnd, true);
                    
                }
                );
            return ret;
        }

        /// <summary>
        /// True while an animation runs. A second start is ignored until it clears.
        /// </summary>
        protected bool m_isFadeInOutProcessActive = false;

        /// <summary>
        /// Start and end both 0 mean the move is skipped; the scale fields below use the same
        /// convention.
        /// </summary>
        protected float m_cameraMoveStartTime;
        protected float m_cameraMoveEndTime;
        protected bool m_hasCameraMoveFinished = false;
        protected Vector2 m_cameraMoveStartPos;
        protected Vector2 m_cameraMoveEndPos;

        protected float m_cameraScaleStartTime;
        protected float m_cameraScaleEndTime;
        protected bool m_hasCameraScaleFinished = false;
        protected float m_cameraScaleStartValue;
        protected float m_cameraScaleEndValue;

        /// <summary>
        /// Game time at which the end callback becomes due.
        /// </summary>
        protected float m_processEndTime;
        protected bool m_onProcessEndPrepared = false;

        /// <summary>
        /// Receives true when the process end is reached. It is replaced on every start.
        /// </summary>
        public Action<bool> m_onProcessEnd;

        /// <summary>
        /// Plans the animation in game time. Move and scale each begin after a configured delay and
        /// last a configured length. When the change is too small, both times are set to 0 so the
        /// tick treats that part as done at once.
        /// </summary>
        public void StartStarfieldFadeInOutProcess(Vector2 startCenterPos, float startScale, Vector2 endCenterPos, float endScale, Action<bool> onProcessEnd, bool isFadein)
        {
            
            if (m_isFadeInOutProcessActive)
            {
                return;
            }

            m_isFadeInOutProcessActive = true;
            m_hasCameraScaleFinished = m_hasCameraMoveFinished = m_onProcessEndPrepared = false;

            m_cameraMoveStartPos = startCenterPos;
            m_cameraMoveEndPos = endCenterPos;
            var currTime = Time.time;
            // The move test uses where the end point falls in the current view, that is, its
            // distance from the current center after the current scale. Example: a minimum
            // distance of 5 and an end point mapped to (3,4) gives 25 < 25, which is false, so the
            // move runs.
            if (Vector2.SqrMagnitude(GetPointAfterTranslationAndScaling(m_cameraMoveEndPos)) <
                Mathf.Pow(m_switchToSolarSystemFadeInOutConfig.m_distanceMinForCameraMoveActive, 2))
            {
                m_cameraMoveStartTime = m_cameraMoveEndTime = 0f;
            }
            else
            {
                m_cameraMoveStartTime = currTime + m_switchToSolarSystemFadeInOutConfig.m_delayTimeForCameraMove;
                m_cameraMoveEndTime = m_cameraMoveStartTime + m_switchToSolarSystemFadeInOutConfig.m_timeLengthForCameraMove;
            }

            m_cameraScaleStartValue = startScale;
            m_cameraScaleEndValue = endScale;
            // Example: start 10, end 10.05 and a threshold of 0.1 skip the scaling.
            if (Mathf.Abs(m_cameraScaleEndValue - m_cameraScaleStartValue) < m_switchToSolarSystemFadeInOutConfig.m_deltaScaleMinForCameraScaleActive)
            {
                m_cameraScaleStartTime = m_cameraScaleEndTime = 0f;
            }
            else
            {
                m_cameraScaleStartTime = currTime + m_switchToSolarSystemFadeInOutConfig.m_delayTimeForCameraScale;
                m_cameraScaleEndTime = m_cameraScaleStartTime + m_switchToSolarSystemFadeInOutConfig.m_timeLengthForCameraScale;
            }

            // Fade-in ends when both animations end; if both are skipped this is 0, so the first
            // tick fires it. Fade-out ends after a fixed delay regardless of the animations.
            if (isFadein)
            {
                m_processEndTime = Math.Max(m_cameraScaleEndTime, m_cameraMoveEndTime);
            }
            else
            {
                m_processEndTime = currTime + m_switchToSolarSystemFadeInOutConfig.m_delayTimeForFadeOut;
            }
            m_onProcessEnd = onProcessEnd;
        }

        /// <summary>
        /// Snaps to the planned end view and stops ticking. It does not invoke the end callback.
        /// </summary>
        public void SetFinalCameraStateDirectly()
        {
            m_currCenterPos = m_cameraMoveEndPos;
            m_currScale = m_cameraScaleEndValue;
            m_isFadeInOutProcessActive = false;
        }

        public float GetFadeOutEffectTimeLength()
        {
            return m_switchToSolarSystemFadeInOutConfig.m_fadeOutTimeLength;
        }

        public float GetFadeInEffectTimeLength()
        {
            return m_switchToSolarSystemFadeInOutConfig.m_fadeInTimeLength;
        }

        /// <summary>
        /// Each active frame advances the move and the scale, then checks the end time, then
        /// requests a redraw that re-collects systems without reporting list changes.
        /// </summary>
        private void TickForSwitchToSolarSystem()
        {
            if (!m_isFadeInOutProcessActive)
            {
                return;
            }

            TickForSwitchToSolarSystem_CameraMove();
            TickForSwitchToSolarSystem_CameraScale();
            TickForSwitchToSolarSystem_ProcessEnd();

            SetStarfieldNeedRedraw(true, true);
        }

        private void TickForSwitchToSolarSystem_CameraMove()
        {
            if (m_hasCameraMoveFinished)
            {
                return;
            }
            
            // Before the start time none of the branches apply, and the center stays where it is.
            var currTime = Time.time;
            if (currTime > m_cameraMoveStartTime && currTime < m_cameraMoveEndTime)
            {
                AnimationCurve curve = m_switchToSolarSystemFadeInOutConfig.m_curveForCameraMove;
                // The curve output is clamped to 0..1, so a curve that overshoots cannot carry the
                // center past the target.
                float timeRate = Mathf.Clamp01((currTime - m_cameraMoveStartTime) / (m_cameraMoveEndTime - m_cameraMoveStartTime));
                float valueRate = Mathf.Clamp01(curve.Evaluate(timeRate));

                m_currCenterPos = Vector2.Lerp(m_cameraMoveStartPos, m_cameraMoveEndPos, valueRate);
            }
            else if (m_cameraMoveStartTime == 0f && m_cameraMoveEndTime == 0f)
            {
                // A skipped move is done at once, and the end callback fires here if the end was
                // already due.
                m_hasCameraMoveFinished = true;
                CheckSwitchToSolarSystemPrepared();
            }
            else if (currTime >= m_cameraMoveEndTime)
            {
                // Past the end time, the center snaps exactly to the target. The active flag is
                // cleared here if the end is due and the scale has finished.
                m_currCenterPos = m_cameraMoveEndPos;
                m_hasCameraMoveFinished = true;
                if (m_onProcessEndPrepared && m_hasCameraScaleFinished)
                {
                    m_isFadeInOutProcessActive = false;
                }
            }
        }

        /// <summary>
        /// Mirrors the move tick for m_currScale. The curved rate is applied linearly: start 10,
        /// end 30 and rate 0.5 give 20.
        /// </summary>
        private void TickForSwitchToSolarSystem_CameraScale()
        {
            if (m_hasCameraScaleFinished)
            {
                return;
            }

            var currTime = Time.time;
            if (currTime > m_cameraScaleStartTime && currTime < m_cameraScaleEndTime)
            {
                AnimationCurve curve = m_switchToSolarSystemFadeInOutConfig.m_curveForCameraScale;
                float timeRate = Mathf.Clamp01((currTime - m_cameraScaleStartTime) / (m_cameraScaleEndTime - m_cameraScaleStartTime));
                float valueRate = Mathf.Clamp01(curve.Evaluate(timeRate));

                m_currScale = m_cameraScaleStartValue + (m_cameraScaleEndValue - m_cameraScaleStartValue) * valueRate;
            }
            else if (m_cameraScaleStartTime == 0f && m_cameraScaleEndTime == 0f)
            {
                m_hasCameraScaleFinished = true;
                CheckSwitchToSolarSystemPrepared();
            }
            else if (currTime >= m_cameraScaleEndTime)
            {
                m_currScale = m_cameraScaleEndValue;
                m_hasCameraScaleFinished = true;
                if (m_onProcessEndPrepared && m_hasCameraMoveFinished)
                {
                    m_isFadeInOutProcessActive = false;
                }
            }
        }

        /// <summary>
        /// Marks the end as due once game time reaches m_processEndTime. It runs after both
        /// animation ticks in the same frame.
        /// </summary>
        private void TickForSwitchToSolarSystem_ProcessEnd()
        {
            if (m_onProcessEndPrepared)
            {
                return;
            }

            var currTime = Time.time;
            if (currTime >= m_processEndTime)
            {
                m_onProcessEndPrepared = true;
                CheckSwitchToSolarSystemPrepared();
            }
        }

        /// <summary>
        /// The callback is invoked only once per process. Each tick finishes move and scale before
        /// ProcessEnd sets the prepared flag, and all three return early afterwards. The active
        /// flag is cleared here when both animations are already finished, by the animation tick
        /// that finishes last, or by SetFinalCameraStateDirectly.
        /// </summary>
        private void CheckSwitchToSolarSystemPrepared()
        {
            if (m_onProcessEndPrepared)
            {
                if (m_onProcessEnd != null)
                {
                    m_onProcessEnd(true);
                }

                if (m_hasCameraMoveFinished && m_hasCameraScaleFinished)
                {
                    m_isFadeInOutProcessActive = false;
                }
            }
        }

        /// <summary>
        /// Stores the list by reference; the markers update on the next pipeline run.
        /// </summary>
        public void UpdateOrientationUIInfo(List<LogicBlockStarMapInfoClient.LocationItemInfo> uiItemInfoList)
        {
            m_locationUIInfoList = uiItemInfoList;
        }

        /// <summary>
        /// Each info gets a pooled marker placed at its system's transformed point. New markers
        /// subscribe to clicks once, when created, and surplus markers are hidden.
        /// </summary>
        public void UpdateAllLocationUIItems()
        {
            int count = 0;
            for (; count < m_locationUIInfoList.Count; count++)
            {
                var item = m_locationUIInfoList[count];
                StarMapItemLocationUIController ctrl = null;
                if (count < m_locationUIItemList.Count)
                {
                    ctrl = m_locationUIItemList[count];
                }
                else
                {
                    ctrl = CreateStarMapLocationUIItem();
                    ctrl.EventOnLocationUIClick += OnStarMapItemLocationUIClick;
                    m_locationUIItemList.Add(ctrl);
                }
                GDBSolarSystemSimpleInfo gdbSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(item.m_solarSystemId);
                // GLocation X,Z times 0.1 is the map space used throughout this class.
                Vector2 currSolarSystemPos = new Vector2(gdbSolarSystemInfo.GLocationX, gdbSolarSystemInfo.GLocationZ) * 0.1f;
                ctrl.gameObject.SetActive(true);

                ctrl.SetLocationSolarSystemId(item.m_solarSystemId);
                ctrl.SetItemIconState(item);//设置item的icon显示样式
                ctrl.DoOrientedToStarMapPos(GetPointAfterTranslationAndScaling(currSolarSystemPos));
            }

            for (; count < m_locationUIItemList.Count; count++)
            {
                m_locationUIItemList[count].gameObject.SetActive(false);
            }
        }

        protected StarMapItemLocationUIController CreateStarMapLocationUIItem()
        {
            var ctrlPrefab = GetAssetInContainer<GameObject>("StarMapLocationItemUIPrefab");
            var ctrlGo = GameObject.Instantiate(ctrlPrefab);
            PrefabControllerCreater.CreateAllControllers(ctrlGo);
            ctrlGo.SetActive(false);
            ctrlGo.transform.SetParent(m_orientationUIRoot.transform, false);

            // Each marker gets the orientation root and the canvas corners captured during
            // binding.
            StarMapItemLocationUIController newControler = ctrlGo.GetComponent<StarMapItemLocationUIController>();
            newControler.SetReferenceTransform(m_orientationUIRoot.transform as RectTransform);
            newControler.SetStarMapLeftBottomPos(m_starMapCanvasLeftBottomLocalPos);
            newControler.SetStarMapRightTopPos(m_starMapCanvasRightTopLocalPos);
            return newControler;
        }

        public event Action<int> EventOnStarMapItemLocationUIClick;

        /// <summary>
        /// Finds the clicked marker by reference to report its system id. Nothing happens without a
        /// listener.
        /// </summary>
        private void OnStarMapItemLocationUIClick(UIControllerBase ctrl)
        {
            if (EventOnStarMapItemLocationUIClick != null)
            {
                for (int i = 0; i < m_locationUIItemList.Count; i++)
                {
                    var found = m_locationUIItemList[i];
                    if (ctrl == found)
                    {
                        EventOnStarMapItemLocationUIClick.Invoke(found.m_solarSystemId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list, which every collecting redraw refills.
        /// </summary>
        public List<GDBSolarSystemSimpleInfo> GetDrawingSolarSystemList()
        {
            return m_drawingSolarSystemList;
        }

        /// <summary>
        /// Marks a redraw. The collect flag is OR-combined, so any caller asking for collection
        /// wins until the pipeline runs. The ignore flag is AND-combined, so a single caller that
        /// does not ignore list changes makes the next collection raise
        /// EventOnDrawingSolarSystemListChanged.
        /// </summary>
        public void SetStarfieldNeedRedraw(bool collectDrawingSolarSystemList = true, bool ignoreSolarSystemListChanged = false)
        {
            m_isNeedDrawStarfieldStarMap = true;
            m_isCollectDrawingSolarSystemList = m_isCollectDrawingSolarSystemList || collectDrawingSolarSystemList;
            m_isIgnoreDrawingSolarSystemListChanged = ignoreSolarSystemListChanged && m_isIgnoreDrawingSolarSystemListChanged;
        }

        /// <summary>
        /// Throttles list-change reports from input to one per second. The first input after the
        /// deadline requests a reporting redraw and moves the deadline one second ahead. Input
        /// inside that window redraws without reporting.
        /// </summary>
        private void SetStarfieldNeedRedraw4Input()
        {
            if (m_requestDataDelayTime < Timer.m_currTime)
            {
                m_requestDataDelayTime = Timer.m_currTime.AddSeconds(1);
                SetStarfieldNeedRedraw(true, false);
            }
            else
            {
                SetStarfieldNeedRedraw(true, true);
            }
        }

        /// <summary>
        /// One full redraw, and the order matters. Systems are collected before colors. Points come
        /// before lines, which read the prefab dictionary and the simple-point set, and before
        /// labels, which read prefab anchors. When zoomed out past the visibility scale or when no
        /// system is in range, the system layers are hidden, while region names, group names,
        /// markers and paths still update.
        /// </summary>
        private void StarfieldMapDrawingPipeLine()
        {
            UpdateStarfieldColorBlock();//染色
            bool isShowAll = IsShowAllStarfieldDrawingRoot();//得到当前的字段是否在当前比例的显示范围内

            bool isCalcSuccess = true;
            if (m_isCollectDrawingSolarSystemList)
            {
                //得到每个星系的绘制信息
                isCalcSuccess = CalcVisibleSolarSystemPointPosList();
            }
            
            // Both flags reset here. The ignore flag returns to true, its default.
            m_isCollectDrawingSolarSystemList = false;
            m_isIgnoreDrawingSolarSystemListChanged = true;
            if (!isShowAll || !isCalcSuccess)//如果不在显示范围内
            {
                SetAllStarfieldDrawingRootActive(false);
            }
            else
            {
                SetAllStarfieldDrawingRootActive(true);
                CalcSolarSystemPointColors();//得到每个星系对应的颜色
                CreateSolarSystemPoints();//根据位置和颜色参数创建星系的绘制信息
                CreateSolarSystemLines();//生成星系的跳跃线
                UpdateSolarSystemNameTextVisibility();//更新星系名称文字
                UpdateQuestIcon();
                UpdateDestinationIcon();
            }

            UpdateStarfieldNameTextVisibilty();//更新星区名称文字
            UpdateStargroupNameTextVisibilty();//更新星群名文字
            UpdateAllLocationUIItems();
            UpdateSimpleNavigationLine();
            UpdateTradeShipTraceLine();
        }

        /// <summary>
        /// False at or below the global alpha-min scale, where the system layers are hidden.
        /// </summary>
        private bool IsShowAllStarfieldDrawingRoot()
        {
            if (m_currScale <= m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_scaleValueForStarMapAlphaMin)//如果是透明的
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the guild coloring for the sovereignty brush and the alliance coloring for the
        /// alliance brush. Any other brush gets the region blocks and borders. Each layer appears
        /// only below its threshold scale and fades with scale there.
        /// </summary>
        private void UpdateStarfieldColorBlock()
        {
            if (m_brushType == GEBrushType.GEBrushType_Sovereign)
            {
                m_guildView.SetOn(true);

                // At or above the threshold, the overlay stays on and transformed but fully
                // transparent.
                if (m_currScale >= m_drawingConfig.m_starMapGuildColorConfig.m_scaleValueForStarfieldGuildColorAlphaMin)
                {
                    m_guildView.DoTransform(m_currScale, m_currCenterPos);
                    m_guildView.SetAlpha(0f);
                }
                else
                {
                    m_guildView.DoTransform(m_currScale, m_currCenterPos);
                    float alpha = GetStarfieldGuildColorAlphaByCurrScaleValue();
                    m_guildView.SetAlpha(alpha);
                }
            }
            else
            {
                m_guildView.SetOn(false);
            }

            if (m_brushType == GEBrushType.GEBrushType_AllianceSovereign)
            {
                m_allianceView.SetOn(true);
                if (m_currScale >= m_drawingConfig.m_starMapGuildColorConfig.m_scaleValueForStarfieldGuildColorAlphaMin)
                {
                    m_allianceView.DoTransform(m_currScale, m_currCenterPos);
                    m_allianceView.SetAlpha(0f);
                }
                else
                {
                    m_allianceView.DoTransform(m_currScale, m_currCenterPos);
                    float alpha = GetStarfieldGuildColorAlphaByCurrScaleValue();
                    m_allianceView.SetAlpha(alpha);
                }
            }
            else
            {
                m_allianceView.SetOn(false);
            }
            
            if (m_brushType != GEBrushType.GEBrushType_Sovereign &&
                m_brushType != GEBrushType.GEBrushType_AllianceSovereign)
            {
                if (m_currScale >= m_drawingConfig.m_starMapColorBlockConfig.m_scaleValueForStarfieldColorBlockAlphaMin)
                {
                    m_starfieldColorBlockRoot.SetActive(false);
                }
                else
                {
                    m_starfieldColorBlockRoot.SetActive(true);
                    m_starfieldColorBlockCtrl.DoTransform(m_currScale, m_currCenterPos);
                    m_starfieldColorBlockRoot.GetComponent<CanvasGroup>().alpha = GetStarfieldColorBlockAlphaByCurrScaleValue();
                }

                if (m_currScale >= m_drawingConfig.m_starMapBorderLineConfig.m_scaleValueForBorderLineAlphaMin)
                {
                    m_starfieldColorBlockBorderLineRoot.SetActive(false);
                }
                else
                {
                    m_starfieldColorBlockBorderLineRoot.SetActive(true);
                    m_starfieldColorBlockBorderLineCtrl.DoTransform(m_currScale, m_currCenterPos);
                    m_starfieldColorBlockBorderLineRoot.GetComponent<CanvasGroup>().alpha = GetStarfieldBorderLineAlphaByCurrScaleValue();
                }
            }
            else
            {
                if (m_starfieldColorBlockRoot.activeSelf)
                {
                    m_starfieldColorBlockRoot.SetActive(false);
                }

                if (m_starfieldColorBlockBorderLineRoot.activeSelf)
                {
                    m_starfieldColorBlockBorderLineRoot.SetActive(false);
                }
            }

            // Places the tunnel effect at its star. The scale turns the range, in map units times
            // 0.1 and times the view scale, into panel-local units.
            if (m_tunnelEffectCtrl.m_tunnelAtStar != null)
            {
                Vector2 pos = TransformSolarSystemPosToUnityPos(m_tunnelEffectCtrl.m_tunnelAtStar);
                Vector2 alinedPos = GetPointAfterTranslationAndScaling(pos);
                Vector3 localPos = m_panelTrans.InverseTransformPoint(alinedPos);
                localPos.z = 0;
                m_tunnelEffectTrans.localPosition = localPos;

                m_tunnelEffectCtrl.m_tunnelEffectTrans.localScale = m_panelTrans.InverseTransformVector(Vector3.one * m_currScale * 0.1f * m_tunnelEffectCtrl.m_tunnelEffectRange);
            }

            if (m_tunnelEffectCtrl.m_tunnelAtStar != null)
            {
                // Tunnel alpha is 0 below scale 10, 1 above 20, and a square root in between; at
                // 15 it is sqrt(0.5), about 0.71.
                m_tunnelEffectCtrl.SetAlpha(m_currScale < 10 ? 0 : (m_currScale > 20 ? 1 : Mathf.Sqrt((m_currScale - 10) / 10)));
            }
        }

        /// <summary>
        /// The star map root, system names and quest icons are toggled together.
        /// </summary>
        private void SetAllStarfieldDrawingRootActive(bool isActive)
        {
            m_starMapRoot.SetActive(isActive);

            m_solarSystemNameTextRoot.SetActive(isActive);
            m_solarSystemQuestIconRoot.SetActive(isActive);
        }

        /// <summary>
        /// Collects the systems inside the drawing rectangle. The corners are mapped back to map
        /// space, a Z index range is found in the Z-sorted list, and x is filtered per item.
        /// Returns false when either search finds no index or nothing lies inside, which hides the
        /// system layers.
        /// </summary>
        private bool CalcVisibleSolarSystemPointPosList()
        {
            // The event fires before the list is rebuilt, so listeners still see the old contents.
            if (!m_isIgnoreDrawingSolarSystemListChanged)
            {
                if (EventOnDrawingSolarSystemListChanged != null)
                {
                    Debug.Log("StarMapForStarfieldUITask::EventOnDrawingSolarSystemListChanged");
                    EventOnDrawingSolarSystemListChanged();
                }
            }

            m_isIgnoreDrawingSolarSystemListChanged = false;

            #region 得到出界的需要绘制的部分
            m_drawingSolarSystemList.Clear();
            m_drawingSolarSystemPosList.Clear();

            Vector2 p1 = GetPointBeforeTranslationAndScaling(m_drawingSSLeftBottomTrans.position);
            Vector2 p2 = GetPointBeforeTranslationAndScaling(m_drawingSSRightTopTrans.position);
            // A result of -1 from either search means no system lies in the Z range.
            int startIndex = StarMapCommonData.SearchFirstSolarSystemIndexForLocationZNotLessThan(p1.y, false);
            int endIndex = StarMapCommonData.SearchLastSolarSystemIndexForLocationZNotMoreThan(p2.y, false);
            if (startIndex == -1||endIndex == -1)
            {
                return false;
            }
            for (int i = startIndex; i <= endIndex; i++)
            {
                GDBSolarSystemSimpleInfo item = StarMapCommonData.SolarSystemInfoListForPosZIncreasing[i];

                Vector2 pos = TransformSolarSystemPosToUnityPos(item);
                if (pos.x < p1.x || pos.x > p2.x)
                {
                    continue;
                }
                m_drawingSolarSystemList.Add(item);
                m_drawingSolarSystemPosList.Add(GetPointAfterTranslationAndScaling(pos));
            }

            if (m_drawingSolarSystemList.Count == 0)
            {
                return false;
            }
            #endregion
            return true;
        }

        private void CalcSolarSystemPointColors()
        {
            m_drawingSolarSystemColorList.Clear();
            foreach (GDBSolarSystemSimpleInfo item in m_drawingSolarSystemList)
            {
                m_drawingSolarSystemColorList.Add(GetColorBySolarSystemInfo(item));
            }
        }

        private Color GetColorBySolarSystemInfo(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            return StarMapUIHelper.GetColorBySolarSystemBrushInfo(m_brushType, solarSystemInfo);
        }

        /// <summary>
        /// The prefab and simple layers are chosen independently by scale. When the config puts
        /// FadeOutEnd below FadeInStart, both are active in between and cross-fade through their
        /// alphas.
        /// </summary>
        private void CreateSolarSystemPoints()
        {
            if (!IsNeedDrawingSSPrefabPoint())
            {
                m_starMapSSPointRoot.SetActive(false);
            }
            else
            {
                m_starMapSSPointRoot.SetActive(true);
                CreateSolarSystemPointsWithPrefab();
            }

            if (!IsNeedDrawingSSSimplePoint())
            {
                m_starMapSSSimplePointRoot.SetActive(false);
            }
            else
            {
                m_starMapSSSimplePointRoot.SetActive(true);
                CreateSolarSystemPointsWithSimplePoint();
            }
        }

        /// <summary>
        /// Fills the prefab pool in list order and rebuilds the id dictionary and the tunnel star
        /// list. Points in the tunnel center or teleport range join the tunnel effect's star list
        /// when the player has guild data.
        /// </summary>
        private void CreateSolarSystemPointsWithPrefab()
        {
            int count = 0;
            m_drawingSolarSystemPointDict.Clear();

            m_tunnelEffectCtrl.m_tunnelEffectStars.Clear();
            float pointSize = GetPointWidthByCurrScaleValue();//得到当前比例的直径
            for (; count < m_drawingSolarSystemList.Count; count++)
            {
                
                var item = m_drawingSolarSystemList[count];

                StarMapForStarfieldSSPointUIController ssPointController = null;
                if (count < m_drawingSolarSystemPoints.Count)//如果个数小于之前的个数
                {
                    ssPointController = m_drawingSolarSystemPoints[count];
                }
                else
                {
                    var go = GameObject.Instantiate(m_starfieldPointTempObj);
                    ssPointController = go.GetComponent<StarMapForStarfieldSSPointUIController>();
                    ssPointController.BindFields();
                    // Clones bind their own fields here before they are positioned and wired.
                    ssPointController.gameObject.transform.SetParent(m_starMapSSPointRoot.transform, false);
                    ssPointController.SetPointButtonClickEvent(OnSSPointButtonClick);
                    ssPointController.EventOnPoint3DTouch += OnSSPoint3DTouch;
                    m_drawingSolarSystemPoints.Add(ssPointController);
                }
                // Dictionary keys come from the drawing list, so each id there is expected once.
                m_drawingSolarSystemPointDict.Add(item.Id, ssPointController);
                ssPointController.gameObject.SetActive(true);
                ssPointController.SetSolarSystemInfo(item);
                ssPointController.SetPointColor(m_drawingSolarSystemColorList[count]);
                ssPointController.SetPointPos(m_starMapSSPointRoot.transform, m_drawingSolarSystemPosList[count]);
                ssPointController.SetPointSize(pointSize);

                // Tunnel state needs the player's guild block; without it, no point joins the
                // tunnel set.
                var tunnelClient = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
                if (tunnelClient != null)
                {
                    var isInTunnelRangeCenter = ssPointController.SetTunnelStat(m_showTunnelType, m_tunnelEffectCtrl.m_tunnelEffectRange, m_tunnelEffectCtrl.m_tunnelAtStar, tunnelClient.GetCurrAvailableTeleportTunnelInfo());
                    if (isInTunnelRangeCenter == (int) StarMapForStarfieldSSPointUIController.TunnelP.InCenter||
                        isInTunnelRangeCenter == (int) StarMapForStarfieldSSPointUIController.TunnelP.InCanTeleport)
                    {
                        m_tunnelEffectCtrl.m_tunnelEffectStars.Add(ssPointController);
                    }
                }
            }

            // Layer alpha ramps from FadeOutEnd to FadeOutStart, capped by the prefab maximum and
            // the global map alpha.
            m_starMapSSPointRoot.GetComponent<CanvasGroup>().alpha = GetStarMapPrefabAlphaByCurrScaleValue();
            for (; count < m_drawingSolarSystemPoints.Count; count++)
            {
                m_drawingSolarSystemPoints[count].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Draws every visible system as one Points line, created on first use. The width is
        /// divided by the line's own x scale, so the on-canvas size matches pointSize.
        /// </summary>
        private void CreateSolarSystemPointsWithSimplePoint()
        {
            m_drawingSolarSystemSimplePointSet.Clear();
            foreach (GDBSolarSystemSimpleInfo item in m_drawingSolarSystemList)
            {
                m_drawingSolarSystemSimplePointSet.Add(item.Id);
            }
            float pointSize = GetPointWidthByCurrScaleValue();//得到当前比例的直径
            m_starfieldPointTempCtrl.SetPointSize(pointSize);
            
            m_starMapSSSimplePointRoot.GetComponent<CanvasGroup>().alpha = GetStarMapSimplePointAlphaByCurrScaleValue();

            if (m_starfieldSSPoints == null)
            {
                m_starfieldSSPoints = new VectorLine("StarfieldSSPoints", m_drawingSolarSystemPosList, pointSize, LineType.Points);
                m_starfieldSSPoints.SetCanvas(m_canvas);
                m_starfieldSSPoints.SetColors(m_drawingSolarSystemColorList);
                m_starfieldSSPoints.lineWidth = pointSize / m_starfieldSSPoints.rectTransform.localScale.x;
                m_starfieldSSPoints.material = m_starMapPointMaterial;
                m_starfieldSSPoints.rectTransform.SetParent(m_starMapSSSimplePointRoot.transform, false);
                m_starfieldSSPoints.rectTransform.localPosition = Vector3.zero;
                m_starfieldSSPoints.drawDepth = 0;
            }
            else
            {
                m_starfieldSSPoints.points2 =  m_drawingSolarSystemPosList;
                m_starfieldSSPoints.SetColors(m_drawingSolarSystemColorList);
                m_starfieldSSPoints.lineWidth = pointSize / m_starfieldSSPoints.rectTransform.localScale.x;
            }
            
            m_starMapSSSimplePointRoot.GetComponent<CanvasGroup>().alpha = GetStarMapSimplePointAlphaByCurrScaleValue();
            m_starfieldSSPoints.Draw();
        }

        /// <summary>
        /// Builds the link pairs, then draws normal links and route links as two Discrete lines.
        /// Each pair contributes two points and two colors.
        /// </summary>
        private void CreateSolarSystemLines()
        {
            CalcSolarSystemLinkInfoList();

            #region 跳跃路径绘制
            List<Vector2> normalSSLinkInfoUnityPosList =
                CalcSolarSystemLinkInfoUnityPosList(m_drawingNormalSolarSystemLinkInfoList);
            List<Color32> normalSSLinkInfoColors = CalcSolarSystemLinkLineColors(m_drawingNormalSolarSystemLinkInfoList);
            UpdateVectorLineForStarfieldLines(normalSSLinkInfoUnityPosList, normalSSLinkInfoColors);
            #endregion
            
            List<Vector2> navigationSSLinkInfoUnityPosList =
                CalcSolarSystemLinkInfoUnityPosList(m_drawingNavigationSolarSystemLinkInfoList);
            List<Color32> navigationSSLinkInfoColors = CalcSolarSystemLinkLineColors(m_drawingNavigationSolarSystemLinkInfoList);
            UpdateVectorLineForDetailNavigationLines(navigationSSLinkInfoUnityPosList, navigationSSLinkInfoColors);
        }
        
        /// <summary>
        /// Every link from a drawn system is considered, even when the other end is off screen;
        /// such lines are clipped later. Deep-space destinations are dropped. Each undirected pair
        /// is kept once, checked in both directions through the dictionary.
        /// </summary>
        private void CalcSolarSystemLinkInfoList()
        {
            m_drawingNormalSolarSystemLinkInfoList.Clear();
            m_drawingNavigationSolarSystemLinkInfoList.Clear();
            m_drawingSolarSystemLinkInfoDict.Clear();
            for (int i = 0; i < m_drawingSolarSystemList.Count; i++)
            {
                GDBSolarSystemSimpleInfo srcSolarSystem = m_drawingSolarSystemList[i];
                List<int> destSolarSystemList = ConfigDataHelper.GDBDataLoader.GetAllLinkedSolarSystemIdListBySolarSystemId(srcSolarSystem.Id);
                if (destSolarSystemList == null)
                {
                    continue;
                }

                foreach (var destSolarId in destSolarSystemList)
                {
                    GDBSolarSystemSimpleInfo destSolarSystem =
                        ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(destSolarId);
                    if (destSolarSystem.SolarsystemType == (int)ZoneType.DeepSpace)
                    {
                        continue;
                    }

                    if (!IsExistSameSolarSystemLinkInfoOnCache(srcSolarSystem.Id, destSolarId))
                    {
                        // Route order example: for route A,B,C and a link from C to B, C has index
                        // 2 and B index 1, so the result is 1 and the pair is stored as (B,C),
                        // keeping the earlier system as Key.
                        int isNavigation = IsNavigationSolarSystemPair(srcSolarSystem, destSolarSystem);
                        if (isNavigation == -1)
                        {
                            m_drawingNavigationSolarSystemLinkInfoList.Add(
                                new KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>(srcSolarSystem, destSolarSystem));
                        }
                        else if (isNavigation == 1)
                        {
                            m_drawingNavigationSolarSystemLinkInfoList.Add(
                                new KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>(destSolarSystem, srcSolarSystem));
                        }
                        else
                        {
                            m_drawingNormalSolarSystemLinkInfoList.Add(
                                new KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>(srcSolarSystem, destSolarSystem));
                        }

                        HashSet<int> linkedSolarSystemSet;
                        if (m_drawingSolarSystemLinkInfoDict.TryGetValue(srcSolarSystem.Id, out linkedSolarSystemSet))
                        {
                            linkedSolarSystemSet.Add(destSolarId);
                        }
                        else
                        {
                            linkedSolarSystemSet = new HashSet<int>();
                            linkedSolarSystemSet.Add(destSolarId);
                            m_drawingSolarSystemLinkInfoDict.Add(srcSolarSystem.Id, linkedSolarSystemSet);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 unless both systems are on the route and adjacent in it; otherwise -1 when s1
        /// comes first and 1 when s2 does. IndexOf finds the first occurrence. With no route the id
        /// set is empty, so the list is never read.
        /// </summary>
        private int IsNavigationSolarSystemPair(GDBSolarSystemSimpleInfo s1, GDBSolarSystemSimpleInfo s2)
        {
            if (!m_navigationSSIdSet.Contains(s1.Id) || !m_navigationSSIdSet.Contains(s2.Id))
            {
                return 0;
            }

            int index1 = m_navigationSolarSystemInfoList.IndexOf(s1);
            int index2 = m_navigationSolarSystemInfoList.IndexOf(s2);

            if (Math.Abs(index1 - index2) == 1)
            {
                return index1 < index2 ? -1 : 1;
            }

            return 0;
        }

        /// <summary>
        /// The endpoint offsets depend on which point layer drew the systems, chosen by the same
        /// scale test as the points.
        /// </summary>
        private List<Vector2> CalcSolarSystemLinkInfoUnityPosList(
            List<KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>> solarSystemLineList)
        {
            if (IsNeedDrawingSSPrefabPoint())
            {
                return CalcSolarSystemLinkInfoUnityPosListWithPoints(solarSystemLineList);
            }
            else
            {
                return CalcSolarSystemLinkInfoUnityPosListWithSimplePoints(solarSystemLineList);
            }
        }

        /// <summary>
        /// Pulls each end in along the link by its point's line offset, so lines start at the icon
        /// edge. A link with one end not drawn as a prefab is first clipped to the drawing AABB and
        /// skipped if it misses the box; then only the drawn end is pulled in.
        /// </summary>
        private List<Vector2> CalcSolarSystemLinkInfoUnityPosListWithPoints(
            List<KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>> solarSystemLineList)
        {
            List<Vector2> subCanvasPosList = new List<Vector2>();
            foreach (var item in solarSystemLineList)
            {
                StarMapForStarfieldSSPointUIController srcCtrl;
                if (!m_drawingSolarSystemPointDict.TryGetValue(item.Key.Id, out srcCtrl))
                {
                    srcCtrl = null;
                }

                StarMapForStarfieldSSPointUIController destCtrl;
                if (!m_drawingSolarSystemPointDict.TryGetValue(item.Value.Id, out destCtrl))
                {
                    destCtrl = null;
                }

                Vector2 srcPos = GetPointAfterTranslationAndScaling(TransformSolarSystemPosToUnityPos(item.Key));
                Vector2 destPos = GetPointAfterTranslationAndScaling(TransformSolarSystemPosToUnityPos(item.Value));

                if (srcCtrl == null)
                {
                    if (!NormalizeSolarSystemLinePosByDrawingRange(ref srcPos, ref destPos))
                    {
                        continue;
                    }

                    subCanvasPosList.Add(srcPos);
                    subCanvasPosList.Add(destPos + (srcPos - destPos).normalized * destCtrl.GetLineOffset());
                }
                else if (destCtrl == null)
                {
                    if (!NormalizeSolarSystemLinePosByDrawingRange(ref srcPos, ref destPos))
                    {
                        continue;
                    }
                    subCanvasPosList.Add(srcPos + (destPos - srcPos).normalized * srcCtrl.GetLineOffset());
                    subCanvasPosList.Add(destPos);
                }
                else
                {
                    subCanvasPosList.Add(srcPos + (destPos - srcPos).normalized * srcCtrl.GetLineOffset());
                    subCanvasPosList.Add(destPos + (srcPos - destPos).normalized * destCtrl.GetLineOffset());
                }
            }
            return subCanvasPosList;
        }

        /// <summary>
        /// Same scheme as the prefab version, using the simple-point set for membership and the
        /// template's offset for every point.
        /// </summary>
        private List<Vector2> CalcSolarSystemLinkInfoUnityPosListWithSimplePoints(
            List<KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>> solarSystemLineList)
        {
            List<Vector2> subCanvasPosList = new List<Vector2>();
            foreach (var item in solarSystemLineList)
            {
                Vector2 srcPos = GetPointAfterTranslationAndScaling(TransformSolarSystemPosToUnityPos(item.Key));
                Vector2 destPos = GetPointAfterTranslationAndScaling(TransformSolarSystemPosToUnityPos(item.Value));

                if (!m_drawingSolarSystemSimplePointSet.Contains(item.Key.Id))
                {
                    if (!NormalizeSolarSystemLinePosByDrawingRange(ref srcPos, ref destPos))
                    {
                        continue;
                    }
                    subCanvasPosList.Add(srcPos);
                    subCanvasPosList.Add(destPos + (srcPos - destPos).normalized * m_starfieldPointTempCtrl.GetLineOffset());
                }
                else if (!m_drawingSolarSystemSimplePointSet.Contains(item.Value.Id))
                {
                    if (!NormalizeSolarSystemLinePosByDrawingRange(ref srcPos, ref destPos))
                    {
                        continue;
                    }
                    subCanvasPosList.Add(srcPos + (destPos - srcPos).normalized * m_starfieldPointTempCtrl.GetLineOffset());
                    subCanvasPosList.Add(destPos);
                }
                else
                {
                    subCanvasPosList.Add(srcPos + (destPos - srcPos).normalized * m_starfieldPointTempCtrl.GetLineOffset());
                    subCanvasPosList.Add(destPos + (srcPos - destPos).normalized * m_starfieldPointTempCtrl.GetLineOffset());
                }
            }
            return subCanvasPosList;
        }

        /// <summary>
        /// Two colors per link, one per endpoint, matching the two points per link.
        /// </summary>
        private List<Color32> CalcSolarSystemLinkLineColors(
            List<KeyValuePair<GDBSolarSystemSimpleInfo, GDBSolarSystemSimpleInfo>> solarSystemLineList)
        {
            List<Color32> colorList = new List<Color32>();
            foreach (var item in solarSystemLineList)
            {
                var pair = GetLineColorPairByTwoSolarSystems(item.Key, item.Value);//得到渐变的颜色
                colorList.Add(pair.Key);
                colorList.Add(pair.Value);
            }

            return colorList;
        }

        /// <summary>
        /// Hides the root and skips drawing when there are no links. Otherwise width and alpha
        /// follow the scale.
        /// </summary>
        private void UpdateVectorLineForStarfieldLines(List<Vector2> linkLinePosList, List<Color32> linkLineColorList)
        {
            if (linkLinePosList.Count == 0)
            {
                m_starMapLineRoot.gameObject.SetActive(false);
                return;
            }

            if (!m_starMapLineRoot.gameObject.activeSelf)
            {
                m_starMapLineRoot.gameObject.SetActive(true);
            }

            float lineWidth = GetLineWidthByCurrScaleValue();//得到当前比例的线宽
            m_starMapLineRoot.GetComponent<CanvasGroup>().alpha = GetStarMapAlphaByCurrScaleValue();

            if (m_starfieldLines == null)
            {
                m_starfieldLines = new VectorLine("StarfieldLines", linkLinePosList, lineWidth, LineType.Discrete);
                m_starfieldLines.SetCanvas(m_canvas);
                m_starfieldLines.smoothColor = true;
                m_starfieldLines.SetSmoothColorsForDiscrete(linkLineColorList);
                m_starfieldLines.material = m_starMapLineMaterial;
                m_starfieldLines.rectTransform.SetParent(m_starMapLineRoot.transform, false);
                m_starfieldLines.rectTransform.localPosition = Vector3.zero;
                m_starfieldLines.drawDepth = 1;
            }
            else
            {
                m_starfieldLines.points2 = linkLinePosList;
                m_starfieldLines.SetSmoothColorsForDiscrete(linkLineColorList);
                m_starfieldLines.lineWidth = lineWidth;
            }

            m_starfieldLines.Draw();
        }

        /// <summary>
        /// Route links use the normal width times the configured ratio and a single route color set
        /// on every update.
        /// </summary>
        private void UpdateVectorLineForDetailNavigationLines(List<Vector2> linkLinePosList, List<Color32> linkLineColorList)
        {
            if (linkLinePosList.Count == 0)
            {
                m_starMapDetailNavigationLineRoot.gameObject.SetActive(false);
                return;
            }

            if (!m_starMapDetailNavigationLineRoot.gameObject.activeSelf)
            {
                m_starMapDetailNavigationLineRoot.gameObject.SetActive(true);
            }

            float lineWidth = GetLineWidthByCurrScaleValue(m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_detailNavigationLineWidthRatio);//得到当前比例的线宽
            m_starMapLineRoot.GetComponent<CanvasGroup>().alpha = GetStarMapAlphaByCurrScaleValue();

            if (m_starfieldDetailNavigationLine == null)
            {
                m_starfieldDetailNavigationLine = new VectorLine("DetailNavgationLines", linkLinePosList, lineWidth, LineType.Discrete);
                m_starfieldDetailNavigationLine.SetCanvas(m_canvas);
                m_starfieldDetailNavigationLine.material = m_starMapNavigationLineMaterial;
                m_starfieldDetailNavigationLine.rectTransform.SetParent(m_starMapDetailNavigationLineRoot.transform, false);
                m_starfieldDetailNavigationLine.rectTransform.localPosition = Vector3.zero;
                m_starfieldDetailNavigationLine.drawDepth = 1;
            }
            else
            {
                m_starfieldDetailNavigationLine.points2 = linkLinePosList;
                m_starfieldDetailNavigationLine.lineWidth = lineWidth;
            }
            m_starfieldDetailNavigationLine.SetColor(m_drawingConfig.m_starMapNavigationConfig.m_navigationLineColor);
            m_starfieldDetailNavigationLine.Draw();
        }

        /// <summary>
        /// Piecewise linear: the minimum width at or below the minimum scale, the maximum at or
        /// above the maximum, interpolated between. Example: band 2..6, width 1..3 and scale 5 give
        /// 1 + 2*0.75 = 2.5, then multiplied by the ratio. The band is clamped to the global scale
        /// range only after the end checks.
        /// </summary>
        private float GetLineWidthByCurrScaleValue(float ratio = 1.0f)//根据当前的比例得到线的宽度
        {
            float scaleMin = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_scaleValueForLineWidthMin;
            float scaleMax = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_scaleValueForLineWidthMax;
            if (m_currScale <= scaleMin)
            {
                return m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_lineWidthMin;
            }

            if (m_currScale >= scaleMax)
            {
                return m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_lineWidthMax;
            }

            if (scaleMin < m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue)
            {
                scaleMin = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue;
            }

            if (scaleMax > m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue)
            {
                scaleMax = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue;
            }

            float scaleRate = (m_currScale - scaleMin) / (scaleMax - scaleMin);
            float width = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_lineWidthMin + (m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_lineWidthMax - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_lineWidthMin) * scaleRate;
            width *= ratio;
            return width;
        }

        /// <summary>
        /// Draws the route as one continuous polyline in route order when zoomed out below the
        /// route threshold. It is hidden at or above that threshold or when there is no route. A
        /// non-empty id set means the list was non-null when Init stored it.
        /// </summary>
        private void UpdateSimpleNavigationLine()
        {
            if (m_currScale >= m_drawingConfig.m_starMapNavigationConfig.m_scaleValueForNavigationLineAlphaMin)
            {
                m_starMapNavigationLineRoot.SetActive(false);
                return;
            }

            if (m_navigationSSIdSet == null || m_navigationSSIdSet.Count == 0)
            {
                m_starMapNavigationLineRoot.SetActive(false);
                return;
            }
            
            m_starMapNavigationLineRoot.SetActive(true);
            List<Vector2> linkUnityPosList = new List<Vector2>();
            foreach (var item in m_navigationSolarSystemInfoList)
            {
                linkUnityPosList.Add(GetPointAfterTranslationAndScaling(TransformSolarSystemPosToUnityPos(item)));
            }

            float lineAlpha = GetNavigationLineAlphaByCurrScaleValue();
            m_starMapNavigationLineRoot.GetComponent<CanvasGroup>().alpha = lineAlpha;

            float lineWidth = m_drawingConfig.m_starMapNavigationConfig.m_navigationLineWidth;//得到导航线的线宽
            if (m_starfieldSimpleNavigationLine == null)
            {
                m_starfieldSimpleNavigationLine =
                    new VectorLine("NavigationLine", linkUnityPosList, lineWidth, LineType.Continuous);
                m_starfieldSimpleNavigationLine.SetCanvas(m_canvas);
                m_starfieldSimpleNavigationLine.material = m_starMapNavigationLineMaterial;
                m_starfieldSimpleNavigationLine.rectTransform.SetParent(m_starMapNavigationLineRoot.transform, false);
                m_starfieldSimpleNavigationLine.rectTransform.localPosition = Vector3.zero;
                m_starfieldSimpleNavigationLine.SetColor(m_drawingConfig.m_starMapNavigationConfig.m_navigationLineColor);
                m_starfieldSimpleNavigationLine.drawDepth = 1;
            }
            else
            {
                m_starfieldSimpleNavigationLine.points2 = linkUnityPosList;
                m_starfieldSimpleNavigationLine.material = m_starMapNavigationLineMaterial;
                m_starfieldSimpleNavigationLine.SetColor(m_drawingConfig.m_starMapNavigationConfig.m_navigationLineColor);
            }
            m_starfieldSimpleNavigationLine.Draw();
        }

        /// <summary>
        /// One continuous line per path index, and missing paths become empty lists. Lines beyond
        /// the current path count are emptied, and every pooled line is drawn, so emptied ones show
        /// nothing. Colors cycle through the config array: path 5 with 4 colors takes color 1.
        /// </summary>
        private void UpdateTradeShipTraceLine()
        {
            if (m_tradeShipTraces != null)
            {
                float lineWidth = m_drawingConfig.m_starMapNavigationConfig.m_navigationLineWidth;
                
                for (int j = 0; j < m_tradeShipTraces.Length; j++)
                {
                    List<Vector2> linkUnityPosList = new List<Vector2>();

                    if (m_tradeShipTraces[j] == null)
                    {
                        m_tradeShipTraces[j] = new List<GDBSolarSystemSimpleInfo>();
                    }

                    foreach (var item in m_tradeShipTraces[j])
                    {
                        linkUnityPosList.Add(GetPointAfterTranslationAndScaling(TransformSolarSystemPosToUnityPos(item)));
                    }
                    if (m_starfieldTradeShipsLine.Count > j)
                    {
                        m_starfieldTradeShipsLine[j].points2 = linkUnityPosList;
                    }
                    else
                    {
                        m_starfieldTradeShipsLine.Add(
                            new VectorLine(string.Format("TradeShipTrace_{0}", j), linkUnityPosList, lineWidth, LineType.Continuous));
                    }

                    // Canvas, material, parent and color are reapplied on every call, for new and
                    // reused lines alike.
                    m_starfieldTradeShipsLine[j].SetCanvas(m_canvas);
                    m_starfieldTradeShipsLine[j].material = m_starMapNavigationLineMaterial;
                    m_starfieldTradeShipsLine[j].rectTransform.SetParent(m_starMapTradeShipTraceRoot.transform, false);
                    m_starfieldTradeShipsLine[j].rectTransform.localPosition = Vector3.zero;
                    m_starfieldTradeShipsLine[j].SetColor(m_drawingConfig.m_starMapTradeShipPathColor[j % m_drawingConfig.m_starMapTradeShipPathColor.Length]);
                    m_starfieldTradeShipsLine[j].drawDepth = 1;
                }
            }

            for (var index = m_tradeShipTraces == null ? 0 : m_tradeShipTraces.Length; index < m_starfieldTradeShipsLine.Count; index++)
            {
                m_starfieldTradeShipsLine[index].points2.Clear();
            }

            foreach (var item in m_starfieldTradeShipsLine)
            {
                item.Draw();
            }
        }

        private Vector2 TransformSolarSystemPosToUnityPos(GDBSolarSystemSimpleInfo info)
        {
            return StarMapCommonData.TransformSolarSystemPosToUnityPos(info);
        }

        private Vector2 TransformSolarSystemPosToUnityPos(GDBSolarSystemInfo info)
        {
            return StarMapCommonData.TransformSolarSystemPosToUnityPos(info);
        }

        /// <summary>
        /// Same scheme as the line width: band 2..6, width 4..12 and scale 3 give 4 + 8*0.25 = 6.
        /// </summary>
        private float GetPointWidthByCurrScaleValue()//根据当前的比例得到各个点的直径
        {
            float scaleMin = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForPointWidthMin;
            float scaleMax = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForPointWidthMax;
            if (m_currScale <= scaleMin)
            {
                return m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_pointWidthMin;
            }

            if (m_currScale >= scaleMax)
            {
                return m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_pointWidthMax;
            }

            if (scaleMin < m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue)//不知道是否在合理的界限范围内，让它变成合理的
            {
                scaleMin = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue;
            }

            if (scaleMax > m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue)
            {
                scaleMax = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue;
            }

            float scaleRate = (m_currScale - scaleMin) / (scaleMax - scaleMin);//根据比例得到合乎全局定义的逻辑占比
            float width = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_pointWidthMin + (m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_pointWidthMax - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_pointWidthMin) * scaleRate;//得到对应的直径
            return width;
        }

        /// <summary>
        /// 0 at the alpha-min scale and 1 at the alpha-max scale, clamped. With 1 and 3, scale 2
        /// gives 0.5.
        /// </summary>
        private float GetStarMapAlphaByCurrScaleValue()//根据当前的比值计算显示的透明比例
        {
            float alpha = (m_currScale - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_scaleValueForStarMapAlphaMin) / (m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_scaleValueForStarMapAlphaMax - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_scaleValueForStarMapAlphaMin);//根据比例得到对应的透明度

            alpha = Mathf.Max(0, alpha);
            alpha = Mathf.Min(alpha, 1);
            
            return alpha;
        }

        /// <summary>
        /// Example: FadeOutEnd 5, FadeOutStart 10 and scale 7.5 give 0.5 before the caps are
        /// applied.
        /// </summary>
        private float GetStarMapPrefabAlphaByCurrScaleValue()//根据当前的比值计算sspoint显示的透明比例
        {
            float alpha = (m_currScale - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForSSPrefabFadeOutEnd) / (m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForSSPrefabFadeOutStart - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForSSPrefabFadeOutEnd);//根据比例得到对应的透明度

            alpha = Mathf.Max(0, alpha);
            alpha = Mathf.Min(alpha, m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_SSPrefabAlphaMax);
            alpha = Mathf.Min(alpha, GetStarMapAlphaByCurrScaleValue());
            return alpha;
        }

        /// <summary>
        /// Reverse ramp: 1 at FadeInEnd and 0 at FadeInStart. With 3 and 6, scale 4 gives 1 - 1/3,
        /// about 0.67.
        /// </summary>
        private float GetStarMapSimplePointAlphaByCurrScaleValue()//根据当前的比值计算sspoint显示的透明比例
        {
            float alpha = 1.0f - (m_currScale - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForSSPointFadeInEnd) / (m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForSSPointFadeInStart - m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForSSPointFadeInEnd);//根据比例得到对应的透明度

            alpha = Mathf.Max(0, alpha);
            alpha = Mathf.Min(alpha, m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_SSPointAlphaMax);
            alpha = Mathf.Min(alpha, GetStarMapAlphaByCurrScaleValue());
            return alpha;
        }

        /// <summary>
        /// 1 at the AlphaMax scale, falling to 0 at the AlphaMin scale. With 2 and 8, scale 5 gives
        /// 0.5.
        /// </summary>
        private float GetNavigationLineAlphaByCurrScaleValue()//根据当前的比值计算导航线显示的透明比例
        {
            float alpha = 1.0f - (m_currScale - m_drawingConfig.m_starMapNavigationConfig.m_scaleValueForNavigationLineAlphaMax) / (m_drawingConfig.m_starMapNavigationConfig.m_scaleValueForNavigationLineAlphaMin - m_drawingConfig.m_starMapNavigationConfig.m_scaleValueForNavigationLineAlphaMax);//根据比例得到对应的透明度
            alpha = Mathf.Max(0, alpha);
            alpha = Mathf.Min(alpha, 1);

            return alpha;
        }

        /// <summary>
        /// Ramps from the alpha maximum at the AlphaMax scale down to 0 at the AlphaMin scale,
        /// clamped to 0..1 and to the maximum. With maximum 0.6 and scales 2 and 10, scale 6 gives
        /// 0.6 - 0.5*0.6 = 0.3.
        /// </summary>
        private float GetStarfieldGuildColorAlphaByCurrScaleValue()//根据当前的比值计算星区底色显示的透明比例
        {
            float alpha = m_drawingConfig.m_starMapGuildColorConfig.m_starfieldGuildColorAlphaMax - (m_currScale - m_drawingConfig.m_starMapGuildColorConfig.m_scaleValueForStarfieldGuildColorAlphaMax) / (m_drawingConfig.m_starMapGuildColorConfig.m_scaleValueForStarfieldGuildColorAlphaMin - m_drawingConfig.m_starMapGuildColorConfig.m_scaleValueForStarfieldGuildColorAlphaMax) * m_drawingConfig.m_starMapGuildColorConfig.m_starfieldGuildColorAlphaMax;//根据比例得到对应的透明度
            alpha = Mathf.Max(0, alpha);
            alpha = Mathf.Min(alpha, 1);

            alpha = Mathf.Min(alpha, m_drawingConfig.m_starMapGuildColorConfig.m_starfieldGuildColorAlphaMax);
            
            return alpha;
        }

        /// <summary>
        /// Same ramp as the guild color, with the region block settings.
        /// </summary>
        private float GetStarfieldColorBlockAlphaByCurrScaleValue()//根据当前的比值计算恒星地图region色块显示的透明比例
        {
            float alpha = m_drawingConfig.m_starMapColorBlockConfig.m_starfieldColorBlockAlphaMax - (m_currScale - m_drawingConfig.m_starMapColorBlockConfig.m_scaleValueForStarfieldColorBlockAlphaMax) / (m_drawingConfig.m_starMapColorBlockConfig.m_scaleValueForStarfieldColorBlockAlphaMin - m_drawingConfig.m_starMapColorBlockConfig.m_scaleValueForStarfieldColorBlockAlphaMax) * m_drawingConfig.m_starMapColorBlockConfig.m_starfieldColorBlockAlphaMax;//根据比例得到对应的透明度
            
            alpha = Mathf.Max(0, alpha);
            alpha = Mathf.Min(alpha, 1);

            alpha = Mathf.Min(alpha, m_drawingConfig.m_starMapColorBlockConfig.m_starfieldColorBlockAlphaMax);
            return alpha;
        }

        /// <summary>
        /// Same ramp as the guild color, with the border line settings.
        /// </summary>
        private float GetStarfieldBorderLineAlphaByCurrScaleValue()//根据当前的比值计算恒星地图region边界线显示的透明比例
        {
            float alpha = m_drawingConfig.m_starMapBorderLineConfig.m_starfieldBorderLineAlphaMax - (m_currScale - m_drawingConfig.m_starMapBorderLineConfig.m_scaleValueForBorderLineAlphaMax) / (m_drawingConfig.m_starMapBorderLineConfig.m_scaleValueForBorderLineAlphaMin - m_drawingConfig.m_starMapBorderLineConfig.m_scaleValueForBorderLineAlphaMax) * m_drawingConfig.m_starMapBorderLineConfig.m_starfieldBorderLineAlphaMax;//根据比例得到对应的透明度

            alpha = Mathf.Max(0, alpha);
            alpha = Mathf.Min(alpha, 1);

            alpha = Mathf.Min(alpha, m_drawingConfig.m_starMapBorderLineConfig.m_starfieldBorderLineAlphaMax);
            return alpha;
        }

        /// <summary>
        /// Converts the region mesh to map space. Each vertex goes to world through the mesh
        /// object, then through the galaxy's translate, Y-rotation and uniform-scale matrix. Its
        /// X,Z is then multiplied by 0.1, the same space as system positions.
        /// </summary>
        private void InitStarfieldColorBlockInfo(GameObject meshObj)
        {
            GDBGalaxyInfo gdbGalaxyInfo = ConfigDataHelper.GDBDataLoader.GetGDBGalaxyInfo();
            Mesh sharedMesh = meshObj.GetComponent<MeshFilter>().sharedMesh;
            m_starfieldColorBlockMeshVerticalCanvasPosList = new Vector2[sharedMesh.vertices.Length];
            for (int i = 0; i < sharedMesh.vertices.Length; i++)
            {
                Vector3 pos = sharedMesh.vertices[i];
                pos = meshObj.transform.localToWorldMatrix.MultiplyPoint(pos);
                pos = Matrix4x4.TRS(new Vector3(gdbGalaxyInfo.ColorBlockLocationX, 0, gdbGalaxyInfo.ColorBlockLocationZ),//创建平移旋转缩放矩阵
                    Quaternion.AngleAxis(gdbGalaxyInfo.ColorBlockRotation, Vector3.up), 
                    Vector3.one * gdbGalaxyInfo.ColorBlockScale).MultiplyPoint(pos);//将顶点的值转换到可以变换的坐标中
                Vector2 pos2D = new Vector2(pos.x, pos.z);
                m_starfieldColorBlockMeshVerticalCanvasPosList[i] = pos2D * 0.1f;

            }
            // Triangles and colors are taken as returned by the mesh.
            m_starfieldColorBlockMeshTriangles = sharedMesh.triangles;
            m_starfieldColorBlockMeshColors = sharedMesh.colors;
        }

        /// <summary>
        /// Same conversion for the border mesh, also using the galaxy's color block placement.
        /// </summary>
        private void InitStarfieldBorderLineInfo(GameObject meshObj)
        {
            GDBGalaxyInfo gdbGalaxyInfo = ConfigDataHelper.GDBDataLoader.GetGDBGalaxyInfo();
            Mesh sharedMesh = meshObj.GetComponent<MeshFilter>().sharedMesh;
            m_starfieldBorderLineMeshVerticalCanvasPosList = new Vector2[sharedMesh.vertices.Length];
            for (int i = 0; i < sharedMesh.vertices.Length; i++)
            {
                Vector3 pos = sharedMesh.vertices[i];
                pos = meshObj.transform.localToWorldMatrix.MultiplyPoint(pos);
                pos = Matrix4x4.TRS(new Vector3(gdbGalaxyInfo.ColorBlockLocationX, 0, gdbGalaxyInfo.ColorBlockLocationZ),//创建平移旋转缩放矩阵
                    Quaternion.AngleAxis(gdbGalaxyInfo.ColorBlockRotation, Vector3.up),
                    Vector3.one * gdbGalaxyInfo.ColorBlockScale).MultiplyPoint(pos);//将顶点的值转换到可以变换的坐标中
                Vector2 pos2D = new Vector2(pos.x, pos.z);
                m_starfieldBorderLineMeshVerticalCanvasPosList[i] = pos2D * 0.1f;

            }
            m_starfieldBorderLineMeshTriangles = sharedMesh.triangles;
            m_starfieldBorderLineMeshColors = sharedMesh.colors;
        }

        /// <summary>
        /// Hands the converted arrays and the panel to the polygon controller, then applies the
        /// stored material.
        /// </summary>
        private void GenerateStarfieldColorBlockOnCanvas()
        {
            //绘制colorblock
            m_starfieldColorBlockCtrl.InitPolygonMeshInfo(m_panelTrans, m_starfieldColorBlockMeshVerticalCanvasPosList, m_starfieldColorBlockMeshTriangles, m_starfieldColorBlockMeshColors);
            m_starfieldColorBlockCtrl.material = m_starMapStarfieldColorBlockMaterial;
        }

        private void GenerateStarfieldBorderLineOnCanvas()
        {
            //绘制星区边界线
            m_starfieldColorBlockBorderLineCtrl.InitPolygonMeshInfo(m_panelTrans, m_starfieldBorderLineMeshVerticalCanvasPosList, m_starfieldBorderLineMeshTriangles, m_starfieldBorderLineMeshColors);
            m_starfieldColorBlockBorderLineCtrl.material = m_starMapStarfieldBorderLineMaterial;
        }

        /// <summary>
        /// Both ends share a color. Pairs with both systems on the route, adjacent or not, get the
        /// route color; all others get the normal line color.
        /// </summary>
        private KeyValuePair<Color, Color> GetLineColorPairByTwoSolarSystems(GDBSolarSystemSimpleInfo s1, GDBSolarSystemSimpleInfo s2)
        {
            if (m_navigationSSIdSet.Contains(s1.Id) && m_navigationSSIdSet.Contains(s2.Id))
            {
                return new KeyValuePair<Color, Color>(m_drawingConfig.m_starMapNavigationConfig.m_navigationLineColor, m_drawingConfig.m_starMapNavigationConfig.m_navigationLineColor);
            }

            return new KeyValuePair<Color, Color>(m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_starMapLineColor, m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingLineConfig.m_starMapLineColor);
        }

        /// <summary>
        /// Undirected check: (a,b) matches when a's set contains b or b's set contains a.
        /// </summary>
        private bool IsExistSameSolarSystemLinkInfoOnCache(int srcSolarSystemId, int destSolarSystemId)
        {
            HashSet<int> linkedSolarSystemSet;
            if (m_drawingSolarSystemLinkInfoDict.TryGetValue(srcSolarSystemId, out linkedSolarSystemSet))
            {
                if (linkedSolarSystemSet.Contains(destSolarSystemId))
                {
                    return true;
                }
            }

            if (m_drawingSolarSystemLinkInfoDict.TryGetValue(destSolarSystemId, out linkedSolarSystemSet))
            {
                if (linkedSolarSystemSet.Contains(srcSolarSystemId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clips a segment to the drawing AABB and returns false when there is no intersection.
        /// When one reported intersection equals an endpoint, meaning that end is inside, the other
        /// end is replaced by the other point. Example: src (0,0), dest (10,0) and a box edge at x
        /// 5 give dest (5,0). The comparisons are exact, and when none match the segment is kept
        /// unchanged.
        /// </summary>
        private bool NormalizeSolarSystemLinePosByDrawingRange(ref Vector2 pos1, ref Vector2 pos2)//裁剪到绘制区域内
        {
            Vector2D p1 = new Vector2D(pos1.x, pos1.y);
            Vector2D p2 = new Vector2D(pos2.x, pos2.y);

            Dest.Math.Segment2 segment2D = new Dest.Math.Segment2(p1, p2);
            Dest.Math.Segment2AAB2Intr segment2Aab2Intr;
            Dest.Math.Intersection.FindSegment2AAB2(ref segment2D, ref m_starMapDrawingAABB, out segment2Aab2Intr);
            if (segment2Aab2Intr.Quantity == 0)
            {
                return false;
            }

            if (segment2Aab2Intr.Point0 == p1)
            {
                pos2.x = (float)segment2Aab2Intr.Point1.x;
                pos2.y = (float)segment2Aab2Intr.Point1.y;
            }
            else if (segment2Aab2Intr.Point0 == p2)
            {
                pos1.x = (float)segment2Aab2Intr.Point1.x;
                pos1.y = (float)segment2Aab2Intr.Point1.y;
            }
            else if (segment2Aab2Intr.Point1 == p1)
            {
                pos2.x = (float)segment2Aab2Intr.Point0.x;
                pos2.y = (float)segment2Aab2Intr.Point0.y;
            }
            else if (segment2Aab2Intr.Point1 == p2)
            {
                pos1.x = (float)segment2Aab2Intr.Point0.x;
                pos1.y = (float)segment2Aab2Intr.Point0.y;
            }

            return true;
        }

        /// <summary>
        /// Prefabs show above FadeOutEnd; simple points show between the global alpha-min scale and
        /// FadeInStart.
        /// </summary>
        private bool IsNeedDrawingSSPrefabPoint()
        {
            return m_currScale > m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForSSPrefabFadeOutEnd;
        }

        private bool IsNeedDrawingSSSimplePoint()
        {
            return m_currScale < m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingPointConfig.m_scaleValueForSSPointFadeInStart && m_currScale > m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_scaleValueForStarMapAlphaMin;
        }

        /// <summary>
        /// Raised from the collection step when the ignore flag is down; see
        /// SetStarfieldNeedRedraw.
        /// </summary>
        public event Action EventOnDrawingSolarSystemListChanged;

        /// <summary>
        /// Starts true, so collections run before any reporting request stay silent.
        /// </summary>
        private bool m_isIgnoreDrawingSolarSystemListChanged = true;

        private void OnSSPointButtonClick(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            if (EventOnSolarSystemNodeClick != null)
            {
                EventOnSolarSystemNodeClick(solarSystemInfo);
            }
        }
        private void OnSSPoint3DTouch(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            if (EventOnSolarSystemNode3DTouch != null)
            {
                EventOnSolarSystemNode3DTouch(solarSystemInfo);
            }
        }

        /// <summary>
        /// Finds only systems drawn as prefabs in the last prefab pass; otherwise returns null.
        /// </summary>
        public RectTransform GetTransformById(int id)
        {
            StarMapForStarfieldSSPointUIController value;
            if (m_drawingSolarSystemPointDict.TryGetValue(id, out value))
            {
                return value.transform as RectTransform;
            }

            return null;
        }

        public StarMapForStarfieldSSPointUIController GetSolarSystemPointPrefabById(int solarSystemId)
        {
            StarMapForStarfieldSSPointUIController value;
            if (m_drawingSolarSystemPointDict.TryGetValue(solarSystemId, out value))
            {
                return value;
            }

            return null;
        }

        /// <summary>
        /// Only reports gestures; listeners decide how to apply them, for example through DoScale
        /// and DoSlipping. DeltaScale is a factor, so 1.05 becomes 0.05. A scale change beyond
        /// 0.0001 takes precedence, and that frame's pan is not reported.
        /// </summary>
        private void OnScreenTransformGestureTransformed(object sender, EventArgs e)
        {
            float deltaScale = m_transformGesture.DeltaScale - 1;

            if (Mathf.Abs(deltaScale) > 0.0001f)
            {
                if (EventOnTransformGestureScale != null)
                {
                    EventOnTransformGestureScale(deltaScale);
                }
            }
            else
            {
                Vector3 deltaPos = m_transformGesture.DeltaPosition;

                if (deltaPos != Vector3.zero)
                {
                    if (EventOnTransformGestureSlipping != null)
                    {
                        EventOnTransformGestureSlipping(deltaPos.x, deltaPos.y);
                    }
                }
            }
        }

        private void OnEmptyPosClick(UIControllerBase ctrl)
        {
            if (EventOnEmptyAreaClick != null)
            {
                EventOnEmptyAreaClick();
            }
        }
        
        private void OnSSNodePopMenu_DetailInfoButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSSNodePopMenu_DetailInfoButtonClick != null)
            {
                EventOnSSNodePopMenu_DetailInfoButtonClick(m_SSNodePopMenuCtrl.GetSolarSystemId());
            }
        }

        private void OnSSNodePopMenu_JumpButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSSNodePopMenu_JumpButtonClick != null)
            {
                EventOnSSNodePopMenu_JumpButtonClick(m_SSNodePopMenuCtrl.GetSolarSystemId());
            }
        }

        private void OnSSNodePopMenu_EnterStarMapForSSButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSSNodePopMenu_EnterStarMapForSSButtonClick != null)
            {
                EventOnSSNodePopMenu_EnterStarMapForSSButtonClick(m_SSNodePopMenuCtrl.GetSolarSystemId());
            }
        }

        /// <summary>
        /// Passes the current tunnel id, the popup's selected tunnel and the popup's system.
        /// </summary>
        private void OnSSNodePopMenu_TunnelJumpButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSSNodePopMenu_TunnelJumpButtonClick != null)
            {
                EventOnSSNodePopMenu_TunnelJumpButtonClick(m_tunnelId, m_SSNodePopMenuCtrl.m_selectedTunnelId, m_SSNodePopMenuCtrl.GetSolarSystemId());
            }
        }
        private void OnSSNodePopMenu_BaseRedeployButton(UIControllerBase ctrl)
        {
            if (EventOnSSNodePopMenu_BaseRedeployButtonClick != null)
            {
                EventOnSSNodePopMenu_BaseRedeployButtonClick(m_SSNodePopMenuCtrl.GetSolarSystemId());
            }
        }
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }


        public event Action<GDBSolarSystemSimpleInfo> EventOnSolarSystemNodeClick;
        public event Action<GDBSolarSystemSimpleInfo> EventOnSolarSystemNode3DTouch;
        public event Action EventOnEmptyAreaClick;
        public event Action<int> EventOnSSNodePopMenu_DetailInfoButtonClick;
        public event Action<int> EventOnSSNodePopMenu_JumpButtonClick;
        public event Action<int> EventOnSSNodePopMenu_EnterStarMapForSSButtonClick;
        public event Action<ulong, ulong, int> EventOnSSNodePopMenu_TunnelJumpButtonClick;
        public event Action<int> EventOnSSNodePopMenu_BaseRedeployButtonClick;
        public event Action<float> EventOnTransformGestureScale;
        public event Action<float, float> EventOnTransformGestureSlipping;
        public event Action EventOnCloseButtonClick;

        /// <summary>
        /// Stored for SetJumpPanel. The range is compared against raw GLocation distances, without
        /// the 0.1 factor.
        /// </summary>
        public void SetCurrentTunnel(ulong tunnelId, float enableRange = 0.0f, GDBSolarSystemSimpleInfo centerSolar = null)
        {
            m_tunnelId = tunnelId;
            m_tunnelCenterSolar = centerSolar;
            m_tunnelRange = enableRange;
        }

        /// <summary>
        /// Decides whether the popup's jump panel shows for a system, based on m_showTunnelType.
        /// Mode 0 never shows it. Mode 1 shows it when the system is in range of the tunnel center,
        /// is not the center, and has at least one tunnel entry. Mode 2 shows it whenever the
        /// system is in range, even with no entries. In range with a null list, m_tunnelList is
        /// left as it was.
        /// </summary>
        public void SetJumpPanel(GDBSolarSystemSimpleInfo currentSolarSystem, List<GuildTeleportTunnelEffectInfoClient> tunnelList = null)
        {
            var ctrl = m_SSNodePopMenuCtrl;
            var visibility = false;
            switch (m_showTunnelType)
            {
                case 0:
                    m_tunnelList.Clear();
                    break;

                case 1:
                    // A squared distance avoids a root: dx 30 and dz 40 give 2500, inside a range
                    // of 50.
                    if (m_tunnelCenterSolar != null && m_tunnelCenterSolar.Id == currentSolarSystem.Id)
                    {
                        m_tunnelList.Clear();
                    }
                    else if (m_tunnelCenterSolar != null &&
                             (Mathf.Pow(currentSolarSystem.GLocationX - m_tunnelCenterSolar.GLocationX, 2) +
                              Mathf.Pow(currentSolarSystem.GLocationZ - m_tunnelCenterSolar.GLocationZ, 2)) <=
                             m_tunnelRange * m_tunnelRange)
                    {
                        if (tunnelList != null)
                        {
                            m_tunnelList.Clear();
                            m_tunnelList.AddRange(
                                tunnelList.FindAll(
                                    info => { return info.m_solarSystemId == currentSolarSystem.Id; }));
                        }

                        visibility = m_tunnelList.Count > 0;
                    }
                    else
                    {
                        m_tunnelList.Clear();
                    }
                    break;
                case 2:
                    if (m_tunnelCenterSolar != null && m_tunnelCenterSolar.Id == currentSolarSystem.Id)
                    {
                        m_tunnelList.Clear();
                    }
                    else if (m_tunnelCenterSolar != null &&
                             (Mathf.Pow(currentSolarSystem.GLocationX - m_tunnelCenterSolar.GLocationX, 2) +
                              Mathf.Pow(currentSolarSystem.GLocationZ - m_tunnelCenterSolar.GLocationZ, 2)) <=
                             m_tunnelRange * m_tunnelRange)
                    {
                        if (tunnelList != null)
                        {
                            m_tunnelList.Clear();
                            m_tunnelList.AddRange(
                                tunnelList.FindAll(
                                    info => { return info.m_solarSystemId == currentSolarSystem.Id; }));
                        }

                        visibility = true;
                    }
                    else
                    {
                        m_tunnelList.Clear();
                    }
                    break;
            }

            ctrl.m_jumpPanel.SetActive(visibility);
            if (visibility)
            {
                // Mode 2 is passed to the popup as a flag.
                ctrl.SetJumpTarget(m_tunnelList, m_showTunnelType == 2);
            }

            return;
        }

        /// <summary>
        /// Places the popup at the system's transformed point, used as a world position. It fills
        /// the popup for the current brush and returns its show process.
        /// </summary>
        public UIProcess ShowSSNodeClickPopMenu(int solarSystemId, Dictionary<string, UnityEngine.Object> resDict, bool immediateShow = false)
        {
            //计算并设置popmenu的位置为当前坐标
            Vector2 solarSytsemPos = TransformSolarSystemPosToUnityPos(ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId));
            Vector2 localPos = GetPointAfterTranslationAndScaling(solarSytsemPos);
            m_SSNodePopMenuCtrl.transform.position = new Vector3(localPos.x, localPos.y, 0);

            m_SSNodePopMenuCtrl.SetSolarSystemInfo(solarSystemId);
            m_SSNodePopMenuCtrl.SetUIInfoByBrushType(m_brushType, resDict);
            m_SSNodePopMenuCtrl.SetSolarSystemJumpDistanceText(solarSystemId);
            return m_SSNodePopMenuCtrl.CreatePopupWndWindowProcess(true, immediateShow, true, UIProcess.ProcessExecMode.Parallel);
        }

        public UIProcess HideSSNodeClickPopMenu(bool immediateHide = false)
        {
            return m_SSNodePopMenuCtrl.CreatePopupWndWindowProcess(false, immediateHide, true, UIProcess.ProcessExecMode.Parallel);
        }

        public bool IsSSNodeClickPopMenuEnable()
        {
            return m_SSNodePopMenuCtrl.gameObject.activeSelf;
        }

        public RectTransform GetPopupSolarSystemInfoWndEnterStarMapButtonTrans()
        {
            return m_SSNodePopMenuCtrl.m_enterStarMapForSSButton.transform as RectTransform;
        }

        public RectTransform GetPopupSolarSystemInfoWndJumpButtonTrans()
        {
            return m_SSNodePopMenuCtrl.m_jumpButton.transform as RectTransform;
        }

        /// <summary>
        /// Treated as finished when the jump button is active and its canvas group alpha is within
        /// 0.0001 of 1.
        /// </summary>
        public bool CheckPopupSolarSystemInfoShowFinished()
        {
            CanvasGroup jumpButtonCanvasGroup = m_SSNodePopMenuCtrl.m_jumpButton.transform.GetComponent<CanvasGroup>();
            return jumpButtonCanvasGroup.gameObject.activeInHierarchy && Mathf.Abs(1f - jumpButtonCanvasGroup.alpha) < 0.0001f;
        }

        /// <summary>
        /// Keeps the open popup over its system after pans and zooms by converting the point into
        /// m_wndRootTrans local space.
        /// </summary>
        private void UpdateSSNodeClickPopMenuPos()
        {
            if (m_SSNodePopMenuCtrl.gameObject.activeSelf)
            {
                Vector2 solarSytsemPos = TransformSolarSystemPosToUnityPos(ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(m_SSNodePopMenuCtrl.GetSolarSystemId()));
                Vector2 localPos = GetPointAfterTranslationAndScaling(solarSytsemPos);

                Vector3 wndRootLocalPos = m_wndRootTrans.InverseTransformPoint(localPos);
                wndRootLocalPos.z = 0;
                m_SSNodePopMenuCtrl.transform.localPosition = wndRootLocalPos;
            }
        }

        /// <summary>
        /// Adds rather than multiplies: scale 10 with 2 gives 12, which is then clamped to the
        /// global range.
        /// </summary>
        public void DoScale(float scale)
        {
            m_currScale += scale;
            if (m_currScale > m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue)
            {
                m_currScale = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_maxScaleValue;
            }
            else if (m_currScale < m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue)
            {
                m_currScale = m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_minScaleValue;
            }

            SetStarfieldNeedRedraw4Input();
        }

        /// <summary>
        /// Converts a screen drag into map space. The offsets are divided by the scale and negated,
        /// so a drag of 14 to the right at scale 7 moves the center 2 to the left and the content
        /// follows the drag. The center is then clamped to the bounds of all systems.
        /// </summary>
        public void DoSlipping(float offsetX, float offsetY)
        {
            m_currCenterPos += new Vector2(-offsetX, -offsetY) / m_currScale;
            m_currCenterPos.x = Mathf.Max(m_currCenterPos.x, m_starfieldDrawingLeftBottomPos.x);
            m_currCenterPos.y = Mathf.Max(m_currCenterPos.y, m_starfieldDrawingLeftBottomPos.y);
            m_currCenterPos.x = Mathf.Min(m_currCenterPos.x, m_starfieldDrawingRightTopPos.x);
            m_currCenterPos.y = Mathf.Min(m_currCenterPos.y, m_starfieldDrawingRightTopPos.y);

            SetStarfieldNeedRedraw4Input();
        }

        /// <summary>
        /// Set during binding. Wheel zoom is skipped while it reports open.
        /// </summary>
        public StarMapForStarfieldSearchUIController m_searchFieldUICtr;

        /// <summary>
        /// Jump panel mode, 0, 1 or 2, read by SetJumpPanel and passed to each point prefab's
        /// tunnel state.
        /// </summary>
        public int m_showTunnelType = 0;
        private GDBSolarSystemSimpleInfo m_tunnelCenterSolar = null;
        private float m_tunnelRange = 0;
        private ulong m_tunnelId = 0;
        private readonly List<GuildTeleportTunnelEffectInfoClient> m_tunnelList = new List<GuildTeleportTunnelEffectInfoClient>();

        /// <summary>
        /// One path per trade target, built by SetTrace. Null means no paths.
        /// </summary>
        private List<GDBSolarSystemSimpleInfo>[] m_tradeShipTraces;
    }
}
