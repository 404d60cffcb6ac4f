/*
 * Shows a previous and a new commander level and raises EventOnAnimationEnd five seconds after
 * ShowLevelUpTips. Each call restarts the timer, so rapid repeated calls raise the event once,
 * five seconds after the last call.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommanderLevelUpTipsUIController : UIControllerBase
    {
        [AutoBind("./LevelGroup/PreGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PreviousLevel;
        [AutoBind("./LevelGroup/AftGroup/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrentLevel;

        public override void Clear()
        {
            // Dropping every subscriber means a cleared controller cannot call back into a task
            // that is no longer using it.
            EventOnAnimationEnd = null;

            base.Clear();
        }

        public void ShowLevelUpTips(int preLevel, int currLevel)
        {
            PreviousLevel.text = preLevel.ToString();
            CurrentLevel.text = currLevel.ToString();

            // Unity's string overload of StopCoroutine stops only coroutines started by name,
            // which is why both calls use the name.
            StopCoroutine("EndAnimationInTime");
            StartCoroutine("EndAnimationInTime");
        }

        protected IEnumerator EndAnimationInTime()
        {
            yield return new WaitForSeconds(5.0f);
            if (EventOnAnimationEnd != null)
            {
                EventOnAnimationEnd();
            }
        }

        public event Action EventOnAnimationEnd;
    }
}
