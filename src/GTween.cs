/*
 * Static entry points for tweens. Each method creates a fresh GameObject named "GTween", adds a
 * GTweenLib to it, forwards its arguments to the GTweenLib method of the same name, and returns
 * that carrier. The tween is driven from the carrier, not from the target, so a caller must keep
 * the returned object to stop the tween later. The overloads differ only in the optional delay or
 * completion callback passed through. Nothing here destroys a carrier.
 */
using UnityEngine;
using GTweenLibrary;

public static class GTween
{

    public static GameObject MoveTo(GameObject go, Vector3 from, Vector3 to, float time)
    {
        // A new carrier per call gives every tween its own GTweenLib instance instead of sharing
        // one on the target.
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().MoveTo(go, from, to, time);
        return temp;
    }
    public static GameObject MoveTo(GameObject go, Vector3 from, Vector3 to, float time, OnAnimationComplete onAnimationComplete)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().MoveTo(go, from, to, time, onAnimationComplete);
        return temp;
    }
    public static GameObject ScaleTo(GameObject go, Vector3 from, Vector3 to, float time)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().ScaleTo(go, from, to, time);
        return temp;
    }
    public static GameObject ScaleTo(GameObject go, Vector3 from, Vector3 to, float time, float delay)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().ScaleTo(go, from, to, time, delay);
        return temp;
    }
    public static GameObject ScaleTo(GameObject go, Vector3 from, Vector3 to, float time, OnAnimationComplete onAnimationComplete)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().ScaleTo(go, from, to, time, onAnimationComplete);
        return temp;
    }
    public static GameObject RotateTo(GameObject go, Vector3 fromangle, Vector3 toAngle, float time)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().RotateTo(go, fromangle, toAngle, time);
        return temp;
    }
    public static GameObject RotateTo(GameObject go, Vector3 fromangle, Vector3 toAngle, float time, OnAnimationComplete onAnimationComplete)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().RotateTo(go, fromangle, toAngle, time, onAnimationComplete);
        return temp;
    }
    public static GameObject PimPom(GameObject go, float deltaChange, int animationCycle, float time, bool ishide)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().PimPom(go, deltaChange, animationCycle, time, ishide);
        return temp;
    }
    /// <summary>
    /// go must hold a GTweenLib, as the carriers returned above do; the null check only covers a
    /// missing object, and a target without the component makes GetComponent return null.
    /// </summary>
    public static void StopTween(GameObject go)
    {
        if (go != null)
        {
            go.GetComponent<GTweenLib>().StopTween();
        }
    }
    /// <summary>
    /// All seven arguments pass through unchanged; how amplitude, frequency, decay and loop count
    /// shape the motion is decided by GTweenLib.
    /// </summary>
    public static GameObject Oscillate(GameObject go, Vector3 direction, float amplitude, float frequency, float decayRate, int numLoops, OnAnimationComplete onComplete)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().Oscillate(go, direction, amplitude, frequency, decayRate, numLoops, onComplete);
        return temp;
    }
    public static GameObject Jiggle(GameObject go, Vector3 direction, float amplitude, float frequency, float decayRate, int numLoops, OnAnimationComplete onComplete)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().Jiggle(go, direction, amplitude, frequency, decayRate, numLoops, onComplete);
        return temp;
    }
    public static GameObject Jelly(GameObject go, float jellyNess, float animationCycle, float time)
    {
        GameObject temp = new GameObject("GTween");
        temp.AddComponent<GTweenLib>();
        temp.GetComponent<GTweenLib>().Jelly(go, jellyNess, animationCycle, time);
        return temp;
    }

}
