/*
 * Walks the player over the NavMesh to PlayerDestPoint when Y is pressed, with mouse look off, and
 * hands control back on arrival or when U is pressed. SetPlayerToDestPoints and RestorePlayer
 * switch the agent and MouseLooking together, and Update watches remainingDistance to detect
 * arrival.
 */
using UnityEngine;
using UnityEngine.AI;

public class ah_PlayerMover : MonoBehaviour
{
    private bool isPlayerdest = true;
    public GameObject PlayerDestPoint;
    private NavMeshAgent PlayerAgent;
    private bool isPlayerMoving;

    // Use this for initialization
    void Start()
    {
        PlayerAgent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            SetPlayerToDestPoints();

        }
        if (Input.GetKeyDown(KeyCode.U))
        {

            RestorePlayer();
        }
        if (isPlayerMoving)
        {
            if (PlayerAgent.remainingDistance > 0.5f)
            {
                Vector3 velocity = PlayerAgent.desiredVelocity;
                velocity = transform.InverseTransformDirection(velocity);

                // isPlayerdest is set true at the start of each trip, so arrival counts only after
                // a frame with more than 0.5 units left; a short reading before any such frame
                // does not end the trip.
                isPlayerdest = false;
            }
            else if (!isPlayerdest)
            {
                isPlayerMoving = false;
                PlayerAgent.Stop();
                RestorePlayer();

            }


        }



    }
    public void SetPlayerToDestPoints()
    {

        PlayerInputs(false);
        // The agent must be enabled before SetDestination is called.
        PlayerAgent.enabled = true;
        PlayerAgent.SetDestination(PlayerDestPoint.transform.position);
        PlayerAgent.Resume();
        isPlayerMoving = true;
        isPlayerdest = true;

    }
    public void RestorePlayer()
    {

        PlayerInputs(true);
        PlayerAgent.enabled = false;
        isPlayerMoving = false;
    }
    private void PlayerInputs(bool inputs)
    {
        GetComponent<MouseLooking>().enabled = inputs;
    }
}
