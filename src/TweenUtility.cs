/*
 * Runs timed tweens of local position, scale, rotation and color, plus delays and repeats, as
 * coroutines on hidden runner GameObjects kept in a pool. Each public static method gets an
 * inactive runner from the lazily created shared instance, activates it to claim it, and starts
 * the matching coroutine on it. The coroutine applies the start value, interpolates by elapsed
 * time every frame, snaps to the end value, then deactivates the runner so the pool can hand it
 * out again before the callback is invoked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class TweenUtility
{
    /// <summary>
    /// Runners created so far; a runner counts as free exactly while its GameObject is inactive in
    /// the hierarchy.
    /// </summary>
    public List<MonoBehaviour> tweenerPool;
    static TweenUtility sharedUtility;

    /// <summary>
    /// The engine adds no bare MonoBehaviour, so each pooled runner is one of these.
    /// </summary>
    class Tweener : MonoBehaviour
    {
    }

    public TweenUtility()
    {

    }

    public static TweenUtility SharedUtility
    {
        get
        {
            // Built on first use; assigning null through the setter makes the next access build a
            // fresh instance with an empty pool.
            if (sharedUtility == null)
            {
                sharedUtility = new TweenUtility();
            }
            return sharedUtility;
        }
        set
        {
            sharedUtility = value;
        }
    }

    /// <summary>
    /// Returns the first inactive runner, or creates one when none is free. Runners whose
    /// GameObject has been destroyed, for example when a scene unloads, compare equal to null under
    /// Unity's operator and are removed here.
    /// </summary>
    MonoBehaviour GetPooledObject()
    {
        if (tweenerPool == null)
        {
            tweenerPool = new List<MonoBehaviour>();
        }

        int i = 0;
        for (; i < tweenerPool.Count; i++)
        {
            if (tweenerPool[i] == null)
            {
                tweenerPool.RemoveAt(i);
                // Step back so the element that shifted into slot i is checked next; with
                // [destroyed, busy, free] the loop removes slot 0, skips the busy runner and
                // returns the free one.
                i--;
            }
            else if (!tweenerPool[i].gameObject.activeInHierarchy)
            {
                return tweenerPool[i];
            }
        }

        if (i == tweenerPool.Count)
        {
            MonoBehaviour behaviour = new GameObject("Tweener").AddComponent<Tweener>();
            tweenerPool.Add(behaviour);
            // New runners start inactive like reused ones, so the caller's SetActive(true) is what
            // claims every runner.
            behaviour.gameObject.SetActive(false);

            return behaviour;
        }

        return null;
    }

    public static void MoveTween(Transform tweenable, Vector3 from, Vector3 to, float duration, Action OnComplete)
    {
        MonoBehaviour tweener = SharedUtility.GetPooledObject();
        if (tweener == null)
        {
            return;
        }
        // Activation must come before StartCoroutine, since Unity does not start coroutines on an
        // inactive GameObject, and it also marks the runner busy for later pool lookups.
        tweener.gameObject.SetActive(true);

        tweener.StartCoroutine(SharedUtility.MoveTweenCo(tweener, tweenable, from, to, duration, OnComplete));
    }

    IEnumerator MoveTweenCo(MonoBehaviour tweener, Transform tweenable, Vector3 from, Vector3 to, float duration, Action OnComplete)
    {
        float t = 0f;
        // The start value is applied at once, so a zero or negative duration skips the loop and
        // jumps straight to the end value.
        tweenable.localPosition = from;
        while (t < duration)
        {
            // t / duration runs from 0 toward 1; with duration 0.5 and 0.25 seconds elapsed the
            // position sits halfway. Time is added after the yield, so the first frame shows
            // exactly from, and because Time.deltaTime is scaled, a time scale of zero holds the
            // tween still.
            tweenable.localPosition = Vector3.Lerp(from, to, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        // Snapping closes the gap left because the last interpolated step stays below 1.
        tweenable.localPosition = to;
        // The runner is released before the callback, so a tween chained from OnComplete can reuse
        // this same runner.
        tweener.gameObject.SetActive(false);
        if (OnComplete != null)
        {
            OnComplete();
        }
    }


    // Scale tween
    public static void ScaleTween(Transform tweenable, Vector3 from, Vector3 to, float duration, Action OnComplete)
    {
        // Same claim-and-start sequence as MoveTween, driving localScale instead of localPosition.
        MonoBehaviour tweener = SharedUtility.GetPooledObject();
        if (tweener == null)
        {
            return;
        }
        tweener.gameObject.SetActive(true);

        tweener.StartCoroutine(SharedUtility.ScaleTweenCo(tweener, tweenable, from, to, duration, OnComplete));
    }

    IEnumerator ScaleTweenCo(MonoBehaviour tweener, Transform tweenable, Vector3 from, Vector3 to, float duration, Action OnComplete)
    {
        float t = 0f;
        tweenable.localScale = from;
        while (t < duration)
        {
            tweenable.localScale = Vector3.Lerp(from, to, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        tweenable.localScale = to;
        tweener.gameObject.SetActive(false);
        if (OnComplete != null)
        {
            OnComplete();
        }
    }


    // Rotate tween
    public static void RotateTween(Transform tweenable, Quaternion from, Quaternion to, float duration, Action OnComplete)
    {
        MonoBehaviour tweener = SharedUtility.GetPooledObject();
        if (tweener == null)
        {
            return;
        }
        tweener.gameObject.SetActive(true);

        tweener.StartCoroutine(SharedUtility.RotateTweenCo(tweener, tweenable, from, to, duration, OnComplete));
    }

    IEnumerator RotateTweenCo(MonoBehaviour tweener, Transform tweenable, Quaternion from, Quaternion to, float duration, Action OnComplete)
    {
        float t = 0f;
        tweenable.localRotation = from;
        while (t < duration)
        {
            // Quaternion.Lerp clamps its factor to [0, 1] and returns a normalized rotation.
            tweenable.localRotation = Quaternion.Lerp(from, to, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        tweenable.localRotation = to;
        tweener.gameObject.SetActive(false);
        if (OnComplete != null)
        {
            OnComplete();
        }
    }

    // Colored sprite renderer
    public static void ColorTweenSprite(SpriteRenderer tweenable, Color from, Color to, float duration, Action OnComplete)
    {
        // The SpriteRenderer, Image and Text color tweens share one loop and differ only in the
        // component whose color they set.
        MonoBehaviour tweener = SharedUtility.GetPooledObject();
        if (tweener == null)
        {
            return;
        }
        tweener.gameObject.SetActive(true);

        tweener.StartCoroutine(SharedUtility.ColorTweenSpriteCo(tweener, tweenable, from, to, duration, OnComplete));
    }

    IEnumerator ColorTweenSpriteCo(MonoBehaviour tweener, SpriteRenderer tweenable, Color from, Color to, float duration, Action OnComplete)
    {
        float t = 0f;
        tweenable.color = from;
        while (t < duration)
        {
            // All four channels are blended, so a change in alpha alone gives a fade.
            tweenable.color = Color.Lerp(from, to, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        tweenable.color = to;
        tweener.gameObject.SetActive(false);
        if (OnComplete != null)
        {
            OnComplete();
        }
    }

    // Colored image
    public static void ColorTweenImage(Image tweenable, Color from, Color to, float duration, Action OnComplete)
    {
        MonoBehaviour tweener = SharedUtility.GetPooledObject();
        if (tweener == null)
        {
            return;
        }
        tweener.gameObject.SetActive(true);

        tweener.StartCoroutine(SharedUtility.ColorTweenImageCo(tweener, tweenable, from, to, duration, OnComplete));
    }

    IEnumerator ColorTweenImageCo(MonoBehaviour tweener, Image tweenable, Color from, Color to, float duration, Action OnComplete)
    {
        float t = 0f;
        tweenable.color = from;
        while (t < duration)
        {
            tweenable.color = Color.Lerp(from, to, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        tweenable.color = to;
        tweener.gameObject.SetActive(false);
        if (OnComplete != null)
        {
            OnComplete();
        }
    }

    // Colored text
    public static void ColorTweenText(Text tweenable, Color from, Color to, float duration, Action OnComplete)
    {
        MonoBehaviour tweener = SharedUtility.GetPooledObject();
        if (tweener == null)
        {
            return;
        }
        tweener.gameObject.SetActive(true);

        tweener.StartCoroutine(SharedUtility.ColorTweenTextCo(tweener, tweenable, from, to, duration, OnComplete));
    }

    IEnumerator ColorTweenTextCo(MonoBehaviour tweener, Text tweenable, Color from, Color to, float duration, Action OnComplete)
    {
        float t = 0f;
        tweenable.color = from;
        while (t < duration)
        {
            tweenable.color = Color.Lerp(from, to, t / duration);
            yield return null;
            t += Time.deltaTime;
        }
        tweenable.color = to;
        tweener.gameObject.SetActive(false);
        if (OnComplete != null)
        {
            OnComplete();
        }
    }

    // Action
    public static void DelayedAction(float duration, Action OnComplete)
    {
        MonoBehaviour tweener = SharedUtility.GetPooledObject();
        if (tweener == null)
        {
            return;
        }
        tweener.gameObject.SetActive(true);

        tweener.StartCoroutine(SharedUtility.DelayedActionCo(tweener, duration, OnComplete));
    }

    IEnumerator DelayedActionCo(MonoBehaviour tweener, float duration, Action OnComplete)
    {
        // WaitForSeconds counts scaled time, so the delay stretches or freezes with
        // Time.timeScale.
        yield return new WaitForSeconds(duration);
        tweener.gameObject.SetActive(false);
        if (OnComplete != null)
        {
            OnComplete();
        }
    }

    /// <summary>
    /// Runs on the caller's own MonoBehaviour rather than a pooled runner, so that object must be
    /// active and nothing is released afterwards.
    /// </summary>
    public static void SpriteAnimation(MonoBehaviour tweener, SpriteRenderer tweenable, ICollection<Sprite> frames, Action OnComplete)
    {
        tweener.StartCoroutine(SharedUtility.SpriteAnimationCo(tweenable, frames, OnComplete));
    }

    /// <summary>
    /// Shows each frame for one game frame, in order, on the given tweener.
    /// </summary>
    IEnumerator SpriteAnimationCo(SpriteRenderer tweenable, ICollection<Sprite> frames, Action OnComplete)
    {
        // An empty collection reaches OnComplete at once, within the StartCoroutine call itself,
        // since a coroutine runs synchronously up to its first yield.
        foreach (Sprite frame in frames)
        {
            tweenable.sprite = frame;
            yield return null;
        }
        if (OnComplete != null)
        {
            OnComplete();
        }
    }

    /// <summary>
    /// The pooled runner only hosts the counting loop, while each pass runs on the caller's
    /// tweener.
    /// </summary>
    public static void RepeatAction(MonoBehaviour tweener, Transform tweenable, Func<IEnumerator> action, int repeatCount, Action OnComplete)
    {
        MonoBehaviour behaviour = SharedUtility.GetPooledObject();
        if (behaviour == null)
        {
            return;
        }
        behaviour.gameObject.SetActive(true);

        behaviour.StartCoroutine(SharedUtility.RepeatActionCo(behaviour, tweener, tweenable, action, repeatCount, OnComplete));
    }

    /// <summary>
    /// Each pass runs a fresh `action()` on the given `tweener`, not on the pooled runner. Each
    /// pass finishes before it is counted. At the end the pooled runner is handed back, as the
    /// other tweens do.
    /// </summary>
    IEnumerator RepeatActionCo(MonoBehaviour runner, MonoBehaviour tweener, Transform tweenable, Func<IEnumerator> action, int repeatCount, Action OnComplete)
    {
        int count = 0;
        // A repeatCount of zero or less ends at once, releasing the runner and calling OnComplete;
        // with 3, action() is started and awaited three times.
        while (count < repeatCount)
        {
            yield return tweener.StartCoroutine(action());
            count++;
        }
        runner.gameObject.SetActive(false);
        if (OnComplete != null)
        {
            OnComplete();
        }
    }
}
