/*
 * Plays a building's selection animation by holding the Animator's "IsSelected" flag on for a
 * fixed time and then clearing it.
 */
using EllaLio.ZendaNex.Runtime.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    class SpaceStationBuildingAnimationController : UIControllerBase
    {
        public void PlaySelectedAnimation()
        {
            Animator anim = this.gameObject.GetComponent<Animator>();
            StartCoroutine(PlayBuildingSelectAnimation(anim));

        }

        IEnumerator PlayBuildingSelectAnimation(Animator anim)
        {
            anim.SetBool("IsSelected", true);
            // Keeps the flag set for 0.8 seconds of scaled game time.
            yield return new WaitForSeconds(0.8f);
            anim.SetBool("IsSelected", false);
        }

    }



}
