using UnityEngine;
using System.Collections;

public class UIPlayBusinessBar : MonoBehaviour {

    private void OnEnable()
    {
        // Restarted on every enable: the bar is reset, then waits its own random 1–10 seconds, so
        // bars start out of step.
        StopCoroutine("DelayAnimation");
        StartCoroutine("DelayAnimation");
    }

    private IEnumerator DelayAnimation()
    {
        // start by setting bool to not show anim
        Animator animator = GetComponent<Animator>();
        animator.SetBool("isToAnimate", false);
        // wait for random time
        yield return new WaitForSeconds(Random.Range(1f, 10f));
        // play animation
        animator.SetBool("isToAnimate", true);
    }
}
