// Stand-in for Unity's UI and navigation (not Unity's code): the fields the game's scripts set and
// read, CrossFadeAlpha as a fade over time, and a NavMeshAgent that walks straight to its goal.
using UnityEngine;

namespace UnityEngine
{
    public class CanvasRenderer
    {
        readonly UI.Graphic graphic;
        internal CanvasRenderer(UI.Graphic graphic) { this.graphic = graphic; }
        public float GetAlpha() { return graphic.alpha; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        internal float alpha = 1;
        int fade;

        public CanvasRenderer canvasRenderer { get { return new CanvasRenderer(this); } }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            int id = ++fade;
            float from = this.alpha, elapsed = 0;
            Engine.tweens.Add(() =>
            {
                if (!this || id != fade) return false;
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                this.alpha = duration <= 0 ? alpha : from + (alpha - from) * Mathf.Clamp(elapsed / duration, 0, 1);
                return elapsed < duration;
            });
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }
    public class Button : Selectable { }
    public class Slider : Selectable
    {
        public float value;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;
        bool hasPath, isStopped;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        public void Resume() { isStopped = false; }
        public void Stop() { isStopped = true; }
        public float remainingDistance { get { return hasPath ? (destination - transform.position).magnitude : 0; } }
        public Vector3 desiredVelocity
        {
            get { return isStopped || remainingDistance == 0 ? Vector3.zero : (destination - transform.position) * (speed / remainingDistance); }
        }

        /// <summary>
        /// Moves at full speed from the first frame and snaps onto the goal, whereas Unity's agent
        /// accelerates, turns and follows a path computed on the NavMesh.
        /// </summary>
        void Update()
        {
            if (isStopped || !hasPath) return;
            float distance = remainingDistance, step = speed * Time.deltaTime;
            transform.position = step >= distance ? destination : transform.position + (destination - transform.position) * (step / distance);
        }
    }
}
