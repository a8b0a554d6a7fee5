/*
 * A hint shop popup. When enabled, it fills four purchase buttons with prices from Purchaser. It
 * also turns today's date into a yyyyMMdd integer, which it uses to reset the daily share and
 * rewarded-video state kept in PlayerPrefs. While enabled, it listens for the ad controller's
 * reward event, and each reward adds one to the stored "Hint" count. Each button handler plays a
 * tap sound and stamps today's date. It then either starts its action or shows the button's child
 * image as a used-today marker. Rewarded videos are limited to five rewards per day.
 */
using System.Globalization;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class HintPopUpController : MonoBehaviour
{
    public GameObject facebook, twitter, rewardedVideo;
    public GameObject Hints20Button, Hints50Button, Hints100Button, Hints250Button;

    public bool isFbPressed = false;
    public bool isTwitterPressed = false;
    public bool isRewardedVideoPressed = false;
    /// <summary>
    /// These counters are static, so they are shared by every instance; OnEnable reloads them from
    /// PlayerPrefs or resets them.
    /// </summary>
    public static int fbPressed, twitterPressed, rewardedVideoPressed;
    public string fbDay;
    public string twitterDay;
    public string currentDay;
    public string rewardedVideoDay;
    public int fb_day;
    public int twitter_day;
    public int rewardedVideo_day;
    string shareLink;
    /// <summary>
    /// Awake runs before OnEnable and before any button handler, so shareLink is set before it is
    /// used.
    /// </summary>
    private void Awake()
    {
        shareLink = "https://play.google.com/store/apps/details?id=com.quasavex.galaxywords";
    }
    void OnEnable()
    {
        Debug.Log("Purchaser.instance.itemPrice[0] : " + Purchaser.instance.itemPrice[0]);
        // Child 1 of each button holds its price Text, and price index 0 to 3 matches the
        // BuyProduct index used by that button's handler below.
        Hints20Button.transform.GetChild(1).GetComponent<Text>().text = Purchaser.instance.itemPrice[0];
        Hints50Button.transform.GetChild(1).GetComponent<Text>().text = Purchaser.instance.itemPrice[1];
        Hints100Button.transform.GetChild(1).GetComponent<Text>().text = Purchaser.instance.itemPrice[2];
        Hints250Button.transform.GetChild(1).GetComponent<Text>().text = Purchaser.instance.itemPrice[3];
        // The invariant culture keeps the "/" separators whatever the device's culture, and the
        // whole date is kept as one number.
        currentDay = System.DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        string[] myDateSp = currentDay.Split('/');
        // "MM/dd/yyyy" splits as month, day, year, read back as yyyyMMdd, e.g. "03/17/2024" gives
        // 20240317.
        int currentDate = int.Parse(myDateSp[2] + myDateSp[0] + myDateSp[1]);

        // PlayerPrefs.GetInt gives 0 for a missing key, so a day never stored gives a nonzero
        // difference and resets the flag; any earlier day also resets it, e.g. 20240317 - 20240316
        // = 1.
        int fbDayCompare = currentDate - PlayerPrefs.GetInt("FacebookDay");
        int twitterDayCompare = currentDate - PlayerPrefs.GetInt("TwitterDay");

        // Child 0 of each social button is an Image used as the already-done-today marker.
        if (!PlayerPrefs.HasKey("isFbPressed") || fbDayCompare != 0)
        {
            PlayerPrefs.SetInt("isFbPressed", 0);
            fbPressed = 0;
            facebook.transform.GetChild(0).GetComponent<Image>().enabled = false;
        }
        else
        {
            fbPressed = PlayerPrefs.GetInt("isFbPressed");
            facebook.transform.GetChild(0).GetComponent<Image>().enabled = fbPressed == 1;
        }
        if (!PlayerPrefs.HasKey("isTwitterPressed") || twitterDayCompare != 0)
        {
            PlayerPrefs.SetInt("isTwitterPressed", 0);
            twitterPressed = 0;
            twitter.transform.GetChild(0).GetComponent<Image>().enabled = false;
        }
        else
        {
            twitter.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
        // The stored count is loaded as is; the daily reset for videos happens in
        // PressRewardedVideoButton.
        rewardedVideoPressed = PlayerPrefs.GetInt("isRewardedVideoPressed");
        // Subscribing here and removing the handler in OnDisable keeps exactly one handler while
        // the popup is shown; without the removal, each re-enable would add another and a single
        // video would grant several hints.
        AdmobAdController.Instance.OnRewarded += OnRewardedVideoWatched;
    }
    void OnDisable()
    {
        AdmobAdController.Instance.OnRewarded -= OnRewardedVideoWatched;
    }
    /// <summary>
    /// A video watched to the end gives one hint and counts towards today's five.
    /// </summary>
    void OnRewardedVideoWatched(object sender, System.EventArgs e)
    {
        PlayerPrefs.SetInt("Hint", PlayerPrefs.GetInt("Hint") + 1);
        // The static counter and the stored value are updated together, so both the next press and
        // the next OnEnable see the same count.
        rewardedVideoPressed++;
        PlayerPrefs.SetInt("isRewardedVideoPressed", rewardedVideoPressed);
        NotificationBar.SharedNotificationBar.ShowNotification("You received 1 hint!", null);
    }
    public void PressFbButton()
    {
        if (MenuSceneController.isSoundOn)
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        fbDay = System.DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        string[] myDateSp = fbDay.Split('/');
        fb_day = int.Parse(myDateSp[2] + myDateSp[0] + myDateSp[1]);
        // After a new day OnEnable sets fbPressed to 0, so the share runs and today's date is
        // stored; the next OnEnable then finds a difference of 0.
        if (!PlayerPrefs.HasKey("FacebookDay") || fbPressed == 0)
        {
            FbLoginShare.Instance.ShareLinkFb(shareLink, "WORD GALAXY", "I am at my Galaxy mission and have reached to " + PlayerPrefs.GetString("CurrentStage").ToUpper());
            PlayerPrefs.SetInt("FacebookDay", fb_day);
        }
        else if (fbPressed == 1)
        {
            facebook.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }

    public void PressTwitterButton()
    {

        if (MenuSceneController.isSoundOn)
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        twitterDay = System.DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        string[] myDateSp = twitterDay.Split('/');
        twitter_day = int.Parse(myDateSp[2] + myDateSp[0] + myDateSp[1]);
        if (!PlayerPrefs.HasKey("TwitterDay") || twitterPressed == 0)
        {
            PlayerPrefs.SetInt("TwitterDay", twitter_day);
        }
        else if (twitterPressed == 1)
        {
            twitter.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }


    public void PressRewardedVideoButton()
    {
        if (MenuSceneController.isSoundOn)
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        rewardedVideoDay = System.DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        string[] myDateSp = rewardedVideoDay.Split('/');
        rewardedVideo_day = int.Parse(myDateSp[2] + myDateSp[0] + myDateSp[1]);
        // On first use the stored day reads 0, so the difference is nonzero and the count starts
        // at 0.
        int rewardedVideoDayCompare = rewardedVideo_day - PlayerPrefs.GetInt("rewardedVideoDay");
        if (rewardedVideoDayCompare != 0)
        {
            PlayerPrefs.SetInt("isRewardedVideoPressed", 0);
            rewardedVideoPressed = 0;
        }
        // The count only rises in OnRewardedVideoWatched, so only videos that earn a reward count
        // toward the five; starting a video does not.
        if (!PlayerPrefs.HasKey("rewardedVideoDay") || rewardedVideoPressed < 5)
        {
            PlayerPrefs.SetInt("rewardedVideoDay", rewardedVideo_day);
            AdmobAdController.Instance.ShowRewardedVideo();
        }
        else
        {
            // Five rewards already earned today, so the marker is shown instead of another ad.
            rewardedVideo.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }
    public void OnPress20Hints()
    {
        // Product index 0 matches the price label set from itemPrice[0] in OnEnable.
        Purchaser.instance.BuyProduct(0);
    }
    public void OnPress50Hints()
    {
        Purchaser.instance.BuyProduct(1);
    }
    public void OnPress100Hints()
    {
        Purchaser.instance.BuyProduct(2);
    }
    public void OnPress250Hints()
    {
        Purchaser.instance.BuyProduct(3);
    }
}
