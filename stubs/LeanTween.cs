// Stand-in for the LeanTween plug-in (not its code): move and scale reach their target over the
// given time on the engine's frames, linearly; the ease is recorded and not applied.
using UnityEngine;

public enum LeanTweenType { linear, easeOutBounce, easeOutQuart }

public class LTDescr
{
    public LeanTweenType ease;
    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }
}

public class LeanTween
{
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        Vector3 from = rectTrans.localPosition;
        return Tween(rectTrans, time, t => rectTrans.localPosition = Vector3.Lerp(from, to, t));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = gameObject.transform.localScale;
        return Tween(gameObject, time, t => gameObject.transform.localScale = Vector3.Lerp(from, to, t));
    }

    static LTDescr Tween(Object target, float time, System.Action<float> apply)
    {
        float elapsed = 0;
        Engine.tweens.Add(() =>
        {
            if (!target) return false;
            elapsed += Time.deltaTime;
            apply(time <= 0 ? 1 : elapsed / time);
            return elapsed < time;
        });
        return new LTDescr();
    }
}
