/*
 * Collects every TweenMain under this object on Awake and replays them together, forward or in
 * reverse. It also picks the Once-style tween that ends last, measured by duration plus delay, so
 * AddEvent can hook a listener that fires when the whole set finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class EffectPlayManager : MonoBehaviour
{
	[HideInInspector]
	public List<TweenMain> TweenList = new List<TweenMain>();

	[HideInInspector]
	public TweenMain MaxTweenMain;

	void Awake()
	{
		GatherEffect();
	}

	public void ResetToBeginningTween()
	{
		foreach (var tween in TweenList)
		{
			tween.ResetToBeginning();
		}
	}

	public void ResetToEndTween()
	{
	}

	public void PlayTween()
	{
		foreach (var tween in TweenList)
		{
			if (tween != null)
			{
				tween.PlayForward();
			}
		}
	}

	public void RePlayTween()
	{
		foreach (var tween in TweenList)
		{
			if (tween != null)
			{
				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}
	}

    public void RePlayReverseTween()
    {
        foreach (var tween in TweenList)
        {
            tween.PlayReverse();
        }
    }

    public void AddEvent(UnityAction action)
	{
		if (MaxTweenMain != null)
		{
            // Removing first stops a repeated AddEvent with the same action from registering it
            // twice; if no Once tween was found, nothing is registered.
            MaxTweenMain.OnFinished.RemoveListener(action);
            MaxTweenMain.OnFinished.AddListener(action);
		}
	}

	/// <summary>
	/// 初始化参数
	/// </summary>
	public void GatherEffect()
	{
        //boolean默认值false,如果子物体是false应该无法获取享用
        TweenList = new List<TweenMain>(this.transform.GetComponentsInChildren<TweenMain>(true));

		float tempMaxDuration = 0;
		foreach (var tween in TweenList)
		{
			tween.enabled = false;
			if (tween.style == TweenMain.Style.Once)
			{
				// The strict comparison keeps the first of several equally long tweens.
				if(tween.duration + tween.delay > tempMaxDuration)
				{
					tempMaxDuration = tween.duration + tween.delay;
					this.MaxTweenMain = tween;
				}
			}
		}
	}
}
