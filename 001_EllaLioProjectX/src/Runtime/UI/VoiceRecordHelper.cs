/*
 * Records microphone audio for voice chat and feeds it in chunks to PlayerVoiceHandleThread.
 * StartRecord mutes game audio and starts a 20-second non-looping capture. While recording, Tick
 * copies whole 320-sample frames past m_preRecordPos at most every 500 ms, folding stereo to one
 * channel. StopRecord pushes any remaining samples and then an end marker carrying the channel and
 * a ChatContentVoice description, or an Invalid end marker when the take is cancelled, shorter
 * than one second or has no clip. The read position, the start and end times and the recording
 * flags are shared by these calls and reset by ClearRecord.
 */
using System;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    class VoiceRecordHelper
    {
        /// <summary>
        /// True only between a successful StartRecord and the next StopRecord.
        /// </summary>
        private bool m_isRecording;
        /// <summary>
        /// Set by CancelRecord so that StopRecord discards the take; cleared by ClearRecord.
        /// </summary>
        private bool m_isCancelRecord;
        /// <summary>
        /// Sample position up to which data has already been handed to the voice thread; Tick and
        /// StopRecord read from here onward.
        /// </summary>
        private int m_preRecordPos;

        private AudioClip m_recordClip;
        /// <summary>
        /// When true, the next stop restores the volumes zeroed at start.
        /// </summary>
        private bool m_isResumeBGSound;
        /// <summary>
        /// Sample rate requested from the microphone, also reported in the voice info.
        /// </summary>
        private int m_frequency;

        private DateTime m_startTime = DateTime.MinValue;
        private DateTime m_endTime = DateTime.MinValue;
        /// <summary>
        /// Null selects the default microphone in Unity's Microphone API.
        /// </summary>
        private string m_deviceName = null;

        /// <summary>
        /// Earliest time at which Tick will copy another chunk.
        /// </summary>
        private DateTime m_nextTickTime = DateTime.MinValue;
        
        private static VoiceRecordHelper m_instance;

        private VoiceRecordHelper(string deviceName)
        {
            m_deviceName = deviceName;
        }

        /// <summary>
        /// Asks for the record permission only off emulators, and only when it is not already
        /// granted.
        /// </summary>
        public void TryRequestAudioPermission()
        {
            if ((UnityUtil.IsEmulator() == false) && !PDSDK.Instance.checkPermission("record", "record"))
            {
                PDSDK.Instance.requestPermission("record", "record");
            }
        }
        
        /// <summary>
        /// Emulators always count as available. Otherwise the permission is checked and requested
        /// if missing, and a granted permission still needs at least one device.
        /// </summary>
        public bool HasMicAvailable()
        {
            if (UnityUtil.IsEmulator())
            {
                return true;
            }
            
            if (!PDSDK.Instance.checkPermission("record", "record"))
            {
                if(!PDSDK.Instance.requestPermission("record", "record")) 
                    return false;
            }

            return Microphone.devices.Length > 0;
        }
        
        // 开始录音
        public bool StartRecord()
        {
            // Ends any capture still running on the device so that Microphone.Start begins fresh.
            if (Microphone.IsRecording(m_deviceName))
                Microphone.End(m_deviceName);

            // Resets the positions, times and cancel flag left by any previous take.
            ClearRecord();
            // The flag is set before muting so that the failure path below and StopRecord know to
            // restore the volume.
            m_isResumeBGSound = true;
            GameManager.Instance.AudioManager.SetVolumeToZero(true, true, true, true);

            int minFrep, maxFrep;
            Microphone.GetDeviceCaps(m_deviceName, out minFrep, out maxFrep);

            // 16000 Hz is capped by the device maximum, and a reported maximum of 0 (any rate)
            // leaves it at 16000. For example, a device reporting 8000 gives 8000.
            m_frequency = 16000;
            if (maxFrep != 0 && m_frequency > maxFrep)
                m_frequency = maxFrep;
            Debug.Log(string.Format("录音1111111111111测试 {0} {1} {2} {3}", m_deviceName, false, 20, m_frequency));
            // Non-looping clip of 20 seconds at the chosen rate; samples are read out of it by
            // position.
            m_recordClip = Microphone.Start(m_deviceName, false, 20, m_frequency);
            // On failure the volumes are restored at once, a tip is shown and the method returns
            // false.
            if (m_recordClip == null)
            {
                m_isRecording = false;
                if (m_isResumeBGSound)
                {
                    m_isResumeBGSound = false;
                    GameManager.Instance.AudioManager.SetVolumeToZero(false, false, false, false);
                }

                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Chat_NotFindMicrophone));
                Debug.LogWarning("[录音助手]原因：开始录音时，启动麦克风失败。行为：无 !");
            }
            else
            {
                // Timer.m_currTime marks the start used by every length calculation.
                m_startTime = Timer.m_currTime;
                // The return value reflects whether the device reports recording, not just that a
                // clip was returned.
                m_isRecording = Microphone.IsRecording(m_deviceName);
            }

            return m_isRecording;
        }

        // 停止录音
        public void StopRecord(ChatChannel channel)
        {
            // Calling stop when not recording, including a second cancel, does nothing.
            if (m_isRecording == false)
            {
                return;
            }

            m_endTime = Timer.m_currTime;
            m_isRecording = false;
            // The final position is read before Microphone.End, since the remaining chunk is cut
            // up to it.
            int pos = Microphone.GetPosition(m_deviceName);
            Microphone.End(m_deviceName);

            if (m_isResumeBGSound)
            {
                m_isResumeBGSound = false;
                GameManager.Instance.AudioManager.SetVolumeToZero(false, false, false, false);
            }

            // For example, a take held for 0.8 s is rejected as too short, while one of 1.0 s is
            // kept.
            var ts = (m_endTime - m_startTime);
            // 过短的操作被认为 取消录音
            bool isInvalidTime = ts.TotalSeconds < 1;

            if (m_recordClip == null || m_isCancelRecord || isInvalidTime)
            {
                // Rejected takes still send an end marker, with the Invalid channel, no voice info
                // and false, after which all record state is cleared.
                PlayerVoiceHandleThread.Instance.AddDataEndToInputBuffer(ChatChannel.Invalid, null, false);
                ClearRecord();
            }
            else
            {
                // 添加尚未获取到的数据
                if (pos > m_preRecordPos)
                {
                    // Samples left after the last whole frame are sent here without frame
                    // alignment or stereo folding.
                    float[] data = new float[pos - m_preRecordPos];
                    m_recordClip.GetData(data, m_preRecordPos);
                    PlayerVoiceHandleThread.Instance.AddDataContentToInputBuffer(data);
                }

                // This branch does not call ClearRecord, so GetRecordLength keeps returning this
                // take's length until the next start.
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerCtx != null)
                {
                    // Sample length divides the final position by the channel count, so a mono
                    // take ending at position 32000 gives 32000. Voice length is the whole seconds
                    // from start to end.
                    ChatContentVoice voiceInfo = new ChatContentVoice()
                    {
                        m_playerInfo =
                        {
                            m_name = playerCtx.m_playerName,
                            m_gameUserId = playerCtx.m_gameUserId,
                            m_level = playerCtx.GetLBCharacter().GetLevel(),
                            m_guildCodeName = playerCtx.GetLBGuild().GetGuildCodeName(),
                            m_guildId = playerCtx.GetLBGuild().GetGuildId(),
                            m_avatarId = playerCtx.m_avatarId,
                            m_profession = playerCtx.m_profession
                        },
                        m_contentType = ChatContentType.Voice,
                        m_srcType = ChatSrcType.Player,
                        m_isRead = false,
                        m_voiceLenth = GetRecordLength(),
                        m_sampleLength = pos / m_recordClip.channels,
                        m_audioFrequency = m_frequency,
                    };
                    // The real channel and the voice details go with the end marker only here.
                    PlayerVoiceHandleThread.Instance.AddDataEndToInputBuffer(channel, voiceInfo, true);
                }
            }
        }

        // 录音过程中，是否停止
        public bool IsRecording()
        {
            return m_isRecording;
        }

        // 周期性的录音(每0.5s录制一次)
        public void Tick()
        {
            if (m_isRecording == false)
            {
                return;
            }

            // 如果超过最大录制时间，则取消录音
            if (GetRecordLength() >= 21)
            {
                // At 21 s the take is cancelled outright, one second past the 20 s that
                // IsArrivalMaxLength reports.
                CancelRecord();
                Debug.LogWarning("[录音助手]原因：录音时间太长，无人处理。行为：取消录音 !");
                return;
            }

            // Chunks are cut at most once per 500 ms; between those times Tick does nothing.
            if (m_recordClip != null && m_nextTickTime <= Timer.m_currTime)
            {
                int channelCount = m_recordClip.channels; // 目前采用的录音设备录音方式
                const int sampleCount = 320; // 单声道1帧的采样点数(speex格式压缩语音数据的一帧)
                const int sampleCount_Channels = sampleCount * 2; // 立体声1帧的采样点数(speex格式压缩语音数据的一帧)
                
                int pos = Microphone.GetPosition(m_deviceName); // 目前已经录制采样点的位置
                int sampleLength = (pos - m_preRecordPos);
                // The strict greater-than means exactly one waiting frame of 320 mono samples is
                // held until more samples arrive.
                if (channelCount == 1 && sampleLength > sampleCount)
                {
                    // 单声道：直接对sampleCount(320)整数倍截取数据处理
                    int posEnd = (pos - sampleLength % sampleCount);
                    // Example: with pos 1000 and m_preRecordPos 0, 1000 % 320 = 40, so posEnd is
                    // 960 and three frames are sent. The remaining 40 samples wait for the next
                    // tick or for StopRecord.
                    float[] data = new float[posEnd - m_preRecordPos];
                    m_recordClip.GetData(data, m_preRecordPos);
                    PlayerVoiceHandleThread.Instance.AddDataContentToInputBuffer(data);
                    m_preRecordPos = posEnd;
                }
                else if (channelCount == 2 && sampleLength > sampleCount_Channels)
                {
                    //立体声：把采样点数据转为单声道后，再对sampleCount(320)整数倍截取数据处理
                    int posEnd = (pos - sampleLength % sampleCount_Channels);
                    // Example: with 1500 samples waiting, 1500 % 640 = 220, so posEnd sits 1280
                    // past the start, and the 1280 copied floats shrink to 640.
                    float[] data = new float[posEnd - m_preRecordPos];
                    m_recordClip.GetData(data, m_preRecordPos);

                    float[] dataTemp = new float[data.Length / 2];
                    for (int i = 0, j = 0; i < data.Length; i += 2)
                    {
                        // Only even indexes are kept, so the second value of each pair is dropped
                        // rather than mixed.
                        dataTemp[j] = data[i]; // 立体声转单声道
                        j++;
                    }

                    PlayerVoiceHandleThread.Instance.AddDataContentToInputBuffer(dataTemp);
                    m_preRecordPos = posEnd;
                }
                else if (channelCount > 2)
                {
                    // More than two channels are only logged, and m_preRecordPos does not move.
                    Debug.LogWarning("[录音助手]原因：录音文件声道超过两个。行为：无 !");
                }
                m_nextTickTime = Timer.m_currTime.AddMilliseconds(500); 
            }
        }

        // 取消录制语音
        public void CancelRecord()
        {
            // The flag makes StopRecord reject the take; if nothing is recording, it stays set
            // until ClearRecord runs at the next start.
            m_isCancelRecord = true;
            StopRecord(ChatChannel.Invalid);
        }

        // 后台恢复后，需要恢复暂停的游戏背景音乐
        public void SetNeedResumeBGM()
        {
            // Makes the next StopRecord restore the volumes.
            m_isResumeBGSound = true;
        }

        // 是否达到最大录制语音长度
        public bool IsArrivalMaxLength()
        {
            // Uses whole seconds, so this turns true once 20 full seconds have passed.
            return (GetRecordLength() >= 20);
        }

        // 获取当前语音长度
        public int GetRecordLength()
        {
            // While recording, the length runs up to now; after a kept stop it is end minus start;
            // after ClearRecord both times are MinValue and the result is 0. Values are truncated,
            // so 1.9 s gives 1.
            if (m_isRecording)
            {
                var ts = (Timer.m_currTime - m_startTime);
                return (int) ts.TotalSeconds;
            }
            else if (m_startTime != DateTime.MinValue)
            {
                var ts = (m_endTime - m_startTime);
                return (int) ts.TotalSeconds;
            }
            return 0;
        }
        
        // 录音前的初始化
        private void Init()
        {
            // With no devices, the given name is left unchanged.
            if (Microphone.devices.Length == 0)
            {
                Debug.LogWarning("[录音助手]原因：无录音设备。行为：无 !");
                return;
            }

            // Empty names become null, which means the default device.
            if (string.IsNullOrEmpty(m_deviceName))
            {
                // 无指定录音设备，则用默认录音设备
                m_deviceName = null;
            }
            else
            {
                // A name not found in the device list also falls back to the default.
                if (Microphone.devices.Contains(m_deviceName) == false)
                {
                    Debug.LogWarning("[录音助手]原因：无指定录音设备。行为：使用默认录音设备 !");
                    m_deviceName = null;
                }
            }
        }
        
        private void ClearRecord()
        {
            // m_isResumeBGSound and m_frequency are not reset here.
            m_recordClip = null;
            m_endTime = m_startTime = DateTime.MinValue;
            m_isCancelRecord = false;
            m_isRecording = false;
            m_preRecordPos = 0;
        }
        
        /// <summary>
        /// Built once with no device name, so Init selects the default device; Init runs only at
        /// creation.
        /// </summary>
        public static VoiceRecordHelper Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new VoiceRecordHelper(null);
                    m_instance.Init();
                }

                return m_instance;
            }
        }

        /// <summary>
        /// The next Instance access builds and initializes a fresh helper.
        /// </summary>
        public static void ClearInstance()
        {
            m_instance = null;
        }
    }
}
