/*
 * Drives the visual effects of one owning ship. Init stores the ship and asset provider, then
 * builds a table that maps each named-effect type to a handler object, with several types sharing
 * one handler per family. Each play call collects resource paths (a named handler's own list, or
 * one path built from a plain effect name), allocates them through the provider into a
 * path-to-GameObject dictionary, and starts an effect with it. Looping effects join a list and
 * named effects join an active set. The owner must call Tick every frame to advance them, run
 * timed releases through the coroutine helper and replay named effects that were queued while
 * blocked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipEffectController : PrefabControllerBase
    {
        /// <summary>
        /// Owning ship passed to every effect object this controller creates; Init sets it, and
        /// Init must run before any play call.
        /// </summary>
        protected SpaceShipController m_ownerShip = null;
        protected IDynamicAssetProvider m_dynamicAssetProvider = null;

        /// <summary>
        /// Maps each named-effect type to its handler. One handler object is stored under several
        /// keys (all shield types share one instance), so the values are not unique.
        /// InitShipNamedEffectDict fills it once. It uses the enum comparer from
        /// CommonEnumComparerUtil instead of the default comparer.
        /// </summary>
        protected Dictionary<ShipNamedEffectType, SpaceShipNamedEffect> m_shipNamedEffectDict =
             new Dictionary<ShipNamedEffectType, SpaceShipNamedEffect>(
             new CommonEnumComparerUtil.ShipNamedEffectTypeComparer());

        /// <summary>
        /// A set despite its name. A shared handler started under two types is held once, so Tick
        /// advances it once per frame.
        /// </summary>
        protected HashSet<SpaceShipNamedEffect> m_activeShipNamedEffectList =
            new HashSet<SpaceShipNamedEffect>();

        //执行持久性的（循环）光效
        protected List<SpaceShipEffectBase> m_shipLoopEffectList =
            new List<SpaceShipEffectBase>();

        /// <summary>
        /// Named effects requested while IsNamedEffectCanStart returned false, each kept with its
        /// target until TickCacheNamedEffectList can start it.
        /// </summary>
        protected List<CachedNamedEffectInfo> m_cachedNamedEffectList =
           new List<CachedNamedEffectInfo>();

        /// <summary>
        /// Scratch list reused by every play call. Each call clears it at the start, so its
        /// contents are only valid until the next play call.
        /// </summary>
        protected readonly List<string> m_resPathList = new List<string>();

        /// <summary>
        /// Runs the timed-release coroutines. It advances only when Tick calls it, once per frame.
        /// </summary>
        protected TinyCorutineHelper m_corutineHelper = new TinyCorutineHelper();

        /// <summary>
        /// 这个方法会在每帧被调用
        /// </summary>
        public void Tick()
        {
            // Without a current client solar system nothing advances this frame. Queued effects,
            // loop effects and timed releases are only checked again on a later frame that has
            // one.
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx == null || ctx.CurrClientSolarSystem == null)
            {
                return;
            }

            // Coroutines run before the loop list is enumerated. A timed release that removes an
            // effect from m_shipLoopEffectList therefore does so outside the foreach below, where
            // changing the list would throw.
            m_corutineHelper.Tick();

            // A queued named effect started here joins the active set before that set is ticked,
            // so it gets its first Tick in the same frame.
            TickCacheNamedEffectList();

            // Every effect receives both the frame delta in seconds and the space context's own
            // clock value.
            uint currTime = ((ILBSpaceContext)ctx.CurrClientSolarSystem).GetCurrTime();
            float deltaTime = Time.deltaTime;


            foreach (var loopEffect in m_shipLoopEffectList)
            {
                loopEffect.Tick(deltaTime, currTime);
            }

            foreach (var namedEffect in m_activeShipNamedEffectList)
            {
                namedEffect.Tick(deltaTime, currTime);
            }
        }

        protected void TickCacheNamedEffectList()
        {
            // At most one queued effect starts per frame. The break after Remove leaves the loop,
            // which is also required because removing from a List while enumerating it throws on
            // the next step. Example: three invisibility requests queued during a blink are
            // replayed on three consecutive frames once the blink handler is no longer active.
            foreach (var namedEffectInfo in m_cachedNamedEffectList)
            {
                if (IsNamedEffectCanStart(namedEffectInfo.m_effectName))
                {
                    // IsNamedEffectCanStart has just returned true, so PlayNamedEffect starts the
                    // effect instead of queueing it again.
                    PlayNamedEffect(namedEffectInfo.m_effectName, namedEffectInfo.m_target);
                    m_cachedNamedEffectList.Remove(namedEffectInfo);
                    break;
                }
            }
        }

        //初始化时，需要读取shipNamedEffect的资源
        public void Init(SpaceShipController ownerShip, IDynamicAssetProvider dynamicAssetProvider)
        {
            // Both fields are set before the table is built, because every handler constructor
            // receives m_ownerShip.
            this.m_ownerShip = ownerShip;
            this.m_dynamicAssetProvider = dynamicAssetProvider;

            InitShipNamedEffectDict();
        }

        //根据光效名, 搜集该光效需要用到的所有动态资源，并把资源路径追加到resList后，resList既是in参数，同时也作为out参数
        //创建完这个列表后，需要调用AllocAssets方法来一次性分配资源
        public void CollectAllDynamicResPathByEffectName(string effectName, List<string> resList)
        {
            ShipNamedEffectType namedEffectType;
            // Names listed in the named-effect config are treated as named effects. Any other name
            // is a plain effect whose single art path is derived from the name.
            if (this.TryGetShipNameEffectType(effectName, out namedEffectType))
            {
                //如果是状态性光效
                SpaceShipNamedEffect namedEffect = GetShipNamedEffect(namedEffectType);
                // A type listed in config but without a handler in the table adds nothing. Callers
                // then see an empty list and return without playing.
                if (namedEffect != null)
                {
                    namedEffect.CollectAllDynamicResPath(namedEffectType, resList);
                }
            }
            else
            {
                //如果是一般光效
                resList.Add(CommonLogicUtil.GetShipEffectArtResFullPath(effectName));
            }
        }

        //根据资源路径alloc资源
        public Dictionary<string, GameObject> AllocAssets(List<string> resList)
        {
            // Paths whose allocation returns null are left out, so the result may hold fewer
            // entries than resList. A repeated path keeps only the last object under its key.
            Dictionary<string, GameObject> assetsDict = new Dictionary<string, GameObject>();
            foreach (var res in resList)
            {
                //分配资源
                var go = this.m_dynamicAssetProvider.AllocDynamicAsset<GameObject>(res);
                if (go != null)
                {
                    assetsDict[res] = go;
                }
            }

            return assetsDict;
        }

        /// <summary>
        /// Hands each path back to the provider, the counterpart of AllocAssets for the same path
        /// list.
        /// </summary>
        public void ReleaseAssets(IEnumerable<string> resList)
        {
            foreach (var res in resList)
            {
                this.m_dynamicAssetProvider.ReleaseDynamicAsset(res);
            }
        }

        //初始化状态性光效管理器
        protected void InitShipNamedEffectDict()
        {
            // One handler per family is registered under every type of that family, so starting,
            // stopping or querying any of those types reaches the same object.
            var shieldEffect = new SpaceShipNamedEffect_Shield(m_ownerShip);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShieldRecover] = shieldEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShieldResistUp] = shieldEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShieldResistDown] = shieldEffect;

            var armorEffect = new SpaceShipNamedEffect_Armor(m_ownerShip);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ArmorOnHit] = armorEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ArmorRecover] = armorEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ArmorResistUp] = armorEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ArmorResistDown] = armorEffect;

            var blinkEffect = new SpaceShipNamedEffect_Blink(m_ownerShip);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BlinkCharge] = blinkEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BlinkStart] = blinkEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BlinkEnd] = blinkEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BlinkCharge_SuperEquip] = blinkEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BlinkStart_SuperEquip] = blinkEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BlinkEnd_SuperEquip] = blinkEffect;

            var flagShipBlinkEffect = new SpaceShipNamedEffect_FlagShipBlink(m_ownerShip);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_FlagShipBlinkCharge] = flagShipBlinkEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_FlagShipBlinkStart] = flagShipBlinkEffect;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_FlagShipBlinkEnd] = flagShipBlinkEffect;

            var fakeJumpInOut = new SpaceShipNamedEffect_FakeJumpInOut(m_ownerShip);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipFakeJumpIn] = fakeJumpInOut;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipFakeJumpOut] = fakeJumpInOut;

            var fakeFadeInOut = new SpaceShipNamedEffect_FakeFadeInOut(m_ownerShip);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeIn] = fakeFadeInOut;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeOut] = fakeFadeInOut;

            var invisible = new SpaceShipNamedEffect_Invisible(m_ownerShip);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleStart] = invisible;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleEnd] = invisible;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleCharing] = invisible;
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleCharingInterrupt] = invisible;

            // The booster has a single type and its own instance. NamedEffectBooster later finds
            // it under this key.
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_EngineBooster] =
                new SpaceShipNamedEffect_Booster(m_ownerShip);

            // Each buff-loop type gets its own instance, built with its type, so different buffs
            // are separate entries in the active set.
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopAttackUp] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopAttackUp);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopAttackDown] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopAttackDown);

            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopDefenseUp] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopDefenseUp);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopDefenseDown] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopDefenseDown);

            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopSpeedUp] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopSpeedUp);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopSpeedDown] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopSpeedDown);

            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopElectronicUp] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopElectronicUp);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopElectronicDown] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopElectronicDown);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopEnergyDec] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopEnergyDec);
            m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_BuffLoopJumpDisturber] =
                new SpaceShipNamedEffect_BuffLoop(m_ownerShip, ShipNamedEffectType.ShipNamedEffectType_BuffLoopJumpDisturber);
        }

        //根据光效名，尝试返回ShipNamedEffectType
        public bool TryGetShipNameEffectType(string effectName, out ShipNamedEffectType effectType)
        {
            // Scans every ShipNamedEffectTypeInfo config entry on each call, and the first entry
            // whose Name equals effectName exactly decides the type. On no match the out value
            // stays ShipNamedEffectType_None and false is returned, which
            // CollectAllDynamicResPathByEffectName treats as a plain effect name.
            effectType = ShipNamedEffectType.ShipNamedEffectType_None;
            var allDataDict = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataShipNamedEffectTypeInfo();
            foreach (var kvp in allDataDict)
            {
                if (kvp.Value.Name == effectName)
                {
                    effectType = kvp.Value.EffectType;
                    return true;
                }
            }

            return false;
        }

        //是否处于隐身状态
        public bool IsInvisible()
        {
            // Reads the table through the indexer, so Init must have run first; before that the
            // missing key throws KeyNotFoundException. ShipInvisibleStart maps to the shared
            // invisibility handler, so this active flag covers all four invisibility types.
            if (this.m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleStart] == null)
            {
                return false;
            }
            return this.m_shipNamedEffectDict[ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleStart].IsEffectActive;
        }

        //开始一个一次性播放的光效
        public void PlayCommonOnceEffect(string effectName, ISpaceTargetProvider targetShip)
        {
            // The cast yields null for any ship other than the local player's own ship. Only those
            // other ships are suppressed while invisible.
            var selfSpaceShip = this.m_ownerShip.ClientSpaceObject as ClientSelfPlayerSpaceShip;
            //非本机ship光效在隐身状态下不播放
            if (selfSpaceShip == null &&
                IsInvisible())
            {
                return;
            }

            this.m_resPathList.Clear();
            CollectAllDynamicResPathByEffectName(effectName, this.m_resPathList);
            // Nothing was resolved for this name, so no assets are allocated and no effect starts.
            if (this.m_resPathList.Count == 0)
            {
                return;
            }

            // All collected paths are allocated in one pass, and the resulting dictionary is the
            // only asset input the effect receives.
            var dict = AllocAssets(this.m_resPathList);

            // The once effect object is not stored in any list, so this controller neither ticks
            // nor stops it after starting it.
            var cmnOnceEff = new SpaceShipCommonOnceEffect(this.m_ownerShip);
            cmnOnceEff.StartEffect(dict, targetShip);

            return;
        }

        /// <summary>
        /// 播放一个一般循环光效， 参数根据不同的CommonLoopEffect类型进行转换
        /// </summary>
        /// <returns>The ship common loop effect with changing by lerp01.</returns>
        /// <param name="effectName">Effect name.</param>
        /// <param name="target">Target.</param>
        /// <param name="loopTime">Loop time.</param>
        /// <param name="effectType">Effect type.</param>
        /// <param name="extraParams">Extra parameters.</param>
        public SpaceShipEffectBase PlayCommonLoopEffectChangingByLerp01(string effectName, ISpaceTargetProvider target, float loopTime,
            LoopEffectChangingByLerpParam01Type effectType, params object[] extraParams)
        {
            this.m_resPathList.Clear();
            CollectAllDynamicResPathByEffectName(effectName, this.m_resPathList);
            if (this.m_resPathList.Count == 0)
            {
                return null;
            }

            var dict = AllocAssets(this.m_resPathList);

            SpaceShipCommonLoopEffect spaceShipCommonLoopEffect = null;
            // extraParams are positional and unboxed with exact casts. The distance type reads [0]
            // float, [1] float, [2] bool and [3] Func<SpaceShipController, SpaceShipController>.
            // The speed-overload, self-speed, energy, shield and over-percent types read [0]
            // float, [1] float and [2] bool. The local-target-count type reads none. Passing 1
            // instead of 1f throws InvalidCastException, because a boxed int cannot unbox to
            // float.
            switch (effectType)
            {
                case LoopEffectChangingByLerpParam01Type.ChangingByDistanceToTarget:
                    var cmnChangingEffByDist = new SpaceShipCommonLoopEffect_ChangingByDistanceToTarget(this.m_ownerShip);
                    cmnChangingEffByDist.InitEffectChaningData((float)extraParams[0],
                        (float)extraParams[1],
                        (bool)extraParams[2],
                        (Func<SpaceShipController, SpaceShipController>)extraParams[3]);
                    spaceShipCommonLoopEffect = cmnChangingEffByDist;
                    break;

                case LoopEffectChangingByLerpParam01Type.ChangingBySpeedOverload:
                    var cmnChangingEffSpeedOverload = new SpaceShipCommonLoopEffect_ChangingBySpeedOverload(this.m_ownerShip);
                    cmnChangingEffSpeedOverload.InitEffectChangingData((float)extraParams[0],
                        (float)extraParams[1],
                        (bool)extraParams[2]);
                    spaceShipCommonLoopEffect = cmnChangingEffSpeedOverload;
                    break;

                case LoopEffectChangingByLerpParam01Type.ChangingBySelfSpeed:
                    var cmnChangingEffSelfSpeed = new SpaceShipCommonLoopEffect_ChangingBySelfSpeed(this.m_ownerShip);
                    cmnChangingEffSelfSpeed.InitEffectChangingData((float)extraParams[0],
                        (float)extraParams[1],
                        (bool)extraParams[2]);
                    spaceShipCommonLoopEffect = cmnChangingEffSelfSpeed;
                    break;

                case LoopEffectChangingByLerpParam01Type.ChangingBySelfEnergyPercent:
                    var cmnChangingEffSelfEnergy = new SpaceShipCommonLoopEffect_ChangingBySelfEnergy(this.m_ownerShip);
                    cmnChangingEffSelfEnergy.InitEffectChangingData((float)extraParams[0],
                        (float)extraParams[1],
                        (bool)extraParams[2]);
                    spaceShipCommonLoopEffect = cmnChangingEffSelfEnergy;
                    break;

                case LoopEffectChangingByLerpParam01Type.ChangingBySelfShieldPercent:
                    var cmnChangingEffSelfShield = new SpaceShipCommonLoopEffect_ChangingBySelfShield(this.m_ownerShip);
                    cmnChangingEffSelfShield.InitEffectChangingData((float)extraParams[0],
                        (float)extraParams[1],
                        (bool)extraParams[2]);
                    spaceShipCommonLoopEffect = cmnChangingEffSelfShield;
                    break;

                case LoopEffectChangingByLerpParam01Type.ChangingBySpeedOverPercent:
                    var cmnChangingEffSpeedOverPercent = new SpaceShipCommonLoopEffect_ChangingBySpeedOverPercent(this.m_ownerShip);
                    cmnChangingEffSpeedOverPercent.InitEffectChangingData((float)extraParams[0],
                        (float)extraParams[1],
                        (bool)extraParams[2]);

                    spaceShipCommonLoopEffect = cmnChangingEffSpeedOverPercent;
                    break;

                case LoopEffectChangingByLerpParam01Type.ChangingByLocalTargetCount:
                    var cmnChangingEffByLocalTargetCnt = new SpaceShipCommonLoopEffect_ChangingByLocalTargetCount(this.m_ownerShip);
                    spaceShipCommonLoopEffect = cmnChangingEffByLocalTargetCnt;
                    break;
            }

            // Added to the loop list before it starts, so Tick advances it from then on and
            // StopCommonLoopEffect can find it.
            this.m_shipLoopEffectList.Add(spaceShipCommonLoopEffect);

            spaceShipCommonLoopEffect.StartEffect(dict, target);
            // A loopTime of zero or less starts no release timer. The effect then runs until the
            // caller passes the returned object to StopCommonLoopEffect.
            if (loopTime > 0)
            {
                m_corutineHelper.StartCorutine(ReleaseCommonLoopEffect(spaceShipCommonLoopEffect, loopTime));
            }

            return spaceShipCommonLoopEffect;
        }

        //开始一个一般循环光效, 播放多久后会自动stop并释放相关光效资源
        public SpaceShipEffectBase PlayCommonLoopEffect(string effectName, ISpaceTargetProvider target, float loopTime = 0f)
        {
            this.m_resPathList.Clear();
            CollectAllDynamicResPathByEffectName(effectName, this.m_resPathList);
            if (this.m_resPathList.Count == 0)
            {
                return null;
            }

            var dict = AllocAssets(this.m_resPathList);

            var cmnLoopEff = new SpaceShipCommonLoopEffect(this.m_ownerShip);

            this.m_shipLoopEffectList.Add(cmnLoopEff);

            cmnLoopEff.StartEffect(dict, target);
            // Example: loopTime 3 starts a coroutine that stops the effect on the first Tick where
            // Timer.m_currTime has moved at least three seconds past the start.
            if (loopTime > 0)
            {
                m_corutineHelper.StartCorutine(ReleaseCommonLoopEffect(cmnLoopEff, loopTime));
            }

            return cmnLoopEff;
        }

        protected IEnumerator ReleaseCommonLoopEffect(SpaceShipEffectBase effect, float loopTime)
        {
            // The end moment is fixed once, when the coroutine first runs. Each yield waits one
            // m_corutineHelper.Tick, that is, one controller Tick.
            var endTime = Timer.m_currTime.AddSeconds(loopTime);
            while (endTime > Timer.m_currTime)
            {
                yield return null;
            }

            // If the effect was already stopped through StopCommonLoopEffect, it is no longer in
            // the loop list and this call does nothing.
            this.StopCommonLoopEffect(effect);
        }

        /// <summary>
        /// Same collect, allocate, register and timed-release flow as PlayCommonLoopEffect, but it
        /// creates a SpaceShipCommonLoopChannelEffect.
        /// </summary>
        public SpaceShipEffectBase PlayCommonLoopChannelEffect(string effectName, ISpaceTargetProvider target, float loopTime = 0f)
        {
            this.m_resPathList.Clear();
            CollectAllDynamicResPathByEffectName(effectName, this.m_resPathList);
            if (this.m_resPathList.Count == 0)
            {
                return null;
            }

            var dict = AllocAssets(this.m_resPathList);

            var loopChannelEffect = new SpaceShipCommonLoopChannelEffect(this.m_ownerShip);

            this.m_shipLoopEffectList.Add(loopChannelEffect);

            loopChannelEffect.StartEffect(dict, target);
            if (loopTime > 0)
            {
                m_corutineHelper.StartCorutine(ReleaseCommonLoopEffect(loopChannelEffect, loopTime));
            }

            return loopChannelEffect;
        }

        public void StopCommonLoopEffect(SpaceShipEffectBase shipEffect)
        {
            // Only an effect still in the loop list is stopped. The break straight after Remove is
            // needed because the list was changed during enumeration.
            foreach (var effect in this.m_shipLoopEffectList)
            {
                if (effect == shipEffect)
                {
                    shipEffect.StopEffect();
                    this.m_shipLoopEffectList.Remove(effect);
                    break;
                }
            }
        }

        //开始播放状态性光效
        public void PlayNamedEffect(ShipNamedEffectType effectName, ISpaceTargetProvider target)
        {
            // Blocked requests are queued with their target rather than dropped, and
            // TickCacheNamedEffectList retries them each frame.
            if (!IsNamedEffectCanStart(effectName))
            {
                this.m_cachedNamedEffectList.Add(new CachedNamedEffectInfo()
                {
                    m_effectName = effectName,
                    m_target = target
                });

                return;
            }

            // The config entry is looked up by the enum's integer value and supplies the Name used
            // to collect the handler's asset paths.
            ConfigDataShipNamedEffectTypeInfo namedEffectTypeConfig =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataShipNamedEffectTypeInfo((int)effectName);

            SpaceShipNamedEffect namedEffect;
            // A type without a handler in the table is silently ignored.
            if (this.m_shipNamedEffectDict.TryGetValue(effectName, out namedEffect))
            {
                if (namedEffect.IsNeedEffectAsset(effectName))
                {
                    this.m_resPathList.Clear();
                    CollectAllDynamicResPathByEffectName(namedEffectTypeConfig.Name, this.m_resPathList);
                    // With no paths the effect is neither started nor added to the active set.
                    if (this.m_resPathList.Count == 0)
                    {
                        return;
                    }

                    var dict = AllocAssets(this.m_resPathList);

                    namedEffect.StartEffect(effectName, dict, target);

                    // Joining the active set lets Tick advance the handler every frame; a handler
                    // already in the set is not added twice.
                    AddShipNameEffectToActiveList(namedEffect);
                }
                else
                {
                    // Handlers that report no asset need receive null instead of an asset
                    // dictionary.
                    namedEffect.StartEffect(effectName, null, target);

                    AddShipNameEffectToActiveList(namedEffect);
                }
            }
        }

        /// <summary>
        /// Calls StopEffect for this type, then drops the handler from the active set only if it
        /// now reports itself inactive. A shared handler still running another of its types keeps
        /// ticking.
        /// </summary>
        public void StopNamedEffect(ShipNamedEffectType effectName)
        {
            SpaceShipNamedEffect namedEffect;
            if (this.m_shipNamedEffectDict.TryGetValue(effectName, out namedEffect))
            {
                namedEffect.StopEffect(effectName);

                RemoveShipNamedEffectFromActiveList(namedEffect);
            }
        }

        protected bool IsNamedEffectCanStart(ShipNamedEffectType effectName)
        {
            // Invisibility start or end waits while the blink handler or the fake-fade handler is
            // active. These lookups reach the shared instances, so every type mapped to those
            // handlers counts. All other types start at once.
            if (effectName == ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleStart ||
                effectName == ShipNamedEffectType.ShipNamedEffectType_ShipInvisibleEnd)
            {
                var blinkStart = GetShipNamedEffect(ShipNamedEffectType.ShipNamedEffectType_BlinkStart);
                var fakeFadeIn = GetShipNamedEffect(ShipNamedEffectType.ShipNamedEffectType_ShipFakeFadeIn);

                if (blinkStart.IsEffectActive || fakeFadeIn.IsEffectActive)
                {
                    return false;
                }
            }

            return true;
        }

        //判断目标shipEffect是否处于冻结相机，放大的状态（启动瞬移准备）
        public bool IsNeedFrozenCamera()
        {
            // Delegates to the blink handler fetched through the lazily cached NamedEffectBlink.
            return this.NamedEffectBlink.IsNeedFrozenCamera();
        }

        public bool IsNeedStartCameraAnimator(out string paramName, out bool isEnable)
        {
            // The out values get defaults first, as C# requires, and then the booster's answers
            // overwrite them.
            paramName = string.Empty;
            isEnable = false;
            return this.NamedEffectBooster.IsNeedStartCameraAnimator(out paramName, out isEnable);
        }

        public bool IsNeedStartCameraShake(out string shakeType, out bool isEnable)
        {
            shakeType = string.Empty;
            isEnable = false;
            return this.NamedEffectBooster.IsNeedStartCameraShake(out shakeType, out isEnable);
        }

        //根据光效名获取状态性光效实例
        protected SpaceShipNamedEffect GetShipNamedEffect(ShipNamedEffectType effectName)
        {
            SpaceShipNamedEffect result;
            // Returns null for a type that has no handler, instead of throwing as the indexer in
            // IsInvisible would.
            if (this.m_shipNamedEffectDict.TryGetValue(effectName, out result))
            {
                return result;
            }

            return null;
        }

        protected void AddShipNameEffectToActiveList(SpaceShipNamedEffect namedEffect)
        {
            if (!this.m_activeShipNamedEffectList.Contains(namedEffect))
            {
                this.m_activeShipNamedEffectList.Add(namedEffect);
            }
        }

        protected void RemoveShipNamedEffectFromActiveList(SpaceShipNamedEffect namedEffect)
        {
            // A handler shared by several types stays in the set while it is still active. For
            // example, if stopping ShieldRecover leaves the shield handler active, the handler
            // keeps ticking.
            if (namedEffect.IsEffectActive)
            {
                return;
            }

            m_activeShipNamedEffectList.Remove(namedEffect);
        }

        protected bool IsSelfShip()
        {
            // True only when the owner's client object is the local player's ship; this is the
            // same check used in PlayCommonOnceEffect.
            return this.m_ownerShip.ClientSpaceObject as ClientSelfPlayerSpaceShip != null;
        }

        #region SpaceShipNameEffectExtension

        /// <summary>
        /// Cached after the first lookup so later camera queries skip the dictionary. If the as
        /// cast yields null, the field stays null and the lookup repeats on every access.
        /// </summary>
        protected SpaceShipNamedEffect_Booster m_namedEffectBooster = null;
        protected SpaceShipNamedEffect_Booster NamedEffectBooster
        {
            get
            {
                if (this.m_namedEffectBooster == null)
                {
                    this.m_namedEffectBooster = 
                        this.GetShipNamedEffect(ShipNamedEffectType.ShipNamedEffectType_EngineBooster)
                        as SpaceShipNamedEffect_Booster;
                }

                return this.m_namedEffectBooster;
            }
        }

        protected SpaceShipNamedEffect_Blink m_namedEffectBlink = null;
        /// <summary>
        /// Looked up through BlinkCharge, which holds the same instance as the other five blink
        /// types, so it reflects all of them.
        /// </summary>
        protected SpaceShipNamedEffect_Blink NamedEffectBlink
        {
            get
            {
                if (this.m_namedEffectBlink == null)
                {
                    this.m_namedEffectBlink = 
                        this.GetShipNamedEffect(ShipNamedEffectType.ShipNamedEffectType_BlinkCharge)
                        as SpaceShipNamedEffect_Blink;
                }

                return this.m_namedEffectBlink;
            }
        }

        #endregion

        /// <summary>
        /// One queued PlayNamedEffect request: m_effectName holds the effect type and m_target the
        /// target it was requested with.
        /// </summary>
        public class CachedNamedEffectInfo
        {
            public ShipNamedEffectType m_effectName;
            public ISpaceTargetProvider m_target;                
        }
    }
}
