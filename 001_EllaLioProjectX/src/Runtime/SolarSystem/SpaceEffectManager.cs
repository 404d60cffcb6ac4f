/*
 * Pools bullets, slot effects, ship effects, global space effects and bullet target wrappers so
 * they can be reused instead of destroyed and rebuilt. Each effect pool maps a key to a queue of
 * idle objects plus the time it was last touched: bullets are keyed by asset name, slot effects by
 * the asset GameObject itself, and ship and global effects by a caller-supplied name. An Alloc
 * method dequeues an idle object or returns null, and the matching Free method parents the object
 * under that pool's cache root and enqueues it, while both adjust an active counter. Tick updates
 * live bullets and then destroys any queue that has gone unused for longer than
 * EffectCacheLifeTime seconds. The cache roots must be set before the first Free call, and Clear
 * empties every pool and zeroes the counters.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceEffectManager
    {
        /// <summary>
        /// Created lazily by Instance on first access and then shared by every caller.
        /// </summary>
        protected static SpaceEffectManager m_instance;
        /// <summary>
        /// Parents for freed objects, one per pool; Free methods read them without a null check, so
        /// the matching SetCache*Root call must come first.
        /// </summary>
        protected Transform m_cacheBulletRoot;
        protected Transform m_cacheSlotEffectRoot;
        protected Transform m_cacheShipEffectRoot;
        protected Transform m_cacheSpaceGlobalEffectRoot;
        /// <summary>
        /// Compared against TimeSpan.TotalSeconds, so it is in seconds: a queue must sit untouched
        /// for 30000 s, about 8.3 hours, before Tick destroys it.
        /// </summary>
        protected const float EffectCacheLifeTime = 30000f;

        /// <summary>
        /// Idle bullets, keyed by the name of the bullet effect asset, so two assets with the same
        /// name share one queue.
        /// </summary>
        protected Dictionary<string, CacheBulletObject> m_cacheBulletDict;
        /// <summary>
        /// Bullets registered through AddBullet; TickBullet ticks them and ClearAllCacheBullet
        /// destroys them, so they are tracked while live rather than while pooled.
        /// </summary>
        protected List<BulletObjectController> m_bulletObjectList;
        /// <summary>
        /// Scratch list of expired keys, filled during the dictionary walk in TickBullet and
        /// emptied at its end.
        /// </summary>
        protected List<string> m_bulletRemoveList;

        protected Dictionary<GameObject, CacheSlotEffectObject> m_cacheSlotEffectDict;
        protected List<GameObject> m_cacheSlotEffectRemoveList;

        /// <summary>
        /// Recycled target wrappers; unlike the effect pools this queue never expires, so its
        /// objects only go away in Clear.
        /// </summary>
        protected Queue<BulletTargetProviderWarpper> m_cacheBulletTargets;

        protected Dictionary<string, CacheShipEffectObject> m_cacheShipEffectDict;
        protected List<string> m_cacheShipEffectRemoveList;

        protected Dictionary<string, CacheSpaceGlobalEffectObject> m_cacheSpaceGlobalEffectDict;
        protected List<string> m_cacheSpaceGlobalEffectRemoveList;

        /// <summary>
        /// Each Alloc call raises its counter even when it returns null, and each Free call lowers
        /// it, so the counts follow calls rather than objects that actually exist.
        /// </summary>
        private int m_activeBulletCount;
        private int m_activeSlotEffectCount;
        private int m_activeShipEffectCount;
        private int m_activeGlobalEffectCount;

        public SpaceEffectManager()
        {
            m_cacheBulletDict = new Dictionary<string, CacheBulletObject>();
            m_bulletObjectList = new List<BulletObjectController>();
            m_bulletRemoveList = new List<string>();
            m_cacheSlotEffectDict = new Dictionary<GameObject, CacheSlotEffectObject>();
            m_cacheSlotEffectRemoveList = new List<GameObject>();
            m_cacheBulletTargets = new Queue<BulletTargetProviderWarpper>();
            m_cacheShipEffectDict = new Dictionary<string, CacheShipEffectObject>();
            m_cacheShipEffectRemoveList = new List<string>();
            m_cacheSpaceGlobalEffectDict = new Dictionary<string, CacheSpaceGlobalEffectObject>();
            m_cacheSpaceGlobalEffectRemoveList = new List<string>();
        }

        /// <summary>
        /// Lazily creates the single shared manager on first read; later reads return the same
        /// object until nothing else replaces m_instance.
        /// </summary>
        public static SpaceEffectManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new SpaceEffectManager();
                }

                return m_instance;
            }
        }
        
        public int ActiveBulletCount
        {
            get
            {
                return m_activeBulletCount;
            }
            private set
            {
                m_activeBulletCount = value;
            }
        }
        
        public int ActiveSlotEffectCount
        {
            get
            {
                return m_activeSlotEffectCount;
            }
            private set
            {
                m_activeSlotEffectCount = value;
            }
        }
        
        public int ActiveShipEffectCount
        {
            get
            {
                return m_activeShipEffectCount;
            }
            private set
            {
                m_activeShipEffectCount = value;
            }
        }
        public int ActiveGlobalEffectCount
        {
            get
            {
                return m_activeGlobalEffectCount;
            }
            private set
            {
                m_activeGlobalEffectCount = value;
            }
        }
        /// <summary>
        /// Sum of the slot, ship and global effect counters; bullets are counted separately and
        /// left out.
        /// </summary>
        public int ActiveSpaceEffectCount
        {
            get
            {
                var count = ActiveSlotEffectCount + ActiveShipEffectCount + ActiveGlobalEffectCount;
                return count;
            }
        }

        /// <summary>
        /// Live bullets are ticked before any pool is expired, and each pool is then swept
        /// independently in a fixed order.
        /// </summary>
        public void Tick()
        {
            this.TickBullet();
            this.TickSlotEffect();
            this.TickShipEffect();
            this.TickSpaceGlobalEffect();
        }
        
        public void SetCacheBulletRoot(Transform root)
        {
            this.m_cacheBulletRoot = root;
        }

        public void SetCacheSlotEffectRoot(Transform root)
        {
            this.m_cacheSlotEffectRoot = root;
        }

        public void SetCacheShipEffectRoot(Transform root)
        {
            this.m_cacheShipEffectRoot = root;
        }

        public void SetCacheSpaceGlobalEffectRoot(Transform root)
        {
            this.m_cacheSpaceGlobalEffectRoot = root;
        }

        /// <summary>
        /// Only bullets registered in m_bulletObjectList are destroyed while live; slot, ship and
        /// global effects are destroyed only if they sit in a pool, and the counters are forced to
        /// zero regardless.
        /// </summary>
        public void Clear()
        {
            this.ClearAllCacheBullet();
            this.ClearSlotEffectObject();
            this.ClearBulletTarget();
            this.ClearShipEffectObject();
            this.ClearSpaceGlobalEffectObject();
            this.m_activeBulletCount = 0;
            this.m_activeSlotEffectCount = 0;
            this.m_activeShipEffectCount = 0;
            this.m_activeGlobalEffectCount = 0;
        }

        /// <summary>
        /// Shared by every Alloc method; the ref parameter lets one helper update whichever counter
        /// field is passed.
        /// </summary>
        private void AddActiveCount(ref int activeCount)
        {
            activeCount = activeCount + 1;
        }
        /// <summary>
        /// Clamps at zero, so an unmatched Free cannot drive a counter negative: 0 becomes -1 and
        /// is then reset to 0.
        /// </summary>
        private void ReduceActiveCount(ref int activeCount)
        {
            activeCount = activeCount - 1;
            activeCount = activeCount < 0 ? 0 : activeCount;
        }

        /// <summary>
        /// One pool entry: the idle bullets for one asset name and the last time an alloc or free
        /// touched them.
        /// </summary>
        public class CacheBulletObject
        {
            public DateTime m_modifyTime;
            public Queue<BulletObjectController> m_cachedBulletQueue;

            public CacheBulletObject()
            {
                this.m_cachedBulletQueue = new Queue<BulletObjectController>();
            }
        }
        /// <summary>
        /// Registration is separate from allocation, so a bullet only gets ticked once the caller
        /// adds it here.
        /// </summary>
        public void AddBullet(BulletObjectController bulletCtrl)
        {
            this.m_bulletObjectList.Add(bulletCtrl);
        }

        /// <summary>
        /// A pooled bullet is returned only when a queue exists for bulletAsset.name and is not
        /// empty; that success also refreshes the queue's timestamp so TickBullet keeps it. Every
        /// other path returns null, and the counter is raised before any of these checks.
        /// </summary>
        public BulletObjectController AllocBullet(GameObject bulletAsset, GameObject onHitAsset)
        {
            this.AddActiveCount(ref this.m_activeBulletCount);
            if (bulletAsset == null)
            {
                if (onHitAsset != null)
                {
                    Debug.LogError(string.Format("AllocBullet error: bulletAsset == null onHitAsset name:{0}",
                        onHitAsset.name));
                }

                return null;
            }
            
            CacheBulletObject cacheObj = null;
            if (this.m_cacheBulletDict.TryGetValue(bulletAsset.name, out cacheObj))
            {
                if (cacheObj.m_cachedBulletQueue.Count > 0)
                {
                    cacheObj.m_modifyTime = Timer.m_currTime;
                    return cacheObj.m_cachedBulletQueue.Dequeue();
                }
            }
            return null;
        }

        /// <summary>
        /// Pooled bullets are destroyed first and then every tracked live bullet; the try/catch
        /// logs the first failure, and the two collections are cleared afterward either way.
        /// </summary>
        protected void ClearAllCacheBullet()
        {
            try
            {
                foreach (var item in this.m_cacheBulletDict)
                {
                    var cachedItem = item.Value;
                    foreach (var bulletCtrl in cachedItem.m_cachedBulletQueue)
                    {
                        // GameObject.Destroy is deferred by Unity to the end of the frame, so the
                        // loop can keep walking the queue.
                        GameObject.Destroy(bulletCtrl.gameObject);
                    }
                }
                foreach (var item in this.m_bulletObjectList)
                {
                    GameObject.Destroy(item.gameObject);
                }
            }
            catch (Exception ex)
            {
                Debug.Log("SpaceEffectManager.ClearAllCacheBullet error:" + ex.Message);
            }
            this.m_cacheBulletDict.Clear();
            this.m_bulletObjectList.Clear();
        }
        /// <summary>
        /// Despite the name the bullet is not destroyed: it is dropped from the live list so Tick
        /// stops updating it, then returned to the pool.
        /// </summary>
        public void DestoryBullet(BulletObjectController bulletCtrl)
        {
            this.m_bulletObjectList.Remove(bulletCtrl);
            this.FreeBullet(bulletCtrl);
        }

        /// <summary>
        /// The counter is lowered before the asset check, so a bullet with no effect asset still
        /// counts as freed but is left where it is and never pooled.
        /// </summary>
        protected void FreeBullet(BulletObjectController bulletCtrl)
        {
            ReduceActiveCount(ref m_activeBulletCount);
			if (bulletCtrl.GetBulletEffectAsset() == null)
            {
				return;
			}
			
			// Reset runs before re-parenting so the bullet enters the pool already in its idle
			// state.
			bulletCtrl.Reset();
            // Passing false keeps the local position, rotation and scale values and re-interprets
            // them under the cache root rather than preserving the world pose.
            bulletCtrl.transform.SetParent(this.m_cacheBulletRoot.transform, false);
            
            CacheBulletObject cacheBullet = null;
            // The pool key is the effect asset's name, so a bullet is reused only by AllocBullet
            // calls whose bulletAsset carries that same name.
            if (this.m_cacheBulletDict.TryGetValue(bulletCtrl.GetBulletEffectAsset().name, out cacheBullet))
            {
                cacheBullet.m_cachedBulletQueue.Enqueue(bulletCtrl);
            }
            else
            {
                cacheBullet = new CacheBulletObject();
                cacheBullet.m_cachedBulletQueue.Enqueue(bulletCtrl);
                this.m_cacheBulletDict.Add(bulletCtrl.GetBulletEffectAsset().name, cacheBullet);
            }
            
            // Freeing refreshes the timestamp just as allocating does, so a queue stays alive
            // while either keeps happening.
            cacheBullet.m_modifyTime = Timer.m_currTime;
        }

        /// <summary>
        /// First updates live bullets, then expires idle bullet queues; destroyed bullets are
        /// dropped along with their key.
        /// </summary>
        protected void TickBullet()
        {
            // Walking backward keeps the remaining indices valid if a bullet removes itself from
            // m_bulletObjectList during its own Tick, for example through DestoryBullet.
            for (int index = this.m_bulletObjectList.Count - 1; index >= 0; index--)
            {
                var bulletCtrl = this.m_bulletObjectList[index];
                bulletCtrl.Tick();
            }
            foreach (var item in this.m_cacheBulletDict)
            {
                var cachedItem = item.Value;
                TimeSpan difTime = Timer.m_currTime - cachedItem.m_modifyTime;
                // A queue untouched for more than EffectCacheLifeTime seconds loses every bullet
                // in it at once, not just the oldest.
                if (difTime.TotalSeconds > EffectCacheLifeTime)
                {
                    foreach (var bulletCtrl in cachedItem.m_cachedBulletQueue)
                    {
                        GameObject.Destroy(bulletCtrl.gameObject);
                    }
                    this.m_bulletRemoveList.Add(item.Key);
                }
            }
            // Keys are removed only after the enumeration ends, because a Dictionary cannot be
            // modified while it is being enumerated.
            foreach (var item in this.m_bulletRemoveList)
            {
                this.m_cacheBulletDict.Remove(item);
            }
            this.m_bulletRemoveList.Clear();
        }
        /// <summary>
        /// One pool entry for slot effects: the idle effects built from one asset and the last time
        /// they were touched.
        /// </summary>
        public class CacheSlotEffectObject
        {
            public DateTime m_modifyTime;
            public Queue<SlotEffectObject> m_cachedSlotEffectQueue;

            public CacheSlotEffectObject()
            {
                this.m_cachedSlotEffectQueue = new Queue<SlotEffectObject>();
            }
        }
        /// <summary>
        /// Keyed by the asset reference, not its name, so two different assets with equal names get
        /// separate pools; effectAsset must be non-null because Dictionary rejects a null key.
        /// </summary>
        public SlotEffectObject AllocSlotEffectObject(GameObject effectAsset)
        {
            this.AddActiveCount(ref this.m_activeSlotEffectCount);
            CacheSlotEffectObject queueObject = null;
            if (this.m_cacheSlotEffectDict.TryGetValue(effectAsset, out queueObject))
            {
                if (queueObject.m_cachedSlotEffectQueue.Count > 0)
                {
                    queueObject.m_modifyTime = Timer.m_currTime;
                    return queueObject.m_cachedSlotEffectQueue.Dequeue();
                }
            }
            return null;
        }

        /// <summary>
        /// Tries the pool first and otherwise instantiates effectAsset, then re-parents, activates
        /// and configures the effect and starts it; the active counter is raised once, inside
        /// AllocSlotEffectObject, on both paths.
        /// </summary>
        public T CreateSlotEffect<T>(BulletTargetProviderWarpper target, GameObject effectAsset, int currLODLevel,
            float effectDurationTime, float effectScale, Transform parentTransform,bool needRotateToTarget = false)
            where T : SlotEffectObject, new()
        {
            var allocated = AllocSlotEffectObject(effectAsset);
            var effect = allocated as T;
            // A pooled object for this asset that is not a T cannot be returned as one, so it is
            // destroyed rather than pooled again; a fresh T is built below.
            if (effect == null && allocated != null)
            {
                allocated.Destory();
            }
            if (effect == null)
            {
                effect = new T();
                // Recording the source asset is what lets FreeSlotEffectObject find this effect's
                // pool later.
                effect.m_effectAsset = effectAsset;
                effect.m_effectObject = GameObject.Instantiate<GameObject>(effectAsset);
                effect.m_audioHelper = effect.m_effectObject.GetComponent<CRIAudioSourceHelperImpl>();

            }

            // Re-parenting and activation come before LOD, scale and lifetime are applied, so
            // PlayEffect always starts an object that is attached and visible.
            effect.m_effectObject.transform.SetParent(parentTransform, false);
            effect.m_effectObject.SetActive(true);
            effect.SetLODLevel(currLODLevel);
            effect.SetScale(effectScale);
            effect.SetEffectLifeTime(effectDurationTime);
            effect.m_target = target;
            if (needRotateToTarget)
            {
                // Aims the effect at the target's on-hit point with world up as the up vector;
                // target must be non-null when this flag is set.
                effect.m_effectObject.transform.LookAt(target.GetWorldTargetOnHitPosition(), Vector3.up);
            }
            effect.PlayEffect();
            return effect;
        }

        /// <summary>
        /// Effects missing their asset or GameObject are counted as freed but not pooled; the rest
        /// are reset, moved under the slot cache root and enqueued under their asset.
        /// </summary>
        public void FreeSlotEffectObject(SlotEffectObject slotEffect)
        {
            this.ReduceActiveCount(ref this.m_activeSlotEffectCount);
            if (slotEffect.m_effectAsset == null || slotEffect.m_effectObject == null)
            {
                return;
            }
            
            slotEffect.Reset();
            slotEffect.m_effectObject.transform.SetParent(this.m_cacheSlotEffectRoot.transform, false);
            CacheSlotEffectObject queueObject = null;
            if (this.m_cacheSlotEffectDict.TryGetValue(slotEffect.m_effectAsset, out queueObject))
            {
                queueObject.m_cachedSlotEffectQueue.Enqueue(slotEffect);
            }
            else
            {
                queueObject = new CacheSlotEffectObject();
                queueObject.m_cachedSlotEffectQueue.Enqueue(slotEffect);
                this.m_cacheSlotEffectDict.Add(slotEffect.m_effectAsset, queueObject);
            }

            queueObject.m_modifyTime = Timer.m_currTime;
        }

        /// <summary>
        /// Destroys every pooled slot effect through its own Destory method; live effects are not
        /// tracked here and are not touched.
        /// </summary>
        protected void ClearSlotEffectObject()
        {
            try
            {
                foreach (var item in this.m_cacheSlotEffectDict)
                {
                    var cachedItem = item.Value;
                    foreach (var effectObj in cachedItem.m_cachedSlotEffectQueue)
                    {
                        effectObj.Destory();
                    }

                    cachedItem.m_cachedSlotEffectQueue.Clear();
                }
            }
            catch (Exception ex)
            {
                Debug.Log("SpaceEffectManager.ClearSlotEffectObject Error:" + ex.Message);
            }
            this.m_cacheSlotEffectDict.Clear();
        }

        /// <summary>
        /// Same expiry rule as TickBullet: a queue idle for longer than EffectCacheLifeTime has all
        /// its effects destroyed, and its key is removed after the walk.
        /// </summary>
        protected void TickSlotEffect()
        {
            foreach (var item in this.m_cacheSlotEffectDict)
            {
                var cachedItem = item.Value;
                TimeSpan difTime = Timer.m_currTime - cachedItem.m_modifyTime;
                if (difTime.TotalSeconds > EffectCacheLifeTime)
                {
                    foreach (var slotEffect in cachedItem.m_cachedSlotEffectQueue)
                    {
                        slotEffect.Destory();
                    }
                    this.m_cacheSlotEffectRemoveList.Add(item.Key);
                }
            }
            foreach (var item in this.m_cacheSlotEffectRemoveList)
            {
                this.m_cacheSlotEffectDict.Remove(item);
            }
            this.m_cacheSlotEffectRemoveList.Clear();
        }
        
        /// <summary>
        /// Reuses a released wrapper when one is queued and points it at the new target, so steady
        /// firing stops creating new wrappers.
        /// </summary>
        public BulletTargetProviderWarpper AllocBulletTarget(IBulletTargetProvider target)
        {
            BulletTargetProviderWarpper bulletTarget;
            if (this.m_cacheBulletTargets.Count > 0)
            {
                bulletTarget = this.m_cacheBulletTargets.Dequeue();
                bulletTarget.SetTarget(target);
            }
            else
            {
                bulletTarget = new BulletTargetProviderWarpper(target);
            }
            return bulletTarget;
        }
        
        /// <summary>
        /// Position overload of the same recycling, for targets given as a point rather than a
        /// provider.
        /// </summary>
        public BulletTargetProviderWarpper AllocBulletTarget(Vector3 pos)
        {
            BulletTargetProviderWarpper bulletTarget;
            if (this.m_cacheBulletTargets.Count > 0)
            {
                bulletTarget = this.m_cacheBulletTargets.Dequeue();
                bulletTarget.SetTarget(pos);
            }
            else
            {
                bulletTarget = new BulletTargetProviderWarpper(pos);
            }
            return bulletTarget;
        }

        /// <summary>
        /// Null is ignored; the Contains check keeps a wrapper freed twice from being queued twice
        /// and then handed out to two callers at once.
        /// </summary>
        public void FreeBulletTarget(BulletTargetProviderWarpper targetWarpper)
        {
            if (targetWarpper != null)
            {
                targetWarpper.Release();
                if (!m_cacheBulletTargets.Contains(targetWarpper))
                {
                    m_cacheBulletTargets.Enqueue(targetWarpper);
                }
            }
        }
        
        /// <summary>
        /// Releases every queued wrapper before emptying the queue; a failure is logged and the
        /// queue is still cleared.
        /// </summary>
        protected void ClearBulletTarget()
        {
            try
            {
                foreach (var item in this.m_cacheBulletTargets)
                {
                    item.Release();
                }
            }
            catch (Exception ex)
            {
                Debug.Log("SpaceEffectManager.ClearBulletTarget error: " + ex.Message);
            }
            this.m_cacheBulletTargets.Clear();
        }
        
        /// <summary>
        /// One pool entry for ship effects, keyed by the caller's effect name.
        /// </summary>
        public class CacheShipEffectObject
        {
            public DateTime m_modifyTime;
            public Queue<ShipEffectObjectBase> m_cacheShipEffectObjectQueue;

            public CacheShipEffectObject()
            {
                this.m_cacheShipEffectObjectQueue = new Queue<ShipEffectObjectBase>();
            }
        }
        /// <summary>
        /// Returns a queued ship effect for effectName or null; a hit refreshes the queue's
        /// timestamp, and the counter rises on every call.
        /// </summary>
        public ShipEffectObjectBase AllocShipEffectObject(string effectName)
        {
            this.AddActiveCount(ref this.m_activeShipEffectCount);
            CacheShipEffectObject queueObject = null;
            if (this.m_cacheShipEffectDict.TryGetValue(effectName, out queueObject))
            {
                if (queueObject.m_cacheShipEffectObjectQueue.Count > 0)
                {
                    queueObject.m_modifyTime = Timer.m_currTime;
                    return queueObject.m_cacheShipEffectObjectQueue.Dequeue();
                }
            }
            return null;
        }

        /// <summary>
        /// A null effect, or one whose transform reads as null, only lowers the counter; unlike
        /// bullets and slot effects the object is not reset before it is pooled.
        /// </summary>
        public void FreeShipEffectObject(string effectName, ShipEffectObjectBase effectCtrl)
        {
            this.ReduceActiveCount(ref this.m_activeShipEffectCount);
            if (effectCtrl == null || effectCtrl.transform == null)
            {
                return;
            }

            effectCtrl.transform.SetParent(this.m_cacheShipEffectRoot, false);
            CacheShipEffectObject queueObject = null;
            // The pool key is whatever name the caller passes, so AllocShipEffectObject finds this
            // object only when called with the same string.
            if (this.m_cacheShipEffectDict.TryGetValue(effectName, out queueObject))
            {
                queueObject.m_cacheShipEffectObjectQueue.Enqueue(effectCtrl);
            }
            else
            {
                queueObject = new CacheShipEffectObject();
                queueObject.m_cacheShipEffectObjectQueue.Enqueue(effectCtrl);
                this.m_cacheShipEffectDict.Add(effectName, queueObject);
            }

            queueObject.m_modifyTime = Timer.m_currTime;
        }

        /// <summary>
        /// Destroys pooled ship effects and empties each queue; an exception is logged as an error
        /// and the dictionary is cleared anyway.
        /// </summary>
        protected void ClearShipEffectObject()
        {
            try
            {
                foreach (var item in this.m_cacheShipEffectDict)
                {
                    foreach (var effectCtrl in item.Value.m_cacheShipEffectObjectQueue)
                    {
                        effectCtrl.Destroy();
                    }
                    item.Value.m_cacheShipEffectObjectQueue.Clear();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("SpaceEffectManager.ClearShipEffectObject Error: " + ex.Message);
            }
            this.m_cacheShipEffectDict.Clear();
        }

        /// <summary>
        /// Expires idle ship effect queues by the same EffectCacheLifeTime rule as the other pools.
        /// </summary>
        protected void TickShipEffect()
        {
            foreach (var item in this.m_cacheShipEffectDict)
            {
                var cachedItem = item.Value;
                TimeSpan difTime = Timer.m_currTime - cachedItem.m_modifyTime;
                if (difTime.TotalSeconds > EffectCacheLifeTime)
                {
                    foreach (var effectCtrl in cachedItem.m_cacheShipEffectObjectQueue)
                    {
                        effectCtrl.Destroy();
                    }
                    this.m_cacheShipEffectRemoveList.Add(item.Key);
                }
            }
            foreach (var item in this.m_cacheShipEffectRemoveList)
            {
                this.m_cacheShipEffectDict.Remove(item);
            }
            this.m_cacheShipEffectRemoveList.Clear();
        }
        /// <summary>
        /// One pool entry for global space effects, keyed by the caller's effect name.
        /// </summary>
        public class CacheSpaceGlobalEffectObject
        {
            public DateTime m_modifyTime;
            public Queue<SpaceGlobalEffectController> m_cacheSpaceGlobalEffectQueue;

            public CacheSpaceGlobalEffectObject()
            {
                this.m_cacheSpaceGlobalEffectQueue = new Queue<SpaceGlobalEffectController>();
            }
        }
        /// <summary>
        /// Returns a queued global effect for effectName or null; the counter is raised before the
        /// lookup.
        /// </summary>
        public SpaceGlobalEffectController AllocSpaceGlobalEffect(string effectName)
        {
            this.AddActiveCount(ref this.m_activeGlobalEffectCount);
            CacheSpaceGlobalEffectObject queueObject = null;
            if (this.m_cacheSpaceGlobalEffectDict.TryGetValue(effectName, out queueObject))
            {
                if (queueObject.m_cacheSpaceGlobalEffectQueue.Count > 0)
                {
                    queueObject.m_modifyTime = Timer.m_currTime;
                    return queueObject.m_cacheSpaceGlobalEffectQueue.Dequeue();
                }
            }
            return null;
        }

        /// <summary>
        /// effectCtrl must be non-null, since its transform is read with no check; nothing is reset
        /// here before the object is enqueued.
        /// </summary>
        public void FreeSpaceGlobalEffectObject(string effectName, SpaceGlobalEffectController effectCtrl)
        {
            this.ReduceActiveCount(ref this.m_activeGlobalEffectCount);
            effectCtrl.transform.SetParent(this.m_cacheSpaceGlobalEffectRoot, false);
            CacheSpaceGlobalEffectObject queueObject = null;
            if (this.m_cacheSpaceGlobalEffectDict.TryGetValue(effectName, out queueObject))
            {
                queueObject.m_cacheSpaceGlobalEffectQueue.Enqueue(effectCtrl);
            }
            else
            {
                queueObject = new CacheSpaceGlobalEffectObject();
                queueObject.m_cacheSpaceGlobalEffectQueue.Enqueue(effectCtrl);
                this.m_cacheSpaceGlobalEffectDict.Add(effectName, queueObject);
            }

            queueObject.m_modifyTime = Timer.m_currTime;
        }

        /// <summary>
        /// Destroys pooled global effects and empties each queue; any exception is logged and the
        /// dictionary is still cleared.
        /// </summary>
        protected void ClearSpaceGlobalEffectObject()
        {
            try
            {
                foreach (var item in this.m_cacheSpaceGlobalEffectDict)
                {
                    foreach (var effectCtrl in item.Value.m_cacheSpaceGlobalEffectQueue)
                    {
                        effectCtrl.Destroy();
                    }
                    item.Value.m_cacheSpaceGlobalEffectQueue.Clear();
                }
            }
            catch (Exception ex)
            {
                Debug.Log("SpaceEffectManager.ClearSpaceGlobalEffectObject error: " + ex.Message);
            }
            this.m_cacheSpaceGlobalEffectDict.Clear();
        }

        /// <summary>
        /// Last sweep in Tick: global effect queues idle for longer than EffectCacheLifeTime are
        /// destroyed and their keys removed after the walk.
        /// </summary>
        protected void TickSpaceGlobalEffect()
        {
            foreach (var item in this.m_cacheSpaceGlobalEffectDict)
            {
                var cachedItem = item.Value;
                TimeSpan difTime = Timer.m_currTime - cachedItem.m_modifyTime;
                if (difTime.TotalSeconds > EffectCacheLifeTime)
                {
                    foreach (var effectCtrl in cachedItem.m_cacheSpaceGlobalEffectQueue)
                    {
                        effectCtrl.Destroy();
                    }
                    this.m_cacheSpaceGlobalEffectRemoveList.Add(item.Key);
                }
            }
            foreach (var item in this.m_cacheSpaceGlobalEffectRemoveList)
            {
                this.m_cacheSpaceGlobalEffectDict.Remove(item);
            }
            this.m_cacheSpaceGlobalEffectRemoveList.Clear();
        }
    }
}
