/*
 * Drives one level button. The button keeps the world position it had at Awake and restores it on
 * every enable. It disables itself and shows child 4 when level_num exceeds the saved "Level". On
 * press, it stores the parent's y offset as "LevelyPos" for PreLevelSceneController.Awake and
 * loads GamePlay only if the level is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressLevel : MonoBehaviour {
	public int level_num;
	private Vector3 prevPos;
	void Awake(){
		prevPos = transform.position;
	}
	void OnEnable() {
		transform.position = prevPos;
		if (level_num > PlayerPrefs.GetInt ("Level")) {
			GetComponent<Button> ().enabled=false;
			transform.GetChild (4).gameObject.SetActive(true);		
		}

	}
	void OnDisable() {
		GetComponent<Button> ().enabled=false;
	}
	public void PressLevelButton() {
		PlayerPrefs.SetFloat ("LevelyPos", transform.parent.transform.localPosition.y);
		if (MenuSceneController.isSoundOn)
						SoundController.Instance.GetComponent<AudioSource>().PlayOneShot (SoundController.Instance.buttonTap);
		if (level_num <= PlayerPrefs.GetInt ("Level")){
						GameStatic.levelNumber = level_num;
						Application.LoadLevel ("GamePlay");
			
		}
	}
	void Update(){
	}
}
