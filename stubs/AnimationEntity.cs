// Stand-in for AnimationEntity, the animation helper PopupController uses: it plays the named state
// on the object's Animator and, as the stand-in's animations take no time, reports the end on the
// next frame.
using System.Collections;
using UnityEngine;

public class AnimationEntity : MonoBehaviour
{
	public delegate void OnAnimationFinishDelegate(AnimationEntity entity);
	OnAnimationFinishDelegate onFinish;

	public void Play(string animationName, OnAnimationFinishDelegate onFinish, bool restart)
	{
		Animator animator = GetComponent<Animator>();
		if (animator != null)
		{
			animator.Play(animationName);
		}
		this.onFinish = onFinish;
		StopCoroutine("Finish");
		StartCoroutine("Finish");
	}

	IEnumerator Finish()
	{
		yield return null;
		if (onFinish != null)
		{
			onFinish(this);
		}
	}
}
