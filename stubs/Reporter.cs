// Stand-in for the log viewer asset's Reporter, a behaviour that draws the game's log over the screen.
// No drawing: it keeps what Debug logs (Engine.Log), and OnGUIDraw adds the lines not yet shown to the
// list `shown`, which the host can print.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    /// <summary>Every log line shown so far, in order.</summary>
    public readonly List<string> shown = new List<string>();
    int shownCount;

    public void OnGUIDraw()
    {
        if (shownCount > Engine.Log.Count) shownCount = 0;
        for (; shownCount < Engine.Log.Count; shownCount++) shown.Add(Engine.Log[shownCount]);
    }
}
