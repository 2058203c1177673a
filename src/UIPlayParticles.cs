/*
 * On click, picks a prefab from the "Particle" pool by particleType and spawns it at the last UI
 * hit point or, when isCenterOnly is set, just above the UI camera's position. Nothing spawns for
 * none or any unmatched type. The spawn z is pinned to -10 for hit points and -5 for the centre
 * case.
 */
using UnityEngine;

public class UIPlayParticles : MonoBehaviour {

    public ParticleType particleType = ParticleType.none;
    public bool isCenterOnly = false;

    private Vector3 myPosition = Vector3.zero;

    private void Start()
    {
        myPosition = transform.position;
        myPosition.z = -10;
    }

    private void OnClick()
    {
        Transform myPrefab = null;

        switch (particleType)
        {
            case ParticleType.purchase:
                myPrefab = PathologicalGames.PoolManager.Pools["Particle"].prefabs["purchase"];
                break;
            case ParticleType.menu:
                myPrefab = PathologicalGames.PoolManager.Pools["Particle"].prefabs["menu"];
                break;
            case ParticleType.invest:
                myPrefab = PathologicalGames.PoolManager.Pools["Particle"].prefabs["invest"];
                break;
            case ParticleType.reset:
                myPrefab = PathologicalGames.PoolManager.Pools["Particle"].prefabs["reset"];
                break;
            case ParticleType.none:
                myPrefab = null;
                break;
            default:
                myPrefab = null;
                break;
        }

        // Returning here means types with no prefab spawn nothing and never read UICamera.lastHit.
        if (myPrefab == null)
        {
            return;
        }

        // for business (specific)
        myPosition = UICamera.lastHit.point;
        // A fixed z of -10 puts every effect at one depth, whatever the depth of the hit.
        myPosition.z = -10;

        if (isCenterOnly == false)
        {
            // spawn animation
            PathologicalGames.PoolManager.Pools["Particle"].Spawn(myPrefab,
                                                         myPosition, myPrefab.rotation);
        }
        // us this for anims when must spawn at center and below camera, for payout particle and money bag
        else if (isCenterOnly == true)
        {
            // The camera's own position puts the effect at the centre of the view; y is nudged up
            // by 0.01 and z is set to -5.
            myPosition = UICamera.currentCamera.gameObject.transform.position;
            myPosition.y += 0.01f;
            myPosition.z = -5;

            // spawn animation
            PathologicalGames.PoolManager.Pools["Particle"].Spawn(myPrefab,
                                                         myPosition, myPrefab.rotation);
        }
    }
}
