/*
 * Drives the visuals and lifecycle of one bullet. An owner first gives it its flight and impact
 * assets, launch transform, target and timing, then calls StartBulletFly, then calls Tick every
 * frame. The state moves from None to Flying or BurstFly, then to OnHit, then to Destroy, and Tick
 * destroys the bullet once the life deadline passes while auto-destroy is on. The flight and
 * impact effects each carry a LODSwitcher whose level callbacks create per-level child prefabs on
 * demand and keep only the current one active. On destruction the class notifies listeners,
 * releases the target through SpaceEffectManager and may pass the bullet back to it, and Reset
 * clears the state for reuse.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem;

using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Art;
using SimpleLOD;
using UnityEngine;

/// <summary>
/// Movement is left to derived classes through UpdateBulletFly, and OnBulletHit is protected and
/// virtual, so hits are raised from derived code.
/// </summary>
public class BulletObjectController : PrefabControllerBase {

    protected enum BulletTargetType {
        Transform,
        Position,
    }

    /// <summary>
    /// None is the idle state set by Reset. DestroyBullet does nothing in None or Destroy, and Tick
    /// acts only in Flying, BurstFly and OnHit.
    /// </summary>
    public enum BulletControllerState {
        None,
        Flying,
        BurstFly,
        OnHit,
        Destroy,
    }

    /// <summary>
    /// Created once in Awake, so the same delegate instance is passed to both
    /// RegisterTargetDestroyEvent and UnregisterTargetDestroyEvent.
    /// </summary>
    protected Action<object> m_onBulletTargetDestroy;
    protected BulletControllerState m_bulletCtrlState;
    protected WeaponCategory m_bulletType;
    protected float m_bulletFlyTime;          //子弹人为设置的飞行时间
    protected float m_bulletLifeTime;         //子弹总的声明周期 从飞行 击中到消失
    protected bool m_isBulletRebound;
    protected const float BulletOnHitEffectFadeOutMaxLifeTime = 5.0f;
    /// <summary>
    /// An absolute deadline, set in StartBulletFly to Timer.m_currTime plus m_bulletLifeTime; Tick
    /// compares the current time against it.
    /// </summary>
    protected DateTime m_currLifeTime;      //声明周期确定后开始计时 且仅计时一次
    protected DateTime m_currFlyOutTime;    //飞出的时间 计时一次
    /// <summary>
    /// m_isHit is set from outside through SetIsHit and decides whether OnBulletHit shows the
    /// impact and applies damage. m_isOnHit only records that OnBulletHit ran and is what
    /// IsBulletHit reports.
    /// </summary>
    protected bool m_isHit;                 //命中标志
    protected bool m_isOnHit;               //击中后状态
    protected BulletTargetProviderWarpper m_bulletTarget;
    protected Transform m_bulletTargetTransform;
    protected Transform m_bulletLaunchTransform;
    protected Vector3 m_worldBulletLaunchInitPosition;      //提前缓存 方便后续移动
    protected Quaternion m_worldBulletLaunchInitRotate;     //提前缓存 方便后续移动
    protected GameObject m_bulletEffectAsset;   //特效的asset
    protected GameObject m_bulletEffectObject;  //特效的实例化的gameobject  带lodswitcher的那个
    /// <summary>
    /// Indexed by LOD level from 0 to MAXLODLEVEL - 1 and filled on demand by
    /// OnBulletEffectLODLevelChanged; Reset stops the entries but keeps them.
    /// </summary>
    protected GameObject[] m_bulletEffectLODObjectArray = new GameObject[MAXLODLEVEL];    //资源实例化的gameobject
    protected int m_currBulletLODLevel;     //当前lod等级
    protected Vector3 m_bulletEffectObjectInitDir;     //特效的初始方向
    protected Vector3 m_onHitEffectOjbectInitDir;      //击中特效的初始方向
    protected float m_bulletScale = 1f;     //子弹尺寸、伤害范围的缩放系数 默认1
    protected GameObject m_onHitEffectAsset;    //命中特效的asset
    protected GameObject m_onHitEffectObject;   //命中特效的实例化的gameobject  带lodswitcher的那个
    protected float m_onHitEffectLastTime;      //命中特效最大的消失时间 从动画的最长时间计算而来 防止制作特效时间填错 默认的时候
    /// <summary>
    /// Turned off when BulletFlyTime is set to 0. Only Reset turns it back on, so setting a nonzero
    /// fly time later does not restore it.
    /// </summary>
    protected bool m_isAutoDestroy = true;      //是否自动销毁（超过最大寿命）
    protected bool m_isHitOnShield;             //是否只打到盾牌 没打到reactor
    protected GameObject[] m_onHitEffectLODObjectArray = new GameObject[MAXLODLEVEL];  //资源实例化的gameobject
    /// <summary>
    /// Makes OnHitEffectLODLevelChanged act once per use; Reset clears it.
    /// </summary>
    protected bool m_isOnHitEffectLODObjectHasCreated = false;
    protected const int MAXLODLEVEL = 3;
    /// <summary>
    /// Overwritten by every PlayEffect call, so it holds only the systems of the object played
    /// last.
    /// </summary>
    protected ParticleSystem[] m_particleSystems;
    /// <summary>
    /// Looked up from the first bullet LOD object passed to SetBulletObjectScale, then kept and
    /// used for every later level; ResetEffect calls ResetScale on it.
    /// </summary>
    protected FxParticleScaler m_fxParticleScaler;
    /// <summary>
    /// The integer values below are what SetBulletEffectObjectStateImp writes to this Animator
    /// parameter for Flying, BurstFly and OnHit.
    /// </summary>
    protected const string BulletAniStateName = "BulletState";  //动画的BulletState参数名
    protected const int BulletAniStateParam_Fly = 1;            //飞行态
    protected const int BulletAniStateParam_BurstFly = 2;       //加速飞行态
    protected const int BulletAniStateParam_FadeOut = 3;        //消失态

    /// <summary>
    /// Invoked with this bullet in OnBulletDestroy, before the target is released; Reset clears it
    /// so listeners do not carry over to the next use.
    /// </summary>
    public CustomAction<object> m_eventOnBulletDestory = new CustomAction<object>();

    protected BulletControllerState BulletCtrlState {
        get {
            return m_bulletCtrlState;
        }
        set {
            m_bulletCtrlState = value;
        }
    }

    public bool CachedWhenDestroy {
        get {
            return m_cachedWhenDestroy;
        }
        set {
            m_cachedWhenDestroy = value;
        }
    }
    protected bool m_cachedWhenDestroy = true;

    public WeaponCategory BulletType {
        get {
            return m_bulletType;
        }
        set {
            m_bulletType = value;
        }
    }

    /// <summary>
    /// Set this before StartBulletFly, because the lifetime and fly-out deadlines are computed
    /// there from the current value.
    /// </summary>
    public float BulletFlyTime {
        get {
            return m_bulletFlyTime;
        }
        set {
            m_bulletFlyTime = value;

            if (m_bulletFlyTime == 0) {  //当子弹飞行时间为0的情况 寿命计算也不用juguo了
                m_isAutoDestroy = false;
            }
        }
    }

    /// <summary>
    /// Holds the value computed by CalcBulletLifeTime in the latest StartBulletFly.
    /// </summary>
    public float BulletLifeTime {
        get {
            return m_bulletLifeTime;
        }

        private set {
        }
    }

    /// <summary>
    /// Applied when an LOD child is activated, so it must be set before the LOD callbacks fire for
    /// it to take effect.
    /// </summary>
    public float BulletScale {
        get {
            return m_bulletScale;
        }
        set {
            m_bulletScale = value;
        }
    }

    public bool IsBulletRebound {
        get {
            return m_isBulletRebound;
        }
        set {
            m_isBulletRebound = value;
        }
    }
    /// <summary>
    /// These type names are resolved through ClassLoader when SetBulletAsset and SetOnHitAsset add
    /// the LOD components at runtime.
    /// </summary>
    protected static TypeDNName m_lodSwitcherDescTypeDNName = new TypeDNName("Assembly-CSharp-firstpass@SimpleLOD.LODSwitcherDesc");
    protected static TypeDNName m_lodSwitcherTypeDNName = new TypeDNName("Assembly-CSharp-firstpass@SimpleLOD.LODSwitcher");

    protected void Awake() {
        m_onBulletTargetDestroy = OnBulletTargetDestory;
    }

    public virtual void Init() {
    }

    /// <summary>
    /// Call once per frame. The deadline check comes before the update, so on the frame the life
    /// runs out no movement or follow step runs. Example: a fly time of 2 s with a 0.5 s impact
    /// gives (2 + 5) * 1.2 = 8.4 s before forced destruction.
    /// </summary>
    public void Tick() {
        switch (BulletCtrlState) {
            case BulletControllerState.Flying:
            case BulletControllerState.BurstFly:
                if (m_isAutoDestroy && Timer.m_currTime > m_currLifeTime) { //自动销毁 并且超时了  销毁
                    DestroyBullet();
                    return;
                } else {
                    UpdateBulletFly();
                }
                break;
            case BulletControllerState.OnHit:
                if (m_isAutoDestroy && Timer.m_currTime > m_currLifeTime) { //自动销毁 并且超时了  销毁
                    DestroyBullet();
                    return;
                }

                UpdateBulletOnHit();

                break;
        }
    }

    /// <summary>
    /// Deactivates the bullet, stops and unscales every LOD child, resets both LODSwitchers and
    /// restores the per-shot fields. The instantiated effect objects are kept, so the assets do not
    /// need to be set again. m_isHit, m_currBulletLODLevel, m_onHitEffectLastTime and
    /// CachedWhenDestroy keep their values.
    /// </summary>
    public virtual void Reset() {
        gameObject.SetActive(false);

        if (m_bulletEffectObject != null) {
            m_bulletEffectObject.SetActive(false);
            foreach (var go in m_bulletEffectLODObjectArray) {
                if (go != null) {
                    ResetEffect(go);
                }
            }
            LODSwitcher lodSwitcher = m_bulletEffectObject.GetComponent<LODSwitcher>();
            // This relies on SetBulletAsset having added a LODSwitcher to the effect object.
            lodSwitcher.Reset();
        }

        if (m_onHitEffectObject != null) {
            m_onHitEffectObject.SetActive(false);
            foreach (var go in m_onHitEffectLODObjectArray) {
                if (go != null) {
                    ResetEffect(go);
                }
            }
            LODSwitcher lodSwitcher = m_onHitEffectObject.GetComponent<LODSwitcher>();
            lodSwitcher.Reset();
        }

        m_bulletCtrlState = BulletControllerState.None;
        m_bulletEffectObjectInitDir = Vector3.forward;
        m_onHitEffectOjbectInitDir = Vector3.forward;
        m_bulletFlyTime = 0;
        m_isAutoDestroy = true;
        m_bulletLaunchTransform = null;
        m_bulletScale = 1;
        m_bulletTarget = null;
        m_bulletTargetTransform = null;
        m_isBulletRebound = false;
        m_isOnHit = false;
        m_isOnHitEffectLODObjectHasCreated = false;
        m_worldBulletLaunchInitPosition = Vector3.zero;
        m_worldBulletLaunchInitRotate = Quaternion.identity;

        m_eventOnBulletDestory.Clear();
    }

    /// <summary>
    /// SetBulletTarget and SetBulletLaunchTransform must already have been called, because showing
    /// the effect reads the target's hit position and the cached launch point. The state is set
    /// before the effect is shown so that the LOD callback applies the Flying animation.
    /// </summary>
    public virtual void StartBulletFly() {
        BulletCtrlState = BulletControllerState.Flying;
        m_isOnHit = false;
        m_bulletLifeTime = CalcBulletLifeTime();
        m_currLifeTime = Timer.m_currTime.AddSeconds(m_bulletLifeTime);
        m_currFlyOutTime = Timer.m_currTime.AddSeconds(m_bulletFlyTime);

        ShowBulletEffectObject(true);

        //强制LOD计算
        if(m_bulletEffectObject!=null) {
            LODSwitcher lodSwitcher = m_bulletEffectObject.GetComponent<LODSwitcher>();
            // Computing the level here fires OnBulletEffectLODLevelChanged, which creates and
            // activates the current level's child.
            lodSwitcher.ComputeLODLevel();
        }
    }

    public virtual void StopBulletFly() {
    }

    /// <summary>
    /// Fly time plus the longer of the impact duration and the 5 s floor, plus 20%. Examples: a 2 s
    /// flight with a 0.5 s impact gives 8.4 s, and a 2 s flight with a 6.6 s impact gives (2 + 6.6)
    /// * 1.2 = 10.32 s.
    /// </summary>
    protected virtual float CalcBulletLifeTime() {
        return (m_bulletFlyTime + (m_onHitEffectLastTime > BulletOnHitEffectFadeOutMaxLifeTime ? m_onHitEffectLastTime : BulletOnHitEffectFadeOutMaxLifeTime)) * 1.2f; //increase 20%
    }

    protected virtual void UpdateBulletFly() {
    }

    /// <summary>
    /// By default the OnHit phase only keeps the impact effect on the moving target.
    /// </summary>
    protected virtual void UpdateBulletOnHit() {
        SetOnHitEffectFollowTarget();
    }

    /// <summary>
    /// A null asset gets an empty GameObject in its place, so that positioning and LOD calls still
    /// have an object. Such an object has no PrefabResourceContainer, so its LOD callback only logs
    /// a warning. Each call instantiates a new object and adds a new LODSwitcher.
    /// </summary>
    public virtual void SetBulletAsset(GameObject bulletAsset, Camera camera) {
        m_bulletEffectAsset = bulletAsset;
        if (bulletAsset == null) {
            m_bulletEffectObject = new GameObject();
        } else {
            m_bulletEffectObject = GameObject.Instantiate(bulletAsset);
        }
        m_bulletEffectObject.transform.SetParent(gameObject.transform, false);
        m_bulletEffectObject.SetActive(false);
        // The asset's own forward is captured before any rotation; ShowBulletEffectObject rotates
        // from it toward the target.
        m_bulletEffectObjectInitDir = m_bulletEffectObject.transform.forward;

        var lodSwitcherDesc = m_bulletEffectObject.GetComponent<LODSwitcherDesc>();
        // The fallback switches LOD by camera distance with bounds of 30 and 150 and deactivates
        // at 100.
        if (lodSwitcherDesc == null) {
            Debug.LogWarning(string.Format("SetBulletAsset error: bullet: {0} has not set lodswithcherDesc", m_bulletEffectObject.name));
            var mType = ClassLoader.Instance.LoadType(m_lodSwitcherDescTypeDNName);
            lodSwitcherDesc = m_bulletEffectObject.AddComponent(mType) as LODSwitcherDesc;
            lodSwitcherDesc.m_lodSwitchMode = LODSwitcherDesc.LODSwitchMode.CameraDistance;
            lodSwitcherDesc.m_lodSeparateSizes = new float[] { 30.0f, 150.0f };
            lodSwitcherDesc.m_deactivateAtDistance = 100.0f;
        }
        var type = ClassLoader.Instance.LoadType(m_lodSwitcherTypeDNName);
        var lodSwitcher = m_bulletEffectObject.AddComponent(type) as LODSwitcher;
        // The handler is attached before Init, so a level reported during initialisation also
        // reaches it.
        lodSwitcher.EventLODLevelChanged += OnBulletEffectLODLevelChanged; // LOD 绑定事件 ButteObjLOD事件 最终回调
        lodSwitcher.Init(lodSwitcherDesc, camera);
    }

    public GameObject GetBulletEffectAsset() {
        return m_bulletEffectAsset;
    }

    /// <summary>
    /// With no asset, no impact object exists and the duration is 0.5 s, so CalcBulletLifeTime
    /// falls back to its 5 s floor. Otherwise the duration is measured from the prefab before the
    /// object is deactivated.
    /// </summary>
    public virtual void SetOnHitAsset(GameObject onHitAsset, Camera camera) {
        m_onHitEffectAsset = onHitAsset;
        if (onHitAsset == null) {
            m_onHitEffectObject = null;
            m_onHitEffectLastTime = 0.5f;   //兼容不设置命中特效的
        } else {
            m_onHitEffectObject = GameObject.Instantiate(onHitAsset);
            m_onHitEffectObject.transform.SetParent(gameObject.transform, false);
            m_onHitEffectOjbectInitDir = m_onHitEffectObject.transform.forward;
            m_onHitEffectLastTime = CalcOnHitEffectLastTime(m_onHitEffectObject);
            m_onHitEffectObject.SetActive(false);

            var lodSwitcherDesc = m_onHitEffectObject.GetComponent<LODSwitcherDesc>();
            // Unlike the flight effect, a missing descriptor here is logged as an error; the same
            // distance-based fallback is then used.
            if (lodSwitcherDesc == null) {
                Debug.LogError(string.Format("SetOnHitAsset error: bullet: {0} has not set lodswithcherDesc", onHitAsset.name));
                var mType = ClassLoader.Instance.LoadType(m_lodSwitcherDescTypeDNName);
                lodSwitcherDesc = m_onHitEffectObject.AddComponent(mType) as LODSwitcherDesc;
                lodSwitcherDesc.m_lodSwitchMode = LODSwitcherDesc.LODSwitchMode.CameraDistance;
                lodSwitcherDesc.m_lodSeparateSizes = new float[] { 30.0f, 150.0f };
                lodSwitcherDesc.m_deactivateAtDistance = 100.0f;
            }
            var type = ClassLoader.Instance.LoadType(m_lodSwitcherTypeDNName);
            var lodSwitcher = m_onHitEffectObject.AddComponent(type) as LODSwitcher;
            lodSwitcher.EventLODLevelChanged += OnHitEffectLODLevelChanged;     // LOD 绑定事件 onHitObjLOD事件 最终回调
            lodSwitcher.Init(lodSwitcherDesc, camera);
        }
    }

    public GameObject GetOnHitEffectAsset() {
        return m_onHitEffectAsset;
    }

    /// <summary>
    /// Takes the largest start delay plus duration among the particle systems of the LOD0 asset
    /// found on the instantiated impact object, then adds 10%. Example: systems of 0.2 + 1.0 and 0
    /// + 2.0 give 2.0 * 1.1 = 2.2 s. It returns 0.5 when there is no container or asset, and 0 when
    /// the asset has no particle systems.
    /// </summary>
    protected float CalcOnHitEffectLastTime(GameObject onHitEffectObject) {  //计算命中后的缓慢消失特效的最长持续时间 
        PrefabResourceContainer resContainer = m_onHitEffectObject.GetComponent<PrefabResourceContainer>();
        if (resContainer != null) {
            GameObject assetGO = resContainer.GetAsset<GameObject>(GetOnHitLODEffectNameByLODLevel(0));
            if (assetGO != null) {
                var pss = assetGO.GetComponentsInChildren<ParticleSystem>();
                float retTime = 0;
                float tempTime = 0;
                foreach (ParticleSystem ps in pss) {
                    tempTime = ps.main.startDelayMultiplier + ps.main.duration;
                    if (tempTime > retTime) {
                        retTime = tempTime;
                    }
                }

                return retTime * 1.1f;  // increase 10%
            }
        }

        return 0.5f;
    }

    /// <summary>
    /// Called by the flight LODSwitcher. Levels outside 0 to 2 are ignored. Each level's child is
    /// created once and cached, then shown, scaled and put into the current animation state, and
    /// the other levels are hidden.
    /// </summary>
    protected virtual void OnBulletEffectLODLevelChanged(int LODLevel) { //LOD 变化的时候 LODswitcher会调用   同时将对应特效的状态也设置 保证一致
        if (LODLevel >= MAXLODLEVEL || LODLevel < 0) {
            return;
        }
        m_currBulletLODLevel = LODLevel;

        if (m_bulletEffectLODObjectArray[LODLevel] == null && m_bulletEffectObject != null) {
            var resContainer = m_bulletEffectObject.GetComponent<PrefabResourceContainer>();
            if (resContainer == null) {
                Debug.LogWarning("OnBulletEffectLODLevelChanged error: resContainer == null");
                // This return also skips hiding the other levels.
                return;
            }
            GameObject assetGO = resContainer.GetAsset<GameObject>(GetBulletLODEffectNameByLODLevel(LODLevel));
            if (assetGO != null) {
                GameObject insGO = GameObject.Instantiate(assetGO); //实例化该等级的特效
                insGO.transform.SetParent(m_bulletEffectObject.transform, false);
                m_bulletEffectLODObjectArray[LODLevel] = insGO; //指定GO存起来

                //设置层级
                var arrRenderers = insGO.GetComponentsInChildren<Renderer>(true);
                foreach (var renderer in arrRenderers) {
                    SpaceObjectUtil.SetRendererSortingOrderByMaterial(renderer);
                }
            }
        }

        var currLODGo = m_bulletEffectLODObjectArray[LODLevel];
        if (currLODGo != null) {
            currLODGo.SetActive(true);

            // Scale is set from one times the bullet scale. ResetEffect restores the scale to one on
            // Reset, so pooled reuse does not compound it.
            SetBulletObjectScale(currLODGo);
            // Reapplying the state makes a level that appears mid-flight or mid-fade join the same
            // animation phase as the rest.
            SetBulletEffectObjectState(this.BulletCtrlState);
        }

        for (int i = 0; i < MAXLODLEVEL; i++) {
            if (i != LODLevel) {
                if (m_bulletEffectLODObjectArray[i] != null) {
                    m_bulletEffectLODObjectArray[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Sets an absolute scale rather than multiplying the current one, so repeated level switches
    /// give the same size.
    /// </summary>
    protected virtual void SetBulletObjectScale(GameObject bulletObject) {
        bulletObject.transform.localScale = new Vector3(m_bulletScale, m_bulletScale, m_bulletScale);

        if (m_fxParticleScaler == null) {
            m_fxParticleScaler = bulletObject.GetComponentInChildren<FxParticleScaler>(true);
        }
        if (m_fxParticleScaler != null) {
            m_fxParticleScaler.StartScale();
        }
    }

    /// <summary>
    /// Called by the impact LODSwitcher. Only the first call of each use acts, so the impact effect
    /// keeps the level it started with. The flag is set before the checks, so a failed creation
    /// also blocks further attempts until Reset.
    /// </summary>
    protected virtual void OnHitEffectLODLevelChanged(int LODLevel) {    //OnHit特效的LOD改变
        if (LODLevel >= MAXLODLEVEL || LODLevel < 0) {
            return;
        }

        if (m_isOnHitEffectLODObjectHasCreated) {   //预防killer等级会恢复问题 保证只被创建一次后不再改变
            return;
        }
        m_isOnHitEffectLODObjectHasCreated = true;

        if (m_onHitEffectLODObjectArray[LODLevel] == null) {
            if (m_onHitEffectObject == null) {
                return;
            }
            var resContainer = m_onHitEffectObject.GetComponent<PrefabResourceContainer>();
            if (resContainer == null) {
                Debug.LogError("OnHitEffectLODLevelChanged error: resContainer == null");
                return;
            }
            GameObject assetGO = resContainer.GetAsset<GameObject>(GetOnHitLODEffectNameByLODLevel(LODLevel));
            if (assetGO != null) {
                GameObject insGO = GameObject.Instantiate(assetGO);
                insGO.transform.SetParent(m_onHitEffectObject.transform, false);
                m_onHitEffectLODObjectArray[LODLevel] = insGO;

                //设置层级
                var arrRenderers = insGO.GetComponentsInChildren<Renderer>(true);
                foreach (var renderer in arrRenderers) {
                    SpaceObjectUtil.SetRendererSortingOrderByMaterial(renderer);
                }
            }
        }

        var currLODGo = m_onHitEffectLODObjectArray[LODLevel];
        if (currLODGo != null) {
            currLODGo.SetActive(true);

            SetOnHitObjectScale(currLODGo);

            PlayEffect(currLODGo);
        }

        for (int i = 0; i < MAXLODLEVEL; i++) {
            if (i != LODLevel) {
                if (m_onHitEffectLODObjectArray[i] != null) {
                    m_onHitEffectLODObjectArray[i].SetActive(false);
                }
            }
        }
    }

    public void SetIsHit(bool isHit) {
        m_isHit = isHit;
    }

    /// <summary>
    /// Multiplies the current local scale. Example: a scale of 2 turns 1 into 2, and ResetEffect
    /// sets it back to 1 in Reset so the next use starts again from 1.
    /// </summary>
    protected virtual void SetOnHitObjectScale(GameObject onHitObject) {
        Vector3 oldScale = onHitObject.transform.localScale;
        onHitObject.transform.localScale = new Vector3(oldScale.x * m_bulletScale, oldScale.y * m_bulletScale, oldScale.z * m_bulletScale);

        var fxParticleScaler = onHitObject.GetComponentInChildren<FxParticleScaler>(true);
        if (fxParticleScaler != null) {
            fxParticleScaler.StartScale();
        }
    }

    /// <summary>
    /// The target must not be null. Whether it has a shield is read once, here, and passed with the
    /// hit later.
    /// </summary>
    public virtual void SetBulletTarget(BulletTargetProviderWarpper target) {
        m_bulletTarget = target;
        //注册目标
        m_bulletTarget.RegisterTargetDestroyEvent(m_onBulletTargetDestroy);

        m_isHitOnShield = m_bulletTarget.IsTargetHasShield();
    }

    /// <summary>
    /// Position and rotation are copied at call time, so later movement of the launcher does not
    /// move the flight effect's start point.
    /// </summary>
    public void SetBulletLaunchTransform(Transform launchTransform) {
        m_bulletLaunchTransform = launchTransform;
        m_worldBulletLaunchInitPosition = launchTransform.position;
        m_worldBulletLaunchInitRotate = launchTransform.rotation;
    }

    /// <summary>
    /// Only stops listening; the bullet keeps its target reference and goes on with its current
    /// state.
    /// </summary>
    protected virtual void OnBulletTargetDestory(object obj) {
        if (m_bulletTarget != null) {
            m_bulletTarget.UnregisterTargetDestroyEvent(m_onBulletTargetDestroy);
        }
    }

    /// <summary>
    /// Listeners run first, while the target is still attached. Then the target is unregistered and
    /// freed, and the bullet is passed to the manager only when CachedWhenDestroy is set.
    /// </summary>
    protected virtual void OnBulletDestroy() {
        if (m_eventOnBulletDestory != null) {
            m_eventOnBulletDestory.Invoke(this);   //回调
        }

        if (m_bulletTarget != null) {
            m_bulletTarget.UnregisterTargetDestroyEvent(m_onBulletTargetDestroy);
            SpaceEffectManager.Instance.FreeBulletTarget(m_bulletTarget);
            m_bulletTarget = null;
        }

        if (CachedWhenDestroy) { 
            SpaceEffectManager.Instance.DestoryBullet(this);
        }
    }

    protected bool IsBulletHit() {
        return m_isOnHit;
    }

    /// <summary>
    /// Entering OnHit switches the flight effect to its fade animation, or hides it when it has no
    /// Animator. Damage is reported at the target's own hit position rather than at
    /// worldOnHitLocation, and only while the target still exists.
    /// </summary>
    protected virtual void OnBulletHit(Vector3 worldOnHitLocation) {
        m_isOnHit = true;
        this.SetBulletEffectObjectState(BulletControllerState.OnHit);
        if (m_isHit) {
            //显示命中效果
            this.ShowOnHitEffectObject(true, worldOnHitLocation);

            //回调效果和伤害
            if (!m_bulletTarget.IsTargetDestoryed()) {
                m_bulletTarget.OnBulletHit(this.m_bulletTarget.GetWorldTargetOnHitPosition(), m_isHitOnShield);
            }
        }
    }

    public Vector3 GetLocalTargetOnHitPosition() {
        return m_bulletTarget.GetLocalTargetOnHitPosition();
    }

    /// <summary>
    /// A coroutine, so it only runs when started with StartCoroutine.
    /// </summary>
    protected virtual IEnumerator DestroyBulletLater(float time) {
        yield return new WaitForSeconds(time);
        DestroyBullet();
    }

    /// <summary>
    /// Safe to call twice: the first call moves the state to Destroy, so later calls return at
    /// once.
    /// </summary>
    public virtual void DestroyBullet() {
        if (BulletCtrlState == BulletControllerState.Destroy || BulletCtrlState == BulletControllerState.None) {    //该状态已处理完成 跳过
            return;
        }

        this.SetBulletEffectObjectState(BulletControllerState.Destroy);
        //关闭
        ShowBulletEffectObject(false);
        this.ShowOnHitEffectObject(false, Vector3.zero);

        OnBulletDestroy();
    }

    /// <summary>
    /// Removes the whole GameObject after one second instead of passing it back to the manager.
    /// </summary>
    protected IEnumerator DesotryBulletImp() {
        yield return new WaitForSeconds(1.0f);
        UnityEngine.GameObject.Destroy(this.gameObject);
    }

    //显示和关闭子弹效果
    protected virtual void ShowBulletEffectObject(bool isShow) {
        if (m_bulletEffectObject != null) {
            if(isShow) {
                m_bulletEffectObject.transform.position = m_worldBulletLaunchInitPosition;
                //计算方向
                Vector3 effectDir = m_bulletTarget.GetWorldTargetOnHitPosition() - m_worldBulletLaunchInitPosition;
                Vector3 normalEffectDir = effectDir.normalized;
                m_bulletEffectObject.transform.rotation = Quaternion.FromToRotation(m_bulletEffectObjectInitDir, normalEffectDir);
            }

            m_bulletEffectObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Besides driving the visuals, this is where the state field changes after launch. It is
    /// applied to the root effect and to the active LOD child.
    /// </summary>
    protected void SetBulletEffectObjectState(BulletControllerState bulletState) {  //根据子弹或者击中效果的状态调用不同的分段动画
        BulletCtrlState = bulletState;

        //LOD0特效
        if (m_bulletEffectObject != null) {
            SetBulletEffectObjectStateImp(bulletState, m_bulletEffectObject);
        }

        //LODLevel特效
        if (m_bulletEffectLODObjectArray != null) {
            var bulletLODObject = m_bulletEffectLODObjectArray[m_currBulletLODLevel];
            if (bulletLODObject != null) {
                SetBulletEffectObjectStateImp(bulletState, bulletLODObject);
            }
        }
    }

    /// <summary>
    /// With an Animator the state is passed through the integer parameter, and only once the
    /// Animator is initialised. Without one, Flying restarts the particles and OnHit hides the
    /// object. BurstFly leaves an object without an Animator unchanged.
    /// </summary>
    protected void SetBulletEffectObjectStateImp(BulletControllerState bulletState, GameObject go) {
        var aniComp = go.GetComponentInChildren<Animator>();
        if (aniComp != null) {
            switch (bulletState) {
                case BulletControllerState.Flying:
                    go.SetActive(true);
                    if (aniComp.isInitialized) {
                        aniComp.SetInteger(BulletAniStateName, BulletAniStateParam_Fly);
                    }
                    break;
                case BulletControllerState.BurstFly:
                    go.SetActive(true);
                    if (aniComp.isInitialized) {
                        aniComp.SetInteger(BulletAniStateName, BulletAniStateParam_BurstFly);
                    }
                    break;
                case BulletControllerState.OnHit:
                    go.SetActive(true);
                    if (aniComp.isInitialized) {
                        aniComp.SetInteger(BulletAniStateName, BulletAniStateParam_FadeOut);
                    }
                    break;
                case BulletControllerState.Destroy:
                    go.SetActive(false);
                    break;
            }
        }
        else {
            switch (bulletState) {
                case BulletControllerState.Flying:
                    go.SetActive(true);
                    PlayEffect(go);
                    break;
                case BulletControllerState.OnHit:
                    go.SetActive(false);
					break;
                case BulletControllerState.Destroy:
                    go.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Showing places the impact at the hit point, facing against the flight effect's forward, so
    /// m_bulletEffectObject must exist. Computing the LOD level then creates and plays the impact's
    /// level child the first time in each use.
    /// </summary>
    protected virtual void ShowOnHitEffectObject(bool isShow, Vector3 worldOnHitLocation) {
        if (m_onHitEffectObject != null) {
            if (isShow) {
                m_onHitEffectObject.SetActive(true);
                m_onHitEffectObject.transform.position = worldOnHitLocation;    //命中位置 根节点位于命中位置
                Vector3 effectDir = m_bulletEffectObject.transform.forward;
                m_onHitEffectObject.transform.rotation = Quaternion.FromToRotation(m_onHitEffectOjbectInitDir, -effectDir); //击中特效打歪

                LODSwitcher lodSwitcher = m_onHitEffectObject.GetComponent<LODSwitcher>();
                lodSwitcher.ComputeLODLevel();

                var audioHelper = m_onHitEffectObject.transform.GetComponent<CRIAudioSourceHelperImpl>();
                if (audioHelper != null) {
                    audioHelper.Play();
                }
            }
            else {
                m_onHitEffectObject.SetActive(false);

                var audioHelper = m_onHitEffectObject.transform.GetComponent<CRIAudioSourceHelperImpl>();
                if (audioHelper != null) {
                    // PlayEnd lets the impact sound fade out rather than stop.
                    audioHelper.PlayEnd(); // for 击中特效音效淡出
                }
            }
        }
    }

    /// <summary>
    /// Runs each OnHit tick, but only while the impact effect is active.
    /// </summary>
    protected virtual void SetOnHitEffectFollowTarget() { //击中效果需要跟随目标移动
        if (m_onHitEffectObject != null && m_onHitEffectObject.activeInHierarchy) {
            m_onHitEffectObject.transform.position = m_bulletTarget.GetWorldTargetOnHitPosition();
        }
    }

    /// <summary>
    /// Every system, including those on inactive children, restarts from time zero.
    /// </summary>
    protected virtual void PlayEffect(GameObject go) {
        // Particle systems are collected from the object being played.
        // ResetEffect stops the systems of the object it resets.
        m_particleSystems = go.GetComponentsInChildren<ParticleSystem>(true);
        if (m_particleSystems != null) {
            foreach (var paritcle in m_particleSystems) {
                paritcle.time = 0;
                paritcle.Play();
            }
        }
    }

    /// <summary>
    /// Resets the cached particle scaler, stops every particle system and sets the object's scale
    /// back to 1, which SetOnHitObjectScale relies on.
    /// </summary>
    protected virtual void ResetEffect(GameObject go) {
        if (m_fxParticleScaler != null) {
            m_fxParticleScaler.ResetScale();
        }
        var particleSystems = go.GetComponentsInChildren<ParticleSystem>(true);
        if (particleSystems != null) {
            foreach (var paritcle in particleSystems) {
                paritcle.time = 0;
                paritcle.Stop();
            }
        }
        go.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// These keys must match the entry names in the prefab's PrefabResourceContainer. Levels above
    /// 2 map to LOD2, although the LOD callbacks already reject them.
    /// </summary>
    protected string GetOnHitLODEffectNameByLODLevel(int LODLevel) {
        switch (LODLevel) {
            case 0:
                return "OnHitLOD0Asset";
            case 1:
                return "OnHitLOD1Asset";
            case 2:
                return "OnHitLOD2Asset";
            default:
                return "OnHitLOD2Asset";
        }
    }

    /// <summary>
    /// Key names for the flight effect's per-level prefabs, following the same rule as the impact
    /// keys.
    /// </summary>
    protected string GetBulletLODEffectNameByLODLevel(int LODLevel) {
        switch (LODLevel) {
            case 0:
                return "BulletLOD0Asset";
            case 1:
                return "BulletLOD1Asset";
            case 2:
                return "BulletLOD2Asset";
            default:
                return "BulletLOD2Asset";
        }
    }
}
