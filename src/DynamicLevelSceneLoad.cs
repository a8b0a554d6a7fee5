/*
 * Each time the object is enabled, it fills one stage's level buttons: the stage title comes from
 * LoadDatabase, and each child of levelPanel gets its level number, label and a grid of grid_size
 * words.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DynamicLevelSceneLoad : MonoBehaviour
{
    public GameObject levelPanel;
    public int grid_size=2;

    public Text levelText;
    void OnEnable()
    {
        StartCoroutine("LevelSelection");
    }

    IEnumerator LevelSelection()
    {
        levelText.text = LoadDatabase.allQuestionsList[LoadDatabase.stageIdArray[GameStatic.CurrentLevelSection]].stage;
        for (int i = 0; i < levelPanel.transform.childCount; i++)
        {
            // Level numbers are 1-based across stages: with 10 levels per stage, section 2, child
            // 0 becomes level 21.
            levelPanel.transform.GetChild(i).GetComponent<PressLevel>().level_num = GameStatic.CurrentLevelSection * GameDataStorage.Instance.levelsPerStage + i + 1;
            levelPanel.transform.GetChild(i).transform.GetChild(0).GetComponent<Text>().text = "LEVEL : " + (GameStatic.CurrentLevelSection * GameDataStorage.Instance.levelsPerStage + i + 1);
            levelPanel.transform.GetChild(i).transform.GetChild(2).GetComponent<PutWordsIntoGrid>().size = grid_size;
            levelPanel.transform.GetChild(i).transform.GetChild(2).GetComponent<PutWordsIntoGrid>().level_num = GameStatic.CurrentLevelSection * GameDataStorage.Instance.levelsPerStage + i + 1;
            // Each child waits 0.1 s after its values are assigned before its grid is filled, so
            // the panel builds one child at a time.
            yield return new WaitForSeconds(0.1f);
            levelPanel.transform.GetChild(i).transform.GetChild(2).GetComponent<PutWordsIntoGrid>().Call_PlacingAllThings();
        }
    }
}
