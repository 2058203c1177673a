/*
 * On click, loads the clip named after sfxType and plays it with SoundManager.PlayCappedSFX,
 * passing a per-type scale and a random factor from 0.9 to 1; none and other types play nothing.
 * RandomMenuSFX turns a random integer into a menu sound name.
 */
using UnityEngine;

public class UIPlaySFX : MonoBehaviour {

    public SFXType sfxType = SFXType.none;

    private void OnClick()
    {
        // activeSelf checks only this object's own flag, not whether its parents are active.
        if (gameObject.activeSelf == true)
        {
            switch (sfxType)
            {
                case SFXType.purchase:
                    SoundManager.PlayCappedSFX(SoundManager.Load("purchase"), "sfx", 0.5f, Random.Range(0.9f, 1f), default(Vector3));
                    break;
                case SFXType.notification:
                    SoundManager.PlayCappedSFX(SoundManager.Load("notification"), "sfx", 0.75f, Random.Range(0.9f, 1f), default(Vector3));
                    break;
                case SFXType.invest:
                    SoundManager.PlayCappedSFX(SoundManager.Load("invest"), "sfx", 0.75f, Random.Range(0.9f, 1f), default(Vector3));
                    break;
                case SFXType.menu:
                    // Menu and reset pass 1.5, above the 0.5 and 0.75 that the other types pass.
                    SoundManager.PlayCappedSFX(SoundManager.Load("menu"), "sfx", 1.5f, Random.Range(0.9f, 1f), default(Vector3));
                    break;
                case SFXType.reset:
                    SoundManager.PlayCappedSFX(SoundManager.Load("reset"), "sfx", 1.5f, Random.Range(0.9f, 1f), default(Vector3));
                    break;
                default:
                    break;
            }
        }
    }

    private string RandomMenuSFX()
    {
        int randomNumber = Random.Range(0, 4);

        if (randomNumber == 4)
        {
            return "menu d";
        }
        else if (randomNumber == 3)
        {
            return "menu c";
        }
        else if (randomNumber == 2)
        {
            return "menu b";
        }
        else if (randomNumber == 1)
        {
            return "menu a";
        }
        else
        {
            return "menu a";
        }
    }
}
