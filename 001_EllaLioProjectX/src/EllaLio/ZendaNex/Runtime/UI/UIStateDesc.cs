using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// A named state of a CommonUIStateController: the objects that are shown in it and the
    /// tweens that play when the controller goes to it.
    /// </summary>
    [Serializable]
    public class UIStateDesc
    {
        public string StateName;
        public List<GameObject> SetToShowGameObjectList = new List<GameObject>();
        public List<TweenMain> TweenAnimationList = new List<TweenMain>();
    }
}
