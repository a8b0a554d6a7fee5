using System;
using System.Collections;
using UnityEngine;

namespace GTweenLibrary
{
    public delegate void OnAnimationComplete();

    /// <summary>
    /// Runs one tween on the given GameObject, frame by frame, then calls back and removes the
    /// "GTween" object it sits on. GTween adds one of these for every call.
    /// </summary>
    public class GTweenLib : MonoBehaviour
    {
        public void MoveTo(GameObject go, Vector3 from, Vector3 to, float time)
        {
            MoveTo(go, from, to, time, null);
        }

        public void MoveTo(GameObject go, Vector3 from, Vector3 to, float time, OnAnimationComplete onAnimationComplete)
        {
            StartCoroutine(Animate(time, 0f, t => go.transform.position = Vector3.Lerp(from, to, t), onAnimationComplete));
        }

        public void ScaleTo(GameObject go, Vector3 from, Vector3 to, float time)
        {
            ScaleTo(go, from, to, time, null);
        }

        /// <summary>
        /// Waits delay seconds, then scales.
        /// </summary>
        public void ScaleTo(GameObject go, Vector3 from, Vector3 to, float time, float delay)
        {
            StartCoroutine(Animate(time, delay, t => go.transform.localScale = Vector3.Lerp(from, to, t), null));
        }

        public void ScaleTo(GameObject go, Vector3 from, Vector3 to, float time, OnAnimationComplete onAnimationComplete)
        {
            StartCoroutine(Animate(time, 0f, t => go.transform.localScale = Vector3.Lerp(from, to, t), onAnimationComplete));
        }

        public void RotateTo(GameObject go, Vector3 fromangle, Vector3 toAngle, float time)
        {
            RotateTo(go, fromangle, toAngle, time, null);
        }

        /// <summary>
        /// Blends the Euler angles, so a turn of more than 180 degrees goes the long way round.
        /// </summary>
        public void RotateTo(GameObject go, Vector3 fromangle, Vector3 toAngle, float time, OnAnimationComplete onAnimationComplete)
        {
            StartCoroutine(Animate(time, 0f, t => go.transform.localRotation = Quaternion.Euler(Vector3.Lerp(fromangle, toAngle, t)), onAnimationComplete));
        }

        /// <summary>
        /// Swells the scale by deltaChange and back, animationCycle times, then hides the object when
        /// ishide is set.
        /// </summary>
        public void PimPom(GameObject go, float deltaChange, int animationCycle, float time, bool ishide)
        {
            Vector3 scale = go.transform.localScale;
            StartCoroutine(Animate(time, 0f, t => go.transform.localScale = scale * (1f + deltaChange * Mathf.Abs(Sin(t * animationCycle * 0.5f))), delegate
            {
                if (ishide)
                {
                    go.SetActive(false);
                }
            }));
        }

        /// <summary>
        /// Swings the position along direction, numLoops times at frequency swings a second, the swing
        /// shrinking by decayRate, and ends where it started.
        /// </summary>
        public void Oscillate(GameObject go, Vector3 direction, float amplitude, float frequency, float decayRate, int numLoops, OnAnimationComplete onComplete)
        {
            Vector3 start = go.transform.localPosition;
            float time = numLoops / frequency;
            StartCoroutine(Animate(time, 0f, t => go.transform.localPosition = start + direction * Swing(amplitude, decayRate, numLoops, t * time, t), onComplete));
        }

        /// <summary>
        /// Like Oscillate, on the scale: the object wobbles along direction and ends at its own size.
        /// </summary>
        public void Jiggle(GameObject go, Vector3 direction, float amplitude, float frequency, float decayRate, int numLoops, OnAnimationComplete onComplete)
        {
            Vector3 scale = go.transform.localScale;
            float time = numLoops / frequency;
            StartCoroutine(Animate(time, 0f, t => go.transform.localScale = scale + direction * Swing(amplitude, decayRate, numLoops, t * time, t), onComplete));
        }

        /// <summary>
        /// Squashes and stretches: the width grows by jellyNess while the height shrinks, and back,
        /// animationCycle times.
        /// </summary>
        public void Jelly(GameObject go, float jellyNess, float animationCycle, float time)
        {
            Vector3 scale = go.transform.localScale;
            StartCoroutine(Animate(time, 0f, delegate (float t)
            {
                float s = jellyNess * Sin(t * animationCycle);
                go.transform.localScale = new Vector3(scale.x * (1f + s), scale.y * (1f - s), scale.z);
            }, null));
        }

        /// <summary>
        /// Stops at once, without the callback.
        /// </summary>
        public void StopTween()
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }

        /// <summary>
        /// Sine of whole turns: Sin(1) is one full wave.
        /// </summary>
        static float Sin(float turns)
        {
            return (float)Math.Sin(turns * 2 * Math.PI);
        }

        static float Swing(float amplitude, float decayRate, int numLoops, float seconds, float t)
        {
            return amplitude * (float)Math.Exp(-decayRate * seconds) * Sin(t * numLoops);
        }

        /// <summary>
        /// Applies fractions from 0 towards 1 once a frame over time, then exactly 1.
        /// </summary>
        IEnumerator Animate(float time, float delay, Action<float> apply, OnAnimationComplete onComplete)
        {
            if (delay > 0f)
            {
                yield return new WaitForSeconds(delay);
            }
            for (float t = 0f; t < time; t += Time.deltaTime)
            {
                apply(t / time);
                yield return null;
            }
            apply(1f);
            if (onComplete != null)
            {
                onComplete();
            }
            Destroy(gameObject);
        }
    }
}
