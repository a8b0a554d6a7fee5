using UnityEngine;

/// <summary>
/// The menu scene: saves the first launch's defaults and leads to the stage list.
/// </summary>
public class MenuSceneController : MonoBehaviour
{
    /// <summary>
    /// Follows the saved "Sound", the key that santaAnimation and BoxAnimation read too.
    /// </summary>
    public static bool isSoundOn
    {
        get { return PlayerPrefs.GetInt("Sound") == 1; }
    }

    void Awake()
    {
        // Nothing else unlocks level 1 or turns the sound on, so the first launch saves both.
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("Sound", 1);
        }
    }

    public void PressPlay()
    {
        if (isSoundOn)
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        }
        Application.LoadLevel("PreLevel");
    }
}
