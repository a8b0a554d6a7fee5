/*
 * Gates a once-a-day puzzle through PlayerPrefs. OnEnable pays out a hint for a finished daily
 * puzzle and restores the saved level number. It also clears the "PlayPuzzle" counter when the
 * stored day, month or year differs from today. The button opens the start popup while the counter
 * is at most 1, and the not-available popup otherwise. Continuing raises the counter, stamps
 * today's date on the first play, and loads a random level that borrows GameStatic.levelNumber
 * until OnEnable restores it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System;
public class DailyPuzzle : MonoBehaviour
{
    public GameObject dailyPuzzleBg;
    public GameObject startingBg;
    public GameObject completedBg;
    public GameObject notAvailableTodayBg;
    public string dailyPuzzleDay;
    public string presentDay;
    public int dailyPuzzle_day;
    public int present_day;
    public int present_month;
    void OnEnable()
    {
        // Handled once here and then cleared, so enabling the panel again does not grant another
        // hint.
        if (GameStatic.DailyPuzzleCompletedSuccessfully)
        {
            completedBg.GetComponent<PopupController>().Open();
            PlayerPrefs.SetInt("Hint", PlayerPrefs.GetInt("Hint")+1);
            GameStatic.levelNumber = GameStatic.storeLevelNumberTemporaily;
            GameStatic.isFromDailyPuzzle = false;
            GameStatic.DailyPuzzleCompletedSuccessfully = false;
        }
        // Invariant culture keeps the MM/dd/yyyy layout fixed, so after the split index 0 is the
        // month and index 1 is the day.
        presentDay= System.DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        string[] present_date = presentDay.Split(new char[] { '/' });
        present_day = int.Parse(present_date[1]);
        present_month = int.Parse(present_date[0]);

        // Day, month and year are compared, so any other date resets the daily allowance.
        if (present_day != PlayerPrefs.GetInt("PuzzleDay") || present_month != PlayerPrefs.GetInt("PuzzleMonth") || System.DateTime.Now.Year != PlayerPrefs.GetInt("PuzzleYear"))
            PlayerPrefs.SetInt("PlayPuzzle", 0);
    }

    public void PressDailyPuzzleButton()
    {
        if (MenuSceneController.isSoundOn)
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        }
        // With the counter at 0 or 1 the start popup opens; from 2 upward the player sees the
        // not-available popup instead.
        if (PlayerPrefs.GetInt("PlayPuzzle")<=1)
        {
            dailyPuzzleBg.GetComponent<PopupController>().Open();
            startingBg.GetComponent<PopupController>().Open();
        }
        else
        {
            dailyPuzzleBg.GetComponent<PopupController>().Open();
            notAvailableTodayBg.GetComponent<PopupController>().Open();
        }
    }

    public void PressContinueOnStartingPopUp()
    {
        if (MenuSceneController.isSoundOn)
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        }
        dailyPuzzleBg.GetComponent<PopupController>().Close();
        StartCoroutine("LoadDailyPuzzleLevel");
        // The counter is raised before the check below, so the date is stamped only when it goes
        // from 0 to 1, on the first play of the day.
        PlayerPrefs.SetInt("PlayPuzzle", PlayerPrefs.GetInt("PlayPuzzle") + 1);
        if (PlayerPrefs.GetInt("PlayPuzzle") == 1)
        {
            dailyPuzzleDay = System.DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            string[] date = dailyPuzzleDay.Split(new char[] { '/' });
            dailyPuzzle_day = int.Parse(date[1]);

            PlayerPrefs.SetInt("PuzzleDay", dailyPuzzle_day);
            PlayerPrefs.SetInt("PuzzleMonth", System.DateTime.Now.Month);
            PlayerPrefs.SetInt("PuzzleYear", System.DateTime.Now.Year);
        }
    }

    /// <summary>
    /// Saves the current level for OnEnable to restore, and picks a level from 1 to 99 because the
    /// integer Random.Range excludes its upper bound. It waits 0.2 s after the popup closes before
    /// loading GamePlay.
    /// </summary>
    IEnumerator LoadDailyPuzzleLevel()
    {
        GameStatic.storeLevelNumberTemporaily = GameStatic.levelNumber;
        GameStatic.levelNumber = UnityEngine.Random.Range(1, 100);
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevel("GamePlay");
        GameStatic.isFromDailyPuzzle = true;
    }
    public void PressCross()
    {
        if (MenuSceneController.isSoundOn)
        {
            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
        }
        dailyPuzzleBg.GetComponent<PopupController>().Close();
        // The completed popup is closed and deactivated only if it is showing.
        if (completedBg.activeSelf)
        {
            completedBg.GetComponent<PopupController>().Close();
            completedBg.SetActive(false);
        }
    }
}
