/*
 * Handles the gameplay screen's instruction popup and its back navigation to PreLevel, which the
 * Android Escape key also triggers. On Awake it sets the UI panel's bottom offset and banner
 * visibility from the screen's aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlaySceneController : MonoBehaviour
{
    public GameObject instructionPopUP;
    public RectTransform uiPanelParent;
    public void PressInstruction()
    {
        if (MenuSceneController.isSoundOn)
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        }
        instructionPopUP.GetComponent<PopupController>().Open();
    }

    public void PressCrossInstruction()
    {
        if (MenuSceneController.isSoundOn)
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        }
        instructionPopUP.GetComponent<PopupController>().Close();
    }

    public void PressBack()
    {
        if (MenuSceneController.isSoundOn)
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        }
        // Set before loading PreLevel; as a static field it survives the scene change.
        GameStatic.isFromGame = true;

        Application.LoadLevel("PreLevel");
    }

    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                PressBack();
                return;
            }
        }
    }

    private void Awake()
    {
        SetUIForAds();
    }

    private void SetUIForAds()
    {
        // Height over width times ten, truncated: 1080x1920 gives 17, 1080x2340 gives 21 and
        // 1080x1440 gives 13.
        int val = (int)((Screen.height * 10.0f) / Screen.width);
        // Unless "AdClicked" is saved and adClicked is 1, the panel's bottom edge is raised by 85
        // units, except at ratios 13 and 21, where it stays at 0.
        if (!PlayerPrefs.HasKey("AdClicked") || AdmobAdController.adClicked != 1)
        {
            if (val == 13 || val == 21)
            {
                uiPanelParent.offsetMin = new Vector2(uiPanelParent.offsetMin.x, 0);
            }
            else
            {
                uiPanelParent.offsetMin = new Vector2(uiPanelParent.offsetMin.x, 85);
            }
        }
        else
        {
            uiPanelParent.offsetMin = new Vector2(uiPanelParent.offsetMin.x, 0);
        }

        // The banner is hidden at ratios 13, 20 and 21, whatever the ad-click state.
        if (val == 13 || val == 21 || val == 20)
        {
            AdmobAdController.Instance.HideBanner();
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}
