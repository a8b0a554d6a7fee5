using UnityEngine;

/// <summary>
/// Holds the game's clips and plays them on its AudioSource; kept across scene loads.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioClip buttonTap, santaSound, correctAnswer, wrongAnswer;
    public AudioClip[] answerBlockTapSounds;
    public int currentAnswerBlockTapSoundIndex;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Plays the tap clip at the current index and moves the index on, wrapping after the last clip.
    /// BoxAnimation sets the index back to 0 when a new answer starts.
    /// </summary>
    public void PlayRandomAnswerBlockTapSound()
    {
        GetComponent<AudioSource>().PlayOneShot(answerBlockTapSounds[currentAnswerBlockTapSoundIndex]);
        currentAnswerBlockTapSoundIndex = (currentAnswerBlockTapSoundIndex + 1) % answerBlockTapSounds.Length;
    }
}
