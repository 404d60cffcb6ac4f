/*
 * Serializable inspector list that pairs a state name with a float delay time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonDelayDesc : MonoBehaviour
    {
        [System.Serializable]
        public class DelayDesc
        {
            public string StateName;
            public float DelayTime;
        }

        public List<DelayDesc> DelayList;
    }
}
