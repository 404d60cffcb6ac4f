/*
 * Plays a Timeline cutscene inside a UI layer and cleans it up when it ends. PlayCutSceneAnimation
 * instantiates the cached prefab under CutSceneRoot, wraps it in a scene animation controller,
 * subscribes to its messages and starts it. The owner advances playback by calling OnTick. A
 * stopped message tears down the instance, stops background music and every sound started through
 * audio messages, and raises EventOnCutSceneAnimationEnd. A coroutine switches the render camera
 * on a tenth of a second after setup, and teardown switches it off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.Rendering;
using System.Timers;
using UnityEngine.Timeline;
using UnityEngine.Playables;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CutScenePlayerUIController : UIControllerBase
    {
		protected LayerRenderSettingDesc m_layerRenderSettingDesc;

        public event Action EventOnCutSceneAnimationEnd;
        public event Action EventOnCutSceneAnimationAttached;
        
        /// <summary>
        /// Non-null only between a successful PlayCutSceneAnimation and teardown;
        /// OnSceneAnimationEnd uses it as the sign that there is something to clean up.
        /// </summary>
        protected GameObject m_cutSceneGo;  //当前演出的动画对象
        protected ISceneAnimationPlayerController m_cutSceneAnimationCtrl;
        [AutoBind("./CutSceneRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform CutSceneRoot;
        [AutoBind("./Image", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackGroupButton;

        /// <summary>
        /// Names of sounds started by audio messages, kept so teardown can stop each one.
        /// </summary>
        protected List<string> m_playingSoundNames = new List<string>();

        public void PlayCutSceneAnimation(bool useDefaultCamera,string cutSceneAssetName, Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict)
		{
            // A missing key or null entry ends the cutscene at once, so the end event still
            // reaches listeners and nothing waits on a cutscene that never starts.
            if (!m_dynamicResCacheDict.TryGetValue(cutSceneAssetName,out var cutsceneObj)
                || cutsceneObj == null)
            {
                OnSceneAnimationEnd();
                return;
            }

            m_cutSceneGo = GameObject.Instantiate(cutsceneObj as GameObject);

            // Passing false keeps the prefab's local position, rotation and scale relative to
            // CutSceneRoot instead of its world placement.
            m_cutSceneGo.transform.SetParent(CutSceneRoot, false);
            m_cutSceneAnimationCtrl = SceneAnimationPlayerHelper.CreateSceneAnimationCtrlFromGameObj(m_cutSceneGo, SceneAnimationPlayerType.Timeline);

            StartCoroutine(DelayEnableCamera());    // 延迟打开摄像机

            // Registered before Play is called, so the handler is in place from the start of
            // playback.
            m_cutSceneAnimationCtrl.RegisterSceneAnimationMessageHandler(OnSceneAnimationMessage);

            m_layerRenderSettingDesc = m_cutSceneAnimationCtrl.GetLayerRenderSettingDesc();
            // The attached event fires only when the cutscene supplies render settings, which
            // listeners can then read through GetLayerRenderSettingDesc.
            if (m_layerRenderSettingDesc != null)
            {
                EventOnCutSceneAnimationAttached?.Invoke();
            }

            m_cutSceneAnimationCtrl.Play();
        }

        public void StopCutSceneAnimation()
        {
            if(m_cutSceneAnimationCtrl != null)
            {
                m_cutSceneAnimationCtrl.Stop();
            }
        }

        public void OnTick()
        {
            if (m_cutSceneAnimationCtrl != null)
            {
                m_cutSceneAnimationCtrl.Tick();
            }
        }

        public LayerRenderSettingDesc GetLayerRenderSettingDesc()
        {
            return m_layerRenderSettingDesc;
        }

        protected void OnSceneAnimationMessage(string msg,object obj)
        {
            // Other message names are ignored.
            if (string.CompareOrdinal(msg, "OnCutsceneStopped") == 0)
            {
                OnSceneAnimationEnd();
            }else if(string.CompareOrdinal(msg,"Audio")==0)
            {
                OnAnimationEvent_PlayAudio(obj);
            }

        }

        protected void OnSceneAnimationEnd()
        {
            if(m_cutSceneGo != null)
            {
                m_cutSceneAnimationCtrl.EnableRenderCamera(false);
                
                GameObject.Destroy(m_cutSceneGo);
                m_cutSceneGo = null;
                m_cutSceneAnimationCtrl = null;
                m_layerRenderSettingDesc = null;

                GameManager.Instance.AudioManager.StopAudio(ZendaNex.Runtime.AudioType.BGMusic);

                // Every sound started during the cutscene is stopped by name. The list is then
                // cleared, so later cutscenes stop only their own sounds.
                foreach (var name in m_playingSoundNames)
                {
                    GameManager.Instance.AudioManager.StopAudio(ZendaNex.Runtime.AudioType.Sound, name);
                }
                m_playingSoundNames.Clear();
            }
            // Raised even when there was nothing to tear down, such as after a missing asset.
            if (EventOnCutSceneAnimationEnd != null)
            {
                EventOnCutSceneAnimationEnd();
            }
        }

        protected void OnAnimationEvent_PlayAudio(object obj)
        {
            string audioEventParam = obj as string;
            if (string.IsNullOrEmpty(audioEventParam))
            {
                return;
            }

            // The parameter must split into exactly two pieces, kind then name: "BG|Theme" plays
            // Theme as background music and "Sound|Hit" plays Hit as a sound and records it, while
            // "Sound" alone, "A|B|C" or an unknown kind does nothing.
            string[] str_array = audioEventParam.Split('|');
            if(str_array.Length!=2)
            {
                return;
            }

            if(str_array[0]=="BG")
            {
                GameManager.Instance.AudioManager.PlayBackGroundMusic(str_array[1]);
            }

            if (str_array[0] == "Sound")
            {
                GameManager.Instance.AudioManager.PlaySound(str_array[1], null, PlaySoundOption.ReplaceSameSound);
                // Recorded on every play, so a repeated name appears more than once in the list.
                m_playingSoundNames.Add(str_array[1]);
            }
        }

        /// <summary>
        /// 延迟打开摄像机
        /// </summary>
        protected IEnumerator DelayEnableCamera()
        {
            yield return new WaitForSeconds(0.1f);
            // If the cutscene ended within the delay, the controller field is already null here
            // and there is no camera left to switch on.
            if (m_cutSceneAnimationCtrl != null)
            {
                m_cutSceneAnimationCtrl.EnableRenderCamera(true);
            }
        }
    }

}
