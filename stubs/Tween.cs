// Stand-in for the Tween class of a bought animation asset: moves or scales one axis of a transform over
// a time in milliseconds. Runs on the engine stand-in's frame loop: each tween is a game object "Tween"
// whose behaviour steps it once a frame by scaled game time, then calls the finish callback and
// destroys the object. Loops are not made (only LoopType.None is used).
using System.Collections;
using UnityEngine;

public class Tween
{
    public enum TweenStyle { EaseOut }
    public enum LoopType { None }
    public delegate void OnTweenFinished();

    enum Axis { ScaleX, ScaleY, PositionX, PositionY }

    sealed class Runner : MonoBehaviour { }

    readonly Transform target;
    readonly Axis axis;
    readonly float from, to, durationMs;
    readonly bool isLocal;
    OnTweenFinished onFinished;

    Tween(Transform target, Axis axis, float from, float to, float durationMs, bool isLocal)
    {
        this.target = target;
        this.axis = axis;
        this.from = from;
        this.to = to;
        this.durationMs = durationMs;
        this.isLocal = isLocal;
        Runner runner = new GameObject("Tween").AddComponent<Runner>();
        runner.StartCoroutine(Run(runner.gameObject));
    }

    public static Tween ScaleX(Transform t, TweenStyle style, float from, float to, float durationMs, LoopType loop)
    {
        return new Tween(t, Axis.ScaleX, from, to, durationMs, true);
    }

    public static Tween ScaleY(Transform t, TweenStyle style, float from, float to, float durationMs, LoopType loop)
    {
        return new Tween(t, Axis.ScaleY, from, to, durationMs, true);
    }

    public static Tween PositionX(Transform t, TweenStyle style, float from, float to, float durationMs, bool isLocal, LoopType loop)
    {
        return new Tween(t, Axis.PositionX, from, to, durationMs, isLocal);
    }

    public static Tween PositionY(Transform t, TweenStyle style, float from, float to, float durationMs, bool isLocal, LoopType loop)
    {
        return new Tween(t, Axis.PositionY, from, to, durationMs, isLocal);
    }

    public Tween SetFinishCallback(OnTweenFinished callback)
    {
        onFinished = callback;
        return this;
    }

    /// <summary>Sets `from` at once, then one step a frame; the end comes a frame or more later.</summary>
    IEnumerator Run(GameObject runner)
    {
        float elapsed = 0;
        Apply(0);
        do
        {
            yield return null;
            if (!target) { Object.Destroy(runner); yield break; }
            elapsed += Time.deltaTime * 1000f;
            Apply(durationMs <= 0 ? 1 : elapsed / durationMs);
        } while (elapsed < durationMs - 1e-3f);
        Object.Destroy(runner);
        if (onFinished != null) onFinished();
    }

    void Apply(float t)
    {
        t = Mathf.Clamp01(t);
        float eased = 1 - (1 - t) * (1 - t);
        float value = t >= 1 ? to : from + (to - from) * eased;
        if (axis == Axis.ScaleX || axis == Axis.ScaleY)
        {
            Vector3 s = target.localScale;
            if (axis == Axis.ScaleX) s.x = value; else s.y = value;
            target.localScale = s;
            return;
        }
        Vector3 p = isLocal ? target.localPosition : target.position;
        if (axis == Axis.PositionX) p.x = value; else p.y = value;
        if (isLocal) target.localPosition = p; else target.position = p;
    }
}
