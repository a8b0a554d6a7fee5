/*
 * Forwards each OnGUI pass to the Reporter on this GameObject.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour 
{
    Reporter reporter;
    private void Awake()
    {
        reporter = gameObject.GetComponent<Reporter>();
    }

    private void OnGUI()
    {
        reporter.OnGUIDraw();
    }
}
