/*
 * Sends text and recorded speech to a translation server over HTTP and caches each outcome, keyed
 * by source string for text and by audio MD5 for speech. Callers start work with TranslateString
 * or TranslateAudio2String. If no request holds m_httpRequest, these start a coroutine on the
 * shared helper; otherwise they append the work to a FIFO queue. Tick must be called repeatedly:
 * it ticks the helper and starts the next queued item, text before audio. Each coroutine stores a
 * Processing entry, waits on a WWW, updates the entry and raises a parameterless event, after
 * which callers read the result through GetTranslateString or GetAudio2StringResult.
 * Clear4Return2Login empties all caches, queues and subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ConfigData;
using Newtonsoft.Json;
using LitJson;
using EllaLio.ZendaNex.Runtime;
using EllaLio.Utils;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Lazily created singleton reached through Instance; all state belongs to the instance and is
    /// reset only by Clear4Return2Login.
    /// </summary>
    public class TranslateManager
    {
        /// <summary>
        /// State of a cached result: Processing is set when a request starts, and Failed makes
        /// later requests for the same key show the failure tip until Clear4Return2Login.
        /// </summary>
        public enum TranslateState
        {
            Processing = 0,
            Failed = 1,
            Success = 2,
        }

        /// <summary>
        /// Outcome of one audio request: None when no onEnd value or recognised status was
        /// produced, and NeedAudio when the server answers fail with the error "need audio" and
        /// wants a second request carrying the data.
        /// </summary>
        public enum TranslateAudio2StringResult
        {
            None = 0,
            Error = 1,
            NeedAudio = 2,
            Success = 3,
        }
        
        /// <summary>
        /// One mutable object per key, shared by the cache dictionary and the coroutine that fills
        /// it, so later state changes are seen through the dictionary without re-inserting.
        /// </summary>
        public class TranslateResultItem
        {
            public TranslateState m_state;
            public string m_resultStr;
        }
        
        //要翻译的字符串会缓存，避免重复
        private readonly List<String> m_translateStringReqCacheList = new List<string>();
        /// <summary>
        /// Keyed by source text and holds in-flight, failed and finished results; a key present
        /// here is not sent again by TranslateString.
        /// </summary>
        private readonly Dictionary<String, TranslateResultItem> m_translateStringCachedDict = new Dictionary<string, TranslateResultItem>();
        /// <summary>
        /// FIFO of audio requests waiting for m_httpRequest to be free; entries are unique by MD5
        /// and keep a reference to the caller's byte array rather than a copy.
        /// </summary>
        private readonly List<TranslateAudio2StringReqCacheItem> m_audio2StringReqCacheList = new List<TranslateAudio2StringReqCacheItem>();
        /// <summary>
        /// Plays the same role as the text cache, keyed by audio MD5.
        /// </summary>
        private readonly Dictionary<String, TranslateResultItem> m_audio2StringCachedDict = new Dictionary<string, TranslateResultItem>();

        public class TranslateAudio2StringReqCacheItem
        {
            public string m_audioMd5;
            public byte[] m_audioData;
            public int m_sample;
            public LanguageType m_languageType;
        }

        /// <summary>
        /// Raised with no arguments after any text result finishes or fails, and on a cache hit;
        /// listeners must call GetTranslateString for the strings they care about.
        /// </summary>
        public event Action EventOnStringTranslateComplete;
        public event Action EventOnAudio2StringTranslateComplete;
        
        /// <summary>
        /// Non-null while a request is in flight, and it also identifies the owning coroutine,
        /// which compares it with its local request to learn whether it was dropped.
        /// </summary>
        WWW m_httpRequest;
        private readonly TinyCorutineHelper m_corutineHelper = new TinyCorutineHelper();

        /// <summary>
        /// Nulling m_httpRequest makes a running coroutine see that it no longer owns the request,
        /// so it stops without touching the emptied caches; subscribers must re-subscribe after
        /// this call.
        /// </summary>
        public void Clear4Return2Login()
        {
            m_translateStringReqCacheList.Clear();
            m_translateStringCachedDict.Clear();
            m_audio2StringCachedDict.Clear();
            m_audio2StringReqCacheList.Clear();
            m_httpRequest = null;
            EventOnStringTranslateComplete = null;
            EventOnAudio2StringTranslateComplete = null;
        }
        
        public void Tick()
        {
            m_corutineHelper.Tick();
            // Text requests take priority, so audio items are dequeued only when the text queue is
            // empty; at most one request starts per Tick, and only while none is in flight.
            if (m_translateStringReqCacheList.Count > 0)
            {
                if (m_httpRequest == null)
                {
                    string req = m_translateStringReqCacheList[0];
                    m_translateStringReqCacheList.RemoveAt(0);
                    // A dequeued string is started without rechecking the cache;
                    // ProcessStringTranslateRequest replaces any entry for the key.
                    m_corutineHelper.StartCorutine(ProcessStringTranslateRequest(req));
                }
            }
            else if (m_audio2StringReqCacheList.Count > 0)
            {
                if (m_httpRequest == null)
                {
                    TranslateAudio2StringReqCacheItem req = m_audio2StringReqCacheList[0];
                    m_audio2StringReqCacheList.RemoveAt(0);
                    m_corutineHelper.StartCorutine(ProcessAudio2StringTranslateRequest(req.m_audioMd5, req.m_audioData,req.m_sample,req.m_languageType));
                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order: empty input is ignored silently, then queued or in-flight
        /// text, then failed text, then finished text; only a string in none of these states is
        /// sent or queued. For example, calling twice with "hello" while the first call is in
        /// flight shows the processing tip on the second call and does not queue it again.
        /// </summary>
        public void TranslateString(string srcStr)
        {
            if (string.IsNullOrEmpty(srcStr))
            {
                return;
            }

            if (this.IsInTranslatingString(srcStr))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_TranslateStringProcessing);
                return;
            }

            if (this.IsTranslateStringFailed(srcStr))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_TranslateStringFailed);
                return;
            }

            if (this.m_translateStringCachedDict.TryGetValue(srcStr, out var tanslateResItem))
            {
                // A finished result is reported again by raising the event, so the caller can read
                // it at once with GetTranslateString.
                EventOnStringTranslateComplete?.Invoke();
                return;
            }
            
            if (m_httpRequest == null)
            {
                m_corutineHelper.StartCorutine(ProcessStringTranslateRequest(srcStr));
                // Ticks the helper once immediately instead of waiting for the next Tick call.
                m_corutineHelper.Tick();
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_TranslateStringProcessing);
                // Contains keeps the queue free of duplicates, with a linear search over the
                // queue.
                if (!m_translateStringReqCacheList.Contains(srcStr))
                {
                    m_translateStringReqCacheList.Add(srcStr);
                }
            }
        }
        
        /// <summary>
        /// Returns empty for unknown keys and also for entries that are still processing or have
        /// failed, since those hold string.Empty; callers cannot tell these cases apart from the
        /// return value alone.
        /// </summary>
        public string GetTranslateString(string srcString)
        {
            if(this.m_translateStringCachedDict.TryGetValue(srcString, out var item))
            {
                return item.m_resultStr;
            }

            return string.Empty;
        }
        
        /// <summary>
        /// True when the string is either in flight, shown by a Processing entry, or still waiting
        /// in the queue.
        /// </summary>
        bool IsInTranslatingString(string srcString)
        {
            this.m_translateStringCachedDict.TryGetValue(srcString, out var item);

            if (item != null && item.m_state == TranslateState.Processing)
            {
                return true;
            }
            if (m_translateStringReqCacheList.Contains(srcString))
            {
                return true;
            }
            return false;
        }

        bool IsTranslateStringFailed(string srcString)
        {

            this.m_translateStringCachedDict.TryGetValue(srcString, out var item);
            return (item != null && item.m_state == TranslateState.Failed);
        }
      
        IEnumerator ProcessStringTranslateRequest(string srcStr)
        {
            // The Processing entry is stored before the request so that repeated TranslateString
            // calls for this string are refused while it runs.
            TranslateResultItem item = new TranslateResultItem { m_state = TranslateState.Processing, m_resultStr = string.Empty };
            this.m_translateStringCachedDict[srcStr] = item;
            
            string url = this.GetStringTranslateUrl(srcStr);
            // m_httpRequest is the single-flight lock shared by text and audio requests. Every
            // exit path below that still owns it sets it back to null, or Tick never starts another queued request.
            WWW request = new WWW(url);
            this.m_httpRequest = request;
            // Waits one helper step per loop pass, and stops early as soon as the field no longer
            // refers to this request.
            while (this.m_httpRequest == request && request.isDone == false)
            {
                yield return null;
            }

            // Clear4Return2Login dropped this request while it was in flight.
            if (this.m_httpRequest != request)
            {
                yield break;
            }
            
            // A transport error marks the entry Failed, so later TranslateString calls for this
            // text show the failure tip instead of retrying.
            if (!string.IsNullOrEmpty(this.m_httpRequest.error))
            {
                Debug.LogError(string.Format("TranslateManager error: ProcessStringTranslateRequest url:{0}, errorStr:{1}", url, this.m_httpRequest.error));
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_TranslateStringFailed);
                item.m_state = TranslateState.Failed;
                //通知调用者翻译失败了
                EventOnStringTranslateComplete?.Invoke();
                this.m_httpRequest = null;
                yield break;
            }

            string jsonStr = this.m_httpRequest.text;
            string status = null;
            string translatedText = null;
            try
            {
                // Expects an object like {"status":"ok","translatedText":"..."}; any other status,
                // or an exception while parsing or casting, is treated as a failure.
                var jsonObj = JsonMapper.ToObject(jsonStr);
                status = (string)jsonObj["status"];
                if (status == "ok")
                {
                    translatedText = (string)jsonObj["translatedText"];
                }
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("TranslateManager error: ProcessStringTranslateRequest url:{0}, parseError:{1}", url, e.Message));
                status = null;
            }
            if (status == "ok")
            {
                item.m_state = TranslateState.Success;
                item.m_resultStr = translatedText;
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_TranslateStringFailed);
                item.m_state = TranslateState.Failed;
            }
            //通知调用者翻译完成
            EventOnStringTranslateComplete?.Invoke();
            this.m_httpRequest = null;
        }

        /// <summary>
        /// Builds the GET URL from a base URL chosen by whether the SDK is in use. With base S,
        /// current language en-US and text "a b", the result is
        /// S/Text?target=en-US&amp;sourceId=1&amp;data=a%20b.
        /// </summary>
        private string GetStringTranslateUrl(string srcStr)
        {
            //翻译文本接口： http://IP:Port/Translate/Text?target=语言名称&sourceId=源语言&data=翻译字符串
            string url;
            if (!SDKHelper.IsUseSdk())
            {
                var settings = GameManager.Instance.GameClientSetting as ProjectXGameClientSetting;
                url = string.Format(TranslateStringUrlFormatStr, settings.TranslateServerUrl, this.GetCurrLanguageStandardSimpleName(), Uri.EscapeDataString(srcStr));
            }
            else
            {
                url = string.Format(TranslateStringUrlFormatStr, GameTXTConfig.TranslateServerUrl, this.GetCurrLanguageStandardSimpleName(), Uri.EscapeDataString(srcStr));
            }
            
            return url;
        }

        private const string TranslateStringUrlFormatStr = "{0}/Text?target={1}&sourceId=1&data={2}";
        /// <summary>
        /// Maps the current localization code to the server's language code by a linear search of
        /// the language table on SimpleName; when no row matches, the fixed fallback code is
        /// returned.
        /// </summary>
        private string GetCurrLanguageStandardSimpleName()
        {
            //翻译服务器的语言代号，zh-CN空格, en-US， ja-JP，pt-PT，ko-KR, zh-TW
            string currLanguageSimpleName = GameManager.Instance.CurrLocalization;
            Dictionary<int, ConfigDataLanguageInfo> langInfoDict = ConfigDataLoader.GetAllConfigDataLanguageInfo();
            foreach (var item in langInfoDict)
            {
                if(item.Value.SimpleName == currLanguageSimpleName)
                {
                    return item.Value.StandardSimpleName;
                }
            }

            return "zh-CN\u00A0";
        }
        
        /// <summary>
        /// Does the same mapping keyed by the LanguageType value cast to int, with the same
        /// fallback when no config row exists.
        /// </summary>
        private string GetStandardSimpleNameByLangType(LanguageType languageType)
        {
            //翻译服务器的语言代号，zh-CN空格, en-US， ja-JP，pt-PT，ko-KR, zh-TW
            ConfigDataLanguageInfo info = ConfigDataLoader.GetConfigDataLanguageInfo((int)languageType);
            if (info != null)
            {
                return info.StandardSimpleName;
            }

            return "zh-CN\u00A0";
        }
        
        /// <summary>
        /// Mirrors TranslateString but is keyed by the audio MD5, and an empty MD5 or null data
        /// shows the failure tip instead of being ignored. The MD5 is used as given and is not
        /// checked against audioData here.
        /// </summary>
        public void TranslateAudio2String(string audioMd5, byte[] audioData, int sample, LanguageType languageType)
        {
            if (string.IsNullOrEmpty(audioMd5)||audioData==null)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_Audio2StringFailed);
                return;
            }
            
            if (this.IsInAudio2String(audioMd5))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_Audio2StringProcessing);
                return;
            }

            if (this.IsAudio2StringFailed(audioMd5))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_Audio2StringFailed);
                return;
            }

            if (this.m_audio2StringCachedDict.TryGetValue(audioMd5, out var tanslateResItem))
            {
                EventOnAudio2StringTranslateComplete?.Invoke();
                return;
            }
            
            // StartCorutine runs the coroutine up to its first yield, so the request is sent at
            // once.
            if (m_httpRequest == null)
            {
                m_corutineHelper.StartCorutine(ProcessAudio2StringTranslateRequest(audioMd5, audioData,sample,languageType));
            }
            else
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_Audio2StringProcessing);
                // Find returns null when no queued item has this MD5, so each MD5 is queued only
                // once; later calls for that MD5 with other data or another language are dropped.
                if (m_audio2StringReqCacheList.Find((TranslateAudio2StringReqCacheItem req) => { return req.m_audioMd5 == audioMd5; }) == null)
                {
                    m_audio2StringReqCacheList.Add(new TranslateAudio2StringReqCacheItem { m_audioMd5 = audioMd5, m_audioData = audioData, m_sample = sample,m_languageType = languageType });
                }
            }
        }
        
        /// <summary>
        /// Uses the same empty-string return as GetTranslateString for unknown, processing and
        /// failed entries.
        /// </summary>
        public string GetAudio2StringResult(string audioMd5)
        {
            if (this.m_audio2StringCachedDict.TryGetValue(audioMd5, out var item))
            {
                return item.m_resultStr;
            }

            return string.Empty;
        }
        
        /// <summary>
        /// Audio counterpart of the text check, true when the MD5 is in flight or queued; the queue
        /// is searched linearly.
        /// </summary>
        public bool IsInAudio2String(string audioMd5)
        {
            this.m_audio2StringCachedDict.TryGetValue(audioMd5, out var item);

            if (item != null && item.m_state == TranslateState.Processing)
            {
                return true;
            }

            TranslateAudio2StringReqCacheItem item2 = m_audio2StringReqCacheList.Find((TranslateAudio2StringReqCacheItem req)
                =>
            {
                return req.m_audioMd5 == audioMd5;
            });
            if (item2 != null)
            {
                return true;
            }
            return false;
        }
        
        public bool IsAudio2StringFailed(string audioMd5)
        {
            this.m_audio2StringCachedDict.TryGetValue(audioMd5, out var item);
            return (item != null && item.m_state == TranslateState.Failed);
        }
        
        /// <summary>
        /// Uses two steps: the first request sends only the MD5, and a second request with the
        /// Base64 data follows only if the first returns NeedAudio. For example, a first answer of
        /// fail with "need audio" costs two requests, while a first answer of ok ends after one;
        /// the completion is reported once, after whichever request was last.
        /// </summary>
        protected IEnumerator ProcessAudio2StringTranslateRequest(string audioMd5, byte[] audioData,int sample, LanguageType languageType)
        {
            TranslateResultItem item = new TranslateResultItem { m_state = TranslateState.Processing, m_resultStr = string.Empty };
            this.m_audio2StringCachedDict[audioMd5] = item;
          
            // ret is written only by the onEnd callbacks, and None means no callback ran.
            TranslateAudio2StringResult ret = TranslateAudio2StringResult.None;

            //先不传音频数据请求翻译，服务器需要音频时再带上数据请求
            yield return ProcessAudio2StringTranslateRequestImp(audioMd5, audioData, sample, languageType, false, (TranslateAudio2StringResult aret) =>
            {
                ret = aret;
            });

            if (ret == TranslateAudio2StringResult.NeedAudio)
            {
                yield return ProcessAudio2StringTranslateRequestImp(audioMd5, audioData, sample, languageType, true, (TranslateAudio2StringResult aret) =>
                {
                    ret = aret;
                    // For the second request the completion is reported from inside the callback,
                    // so it runs before the inner coroutine clears m_httpRequest.
                    OnAuto2StringTranslateComplete(audioMd5, ret);
                });
            }
            else
            {
                OnAuto2StringTranslateComplete(audioMd5, ret);
            }
        }

        /// <summary>
        /// Logs every result other than Success, including NeedAudio returned by a second attempt,
        /// and raises the audio event in all cases.
        /// </summary>
        private void OnAuto2StringTranslateComplete(string md5, TranslateAudio2StringResult result)
        {
            if (result != TranslateAudio2StringResult.Success)
            {
                Debug.LogWarning(String.Format("OnAuto2StringTranslateComplete failed. md5:{0}, result:{1}", md5, result));
            }
            this.EventOnAudio2StringTranslateComplete?.Invoke();
        }
        
        /// <summary>
        /// Posts one JSON body and reports the parsed outcome through onEnd; when useData is false
        /// the data field is sent as an empty string rather than omitted.
        /// </summary>
        protected IEnumerator ProcessAudio2StringTranslateRequestImp(string audioMd5, byte[] audioData,int sample, LanguageType languageType,bool useData , Action<TranslateAudio2StringResult> onEnd)
        {
            //语音翻译文本接口： http://IP:Port/Translate/Audio/，POST JSON：target=语言名称, samples=采样率, data=语音Base64数据, md5=MD5（data）
            Debug.Log("ProcessAudio2StringTranslateRequestImp start useData:" + useData);
            string url = this.GetAudio2StringTranslateUrl();

            Dictionary<string, object> jsonDic = new Dictionary<string, object>();
            // A first attempt with a sample rate of 16000 sends
            // {"target":"en-US","samples":16000,"md5":"<md5>","data":""}.
            jsonDic.Add("target", GetStandardSimpleNameByLangType(languageType));
            jsonDic.Add("samples", sample);
            jsonDic.Add("md5", audioMd5);
            
            if (useData)
            {
                jsonDic.Add("data", System.Convert.ToBase64String(audioData));
            }
            else
            {
                jsonDic.Add("data", "");
            }
            string jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(jsonDic);

            // Passing a body makes WWW send a POST instead of a GET.
            WWW request = new WWW(url, Encoding.UTF8.GetBytes(jsonStr));
            this.m_httpRequest = request;
            while (this.m_httpRequest == request && request.isDone == false)
            {
                yield return null;
            }

            // Clear4Return2Login dropped this request while it was in flight.
            if (this.m_httpRequest != request)
            {
                yield break;
            }

            if (!string.IsNullOrEmpty(this.m_httpRequest.error))
            {
                Debug.LogError(string.Format("TranslateManager error: ProcessAudio2StringTranslateRequestImp url:{0}, errorStr:{1}", url, this.m_httpRequest.error));
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_Audio2StringFailed);
                // Indexing assumes the entry created by ProcessAudio2StringTranslateRequest is
                // still present; the ownership check above keeps this line from being reached
                // after Clear4Return2Login empties the dictionary.
                this.m_audio2StringCachedDict[audioMd5].m_state = TranslateState.Failed;
                //通知调用者翻译失败了
                
                if (onEnd!=null)
                {
                    onEnd(TranslateAudio2StringResult.Error);    
                }
                
                this.m_httpRequest = null;
                yield break;
            }

            string retStr = this.m_httpRequest.text;
            string status = null;
            string translatedText = null;
            string error = null;
            try
            {
                var retObj = JsonMapper.ToObject(retStr);
                status = (string)retObj["status"];
                // Only the field that matches the status is read: translatedText for ok and error
                // for fail. A status that is neither leaves retType as None and the entry's state
                // unchanged.
                translatedText = status == "ok" ? (string)retObj["translatedText"] : null;
                error = status == "fail" ? (string)retObj["error"] : null;
            }
            catch (Exception e)
            {
                // An unreadable answer fails like a "fail" status, so the request field is reset.
                Debug.LogError(string.Format("TranslateManager error: ProcessAudio2StringTranslateRequestImp url:{0}, parseError:{1}", url, e.Message));
                status = "fail";
            }
            TranslateAudio2StringResult retType = TranslateAudio2StringResult.None;
            Debug.Log("ProcessAudio2StringTranslateRequestImp done ");
            if (status == "ok")
            {
                retType = TranslateAudio2StringResult.Success;
                this.m_audio2StringCachedDict[audioMd5].m_state = TranslateState.Success;
                this.m_audio2StringCachedDict[audioMd5].m_resultStr = translatedText;
                Debug.Log("ProcessAudio2StringTranslateRequestImp success ");
            }
            else if (status == "fail")
            {
                // NeedAudio leaves the entry in Processing, so the second attempt reuses the same
                // entry and no new TranslateAudio2String call for this MD5 can start meanwhile.
                if (error == "need audio")
                {
                    //需要传音频
                    retType = TranslateAudio2StringResult.NeedAudio;
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_Audio2StringFailed);
                    this.m_audio2StringCachedDict[audioMd5].m_state = TranslateState.Failed;
                    retType = TranslateAudio2StringResult.Error;
                }
                
                Debug.Log("ProcessAudio2StringTranslateRequestImp fail error:"+ error);
            }
            
            // The field is cleared only after onEnd, so a TranslateAudio2String call made from the
            // completion event sees a request in flight and is queued.
            if (onEnd!=null)
            {
                onEnd(retType);
            }

            this.m_httpRequest = null;
        }
        
        /// <summary>
        /// With base S the audio endpoint is S/Audio/, and the base is chosen the same way as for
        /// text.
        /// </summary>
        protected string GetAudio2StringTranslateUrl()
        {
            string url;
            if (!SDKHelper.IsUseSdk())
            {
                var settings = GameManager.Instance.GameClientSetting as ProjectXGameClientSetting;
                url = string.Format(TranslateAudio2StringUrlFormatStr, settings.TranslateServerUrl);
            }
            else
            {
                url = string.Format(TranslateAudio2StringUrlFormatStr, GameTXTConfig.TranslateServerUrl);
            }
           
            return url;
        }
        
        /// <summary>
        /// Created on the first read of Instance; the private setter is the only other way to
        /// replace it.
        /// </summary>
        private static TranslateManager m_instance = null;

        public static TranslateManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new TranslateManager();
                }
                return m_instance;
            }
            private set { m_instance = value; }
        }

        private const string TranslateAudio2StringUrlFormatStr = "{0}/Audio/";
    }
}
