/*
 * Plays the "advice" sound through SoundManager whenever the object is enabled, with a random
 * factor from 0.9 to 1; DisableObject hides the object again.
 */
using UnityEngine;

public class UINotification : MonoBehaviour {

    public string m_adviceText;

    private void OnEnable()
    {
        SoundManager.PlayCappedSFX(SoundManager.Load("advice"), "sfx", 0.5f, Random.Range(0.9f, 1f), default(Vector3));
    }

    private void StoreAdvice(string advice)
    {
        m_adviceText = advice;
    }

    public void DisableObject()
    {
        gameObject.SetActive(false);
    }
}
