using System;
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// 单个 cueSheet 文件之中多个 Cue 的 引用管理类
    /// </summary>
    public class SheetRef
    {
        /// <summary>
        /// A sheet stays alive while it has references or live time left. Short sounds extend time,
        /// long sounds add references.
        /// </summary>
        public string m_sheetName;  //SheetName
        public uint m_refNum;     //引用次数
        public float m_liveTime;   //剩余生存时间
        private const float LiveTimePeriod = 30.0f;  //设置一个固定不变的声明周期，30s以后就这个cuesheet依然没有被使用，就将其删除掉，释放掉资源

        public SheetRef(string sheetName)
        {
            m_sheetName = sheetName;
            m_refNum = 0;
            m_liveTime = 0;
        }

        public bool IsDead()
        {
            // A sheet is dead only when both hold: no references, and live time at or below zero.
            // DecreaseTime can push the time below zero.
            return m_refNum == 0 && m_liveTime<= 0.0f;
        }

        public void AddTime()
        {
            // Time accumulates rather than resetting. Two short plays in a row give 60 s.
            m_liveTime += LiveTimePeriod;
        }

        public void DecreaseTime(float deltaTime)
        {
            m_liveTime -= deltaTime;
        }

        public void AddRef()
        {
            m_refNum ++ ;
        }

        public void ReleaseRef()
        {
            // A release at zero is ignored, so the unsigned count cannot wrap around to its
            // maximum.
            if (m_refNum > 0)
                m_refNum --;
        }

        public void AddRefOrTime(bool isShortSound)
        {
            if (isShortSound)
            {
                //短音效，使用时间引用
                AddTime();
            }
            else
            {
                //长音效，使用次数应用，并且次数引用增加避免自动释放
                AddRef();
            }
        }
    }

    /// <summary>
    /// CRI声音引用
    /// </summary>
    public class CriPlayBackInfo
    {
        public enum Mode
        {
            SinglePlayBack = 0,     // 只能播放⼀个CriAtomExPlayback
            MultiPlayBack = 1,      // 可以播放多个CriAtomExPlayback
        }

        protected string m_sheetName;                       // 音效表名
        protected string m_cueName;                         // 音效名
        protected Mode m_mode;                              // 音效播放模式
        protected List<CriAtomExPlayback> m_playbackList;   // 音效播放列表

        protected HashSet<uint> m_stoppedPlaybackIDSet;     // 已经停止播放的ID集合

        protected DateTime m_playBackInfoDeadOutTime;       // 自杀时间
        protected const float PlayBackInfoDeadDelayTime = 30; // CriPlayBackInfo默认自杀时间(秒)    
        protected bool m_isAllPlayBackStoped;               // 只有是否已经全部停止播放

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="sheetName">cuesheet名称</param>
        /// <param name="cueName">cue名称</param>
        /// <param name="playback">CriAtomExPlayback对象</param>
        /// <param name="mode">播放模式Single/Multi</param>
        public CriPlayBackInfo(string sheetName, 
                               string cueName, 
                               CriAtomExPlayback playback, 
                               Mode mode = Mode.MultiPlayBack)
        {
            m_playbackList            = new List<CriAtomExPlayback>();
            m_stoppedPlaybackIDSet    = new HashSet<uint>();
            // MinValue is the marker for "no death time scheduled yet".
            m_playBackInfoDeadOutTime = DateTime.MinValue;

            m_sheetName = sheetName;
            m_cueName = cueName;
            m_mode = mode; 

            AddPlayBack(playback);
        }

        /// <summary>
        /// 添加播放对象
        /// </summary>
        public void AddPlayBack(CriAtomExPlayback playBack)
        {            
            // Adding a playback revives this info, even if every earlier playback has stopped.
            m_isAllPlayBackStoped = false;     // 重置已全部停止播放状态
            switch (m_mode)
            {
                case Mode.MultiPlayBack:
                    m_playbackList.Add(playBack);   // 多重播放模式：增加播放对象
                    break;
                case Mode.SinglePlayBack:
                    if (m_playbackList.Count == 0)
                    {
                        m_playbackList.Add(playBack); // 单⼀动画播放模式：播放新对象
                    }
                    else
                    {
                        // The replaced playback is not stopped here. It simply drops out of
                        // tracking.
                        m_playbackList[0] = playBack; // 单⼀动画播放模式：替换旧对象
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 停止声音
        /// </summary>
        /// <param name="stopCount">停止数量，-1表示全部停止</param>
        public void StopPlayBack(int stopCount = -1)
        {
            // -1 stops all. A positive count stops that many still-playing entries, in list order.
            // 0 or any other negative value stops none. Entries that have already stopped are
            // skipped and do not count.
            foreach (CriAtomExPlayback playback in m_playbackList)
            {
                // ⾃定义只停止指定数量的CriAtomExPlayback
                // 若stopCount=-1表示全部停止，否则停止指定数量后退出循环
                if (stopCount == -1 || stopCount > 0)
                {
                    if (!IsPlaybackStopped(playback))
                    {
                        playback.Stop();
                        // The id is recorded so later checks treat this playback as stopped at
                        // once.
                        m_stoppedPlaybackIDSet.Add(playback.id);

                        if (stopCount > 0)
                        {
                            stopCount--; // 每循环⼀次停⽌播放总数量-1
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 检查是否正在播放
        /// </summary>
        public bool IsPlayBackPlaying()
        {
            foreach (CriAtomExPlayback playback in m_playbackList)
            {
               if (!IsPlaybackStopped(playback))
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// 检查状态
        /// </summary>
        /// <param name="removePlayBackList">此参数为了可以重复使用RemoveList防止GC</param>
        /// <returns>返回false表示CriPlayBackInfo可以被销毁掉了</returns>
        public bool CheckStatus(List<CriAtomExPlayback> removePlayBackList)
        {            
            // Stopped entries are collected first because removing from m_playbackList while
            // enumerating it would throw. Anything already in removePlayBackList is removed too.
            foreach (CriAtomExPlayback playback in m_playbackList)
            {
               if (IsPlaybackStopped(playback))
               {
                   removePlayBackList.Add(playback);   // 找出当前已暂停播放的对象，并存⼊临时集合
               }
            }

            // 移除当前已暂停播放的对象
            foreach (CriAtomExPlayback removePlayBack in removePlayBackList)
            {
                m_playbackList.Remove(removePlayBack);
                // The id is dropped with its playback, so the stopped-id set does not grow without
                // bound.
                m_stoppedPlaybackIDSet.Remove(removePlayBack.id);   // 如果播放对象被现实Remove则⾃然会清除对应的ID
            }
            removePlayBackList.Clear();

            m_isAllPlayBackStoped = (m_playbackList.Count == 0);
            // 检查声音是否已经全部停止
            if (m_isAllPlayBackStoped)
            {
                // 如果声音已经全部停止, 但是还没有设置CriPlayBackInfo死亡时间就得设置
                if (m_playBackInfoDeadOutTime == DateTime.MinValue)
                {
                    // If everything is found stopped at time T, this returns false on the first
                    // check after T + 30 s. A new playback added before then cancels the
                    // countdown.
                    m_playBackInfoDeadOutTime = Timer.m_currTime.AddSeconds(PlayBackInfoDeadDelayTime);
                }
                // 如果已经过了死亡时间则返回false ==> 在调用处会直接删除CriPlayBackInfo
                else if (m_playBackInfoDeadOutTime < Timer.m_currTime)
                {
                    return false;
                }
            }
            else
            {
                // 如果还有声音正在播放则重置死亡时间
                m_playBackInfoDeadOutTime = DateTime.MinValue;
            }

            return true;
        }

        /// <summary>
        /// 检查播放对象是否已经停止播放
        /// </summary>
        /// <param name="playback">播放对象</param>
        /// <returns>true表示已经停止播放，false表示没有停止播放</returns>
        private bool IsPlaybackStopped(CriAtomExPlayback playback)
        {            
            return m_stoppedPlaybackIDSet.Contains(playback.id) ||
                   playback.GetStatus() == CriAtomExPlayback.Status.Removed;
        }       

        public string SheetName
        {
            get
            {
                return m_sheetName;
            }
        }
    }
}
