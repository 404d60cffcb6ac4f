/*
 * Runs the client-side view of one solar system. Each Create method builds a client object,
 * registers it by id in one shared map, and pairs it with a simulation object of the same id added
 * to a SimSolarSystem. Initlize must run first: it builds the simulation, then the star, the
 * planets with their larger moons, and the planet-like buildings from configuration. Each Tick
 * advances the simulation, then the space process container, then every registered object by the
 * elapsed time. Only at the end of a Tick are queued objects dropped from both the simulation and
 * the map. The class also acts as the space and process context that logic code queries for time,
 * randomness, configuration and objects by id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.SimSolarSystemNs;
using EllaLio.ToolUtil;
using Dest.Math;

namespace EllaLio.ProjectX.ClientSolarSystemNs {
    // 客户端星系，整个太阳系的入口
    public class ClientSolarSystem : IClientSolarSytemSpaceContext, ILBSpaceContext, ILBSpaceProcessContainer {
        /// <summary>
        /// Only allocates containers; nothing is usable until Initlize sets the simulation,
        /// configuration and tick delegate. The same 1048576 given to the id factory and map is
        /// later handed to the simulation in Initlize.
        /// </summary>
        public ClientSolarSystem() {
            m_rand = new Random();
            m_spaceProcessContainer = new LBSpaceProcessContainerClient();
            // In this class the factory supplies ids only for the star, planets, moons and
            // planet-like buildings made from configuration. Every other Create method takes its
            // id from the caller, and all ids land in the same map.
            m_idFactory = new MapObjInstanceIdFactory(1048576);
            m_objId2ClientSpaceObjMap = new ObjId2ObjMap(1048576, true);
            m_needRemoveObjectSet = new HashSet<ClientSpaceObject>();

            m_planetList = new List<ClientPlanet>();
            m_planetLikeBuildingList = new List<ClientPlanetLikeBuilding>();
        }

        /// <summary>
        /// Returns false if the simulation fails to initialize or any configured body fails to be
        /// created; bodies made before the failure stay registered. currSolarSystemTime seeds
        /// m_currTime, so the first Tick's delta is measured from it. A second call would append
        /// the bodies to the lists again.
        /// </summary>
        public bool Initlize(GDBSolarSystemInfo confDataInfo,uint currSolarSystemTime, IConfigDataLoader configDataLoader,
            ILBPlayerContextClient playerCtx) {
            // Caching the method as a delegate once lets Tick pass the same instance to Foreach
            // every frame instead of creating a new delegate on each call.
            m_tickSingleObjectAction = TickSingleObject;

            ConfInfo = confDataInfo;
            m_lbPlayerCtx = playerCtx;
            // The as cast yields null when the team is not a LogicBlockTeamClient;
            // GetPlayerTeamIdByGameUserId reads this field.
            m_lbTeamClient = m_lbPlayerCtx.GetLBTeam() as LogicBlockTeamClient;
            m_currTime = currSolarSystemTime;
            m_configDataLoader = configDataLoader;
            m_simSolarSystem = new SimSolarSystem();
            // The simulation starts with ClientSimFrameSize (20) as its frame size, and Tick
            // resets it every frame through SetTickFrameSize.
            var ret = m_simSolarSystem.Initlize(confDataInfo, 1048576, ClientSimFrameSize,
                currSolarSystemTime, true);
            if (!ret) {
                return false;
            }

            // Bodies are built only after the simulation exists, because each Create method adds
            // its simulation object to it.
            ret = InitlizeSolarSystemByConfData(confDataInfo);
            if (!ret) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the star first, then each planet with its moons, then each planet-like building,
        /// so ids from m_idFactory follow that order. It stops at the first null and returns false.
        /// Stations and gates are not built here; CreateSpaceStation and CreateStarGate make them
        /// with caller-supplied ids.
        /// </summary>
        private bool InitlizeSolarSystemByConfData(GDBSolarSystemInfo confDataInfo) {
            // 创建Star（ClientStar star）
            m_star = CreateStar(confDataInfo.Star);
            if (m_star == null) {
                return false;
            }

            foreach (var plantInfo in confDataInfo.Planets) {
                var clientPlanet = CreatePlanet(plantInfo);
                if (clientPlanet == null) {
                    return false;
                }

                m_planetList.Add(clientPlanet);
            }

            foreach (var building in confDataInfo.PlanetLikeBuildings) {
                var clientBuilding = CreatePlanetLikeBuilding(building);
                if (clientBuilding == null) {
                    return false;
                }

                m_planetLikeBuildingList.Add(clientBuilding);
            }

            return true;
        }

        // 根据ObjId获取GameClientSpaceObject
        public T GetObjectByObjId<T>(uint id) where T : ClientSpaceObject {
            // Lookups go through the id map, which TickRemove unregisters from; m_planetList and
            // m_planetLikeBuildingList are not touched by removal.
            return m_objId2ClientSpaceObjMap.GetObjectById<T>(id);
        }

        // 从太阳系移除
        public void RemoveObjectOnTickEnd(ClientSpaceObject obj) {
            // The object is told right away through PrepareRemoveFromSolarSystem, but it leaves
            // the map and the simulation only in TickRemove, after every object has ticked. That
            // lets an object queue itself while the map is being iterated. The set keeps one entry
            // per object, but PrepareRemoveFromSolarSystem runs again on every call.
            obj.PrepareRemoveFromSolarSystem();
            m_needRemoveObjectSet.Add(obj);
        }

        public GDBStargateInfo GetGDBStarGateByGDBConfId(int gdbConfId) {
            return GetStarGateById(gdbConfId);
        }

        public void RemoveObjectOnTickEnd(uint objId) {
            // An id with no ClientSpaceObject in the map is ignored.
            var obj = m_objId2ClientSpaceObjMap.GetObjectById<ClientSpaceObject>(objId);
            if (obj != null) {
                RemoveObjectOnTickEnd(obj);
            }
        }

        // Tick跳动
        public void Tick(uint currTime) {
            // Order matters: the simulation first, then processes, then every registered object
            // with the new delta, and removals last. Objects queued during this frame are dropped
            // only after all of them have ticked. Example: previous time 1000 and currTime 1016
            // give a delta of 16, a sim frame size of 20, and Tick(16) on each object.
            m_lastTickTime = m_currTime;
            m_currTime = currTime;
            m_tickDalte = m_currTime - m_lastTickTime;

            m_simSolarSystem.SetTickFrameSize(CalcSimTickFrameSize(m_tickDalte));
            m_simSolarSystem.Tick(m_currTime);
            m_spaceProcessContainer.Tick(currTime);

            // 这里只有必要更新ClientSpaceObject都可以参加，使用一个容器来管理
            m_objId2ClientSpaceObjMap.Foreach<ClientSpaceObject>(m_tickSingleObjectAction);

            TickRemove();
        }

        /// <summary>
        /// Appends to resList without clearing it, and adds nothing while ConfInfo is unset. It
        /// reads the global ConfigDataHelper.ConfigDataLoader, not m_configDataLoader. Entries
        /// whose config is missing or whose ArtResource is empty are skipped.
        /// </summary>
        public void CollectResPathForReserve(List<string> resList) {
            if (ConfInfo == null) {
                return;
            }

            foreach (var spaceStation in ConfInfo.SpaceStations) {
                var spaceStationResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceStationResInfo(spaceStation.ResId);
                if (spaceStationResInfo == null || string.IsNullOrEmpty(spaceStationResInfo.ArtResource)) {
                    continue;
                }

                // Stations and gates share the same scene root, from which CommonLogicUtil builds
                // each full path.
                resList.Add(CommonLogicUtil.GetSpaceStationArtResFullPath(
                    "Assets/GameProject/RuntimeAssets/Scenes/",
                    spaceStationResInfo.ArtResource));
            }

            foreach (var starGate in ConfInfo.StarGates) {
                var starGateInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataStarGateInfo(starGate.ConfTempleteId);
                if (starGateInfo == null || string.IsNullOrEmpty(starGateInfo.ArtResource)) {
                    continue;
                }

                resList.Add(CommonLogicUtil.GetStarGateArtResFullPath(
                    "Assets/GameProject/RuntimeAssets/Scenes/",
                    starGateInfo.ArtResource));
            }
        }

        private void TickSingleObject(ClientSpaceObject obj) {
            // Every object gets the real delta, even when CalcSimTickFrameSize has given the
            // simulation the larger default frame size.
            obj.Tick(m_tickDalte);
        }

        /// <summary>
        /// Removes each queued object from the simulation through its SimObject and unregisters its
        /// id, then clears the set so the next Tick starts empty.
        /// </summary>
        private void TickRemove() {
            foreach (var clientSpaceObject in m_needRemoveObjectSet) {
                // 从Sim也移除，主要是因为演出结算造成的移除
                m_simSolarSystem.RemoveSpaceObject(clientSpaceObject.SimObject);
                m_objId2ClientSpaceObjMap.Unregister(clientSpaceObject.ObjId);
            }

            m_needRemoveObjectSet.Clear();
        }

        /// <summary>
        /// Frames longer than 50 drive the simulation by their real length; shorter ones are raised
        /// to ClientSimFrameSize. Example: a delta of 80 gives 80, a delta of 50 gives 20, and a
        /// delta of 0 also gives 20.
        /// </summary>
        protected uint CalcSimTickFrameSize(uint tickDalte) {
            if (tickDalte > 50) {
                return tickDalte;
            }

            return ClientSimFrameSize;
        }

        /// <summary>
        /// The explicit interface members below forward to this class's own methods and fields, so
        /// interface callers and direct callers see the same data.
        /// </summary>
        T IClientSolarSytemSpaceContext.GetObjectByObjId<T>(uint id) {
            return this.GetObjectByObjId<T>(id);
        }

        /// <summary>
        /// Returns the delta from the most recent Tick, or zero before the first one.
        /// </summary>
        uint IClientSolarSytemSpaceContext.GetTickDelta() {
            return m_tickDalte;
        }

        GDBSolarSystemInfo IClientSolarSytemSpaceContext.GetGDBSolarSystemConf() {
            return ConfInfo;
        }

        void IClientSolarSytemSpaceContext.RemoveObjectOnTickEnd(ClientSpaceObject spaceObj) {
            RemoveObjectOnTickEnd(spaceObj);
        }

        /// <summary>
        /// The tick sequence is owned by the simulation, not counted here.
        /// </summary>
        uint ILBSpaceContext.GetTickSeq() {
            return m_simSolarSystem.GetTickSeq();
        }

        uint ILBSpaceContext.GetCurrTime() {
            return m_currTime;
        }

        float ILBSpaceContext.NextRandom() {
            // Shares m_rand with GetRandom, so drawing through either one advances the same
            // sequence.
            return (float)m_rand.NextDouble();
        }

        System.Random ILBSpaceContext.GetRandom() {
            return m_rand;
        }

        ILBSpaceTarget ILBSpaceContext.GetSpaceTargetById(uint objId) {
            // Targets are looked up with ClientSpaceShip as the map type, so only ships are asked
            // for.
            return this.GetObjectByObjId<ClientSpaceShip>(objId);
        }

        ILBSpaceDropBox ILBSpaceContext.GetSpaceDropBoxById(uint objId) {
            return this.GetObjectByObjId<ClientSpaceDropBox>(objId);
        }

        EllaLio.ConfigData.IConfigDataLoader ILBSpaceContext.GetConfigDataLoader() {
            return m_configDataLoader;
        }

        IEnumerable<KeyValuePair<ulong, ILBInSpacePlayerShip>> ILBSpaceContext.GetPlayerTeamMambersByTeamId(uint teamInstanceId) {
            // The client context does not list team members and throws on every call.
            throw new NotSupportedException();
        }

        uint ILBSpaceContext.GetPlayerTeamIdByGameUserId(string gameUserId) {
            // The client knows only its own player's team: a user found in it yields that team's
            // instance id, and anyone else yields 0.
            if (m_lbTeamClient.GetTeamMemberByGameUserId(gameUserId) != null) {
                return m_lbTeamClient.GetTeamInstanceId();
            }

            return 0;
        }

        void ILBSpaceContext.RemoveShipOnTickEnd(ILBInSpaceShip ship) {
            // The ship is cast to ClientSpaceShip and queued like any other object for removal at
            // the end of the tick.
            this.RemoveObjectOnTickEnd(ship as ClientSpaceShip);
        }

        int ILBSpaceContext.GetCurrentSolarSystemId() {
            return ConfInfo.Id;
        }

        void ILBSpaceContext.EnableAccurateAOI4Ship(ILBInSpaceShip ship, bool enable) {
            // Throws on every call; this toggle has no client form.
            throw new NotSupportedException();
        }

        public DateTime GetCurrServerTime() {
            // Server time comes from the player context, not from m_currTime.
            return m_lbPlayerCtx.GetCurrServerTime();
        }

        public float GetSecurityLevel() {
            // Falls back to 0 when the configuration has no EditorChannelInfo.
            if (ConfInfo.EditorChannelInfo != null) {
                return ConfInfo.EditorChannelInfo.SecurityLevel;
            }
            else {
                return 0f;
            }
        }

        public bool IsPVPEnable() {
            // PVP state is read from the player's current space scene on each call.
            return m_lbPlayerCtx.GetLBSpaceScene().IsPVPEnable();
        }

        // 选择反瞬移效果是否激活
        bool ILBSpaceContext.IsAntiTeleportEffectActivated() {
            // Fixed to false in this client context.
            return false;
        }

        LBSpaceProcess ILBSpaceProcessContainer.GetProcessByInstanceId(uint instanceId) {
            return m_spaceProcessContainer.GetProcessByInstanceId(instanceId);
        }

        void ILBSpaceProcessContainer.Tick(uint currTime) {
            // ClientSolarSystem.Tick already ticks this container every frame; this entry is a
            // second route into the same container.
            m_spaceProcessContainer.Tick(currTime);
        }

        void ILBSpaceProcessContainer.RegistProcess(LBSpaceProcess process) {
            m_spaceProcessContainer.RegistProcess(process);
        }

        void ILBSpaceProcessContainer.CancelProcess(LBSpaceProcess process) {
            m_spaceProcessContainer.CancelProcess(process);
        }

        // 取消目标相关的所有process
        public void CancelAllProcessByDestTarget(ILBSpaceTarget destTarget) {
            m_spaceProcessContainer.CancelAllProcessByDestTarget(destTarget);
        }

        // 太阳系配置信息
        public GDBSolarSystemInfo ConfInfo {
            // Set by Initlize; the configuration lookups below read it, so they need Initlize to
            // have run.
            get {
                return m_confInfo;
            }
            protected set {
                m_confInfo = value;
            }
        }

        // 是否是感染的
        public bool IsInfect {
            get {
                return m_isInfect;
            }

            set {
                m_isInfect = value;
            }
        }

        // 创建Star
        protected ClientStar CreateStar(GDBStarInfo gdbInfo) {
            // Shared pattern of the Create methods: get an id, register the client object, then
            // build the matching simulation object with the same id, attach it and add it to the
            // simulation. The client object and its sim object therefore share one id.
            var objId = m_idFactory.AllocId();
            var star = new ClientStar(objId, gdbInfo, this);
            m_objId2ClientSpaceObjMap.Register(objId, star);

            var simStar = new SimStar(objId, gdbInfo);
            star.AttachSimObject(simStar);
            m_simSolarSystem.AddSpaceObject(simStar);

            return star;
        }

        /// <summary>
        /// Same pattern as CreateStar, plus the planet's moons, each created with its own id and
        /// attached to the planet through AddMoon.
        /// </summary>
        protected ClientPlanet CreatePlanet(GDBPlanetInfo gdbInfo) {
            var objId = m_idFactory.AllocId();
            var planet = new ClientPlanet(objId, gdbInfo, this);
            m_objId2ClientSpaceObjMap.Register(objId, planet);

            var simPlanet = new SimPlanet(objId, gdbInfo);
            planet.AttachSimObject(simPlanet);
            m_simSolarSystem.AddSpaceObject(simPlanet);

            // 创建卫星
            foreach (var gdbMoon in gdbInfo.Moons) {
                // Moons for which IsMoonNeedAOI is true are skipped. Example: a moon of radius
                // 12000 is skipped, while one of radius 30000 is created, because the test is
                // strictly less than.
                if (IsMoonNeedAOI(gdbMoon)) {
                    continue;
                }
                var moon = CreateMoon(gdbMoon);
                planet.AddMoon(moon);
            }

            return planet;
        }

        protected ClientPlanetLikeBuilding CreatePlanetLikeBuilding(GDBPlanetLikeBuildingInfo gdbInfo) {
            var objId = m_idFactory.AllocId();
            var planet = new ClientPlanetLikeBuilding(objId, gdbInfo, this);
            m_objId2ClientSpaceObjMap.Register(objId, planet);

            var simPlanetLikeBuilding = new SimPlanetLikeBuilding(objId, gdbInfo);
            planet.AttachSimObject(simPlanetLikeBuilding);
            m_simSolarSystem.AddSpaceObject(simPlanetLikeBuilding);
            return planet;
        }

        /// <summary>
        /// Takes the next id from m_idFactory and defers to the public overload.
        /// </summary>
        protected ClientMoon CreateMoon(GDBMoonInfo info) {
            var objId = m_idFactory.AllocId();
            return CreateMoon(info, objId);
        }

        /// <summary>
        /// Callers that already hold an id use this overload; it registers the moon and adds its
        /// sim moon the same way as the other bodies.
        /// </summary>
        public ClientMoon CreateMoon(GDBMoonInfo gdbInfo, uint objId) {
            var moon = new ClientMoon(objId, gdbInfo, this);
            m_objId2ClientSpaceObjMap.Register(objId, moon);

            var simMoon = new SimMoon(objId, gdbInfo);
            moon.AttachSimObject(simMoon);
            m_simSolarSystem.AddSpaceObject(simMoon);

            return moon;
        }

        protected bool IsMoonNeedAOI(GDBMoonInfo info) {
            // True for a radius below 30000; CreatePlanet leaves those moons out of its planets.
            return info.Radius < 30000f;
        }

        /// <summary>
        /// Tests the star, each planet followed by its moons, then each planet-like building
        /// against center with Vector3D.IsInRangeSimilar. It returns a new list in that order,
        /// empty when nothing matches. Moons skipped in CreatePlanet were never added to a MoonList
        /// by it, so they are not checked.
        /// </summary>
        public List<ClientSpaceObject> GetNoneAOICelestialsInRange(double range, Vector3D center) {
            var celestials = new List<ClientSpaceObject>();
            if (Vector3D.IsInRangeSimilar(m_star.Location, center, range)) {
                celestials.Add(m_star);  
            }

            foreach (var planet in m_planetList) {
                if (Vector3D.IsInRangeSimilar(planet.Location, center, range)) {
                    celestials.Add(planet);   
                }

                foreach (var moon in planet.MoonList) {
                    if (Vector3D.IsInRangeSimilar(moon.Location, center, range)) {
                        celestials.Add(moon);   
                    }
                }
            }

            foreach (var building in m_planetLikeBuildingList) {
                if (Vector3D.IsInRangeSimilar(building.Location, center, range)) {
                    celestials.Add(building);   
                }
            }

            return celestials;
        }

        public GDBStarInfo GetStar() {
            return ConfInfo.Star;
        }

        public List<GDBPlanetInfo> GetPlanetList() {
            return ConfInfo.Planets;
        }

        /// <summary>
        /// Linear search of the configuration by Id; returns the first match, or null when none
        /// matches.
        /// </summary>
        public GDBPlanetInfo GetPlanetById(int planetId) {
            foreach (var info in ConfInfo.Planets) {
                if (info.Id == planetId) {
                    return info;
                }
            }

            return null;
        }

        public List<GDBPlanetLikeBuildingInfo> GetPlanetLikeBuildingList() {
            return ConfInfo.PlanetLikeBuildings;
        }

        public GDBPlanetLikeBuildingInfo GetPlanetLikeBuildingById(int planetLikeBuildingId) {
            foreach (var info in ConfInfo.PlanetLikeBuildings) {
                if (info.Id == planetLikeBuildingId) {
                    return info;
                }
            }

            return null;
        }

        
        public ClientPlanet GetClientPlanetByGDBSolarSystemObjectId(int gdbSolarSystemObjectId) {
            // Searches the id map rather than m_planetList, matching each client planet's ConfId,
            // and returns the planet FindFirst accepts.
            return m_objId2ClientSpaceObjMap.FindFirst<ClientPlanet>(
                (ClientPlanet planet) => {
                    if (planet.ConfId == gdbSolarSystemObjectId) {
                        return true;
                    }

                    return false;
                }

                );
        }

        /// <summary>
        /// Checks planets before planet-like buildings and returns the first ConfId match, or null.
        /// The star and moons are not searched, and these lists are filled by Initlize and not
        /// changed by removal.
        /// </summary>
        public ClientSpaceObject GetClientCelestialObjectByGDBSolarSystemObjectId(int gdbSolarSystemObjectId) {
            for (var i = 0; i < m_planetList.Count; ++i) {
                if (m_planetList[i].ConfId == gdbSolarSystemObjectId) {
                    return m_planetList[i];
                }
            }

            for (var i = 0; i < m_planetLikeBuildingList.Count; ++i) {
                if (m_planetLikeBuildingList[i].ConfId == gdbSolarSystemObjectId) {
                    return m_planetLikeBuildingList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// A ship shows up in the solar system (the player's own ship after a high-speed jump, for
        /// example): it is marked shown and the client event center hears it entered the scene.
        /// </summary>
        public void OnObjectEnter(ClientSpaceShip ship) {
            // The ship is marked shown before the event goes out, so listeners already see it as
            // shown.
            ship.SetShow(true);
            GameClient.Instance.EventCenter.SendEvent(ClientEventDefine.EVID_CLIENTSPACESHIP_ENTER_SCENE, ship);
        }

        /// <summary>
        /// A ship leaves the solar system's view: it is marked hidden and the client event center
        /// hears it left the scene.
        /// </summary>
        public void OnObjectLeave(ClientSpaceShip ship) {
            // The ship is hidden before the event goes out, so listeners already see it as hidden.
            ship.SetShow(false);
            GameClient.Instance.EventCenter.SendEvent(ClientEventDefine.EVID_CLIENTSPACESHIP_LEAVE_SCENE, ship);
        }

        public ClientStar GetStarObject() {
            return m_star;
        }

        public ClientSelfPlayerSpaceShip CreateSelfPlayerSpaceShip(uint objId, int confId,
            IInSpacePlayerShipDataContainer dc, SpaceShipPositionInfo posInfo,
            ILBInSpacePlayerShipCaptain captain, IPlayerInfoProvider playerInfoProvider,
            ShipGuildInfo guildInfo = null) {
            // The client ship must initialize before anything is registered; on failure it logs
            // and returns null with no map or simulation entry.
            var playerSpaceShip = new ClientSelfPlayerSpaceShip(objId, confId, dc, captain,
                this, playerInfoProvider, guildInfo);

            if (!playerSpaceShip.Initialize()) {
                CommonLogHelper.LogImp.ErrorLog(true, "CreateSelfPlayerSpaceShip PlayerSpaceShip Initialize error. objId={0} confId={1}", objId, confId);
                return null;
            }

            m_objId2ClientSpaceObjMap.Register(objId, playerSpaceShip);

            var simSpaceShipInstanceInfo = new SimSpaceShipInstanceInfo(posInfo.m_location, posInfo.m_rotation);
            // The sim ship gets the logic object from GetLBSpaceObject as both its event listener
            // and its movement parameter provider; as gives null for any interface that object
            // lacks. The position and rotation from posInfo and a fresh ShipPoseRequest set its
            // starting state.
            var simSpaceShip = new SimSpaceShip(objId, playerSpaceShip.ConfInfo, playerSpaceShip.Conf3DInfo,
                simSpaceShipInstanceInfo, new ShipPoseRequest(), playerSpaceShip.GetLBSpaceObject() as ISimSpaceShipEventListener,
                m_simSolarSystem, playerSpaceShip.GetLBSpaceObject() as ISimMovemnetParamProvider);
            playerSpaceShip.AttachSimObject(simSpaceShip);
            m_simSolarSystem.AddSpaceObject(simSpaceShip);

            return playerSpaceShip;
        }

        /// <summary>
        /// Same steps as CreateSelfPlayerSpaceShip, for the flagship type with a flagship data
        /// container.
        /// </summary>
        public ClientSelfPlayerSpaceShip4FlagShip CreateSelfPlayerSpaceShip4FlagShip(uint objId, int confId,
            IInSpaceFlagShipDataContainer dc, SpaceShipPositionInfo posInfo,
            ILBInSpacePlayerShipCaptain captain, IPlayerInfoProvider playerInfoProvider,
            ShipGuildInfo guildInfo = null) {
            var playerSpaceFlagShip = new ClientSelfPlayerSpaceShip4FlagShip(objId, confId, dc, captain,
                this, playerInfoProvider, guildInfo);

            if (!playerSpaceFlagShip.Initialize()) {
                CommonLogHelper.LogImp.ErrorLog(true, "CreateSelfPlayerSpaceShip4FlagShip PlayerSpaceFlagShip Initialize error. objId={0} confId={1}", objId, confId);
                return null;
            }

            m_objId2ClientSpaceObjMap.Register(objId, playerSpaceFlagShip);

            var simSpaceShipInstanceInfo = new SimSpaceShipInstanceInfo(posInfo.m_location, posInfo.m_rotation);
            var simSpaceShip = new SimSpaceShip(objId, playerSpaceFlagShip.ConfInfo, playerSpaceFlagShip.Conf3DInfo,
                simSpaceShipInstanceInfo, new ShipPoseRequest(), playerSpaceFlagShip.GetLBSpaceObject() as ISimSpaceShipEventListener,
                m_simSolarSystem, playerSpaceFlagShip.GetLBSpaceObject() as ISimMovemnetParamProvider);
            playerSpaceFlagShip.AttachSimObject(simSpaceShip);
            m_simSolarSystem.AddSpaceObject(simSpaceShip);

            return playerSpaceFlagShip;
        }

        /// <summary>
        /// Returns null if initialization fails or the map rejects the id; in both cases no
        /// simulation ship is created.
        /// </summary>
        public ClientOtherPlayerSpaceShip CreateOtherPlayerSpaceShip(uint objId, int confId,
         IInSpacePlayerShipDataContainer dc, SpaceShipPositionInfo posInfo,
         ILBInSpacePlayerShipCaptain captain, IPlayerInfoProvider playerInfoProvider,
         ShipGuildInfo guildInfo = null) {
            var playerSpaceShip = new ClientOtherPlayerSpaceShip(objId, confId, dc, captain,
                this, playerInfoProvider, guildInfo);

            if (!playerSpaceShip.Initialize()) {
                CommonLogHelper.LogImp.ErrorLog(true, "CreateOtherPlayerSpaceShip PlayerSpaceShip Initialize error. objId={0} confId={1}", objId, confId);
                return null;
            }

            if (!m_objId2ClientSpaceObjMap.Register(objId, playerSpaceShip)) {
                CommonLogHelper.LogImp.ErrorLog(true, "CreateOtherPlayerSpaceShip RegisterId error, objId = {0}", objId);
                return null;
            }

            var simSpaceShipInstanceInfo = new SimSpaceShipInstanceInfo(posInfo.m_location, posInfo.m_rotation);
            var simSpaceShip = new SimSpaceShip(objId, playerSpaceShip.ConfInfo, playerSpaceShip.Conf3DInfo,
                simSpaceShipInstanceInfo, new ShipPoseRequest(), playerSpaceShip.GetLBSpaceObject() as ISimSpaceShipEventListener,
                m_simSolarSystem, playerSpaceShip.GetLBSpaceObject() as ISimMovemnetParamProvider);
            playerSpaceShip.AttachSimObject(simSpaceShip);
            m_simSolarSystem.AddSpaceObject(simSpaceShip);

            return playerSpaceShip;
        }

        /// <summary>
        /// Flagship form of CreateOtherPlayerSpaceShip, with the same two checks that return null
        /// before any simulation ship exists.
        /// </summary>
        public ClientOtherPlayerSpaceShip4FlagShip CreateOtherPlayerSpaceShip4FlagShip(uint objId, int confId,
         IInSpaceFlagShipDataContainer dc, SpaceShipPositionInfo posInfo,
         ILBInSpacePlayerShipCaptain captain, IPlayerInfoProvider playerInfoProvider,
         ShipGuildInfo guildInfo = null) {
            var playerSpaceFlagShip = new ClientOtherPlayerSpaceShip4FlagShip(objId, confId, dc, captain,
                this, playerInfoProvider, guildInfo);

            if (!playerSpaceFlagShip.Initialize()) {
                CommonLogHelper.LogImp.ErrorLog(true,"CreateOtherPlayerSpaceShip4FlagShip PlayerSpaceFlagShip Initialize error. objId={0} confId={1}", objId, confId);
                return null;
            }

            if (!m_objId2ClientSpaceObjMap.Register(objId, playerSpaceFlagShip)) {
                CommonLogHelper.LogImp.ErrorLog(true,"CreateOtherPlayerSpaceShip4FlagShip RegisterId error, objId = {0}", objId);
                return null;
            }

            var simSpaceShipInstanceInfo = new SimSpaceShipInstanceInfo(posInfo.m_location, posInfo.m_rotation);
            var simSpaceShip = new SimSpaceShip(objId, playerSpaceFlagShip.ConfInfo, playerSpaceFlagShip.Conf3DInfo,
                simSpaceShipInstanceInfo, new ShipPoseRequest(), playerSpaceFlagShip.GetLBSpaceObject() as ISimSpaceShipEventListener,
                m_simSolarSystem, playerSpaceFlagShip.GetLBSpaceObject() as ISimMovemnetParamProvider);
            playerSpaceFlagShip.AttachSimObject(simSpaceShip);
            m_simSolarSystem.AddSpaceObject(simSpaceShip);

            return playerSpaceFlagShip;
        }

        /// <summary>
        /// NPC ships take a createEffect instead of a player info provider. Otherwise they follow
        /// the other-player flow and return null on a failed initialization or a rejected id.
        /// </summary>
        public ClientNpcSpaceShip CreateNpcSpaceShip(uint objId, int confId, IInSpaceNpcShipDataContainer dc, 
            SpaceShipPositionInfo posInfo, ILBInSpaceShipCaptain captain, NpcShipAnimEffectType createEffect = NpcShipAnimEffectType.None, ShipGuildInfo guildInfo = null) {
            var npcSpaceShip = new ClientNpcSpaceShip(objId, confId, dc, captain, createEffect, this, guildInfo);

            if (!npcSpaceShip.Initialize()) {
                CommonLogHelper.LogImp.ErrorLog(true, "CreateNpcSpaceShip NPCSpaceShip Initialize error. objId={0} confId={1}", objId, confId);
                return null;
            }

            if (!m_objId2ClientSpaceObjMap.Register(objId, npcSpaceShip)) {
                CommonLogHelper.LogImp.ErrorLog(true, "CreateNpcSpaceShip RegisterId error, objId = {0}", objId);
                return null;
            }

            var simSpaceShipInstanceInfo = new SimSpaceShipInstanceInfo(posInfo.m_location, posInfo.m_rotation);
            var simSpaceShip = new SimSpaceShip(objId, npcSpaceShip.ConfInfo, npcSpaceShip.Conf3DInfo,
                simSpaceShipInstanceInfo, new ShipPoseRequest(), npcSpaceShip.GetLBSpaceObject() as ISimSpaceShipEventListener,
                m_simSolarSystem, npcSpaceShip.GetLBSpaceObject() as ISimMovemnetParamProvider);
            npcSpaceShip.AttachSimObject(simSpaceShip);
            m_simSolarSystem.AddSpaceObject(simSpaceShip);

            return npcSpaceShip;
        }

        /// <summary>
        /// Built exactly like CreateNpcSpaceShip, but as a ClientHiredCaptainSpaceShip.
        /// </summary>
        public ClientHiredCaptainSpaceShip CreateHiredCaptainSpaceShip(uint objId, int confId, IInSpaceNpcShipDataContainer dc,
            SpaceShipPositionInfo posInfo, ILBInSpaceShipCaptain captain,
            NpcShipAnimEffectType createEffect = NpcShipAnimEffectType.None, ShipGuildInfo guildInfo = null) {
            var npcSpaceShip = new ClientHiredCaptainSpaceShip(objId, confId, dc, captain, createEffect, this, guildInfo);
            if (!npcSpaceShip.Initialize()) {
                CommonLogHelper.LogImp.ErrorLog(true, "CreateHiredCaptainSpaceShip NPCSpaceShip Initialize error. objId={0} confId={1}", objId, confId);
                return null;
            }

            if (!m_objId2ClientSpaceObjMap.Register(objId, npcSpaceShip)) {
                CommonLogHelper.LogImp.ErrorLog(true, "CreateHiredCaptainSpaceShip RegisterId error, objId = {0}", objId);
                return null;
            }

            var simSpaceShipInstanceInfo = new SimSpaceShipInstanceInfo(posInfo.m_location, posInfo.m_rotation);
            var simSpaceShip = new SimSpaceShip(objId, npcSpaceShip.ConfInfo, npcSpaceShip.Conf3DInfo,
                simSpaceShipInstanceInfo, new ShipPoseRequest(), npcSpaceShip.GetLBSpaceObject() as ISimSpaceShipEventListener,
                m_simSolarSystem, npcSpaceShip.GetLBSpaceObject() as ISimMovemnetParamProvider);
            npcSpaceShip.AttachSimObject(simSpaceShip);
            m_simSolarSystem.AddSpaceObject(simSpaceShip);

            return npcSpaceShip;
        }

        public ClientSpaceSimpleObject CreateSimpleObject(uint objId, int configId, Vector3D location, Vector3D rotation,
            float scale = 1.0f) {
            var conf = m_configDataLoader.GetConfigDataSpaceSimpleObject3DInfo(configId);
            // The configured collision is rotated and scaled before the sim object gets it. A
            // scale of 2 therefore enlarges the collision the simulation uses, not just the client
            // object.
            var colInfo = CommonLogicUtil.GetCollisionAfterRotation(conf.Collision, rotation, scale);
            var simpleObject = new ClientSpaceSimpleObject(objId, configId, this);
            m_objId2ClientSpaceObjMap.Register(objId, simpleObject);

            var simSpaceObj = new SimSpaceSimpleObject(objId, colInfo, scale, null, m_simSolarSystem, location, rotation);
            simpleObject.AttachSimObject(simSpaceObj);
            // Unlike the other Create methods, the location and the rotation as a quaternion from
            // Quaternion.Euler are also passed to AddSpaceObject.
            m_simSolarSystem.AddSpaceObject(simSpaceObj, location, Quaternion.Euler(rotation));
            return simpleObject;
        }

        public ClientSpaceSceneObject CreateSceneObject(uint objId, int sceneConfId, int index, Vector3D location,
            Vector3D rotation) {
            var spaceScene = m_configDataLoader.GetConfigDataScene3DInfo(sceneConfId);
            // index must be in range for this scene's SceneObjectList. The collision of that entry
            // is rotated at a fixed scale of 1.
            SceneObject3DInfo sceneObject3DInfo = spaceScene.SceneObjectList[index];
            var colInfo = CommonLogicUtil.GetCollisionAfterRotation(sceneObject3DInfo.Collision, rotation, 1f);
            var sceneObject = new ClientSpaceSceneObject(objId, sceneConfId, index, this);
            m_objId2ClientSpaceObjMap.Register(objId, sceneObject);

            var simSpaceObj = new SimSpaceSimpleObject(objId, colInfo, 1f, null, m_simSolarSystem, location, rotation);
            sceneObject.AttachSimObject(simSpaceObj);
            m_simSolarSystem.AddSpaceObject(simSpaceObj);

            return sceneObject;
        }

        public ClientSpaceDropBox CreateDropBox(uint objId, DropInfo dropInfo, Vector3D location,
            Vector3D rotation) {
            var spaceDropBox = new ClientSpaceDropBox(objId, this);

            // dropInfo must initialize the drop box before it is registered; on failure it logs
            // and returns null, and nothing is registered.
            if (!spaceDropBox.Initialize(dropInfo)) {
                CommonLogHelper.LogImp.ErrorLog(true, "ClientSolarSystem::CreateDropBox ClientSpaceDropBox Initialize error. objId={0}",
                    objId);
                return null;
            }

            m_objId2ClientSpaceObjMap.Register(objId, spaceDropBox);
            // The drop box's sim object gets null collision and scale 1, only the location and
            // rotation.
            var simDropBox = new SimSpaceSimpleObject(objId, null, 1f, null, m_simSolarSystem, location, rotation);
            spaceDropBox.AttachSimObject(simDropBox);
            m_simSolarSystem.AddSpaceObject(simDropBox);

            return spaceDropBox;
        }

        // 创建SpaceStation
        public ClientSpaceStation CreateSpaceStation(GDBSpaceStationInfo gdbInfo, uint objId) {
            // objId comes from the caller. ResId selects both the 3D config and the resource
            // config. The simulation indexes the station by its configuration Id, while the map
            // uses objId.
            var station = new ClientSpaceStation(objId, gdbInfo, this);
            m_objId2ClientSpaceObjMap.Register(objId, station);

            var config3DInfo = m_configDataLoader.GetConfigDataSpaceStation3DInfo(gdbInfo.ResId);
            var resInfo = m_configDataLoader.GetConfigDataSpaceStationResInfo(gdbInfo.ResId);
            var simStation = new SimSpaceStation(objId, gdbInfo, config3DInfo, resInfo);
            station.AttachSimObject(simStation);
            m_simSolarSystem.AddSpaceStation(gdbInfo.Id, simStation);
            return station;
        }

        public GDBSpaceStationInfo GetSpaceStationById(int spaceStationId) {
            foreach (var info in ConfInfo.SpaceStations) {
                if (info.Id == spaceStationId) {
                    return info;
                }
            }

            return null;
        }

        public List<GDBSpaceStationInfo> GetSpaceStationList() {
            return ConfInfo.SpaceStations;
        }

        public ClientSpaceStation GetClientSpaceStationByGDBSolarSystemObjectId(int gdbSolarSystemObjectId) {
            // Map search like GetClientPlanetByGDBSolarSystemObjectId; only stations already
            // registered through CreateSpaceStation can be found.
            return m_objId2ClientSpaceObjMap.FindFirst<ClientSpaceStation>(
                (ClientSpaceStation station) => {
                    if (station.ConfId == gdbSolarSystemObjectId) {
                        return true;
                    }

                    return false;
                }
            );
        }

        public ClientStarGate CreateStarGate(GDBStargateInfo gdbInfo, uint objId) {
            // Same split as CreateSpaceStation: ConfTempleteId picks both the 3D config and the
            // gate config, AddStarGate keys by the configuration Id, and the map keys by objId.
            var starGate = new ClientStarGate(objId, gdbInfo, this);
            m_objId2ClientSpaceObjMap.Register(objId, starGate);

            var config3DInfo = m_configDataLoader.GetConfigDataStargate3DInfo(gdbInfo.ConfTempleteId);
            var confInfo = m_configDataLoader.GetConfigDataStarGateInfo(gdbInfo.ConfTempleteId);
            var simStarGate = new SimStarGate(objId, gdbInfo, config3DInfo, confInfo);
            starGate.AttachSimObject(simStarGate);
            m_simSolarSystem.AddStarGate(gdbInfo.Id, simStarGate);
            return starGate;
        }

        /// <summary>
        /// GetGDBStarGateByGDBConfId forwards here; the match is on the configuration Id, returning
        /// null when no gate has it.
        /// </summary>
        public GDBStargateInfo GetStarGateById(int starGateId) {
            foreach (var info in ConfInfo.StarGates) {
                if (info.Id == starGateId) {
                    return info;
                }
            }

            return null;
        }

        public List<GDBStargateInfo> GetStarGateList() {
            return ConfInfo.StarGates;
        }

        public ClientStarGate GetClientStarGateByGDBSolarSystemObjectId(int gdbSolarSystemObjectId) {
            return m_objId2ClientSpaceObjMap.FindFirst<ClientStarGate>(
                (ClientStarGate starGate) => {
                    if (starGate.ConfId == gdbSolarSystemObjectId) {
                        return true;
                    }

                    return false;
                }
            );
        }

        /// <summary>
        /// DebuggerBrowsable Never hides this backing field in debugger windows, so only ConfInfo
        /// is shown there.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private GDBSolarSystemInfo m_confInfo;

        protected IConfigDataLoader m_configDataLoader;
        protected ILBPlayerContextClient m_lbPlayerCtx;
        protected LogicBlockTeamClient m_lbTeamClient;
        protected bool m_isInfect;
        protected uint m_currTime;
        protected uint m_lastTickTime;
        /// <summary>
        /// Time between the two most recent Tick calls; every object receives it, and GetTickDelta
        /// returns it.
        /// </summary>
        protected uint m_tickDalte;
        protected Random m_rand;
        private LBSpaceProcessContainerClient m_spaceProcessContainer;
        protected MapObjInstanceIdFactory m_idFactory;
        protected ObjId2ObjMap m_objId2ClientSpaceObjMap;
        protected SimSolarSystem m_simSolarSystem;
        protected HashSet<ClientSpaceObject> m_needRemoveObjectSet; //待移除的ClientSpaceObject
        /// <summary>
        /// Set to TickSingleObject in Initlize and reused by each Tick.
        /// </summary>
        protected Action<ClientSpaceObject> m_tickSingleObjectAction;
        /// <summary>
        /// Minimum simulation frame size, used when the simulation is set up and whenever a tick
        /// delta is 50 or less.
        /// </summary>
        protected const uint ClientSimFrameSize = 20;

        /// <summary>
        /// Star, planets and planet-like buildings are filled only by Initlize and serve the range
        /// and ConfId searches above.
        /// </summary>
        protected ClientStar m_star;
        protected List<ClientPlanet> m_planetList;
        protected List<ClientPlanetLikeBuilding> m_planetLikeBuildingList;
    }
}
