/*
 * Sets up the solar system screen task before it starts. The layer and controller descriptions
 * tell the base task which prefab to load and which controller type to attach to it. The
 * constructor then creates the lists, maps and caches that the other parts of the class fill.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        /// <summary>
        /// The target lists, their id maps and caches are built once per task and only cleared
        /// and refilled afterwards. No hint runs at start (Max).
        /// </summary>
        public SolarSystemUITask(string name)
            : base(name)
        {
            // One UI layer; the panel controllers under it are found by SolarSystemUIController.
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    // This layer name is the key that the controller description attaches to at
                    // m_attachLayerName, so the two strings must stay identical.
                    m_layerName = "SolarSystemUILayer",
                    m_layerResPath = SolarSystemUIPrefabAssetPath,
                    m_isUILayer = true
                }
            };
            // The controller type is named by a string holding the assembly and full type name, so
            // renaming or moving SolarSystemUIController breaks the binding without any compile
            // error.
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "SolarSystemUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemUIController"),
                    m_ctrlName = "SolarSystemUIController"
                }
            };
            m_funcStateDisplayInfo = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
            m_exceptionPlayerList = new List<uint>();
            // Every filter group is shown until the player turns one off.
            m_currFilterList = new List<TargetFilterType>();
            // Enum.GetValues yields every declared filter; because None is skipped, a newly added
            // filter type starts out shown without changing this loop.
            foreach (TargetFilterType filterType in System.Enum.GetValues(typeof(TargetFilterType)))
            {
                if (filterType != TargetFilterType.None)
                {
                    m_currFilterList.Add(filterType);
                }
            }
            // Each of the three target list tabs gets a shown list, a cache list and an id map.
            // Buildings and drop boxes are keyed by string ids, and the other two tabs by uint
            // ids.
            m_noFriendlyList = new List<TargetItemUIInfo>();
            m_noFriendlyListCache = new List<TargetItemUIInfo>();
            m_noFriendlyTargetId2UIInfoDict = new Dictionary<uint, TargetItemUIInfo>();
            m_friendlyList = new List<TargetItemUIInfo>();
            m_friendlyListCache = new List<TargetItemUIInfo>();
            m_friendlyTargetId2UIInfoDict = new Dictionary<uint, TargetItemUIInfo>();
            m_buildingAndDropBoxList = new List<TargetItemUIInfo>();
            m_buildingAndDropBoxListCache = new List<TargetItemUIInfo>();
            m_buildingAndDropBoxId2UIInfoDict = new Dictionary<string, TargetItemUIInfo>();
            // This map is keyed by the group info objects themselves, so lookups rely on how
            // WeaponEquipGroupItemUIInfo defines equality.
            m_isHighSlotWeaponLaunchableDict = new Dictionary<WeaponEquipGroupItemUIInfo, bool>();
            m_normalWeaponEquipInfoList = new List<WeaponEquipGroupItemUIInfo>();
            m_tacticalEquipData = new TacticalEquiData();
            m_currUIManipulationType = SolarSystemUIManipulationType.Max;
            m_currAutoSwitchTargetListEventFlag = TargetListTabInfluenceEvent.Max;
        }
    }
}
