/*
 * Switches between the stage list (stagePopup) and the level list (level_scene). Awake picks the
 * panel from GameStatic flags and restores scroll offsets saved in PlayerPrefs. PressStage parses
 * a "section|gridSize" string, sets GameStatic.CurrentLevelSection and the grid size on
 * DynamicLevelSceneLoad, then starts LevelLocking to mark each level button locked, current or
 * solved. On Android, the back handlers and the Escape key move from levels to stages and from
 * stages to the Menu scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PreLevelSceneController : MonoBehaviour {
	public GameObject level_scene;
	public GameObject levelSceneGrandParent;
	public GameObject stagePopup;
	public ScrollRect stageListScrollRect;
	public Anim stageAnim;
	public int level_per_stage;
	public int ratio;
	void Awake () {
		if(AdmobAdController.Instance != null)
			AdmobAdController.Instance.ShowBanner();
		// On return from the daily puzzle, the Menu scene is requested and GameStatic.levelNumber
		// is restored from storeLevelNumberTemporaily.
		if (GameStatic.isFromDailyPuzzle) {
			Application.LoadLevel ("Menu");
			GameStatic.isFromDailyPuzzle=false;
			GameStatic.levelNumber=GameStatic.storeLevelNumberTemporaily;
		}
		// On return from a game, both scroll offsets are restored and the level list reopens on
		// the stage that was played.
		if (GameStatic.isFromGame) {

			stagePopup.transform.GetChild(1).transform.GetChild(0).transform.localPosition = new Vector3(0, PlayerPrefs.GetFloat("StageYPos"), 0.0f);
			// Example: grid_size 16 with section 2 gives "4", so PressStage receives "2|4". A
			// grid_size that is not a perfect square yields a decimal string, which Int32.Parse in
			// PressStage rejects with a FormatException.
			string str = Mathf.Sqrt(GameStatic.grid_size).ToString();
			PressStage (GameStatic.CurrentLevelSection + "|" + str);

			level_scene.transform.GetChild(2).transform.GetChild(0).transform.localPosition = new Vector3(0, PlayerPrefs.GetFloat("LevelyPos"), 0.0f);
			level_scene.SetActive (true);
		} else{
			stagePopup.SetActive (true);
		}
	}

	/// <summary>
	/// Expects "section|gridSize" with two integer parts. A string without '|' throws
	/// IndexOutOfRangeException on temp[1].
	/// </summary>
	public void PressStage(string str) {
		if(MenuSceneController.isSoundOn)
			SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);

		string[] temp=str.Split(new Char[]{'|'});
		GameStatic.CurrentLevelSection = Int32.Parse(temp[0]);
		level_scene.GetComponent<DynamicLevelSceneLoad>().grid_size = Int32.Parse(temp[1]);
		StartCoroutine("LevelLocking");
		StartCoroutine("LevelLocking");
		level_scene.SetActive(true);
		stagePopup.SetActive(false);
	}

	/// <summary>
	/// Updates one level button per frame, numbering child i globally as CurrentLevelSection *
	/// levelsPerStage + i + 1. Example: section 2, 20 levels per stage and i = 4 give level 45. If
	/// the saved Level is 45, that button is the current one: enabled, lock hidden, "NOT SOLVED".
	/// Higher numbers are disabled with child 4 shown, and lower numbers read "SOLVED".
	/// </summary>
	IEnumerator LevelLocking() {
		// PlayerPrefs.GetInt returns 0 when "Level" is unset, and then every button is locked,
		// since numbering starts at 1.
		int level_current = PlayerPrefs.GetInt("Level");
		for (int i = 0; i < level_scene.transform.GetChild(2).transform.GetChild(0).transform.childCount; ++i) {
			// Each child is reactivated here because PressBackFromLevel deactivates all of them.
			level_scene.transform.GetChild(2).transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(true);
			if (GameStatic.CurrentLevelSection * GameDataStorage.Instance.levelsPerStage + i + 1 > level_current) {
				level_scene.transform.GetChild(2).transform.GetChild(0).transform.GetChild(i).GetComponent<Button>().enabled = false;
				level_scene.transform.GetChild (2).transform.GetChild (0).transform.GetChild (i).transform.GetChild (4).gameObject.SetActive (true);
				level_scene.transform.GetChild (2).transform.GetChild (0).transform.GetChild (i).transform.GetChild (1).GetComponent<Text> ().text = "NOT SOLVED";

			}
			else if (GameStatic.CurrentLevelSection * GameDataStorage.Instance.levelsPerStage + i + 1 == level_current) {
				level_scene.transform.GetChild(2).transform.GetChild(0).transform.GetChild(i).GetComponent<Button>().enabled = true;
				level_scene.transform.GetChild (2).transform.GetChild (0).transform.GetChild (i).transform.GetChild (4).gameObject.SetActive (false);
				level_scene.transform.GetChild (2).transform.GetChild (0).transform.GetChild (i).transform.GetChild (1).GetComponent<Text> ().text = "NOT SOLVED";
			}
			else if (GameStatic.CurrentLevelSection * GameDataStorage.Instance.levelsPerStage + i + 1 < level_current) {
				level_scene.transform.GetChild(2).transform.GetChild(0).transform.GetChild(i).GetComponent<Button>().enabled = true; 
				level_scene.transform.GetChild (2).transform.GetChild (0).transform.GetChild (i).transform.GetChild (4).gameObject.SetActive (false);
				level_scene.transform.GetChild (2).transform.GetChild (0).transform.GetChild (i).transform.GetChild (1).GetComponent<Text> ().text = "SOLVED";
			}
			// Because of the yield, buttons not yet reached keep their previous state for a frame
			// or more.
			yield return null;
		}
	}

	public void PressBackFromLevel() {
		if(MenuSceneController.isSoundOn)
			SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);

		// Puts each button back to enabled, hidden and unlocked, so the next LevelLocking pass
		// starts from the same state.
		for (int i = 0; i < level_scene.transform.GetChild(2).transform.GetChild(0).transform.childCount; ++i) {
			level_scene.transform.GetChild(2).transform.GetChild(0).transform.GetChild(i).GetComponent<Button>().enabled = true;
			level_scene.transform.GetChild(2).transform.GetChild(0).transform.GetChild(i).gameObject.SetActive(false);
			level_scene.transform.GetChild(2).transform.GetChild(0).transform.GetChild(i).transform.GetChild(4).gameObject.SetActive(false);
		}

		level_scene.SetActive(false);
		stagePopup.SetActive(true);
		// Sets the scroll position inside stageAnim.OnComplete rather than immediately. Example:
		// with stageCount 4, section 0 gives 1 (the top) and section 1 gives about 0.556.
		stageAnim.OnComplete = () => {
			stageListScrollRect.verticalNormalizedPosition = 1 - GameStatic.CurrentLevelSection * 1.3333334f / (GameDataStorage.Instance.stageCount - 1);
		};
	}

	public void PressBackFromStage() {
		if(MenuSceneController.isSoundOn)
			SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.buttonTap);
		// Saves the stage list offset so Awake can restore it the next time GameStatic.isFromGame
		// is true.
		PlayerPrefs.SetFloat("StageYPos", stagePopup.transform.GetChild(1).transform.GetChild(0).transform.localPosition.y);
		Application.LoadLevel("Menu");
		// GameStatic fields are static, so this flag survives the scene change.
		GameStatic.isFromGame = true;
	}

	/// <summary>
	/// Loads GamePlay without setting GameStatic.levelNumber, so the value set earlier is used.
	/// </summary>
	public void PressLevel() {
		Application.LoadLevel("GamePlay");
	}
	public void Update(){
		if (Application.platform == RuntimePlatform.Android) {      
			if (Input.GetKeyUp(KeyCode.Escape)) 
			{                               
				// Escape with the level list visible returns to the stage list; otherwise it
				// leaves for the Menu scene.
				if(level_scene.activeInHierarchy) PressBackFromLevel();
				else if(!level_scene.activeInHierarchy) PressBackFromStage();
				return;				
			}        
		}
	}
}
