// Stand-ins for two outside plug-ins (not their code): the path follower SWS.splineMove, which
// only records whether it moves, and ArrowObject from an FPS kit, which holds what RemoveBody sets.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public bool moving;
        public void StartMove() { moving = true; }
        public void Stop() { moving = false; }
    }
}

public class ArrowObject : MonoBehaviour
{
    public Rigidbody myRigidbody;
    public BoxCollider myBoxCol;
    public bool falling;
}
