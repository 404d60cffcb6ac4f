/*
 * A Unity component whose animation event starts background music by the name it is passed. On
 * destroy it stops the BGMusic channel when the game manager and audio manager exist.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
	//该脚本添加到目标动画挂点上进行播放横版cri声音
    public class SlateCRIEvent : MonoBehaviour
    {
        public void OnDestroy()
        {
            if ((GameManager.Instance != null) && (GameManager.Instance.AudioManager != null))
                GameManager.Instance.AudioManager.StopAudio(ZendaNex.Runtime.AudioType.BGMusic);
        }

        public void EventOnPlayCRIMusic(object value)
        {
            string criname = (string)value;
            GameManager.Instance.AudioManager.PlayBackGroundMusic(criname);
        }
    }
}
