/*
 * Plays several effect roots on staggered delays, each driven by its own EffectPlayManager, which
 * Awake attaches where one is missing. Replay waits for each item's DelayTime and then replays its
 * tweens forward. Reverse play mirrors that schedule, so the item with the largest delay goes
 * first. Both entry points stop every running coroutine first, so a new call cancels the pending
 * starts of the previous one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EffectGroupPlayManager : MonoBehaviour
{
	public List<EffectGroupItem> EffectGroupItemList = new List<EffectGroupItem>();

    private void Awake()
    {
        GroupAddPlayMgr();
    }

    /// <summary>
    /// 组播放打开界面方法
    /// </summary>
    private void GroupAddPlayMgr()
    {
        foreach(var item in EffectGroupItemList)
        {
            // Any item still without a manager after this loop would fail at the GetComponent
            // calls in the coroutines below.
            if(item.EffectParentTransfrom.GetComponent<EffectPlayManager>() == null)
            {
                item.EffectParentTransfrom.gameObject.AddComponent<EffectPlayManager>();
            }
        }
    }

    public void ReplayAllEffectGroup()
	{
        StopAllCoroutines();
        RePlayAllEffectGroupImp();
    }

    public void ReversePlayAllEffectGroup()
    {
        StopAllCoroutines();
        ReversePlayAllEffectGroupImp();
    }

	private void RePlayAllEffectGroupImp()
	{
		foreach (var item in EffectGroupItemList) 
		{
            StartCoroutine(ReplayEffectGroup(item));
		}
	}
    /// <summary>
    /// 倒放
    /// </summary>
    private void ReversePlayAllEffectGroupImp()
    {
        float tempMaxDelayTime = 0;
        foreach (var item in EffectGroupItemList)
        {
            if (tempMaxDelayTime < item.DelayTime)
                tempMaxDelayTime = item.DelayTime;
            
        }

        foreach (var item in EffectGroupItemList)
        {
            StartCoroutine(ReversePlayEffectGroup(item, tempMaxDelayTime));
        }
    }

    IEnumerator ReplayEffectGroup(EffectGroupItem item)
	{
	    // Zero or negative delays start the tweens in the same frame instead of yielding.
	    if (item.DelayTime > 0)
	    {
		    yield return new WaitForSeconds(item.DelayTime);
	    }
            
	    item.EffectParentTransfrom.gameObject.GetComponent<EffectPlayManager>().RePlayTween();
            
	}

    IEnumerator ReversePlayEffectGroup(EffectGroupItem item, float maxDelayTime)
    {
        // With delays 0, 0.5 and 1 the maximum is 1, so the reverse waits are 1, 0.5 and 0. The
        // maximum covers every item, so the difference is never negative.
        var reverseDelayTime = Math.Abs(item.DelayTime - maxDelayTime);
        if (reverseDelayTime > 0)
        {
            yield return new WaitForSeconds(reverseDelayTime);
        }

        item.EffectParentTransfrom.gameObject.GetComponent<EffectPlayManager>().RePlayReverseTween();

    }

}

[Serializable]
public class EffectGroupItem
{
	public Transform EffectParentTransfrom;
	public float DelayTime;
}
