using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message in its bar for a few seconds; kept across scene loads.
/// </summary>
public class NotificationBar : MonoBehaviour
{
    public static NotificationBar SharedNotificationBar;
    public GameObject bar;
    public Text messageText;
    public float showTime = 3f;
    IEnumerator showing;

    void Awake()
    {
        SharedNotificationBar = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The callback, when one is given, runs once the bar is hidden again.
    /// </summary>
    public void ShowNotification(string message, Action callback)
    {
        // A newer message stops the earlier one's wait, so each stays up for its own showTime.
        if (showing != null)
        {
            StopCoroutine(showing);
        }
        showing = Showing(message, callback);
        StartCoroutine(showing);
    }

    IEnumerator Showing(string message, Action callback)
    {
        messageText.text = message;
        bar.SetActive(true);
        yield return new WaitForSeconds(showTime);
        bar.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }
}
