/*
 * Pulses the Animator's isClick bool for one physics step each time PlayAnimation is called.
 */
using UnityEngine;
using System.Collections;

public class UIPlayAnim : MonoBehaviour {

    public Animator myAnimator;

    public void PlayAnimation()
    {
        // Stopping first keeps only one pulse running.
        StopCoroutine("AnimateObject");
        StartCoroutine("AnimateObject");
    }

    private IEnumerator AnimateObject()
    {
        myAnimator.SetBool("isClick", true);
        yield return new WaitForFixedUpdate();
        myAnimator.SetBool("isClick", false);
    }
}
