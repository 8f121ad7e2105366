/*
 * Hides this body once bodyStayTime seconds have passed since Start, first detaching any gun
 * pickup and child arrows so they stay in the scene as loose physics objects.
 */
using UnityEngine;

public class RemoveBody : MonoBehaviour
{
    [HideInInspector] public float bodyStayTime = 5.0f;
    private float startTime;
    [Tooltip("Weapon item pickup that should be spawned after NPC dies (used for single capsule collider NPCs which instantiate ragdoll on death).")]
    public GameObject GunPickup;

    // Use this for initialization
    void Start()
    {
        startTime = Time.time;
    }

    void FixedUpdate()
    {
        // Checked every physics step; with the default 5 seconds and Start at time 10, the body
        // goes at the first step after 15.
        if (startTime + bodyStayTime < Time.time)
        {
            if (GunPickup)
            {
                if (!GunPickup.GetComponent<BoxCollider>())
                    GunPickup.AddComponent<BoxCollider>();
                if (!GunPickup.GetComponent<Rigidbody>())
                    GunPickup.AddComponent<Rigidbody>();
                // Unparenting before the body is deactivated keeps the pickup active.
                GunPickup.transform.parent = null;
            }

                foreach (ArrowObject a in gameObject.GetComponentsInChildren<ArrowObject>(true))
                {
                    a.transform.parent = null;
                    a.myRigidbody.isKinematic = false;
                    a.myBoxCol.isTrigger = false;
                    a.gameObject.tag = "Usable";
                    a.falling = true;
                }
                // Deactivating stops FixedUpdate, so this cleanup runs once.
                gameObject.SetActive(false);
     


        }

    }

}
