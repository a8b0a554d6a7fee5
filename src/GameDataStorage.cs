using UnityEngine;

/// <summary>
/// Stage figures and stage images shared by the scenes; kept across scene loads.
/// </summary>
public class GameDataStorage : MonoBehaviour
{
    public static GameDataStorage Instance;
    public int stageCount = 5;
    public int levelsPerStage = 20;
    /// <summary>
    /// One image per stage.
    /// </summary>
    public Sprite[] levelImages;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
