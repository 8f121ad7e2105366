using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class HeliController : MonoBehaviour
{
    public float Health = 100.0f;
    private float totalhealth;
    public float VahicleStartTime;
    splineMove VahicleMove;

    public GameObject VahicleRagdollType;

    // Use this for initialization
    void Start()
    {
        VahicleMove = GetComponent<splineMove>();
        // Starting health is kept as the full value for the health ratio.
        totalhealth = Health;
        StartCoroutine(SetInitialReferences());
    }

    IEnumerator SetInitialReferences()
    {
        // Movement along the path begins VahicleStartTime seconds after Start.
        yield return new WaitForSeconds(VahicleStartTime);
        VahicleMove.StartMove();
    }


    public void ApplyDamage(float damage)
    {

        Health -= damage;
        // Example: with 100 total and 25 damage taken, the ratio is 0.75.
        float healthDevisor = Health / totalhealth;

        // Only the hit that takes the health to zero destroys it; later hits in the same frame
        // find it already dead.
        if (Health <= 0 && Health + damage > 0)
        {
            // The spline mover is stopped and disabled before the wreck is spawned and this object
            // destroyed.
            VahicleMove.Stop();
            VahicleMove.enabled = false;
            Instantiate(VahicleRagdollType, transform.position, transform.rotation);
            ah_InGameController.Instance.PlayerKill("Target", null);
            Destroy(gameObject);

        }

    }

    public void GameOverIsVahicleNotDestroyed()
    {

        ah_InGameController.Instance.MissionFailed();
    }


}
