/*
 * Enables the sphere collider two seconds after Start, then alerts the parent TerroristController
 * only on the first Player entry.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour
{

    bool isEnemyTrigger;
    void Start()
    {
        Invoke("SetInitialReferences", 2);
    }
    void SetInitialReferences()
    {
        GetComponent<SphereCollider>().enabled = true;
    }
    void OnTriggerEnter(Collider other)
    {
        if (!isEnemyTrigger && other.gameObject.tag.Equals("Player"))
        {
            isEnemyTrigger = true;
            GetComponentInParent<TerroristController>().getAlert();
        }
    }
}
