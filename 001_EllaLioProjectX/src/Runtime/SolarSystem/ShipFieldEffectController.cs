/*
 * Drives a shield's shader ripples, keeping up to four hit effects in a fixed slot array. Each
 * effect stores its hit point in the shield's local space and advances its radius, fade and
 * wave-time values every frame. One-shot hits and continuous beam hits take empty or finished
 * slots, and a continuous hit may evict the one-shot effect closest to ending. Later update and
 * finish calls find a beam by its data id. Update converts each slot's point back to world space
 * and writes slot i into _WavePosition{i} and into component i of _WaveTime and _WaveFade.
 * ActivateField clears the slots and enables the object; InActivateField plays a fade-out whose
 * end callback hides it.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipFieldEffectController : MonoBehaviour
    {
        #region fields
        /// <summary>
        /// Four slots, one per ripple the shader receives; a null entry is an empty slot, and a
        /// finished effect may be overwritten.
        /// </summary>
        private FieldHitEffectInfoBase[] m_fieldHitEffects = new FieldHitEffectInfoBase[ 4 ];
        private bool m_isFieldFadeInAnimationPlaying;
        private bool m_isFieldActive;
        private Collider m_fieldCollider;
        private Material m_fieldMaterial;
        #endregion

        #region unity method
        void Awake()
        {
            m_fieldCollider = gameObject.GetComponent<Collider>();
            // Renderer.material returns a per-renderer instance, so parameter writes affect only
            // this shield; that instance is destroyed in OnDestroy.
            m_fieldMaterial = gameObject.GetComponent<Renderer>().material;
        }

        void OnDestroy()
        {
            if (m_fieldMaterial != null)
            {
                Destroy(m_fieldMaterial);
            }
        }
        #endregion

        #region method

        public bool IsFieldActivate()
        {
            return m_isFieldActive;
        }

        public void ActivateField()
        {
            // Dropping every slot discards running ripples, including continuous ones, whose later
            // finish call will then find no matching id.
            for(int i = 0; i < m_fieldHitEffects.Length; i ++)
            {
                m_fieldHitEffects[i] = null;
            }
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
            m_isFieldActive = true;
        }

        /// <summary>
        /// Marks the field inactive at once, so new one-shot hits are ignored, but the object stays
        /// visible until the fade-out end callback hides it. Needs an Animator on the same object.
        /// </summary>
        public void InActivateField()
        {
            Animator anim = gameObject.GetComponent<Animator>();
            anim.Play("FieldFadeOut");
            m_isFieldActive = false;
        }

        /// <summary>
        /// The fade-in start/end and fade-out end callbacks share this flag, so a fade-out that
        /// ends after a reactivation leaves the shield visible.
        /// </summary>
        public void OnFieldFadeInAnimationStart()
        {
            m_isFieldFadeInAnimationPlaying = true;
        }

        public void OnFieldFadeInAnimationEnd()
        {
            m_isFieldFadeInAnimationPlaying = false;
        }

        public void OnFieldFadeOutAnimationEnd()
        {
            // Skipped while a fade-in has started and not yet ended, as when ActivateField was
            // called during the fade-out.
            if(!m_isFieldFadeInAnimationPlaying)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Casts only against this shield's own collider, up to testDistance, and outputs the
        /// world-space point and surface normal of the hit.
        /// </summary>
        public void GetGlobalHitPointByRay(Ray ray, float testDistance, out Vector3 hitPoint, out Vector3 hitPointNormal)
        {
            RaycastHit hitInfo;
            if (m_fieldCollider.Raycast(ray, out hitInfo, testDistance))
            {
                hitPoint = hitInfo.point;
                hitPointNormal = hitInfo.normal;
            }
            m_fieldCollider.Raycast(ray, out hitInfo, testDistance);
            hitPoint = hitInfo.point;
            hitPointNormal = hitInfo.normal;
        }

        public void OnHitFieldOnce(Vector3 position, float radius, float effectPeriodTime)
        {
            // One-shot hits are dropped while the field is inactive, and also when all four slots
            // hold unfinished effects.
            if(IsFieldActivate())
            {
                // 拿到一个可用的FiledHitEffectInfo来使用 
                for (int i = 0; i < m_fieldHitEffects.Length; i++)
                {
                    if (m_fieldHitEffects[i] == null || m_fieldHitEffects[i].IsFieldHitEffectFinished())
                    {
                        // Stored in the shield's local space, so the ripple stays on the same spot
                        // of the shield while the ship moves or turns; Update converts it back.
                        FieldHitEffectInfoForOneHit effectFieldHitData = new FieldHitEffectInfoForOneHit(transform.InverseTransformPoint(position.x, position.y, position.z), radius, effectPeriodTime);
                        effectFieldHitData.OnHitOnce();
                        m_fieldHitEffects[i] = effectFieldHitData;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first empty or finished slot; failing that, it evicts the one-shot effect with
        /// the least time left. If every slot holds an unfinished continuous effect, the beam gets
        /// no ripple. Example: one-shot slots with period 1.0 at times 0.2 and 0.9 have 0.8 and 0.1
        /// left, so the second is replaced.
        /// </summary>
        public void OnContinuousHitStart(int hitDataId, Vector3 position, float radius, float effectPeriodTime)
        {
            bool isFoundAvailableData = false;
            int findIndex = -1;
            float smallestTime = float.MaxValue;
            for (int i = 0; i < m_fieldHitEffects.Length; i++)
            {
                // 拿到一个可用的FiledHitEffectInfo来使用 
                if (m_fieldHitEffects[i] == null || m_fieldHitEffects[i].IsFieldHitEffectFinished())
                {
                    FieldHitEffectInfoForContinuousHit effectFieldHitData = new FieldHitEffectInfoForContinuousHit(transform.InverseTransformPoint(position.x, position.y, position.z), radius, effectPeriodTime, hitDataId);
                    effectFieldHitData.OnContinuousHitStart();
                    m_fieldHitEffects[i] = effectFieldHitData;
                    isFoundAvailableData = true;
                    break;
                }
                else
                {
                    // Only one-shot effects are eviction candidates; continuous effects are never
                    // replaced here.
                    FieldHitEffectInfoForOneHit forOneHitData = m_fieldHitEffects[i] as FieldHitEffectInfoForOneHit;
                    if (forOneHitData != null)
                    {
                        float differenceTime = forOneHitData.HitEffectPeriodTime - forOneHitData.HitEffectCurrTime;
                        if(differenceTime < smallestTime)
                        {
                            smallestTime = differenceTime;
                            findIndex = i;
                        }
                    }
                }
            }
            // The flag is needed because findIndex may already be set from earlier slots when a
            // free slot is found and used.
            if(!isFoundAvailableData && findIndex >= 0)
            {
                FieldHitEffectInfoForContinuousHit effectFieldHitData = new FieldHitEffectInfoForContinuousHit(transform.InverseTransformPoint(position.x, position.y, position.z), radius, effectPeriodTime, hitDataId);
                effectFieldHitData.OnContinuousHitStart();
                m_fieldHitEffects[findIndex] = effectFieldHitData;
            }
        }

        /// <summary>
        /// Moves the ripple of the continuous effect whose id matches to the new position,
        /// converted to local space. Only the first match is updated, and an unknown id does
        /// nothing.
        /// </summary>
        public void OnContinuousHitUpdate(int hitDataId, ShipContinuousHitFieldUpdateDataInfo updateData)
        {
            for (int i = 0; i < m_fieldHitEffects.Length; i++)
            {
                if (m_fieldHitEffects[i] != null)
                {
                    FieldHitEffectInfoForContinuousHit effectFieldHitData = m_fieldHitEffects[i] as FieldHitEffectInfoForContinuousHit;
                    if(effectFieldHitData != null && effectFieldHitData.m_hitDataId == hitDataId)
                    {
                        effectFieldHitData.UpdateEffectHitPosition(gameObject.transform.InverseTransformPoint(updateData.Position));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the matching continuous effect from its open-ended state to its fade-out; an
        /// unknown id does nothing.
        /// </summary>
        public void OnContinuousHitFinished(int hitDataId)
        {
            for (int i = 0; i < m_fieldHitEffects.Length; i++)
            {
                if (m_fieldHitEffects[i] != null)
                {
                    FieldHitEffectInfoForContinuousHit effectFieldHitData = m_fieldHitEffects[i] as FieldHitEffectInfoForContinuousHit;
                    if (effectFieldHitData != null && effectFieldHitData.m_hitDataId == hitDataId)
                    {
                        effectFieldHitData.OnContinuousHitFnished();
                        break;
                    }
                }
            }

        }



        /// <summary>
        /// Advances each unfinished effect by the frame time, then pushes all four slots to the
        /// material. Empty slots contribute zero wave time and fade, and keep whatever
        /// _WavePosition was last written for them.
        /// </summary>
        void Update()
        {
            float[] waveFadeValue = new float[4];
            float[] waveTimeValue = new float[4];
            for (int i = 0; i < m_fieldHitEffects.Length; i++)
            {
                FieldHitEffectInfoBase effectIngoTemp = m_fieldHitEffects[i];
                if (effectIngoTemp != null)
                {
                    if (!effectIngoTemp.IsFieldHitEffectFinished())
                    {
                        effectIngoTemp.Update(Time.deltaTime);
                    }
                    // Converted back to world space every frame, so the shader gets current
                    // coordinates after the ship moves.
                    Vector3 globalHitPosition = gameObject.transform.TransformPoint(effectIngoTemp.HitPosition);
                    // The w component carries HitEffectCurrRadius, which the effects compute as a
                    // reciprocal rather than a distance.
                    m_fieldMaterial.SetVector("_WavePosition" + i.ToString(), new Vector4(globalHitPosition.x, globalHitPosition.y, globalHitPosition.z, effectIngoTemp.HitEffectCurrRadius));
                    waveTimeValue[i] = effectIngoTemp.HitEffectCurrWaveTimeParam;
                    waveFadeValue[i] = effectIngoTemp.HitEffectCurrWaveFadeParam;

                }
                // Component x through w matches slots 0 through 3; finished effects still write
                // their final zero fade.
                m_fieldMaterial.SetVector("_WaveTime", new Vector4(waveTimeValue[0], waveTimeValue[1], waveTimeValue[2], waveTimeValue[3]));
                m_fieldMaterial.SetVector("_WaveFade", new Vector4(waveFadeValue[0], waveFadeValue[1], waveFadeValue[2], waveFadeValue[3]));
            }
        }
        #endregion
    }

    #region 产生扫过效果时用的类 
    /// <summary>
    /// State of one ripple: a local-space hit point, its configured radius, and the per-frame
    /// values the controller copies into the shader.
    /// </summary>
    abstract class FieldHitEffectInfoBase
    {
        protected Vector3 m_hitPosition;
        protected float m_hitEffectRadius;

        // 每一个波动点需要的参数
        public float HitEffectCurrTime
        {
            get; set;
        }
        public float HitEffectCurrRadius
        {
            get; set;
        }
        public float HitEffectCurrWaveTimeParam
        {
            get; set;
        }
        public float HitEffectCurrWaveFadeParam
        {
            get; set;
        }

        public FieldHitEffectInfoBase(Vector3 position, float radius)
        {
            m_hitPosition = position;
            m_hitEffectRadius = radius;
            // Time starts at zero, and the per-frame values stay zero until the first Update.
            HitEffectCurrTime = 0;
        }

        public abstract bool IsFieldHitEffectFinished();

        public abstract void Update(float deltaTime);

        public abstract void ResetData();

        public Vector3 HitPosition
        {
            get
            {
                return m_hitPosition;
            }
        }

        public float HitEffectRadius
        {
            get
            {
                return m_hitEffectRadius;
            }
        }
    }
    /// <summary>
    /// A single ripple that fades out linearly over its period and then reports itself finished.
    /// </summary>
    class FieldHitEffectInfoForOneHit : FieldHitEffectInfoBase
    {
        // 护盾受击效果的周期
        float m_hitEffectPeriodTime;

        /// <summary>
        /// 0 means finished and 1 means running; a new effect counts as finished until OnHitOnce
        /// sets 1.
        /// </summary>
        int m_currFieldHitState;

        public FieldHitEffectInfoForOneHit(Vector3 position, float radius, float effectPeriodTime) : base(position, radius)
        {
            m_hitEffectPeriodTime = effectPeriodTime;
        }

        public void OnHitOnce()
        {
            m_currFieldHitState = 1;
        }

        public override bool IsFieldHitEffectFinished()
        {
            return m_currFieldHitState == 0;
        }

        public override void Update(float deltaTime)
        {
            if (m_currFieldHitState != 0)
            {
                HitEffectCurrTime += deltaTime;
                // Normalised time, clamped to 1; with radius 2 and period 0.5, timeParam is 0.5
                // after 0.25 s.
                float timeParam = Math.Min(HitEffectCurrTime / m_hitEffectPeriodTime, 1.0f);
                // The reciprocal of radius times normalised time starts large and falls to
                // 1/radius; continuing the example, 1/(2*0.5) gives 1.
                HitEffectCurrRadius = (1.0f / (HitEffectRadius * timeParam));
                if (HitEffectCurrTime < m_hitEffectPeriodTime)
                {
                    // Fade falls linearly from 1 to 0, giving 0.5 at 0.25 of a 0.5 s period.
                    HitEffectCurrWaveFadeParam = 1.0f - timeParam;
                    HitEffectCurrWaveTimeParam = 0;
                }
                else
                {
                    HitEffectCurrWaveFadeParam = 0;
                    HitEffectCurrWaveTimeParam = 0;
                    // Once the period has elapsed, the slot reports finished and can be reused.
                    m_currFieldHitState = 0;
                }
            }
        }

        /// <summary>
        /// Puts the effect back in the finished state with zeroed shader values.
        /// </summary>
        public override void ResetData()
        {
            m_currFieldHitState = 0;
            HitEffectCurrWaveFadeParam = 0;
            HitEffectCurrWaveTimeParam = 0;
            HitEffectCurrRadius = 0;
        }

        public float HitEffectPeriodTime
        {
            get
            {
                return m_hitEffectPeriodTime;
            }
        }
    }
    /// <summary>
    /// A beam ripple that stays at full fade while the beam lasts, follows the moving hit point,
    /// and fades over one period after the beam ends.
    /// </summary>
    class FieldHitEffectInfoForContinuousHit : FieldHitEffectInfoBase
    {
        /// <summary>
        /// Id supplied by the caller; update and finish calls look up the effect by it.
        /// </summary>
        public int m_hitDataId;

        // 护盾受击效果的周期
        float m_hitEffectPeriodTime;

        // 当结束时的时间
        float m_continuousHitFinishedTime;

        // 0: dead, 1: do hit effecting, 2: has no finished time.
        int m_currFieldHitState;

        public FieldHitEffectInfoForContinuousHit(Vector3 position, float radius, float effectPeriodTime, int hitDataId) : base(position, radius)
        {
            m_hitDataId = hitDataId;
            m_hitEffectPeriodTime = effectPeriodTime;
        }

        public void OnContinuousHitStart()
        {
            m_currFieldHitState = 2;
        }

        public void OnContinuousHitFnished()
        {
            m_currFieldHitState = 1;
            // Records the elapsed time at the finish, so the fade that follows is measured from
            // this moment.
            m_continuousHitFinishedTime = HitEffectCurrTime;
        }

        public override bool IsFieldHitEffectFinished()
        {
            return m_currFieldHitState == 0;
        }

        public override void Update(float deltaTime)
        {
            if (m_currFieldHitState == 1)
            {
                HitEffectCurrTime += deltaTime;
                // HitEffectCurrTime already exceeds the period after a long beam, so timeParam is
                // usually 1 here; the fade is measured from the finish time instead.
                float timeParam = Math.Min(HitEffectCurrTime / m_hitEffectPeriodTime, 1.0f);
                HitEffectCurrRadius = (1.0f / (HitEffectRadius * timeParam));
                // Example: with period 0.5 and a finish at 3.0, fade is 1 - 0.5 = 0.5 at 3.25, and
                // from 3.5 on the effect is finished.
                if (HitEffectCurrTime < m_hitEffectPeriodTime + m_continuousHitFinishedTime)
                {
                    HitEffectCurrWaveFadeParam = 1.0f - Math.Min((HitEffectCurrTime - m_continuousHitFinishedTime) / m_hitEffectPeriodTime, 1.0f);
                }
                else
                {
                    HitEffectCurrWaveFadeParam = 0;
                    m_currFieldHitState = 0;
                }
            }
            else if (m_currFieldHitState == 2)
            {
                // While the beam lasts, time keeps growing, fade stays at 1, and the wave time
                // sent to the shader is the time elapsed since the start.
                HitEffectCurrTime += deltaTime;
                float timeParam = Math.Min(HitEffectCurrTime / m_hitEffectPeriodTime, 1.0f);
                HitEffectCurrRadius = (1.0f / (HitEffectRadius * timeParam));
                HitEffectCurrWaveFadeParam = 1.0f;
                HitEffectCurrWaveTimeParam = HitEffectCurrTime;
                Debug.LogWarning(string.Format("timeParam:{0}, radius:{1}", timeParam.ToString(), HitEffectCurrRadius.ToString()));
            }
        }

        public override void ResetData()
        {
            m_currFieldHitState = 0;
            HitEffectCurrWaveFadeParam = 0;
            HitEffectCurrWaveTimeParam = 0;
            HitEffectCurrRadius = 0;
        }

        /// <summary>
        /// Expects a point already in the shield's local space, as OnContinuousHitUpdate provides.
        /// </summary>
        public void UpdateEffectHitPosition(Vector3 hitPosition)
        {
            m_hitPosition = hitPosition;
        }
    }

    #endregion
}
