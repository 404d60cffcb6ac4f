using System.Collections;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// CRI AudioSource 助手
    /// </summary>
    [RequireComponent(typeof(CriAtomSource))]
    [AddComponentMenu("CRIWARE/Framework/CRI Audio Helper Impl")]
    public class CRIAudioSourceHelperImpl : MonoBehaviour
    {
        // CriAtomSource组件
        private CriAtomSource m_criSoundSource;

        //音效接口
        private CRIProvider m_CRIProvider;

        // 事先播放cueName
        public string m_criCueName = string.Empty;

        // 结束播放cueName
        public string m_criEndCueName = string.Empty;

        // cueName参数名
        public string m_criCueParamName = string.Empty;

        // 播放延时
        [Header("播放延时")]
        public float  m_delayTime           = 0.0f;

        // 是否唤津就立即播
        public bool   m_playOnWake          = false;

        // 是否在激活的时候就立即播
        public bool   m_playOnEnable        = false;

        // 音效播放的选择-立即/冲突/替换
        [Header("音效播放的选择-立即/冲突/替换")]
        public PlaySoundOption m_playSoundOption = PlaySoundOption.Immediately;

        // 是否循环
        [Header("是否循环")]
        public bool   m_isLoop              = false;

        /// <summary>
        /// Caches the source once. Every later call goes through IsSourceReady, so a missing
        /// component or player makes those calls do nothing instead of throwing.
        /// </summary>
        private void Awake()
        {
            m_criSoundSource = gameObject.GetComponent<CriAtomSource>();
        }

        private void Start()
        {
            // 只支持CriAtomSource以3D形式播放声音
            if (IsSourceReady())
            {
                // 3D positioning is forced on before any play, so cues started here are
                // positional.
                m_criSoundSource.use3dPositioning = true;

                if (m_playOnWake)
                {
                    Play();
                }

            }
        }

        void OnEnable()
        {
            if (IsSourceReady())
            {
                // OnEnable also runs on first activation, before Start, so both paths set 3D
                // positioning before they play.
                m_criSoundSource.use3dPositioning = true;

                if (m_playOnEnable)
                {
                    Play();
                }

            }
        }

        void OnDisable()
        {
            // Stopping here keeps cues from sounding on an inactive object. Unity also halts this
            // object's coroutines when it is deactivated, so a pending delayed play is dropped.
            StopAll();
        }

        private void OnDestroy()
        {
            StopAll();
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            // StartCoroutine fails on an inactive object, so Play is ignored entirely while the
            // object is inactive.
            if (gameObject.activeInHierarchy)
            {
                // Delays under 0.0001 s count as zero and play in the same frame. For example,
                // 0.00005 plays at once without starting a coroutine.
                if (m_delayTime < 0.0001f)
                {
                    if (m_criCueName != string.Empty)
                    {
                        PlaySoundByName(m_criCueName, m_playSoundOption, m_isLoop);
                    }
                }
                else
                {
                    // 播放延迟
                    StartCoroutine(PlayWithDelay());
                }
            }
        }

        /// <summary>
        /// 播放结束事件
        /// </summary>
        public void PlayEnd()
        {
            if (m_criEndCueName != string.Empty)
            {
                // The end cue is always one-shot and immediate, whatever m_isLoop and
                // m_playSoundOption are set to.
                PlaySoundByName(m_criEndCueName, PlaySoundOption.Immediately, false);
            }
            else
            {
                StopAll();
            }
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void PlaySoundByName(string soundName,
                                    PlaySoundOption playSoundOption,
                                    bool isLoop)
        {
            // Returning early here is needed because the CRIProvider getter dereferences
            // AudioManager4CRI.Instance.
            if (AudioManager4CRI.Instance == null)
            {
                return;
            }
            if (IsSourceReady())
            {
                CRIProvider.PlaySound(soundName,
                                                     playSoundOption,
                                                     isLoop,
                                                     m_criSoundSource);
            }
        }

        /// <summary>
        /// 停止所有
        /// </summary>
        public void StopAll()
        {
            if (IsSourceReady())
            {
                m_criSoundSource.Stop();
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop(string souneName)
        {
            if (IsSourceReady()
                && (m_CRIProvider != null || AudioManager4CRI.Instance != null))
            {
                CRIProvider.StopSound(souneName, m_criSoundSource);
            }
        }

        /// <summary>
        /// 设置音效参数
        /// </summary>
        public void SetSoundParameter(string paraName, float value)
        {
            if (IsSourceReady())
            {
                m_criSoundSource.SetAisacControl(paraName, value);
            }
        }

        /// <summary>
        /// 延迟播放
        /// </summary>
        protected IEnumerator PlayWithDelay()
        {
            if (m_delayTime > 0)
            {
                yield return new WaitForSeconds(m_delayTime);
            }
            // The cue name is read after the wait, so a change made during the delay decides what
            // plays.
            if (m_criCueName != string.Empty)
            {
                PlaySoundByName(m_criCueName, m_playSoundOption, m_isLoop);
            }
        }

        private bool IsSourceReady()
        {
            return m_criSoundSource != null
                && m_criSoundSource.player != null;
        }

        /// <summary>
        /// 获取CRI语音接口
        /// </summary>
        private CRIProvider CRIProvider
        {
            get
            {
                // The provider is fetched once and then cached. A later change of
                // AudioManager4CRI.Instance is not picked up.
                if (m_CRIProvider == null)
                {
                    m_CRIProvider = AudioManager4CRI.Instance.GetCRIProvider();
                }
                return m_CRIProvider;
            }
        }

    }
}
