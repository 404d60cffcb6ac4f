/*
 * Hands out pooled right-side popup menu items, one kind per template child bound below, each
 * paired with its own UI controller type. Once field binding completes, the pool is built. Every
 * Get method then pulls an instance by its template's name, attaches controllers on first use,
 * registers the item's events and returns the controller. Callers give finished items back through
 * ReturnObjectToPool, so one pooled object can pass through many Get calls and has its events
 * registered on each of them.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;

using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using MarchingBytes;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RightPopupMenuItemProviderController : UIControllerBase
    {
        /// <summary>
        /// Template children: only each object's name is read, as the key passed to the pool, so
        /// renaming one of these children changes which pool entry its Get method asks for.
        /// </summary>
        [AutoBind("./QuestItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_questMenuItemObj;

        [AutoBind("./QuestSignalItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_questSignalItemObj;
        
        [AutoBind("./DelegateSignalItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_delegateSignalItemObj;

        [AutoBind("./PvpSignalItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_pvpSignalItemObj;
        
        [AutoBind("./PvpSignalItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_pvpSignalItemRootObj;

        [AutoBind("./SpaceSignalItem",AutoBindAttribute.InitState.NotInit,false)]
        public GameObject m_spaceSignalItemObj;

        [AutoBind("./PlanetItem",AutoBindAttribute.InitState.NotInit,false)] 
        public GameObject m_planetItemObj;

        [AutoBind("./StarItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_starItemObj;
        
        [AutoBind("./SpaceStationItem",AutoBindAttribute.InitState.NotInit,false)] 
        public GameObject m_spaceStationItemObj;
        
        [AutoBind("./StarGateItem",AutoBindAttribute.InitState.NotInit,false)] 
        public GameObject m_stargateItemObj;
        
        [AutoBind("./WormholeItem",AutoBindAttribute.InitState.NotInit,false)] 
        public GameObject m_wormholeItemObj;
        
        [AutoBind("./InfectItem",AutoBindAttribute.InitState.NotInit,false)] 
        public GameObject m_infectItemObj;
        
        [AutoBind("./UnknownWormholeItem",AutoBindAttribute.InitState.NotInit,false)] 
        public GameObject m_unknownWormholeItemObj;

        [AutoBind("./RescuelItem", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_rescueItemObj;

        [AutoBind("./GuildSentrySignalItem",AutoBindAttribute.InitState.NotInit,false)]
        public GameObject m_guildSentrySignalItemObj;
            
        /// <summary>
        /// Pool holding every item instance; InitEasyPool fills it with CreatePools, so no Get
        /// method can be served before field binding has completed.
        /// </summary>
        [AutoBind("./PoolParent", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_easyPool;


        protected override void OnBindFiledsCompleted()
        {
            // The base handler runs before the pool is built, so CreatePools is only reached once
            // the bound fields are in place.
            base.OnBindFiledsCompleted();
            InitEasyPool();
        }

        /// <summary>
        /// Gives an item obtained from one of the Get methods back, so later Get calls of the same
        /// kind can reuse it.
        /// </summary>
        public void ReturnObjectToPool(GameObject go)
        {
            m_easyPool.ReturnObjectToPool(go, true);
        }

        private void InitEasyPool()
        {
            m_easyPool.CreatePools();
        }

        /// <summary>
        /// Every Get method follows this path. It takes an instance from the pool and looks for the
        /// typed controller. If the object has none yet, it creates all of the object's prefab
        /// controllers and looks again. A fresh instance works only because of that second lookup.
        /// A reused instance already carries the controller and skips creation.
        /// </summary>
        public QuestMenuItemUIController GetQuestItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_questMenuItemObj.name);
            var ctrl = itemObj.GetComponent<QuestMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<QuestMenuItemUIController>();
            }
            // Events are registered on every fetch, not only when the controller is created, so
            // each fetch, new or reused, leaves the item with its events registered.
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        public QuestSignalMenuItemUIController GetQuestSignalItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_questSignalItemObj.name);
            var ctrl = itemObj.GetComponent<QuestSignalMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<QuestSignalMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        public DelegateSignalMenuItemUIController GetDelegateSignalItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_delegateSignalItemObj.name);
            var ctrl = itemObj.GetComponent<DelegateSignalMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<DelegateSignalMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }

        public PvpSignalMenuItemUIController GetPvpSignalItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_pvpSignalItemObj.name);
            var ctrl = itemObj.GetComponent<PvpSignalMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<PvpSignalMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        /// <summary>
        /// Root container for PvP signal items, pooled and prepared the same way as the single
        /// items.
        /// </summary>
        public PvpSignalMenuItemRootUIController GetPvpSignalItemRoot()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_pvpSignalItemRootObj.name);
            var ctrl = itemObj.GetComponent<PvpSignalMenuItemRootUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<PvpSignalMenuItemRootUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        public SpaceSignalMenuItemUIController GetSpaceSignalItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_spaceSignalItemObj.name);
            var ctrl = itemObj.GetComponent<SpaceSignalMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<SpaceSignalMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        /// <summary>
        /// The planet template is keyed by m_planetItemObj's name even though the controller type
        /// says celestial planet.
        /// </summary>
        public CelestialPlanetMenuItemUIController GetCelestialPlanetItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_planetItemObj.name);
            var ctrl = itemObj.GetComponent<CelestialPlanetMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<CelestialPlanetMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        /// <summary>
        /// Keyed by m_starItemObj's name, the same way as the planet item.
        /// </summary>
        public CelestialStarMenuItemUIController GetCelestialStarItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_starItemObj.name);
            var ctrl = itemObj.GetComponent<CelestialStarMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<CelestialStarMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        public SpaceStationMenuItemUIController GetSpaceStationItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_spaceStationItemObj.name);
            var ctrl = itemObj.GetComponent<SpaceStationMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<SpaceStationMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        public StargateMenuItemUIController GetStargateItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_stargateItemObj.name);
            var ctrl = itemObj.GetComponent<StargateMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<StargateMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        public WormholeMenuItemUIController GetWormholeItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_wormholeItemObj.name);
            var ctrl = itemObj.GetComponent<WormholeMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<WormholeMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        public UnknownWormholeMenuItemUIController GetUnknownWormholeItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_unknownWormholeItemObj.name);
            var ctrl = itemObj.GetComponent<UnknownWormholeMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<UnknownWormholeMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        
        public InfectMenuItemUIController GetInfectItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_infectItemObj.name);
            var ctrl = itemObj.GetComponent<InfectMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<InfectMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
        public RescueMenuItemUIController GetRescueItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_rescueItemObj.name);
            var ctrl = itemObj.GetComponent<RescueMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<RescueMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }

        /// <summary>
        /// Guild sentry signal items, fetched and prepared on the same path as GetQuestItem.
        /// </summary>
        public GuildSentrySignalMenuItemUIController GetGuildSentrySignalItem()
        {
            var itemObj = m_easyPool.GetObjectFromPool(m_guildSentrySignalItemObj.name);
            var ctrl = itemObj.GetComponent<GuildSentrySignalMenuItemUIController>();
            if (ctrl == null)
            {
                PrefabControllerCreater.CreateAllControllers(itemObj);
                ctrl = itemObj.GetComponent<GuildSentrySignalMenuItemUIController>();
            }
            ctrl.RegistAllEvent();
            return ctrl;
        }
    }
}
