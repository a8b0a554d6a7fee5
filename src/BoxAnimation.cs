/*
 * Drives the look of one letter tile from public flags that other code sets. Each frame, Update
 * picks a sprite and text colour from isAnswered, isPressingHint, isColliderDisable and
 * isSelected, then handles one-shot requests: restoring the saved position and scale, or playing a
 * hint pulse. A wrong selection starts a sound, an animator clip and a rotation shake, guarded by
 * wrongAnswerCount for 0.2 seconds. A correct answer swaps the selected sprite for the answer
 * image and plays "ReverseGrid". Sounds depend on the "Sound" preference and on GameStatic
 * counters shared by every tile, so only a tile that finds a counter at zero plays that sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoxAnimation : MonoBehaviour
{
    public bool isSelected;
    public bool isCorrect;
    public bool isAnswered;
    public bool isAdded;
    /// <summary>
    /// Nothing in this class lowers it after the first hint pulse, so isHinted starts Scaling at
    /// most once per tile.
    /// </summary>
    public int hintAnimCount;
    public bool isPressingHint;
    Color boxColor;
    public bool isHinted;
    public Sprite originalSprite;
    public Sprite SelectedSprite, wrongSprite, CorrectAnswerImage;

    /// <summary>
    /// Resting scale and world position, captured in Start; setting isResetPosAndScale puts the
    /// tile back to them on the next Update.
    /// </summary>
    public Vector3 prev_scale;
    public Vector3 prev_pos;
    public bool isResetPosAndScale;
    public TextMesh character_Text;
    public Color SelectedFontColor;
    public GameObject hintButton;

    public bool isColliderDisable;

    public bool isCorrectFromMultiple = false;
    public AudioSource tileSelectedSound;
    /// <summary>
    /// Held at 1 while WrongAnswerSelected runs, so Update, which sees the wrong tile every frame,
    /// does not restart the shake and sound each frame.
    /// </summary>
    int wrongAnswerCount = 0;
    // Use this for initialization
    void Start()
    {

        // Captured before any pulse or shake changes the transform, so later resets return the
        // tile to its layout position.
        prev_scale = gameObject.transform.localScale;
        prev_pos = gameObject.transform.position;
        boxColor = gameObject.transform.GetComponent<Image>().material.color;
        // Each tile clears the shared counter when it starts, which re-arms the correct-answer
        // sound for the new level.
        GameStatic.levelCompleteCount = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // These three states take priority over selection: they show the selected sprite with
        // white text, whether or not the tile is selected.
        if (isAnswered || isPressingHint || isColliderDisable)
        {
            gameObject.transform.GetComponent<Image>().sprite = SelectedSprite;
            gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.white;
        }
        else if (isSelected)
        {

            if (isCorrect)
            {
                gameObject.transform.GetComponent<Image>().sprite = SelectedSprite;
            }
            else
            {
                gameObject.transform.GetComponent<Image>().sprite = wrongSprite;
                // Update runs every frame, so without this guard a wrong tile would restart the
                // shake and sound on each frame; WrongAnswerSelected sets the guard for 0.2
                // seconds.
                if (wrongAnswerCount == 0)
                {
                    StartCoroutine("WrongAnswerSelected");
                }

            }
        }
        else
        {

        }

        // A tile that is neither answered, selected, hint-pressed nor collider-disabled falls back
        // to the plain sprite and 120-point black text, and may be added again.
        if (!isAnswered && !isSelected && !isPressingHint && !isColliderDisable)
        {
            gameObject.transform.GetComponent<Image>().sprite = originalSprite;
            gameObject.transform.GetChild(0).GetComponent<Text>().color = Color.black;
            gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 120;
            isAdded = false;
        }
        // A one-shot request: after restoring, the flag flips back to false, so later frames leave
        // the transform free to animate.
        if (isResetPosAndScale)
        {
            this.transform.localScale = prev_scale;
            this.transform.position = prev_pos;
            isResetPosAndScale = !isResetPosAndScale;
        }

        // The hint button is disabled for the pulse and re-enabled by Scaling when the pulse ends;
        // hintAnimCount stops a second pulse.
        if (isHinted && hintAnimCount == 0)
        {
            hintButton.gameObject.GetComponent<Button>().enabled = false;
            hintAnimCount++;
            StartCoroutine("Scaling");
            isHinted = false;
        }
        if (isCorrectFromMultiple || GameStatic.isAnsIsGiven)
        {
            // Only a tile still showing the selected sprite switches to the answer image; every
            // tile in this branch still starts CorrectAnswerSelected.
            if (gameObject.transform.GetComponent<Image>().sprite == SelectedSprite)
                GetComponent<Image>().sprite = CorrectAnswerImage;
            StartCoroutine("CorrectAnswerSelected");
        }

    }
    /// <summary>
    /// Plays the correct-answer sound only while the shared levelCompleteCount is zero, then raises
    /// it so other tiles stay silent; the animation plays on every call.
    /// </summary>
    IEnumerator CorrectAnswerSelected()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            if (GameStatic.levelCompleteCount == 0)
            {
                GameStatic.levelCompleteCount++;
                SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.correctAnswer, 0.1f);
            }
        }
        GetComponent<Animator>().Play("ReverseGrid");
        yield return new WaitForSeconds(.01f);
    }

    /// <summary>
    /// Plays the wrong sound only while the shared wrongAnswerSound counter is zero, starts the
    /// animator clip and the rotation shake together, then releases the wrongAnswerCount guard
    /// after 0.2 seconds.
    /// </summary>
    IEnumerator WrongAnswerSelected()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            if (GameStatic.wrongAnswerSound == 0)
            {
                GameStatic.wrongAnswerSound++;
                SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.wrongAnswer);
            }

        }
        wrongAnswerCount = 1;
        GetComponent<Animator>().Play("WrongAnswerAnimation");

        StartCoroutine(WrongAns());
        yield return new WaitForSeconds(0.2f);
        wrongAnswerCount = 0;
    }

    /// <summary>
    /// Shakes the tile about z at 60 degrees per second: left for 0.05 s, right for 0.1 s, left for
    /// 0.05 s, right for 0.05 s. At 60 fps each frame turns about 1 degree, so the first leg turns
    /// roughly 3 degrees.
    /// </summary>
    IEnumerator WrongAns()
    {
        float t = 0;
        float speed = 60;

        //Left 
        while (t < 0.05f)
        {
            t += Time.deltaTime;
            this.transform.Rotate(Vector3.forward * Time.deltaTime * speed);
            yield return null;
        }
        t = 0;

        //rightside
        while (t < 0.1f)
        {
            this.transform.Rotate(Vector3.forward * Time.deltaTime * -speed);
            yield return null;
            t += Time.deltaTime;

        }
        t = 0;

        //Left 
        while (t < 0.05f)
        {
            this.transform.Rotate(Vector3.forward * Time.deltaTime * speed);
            yield return null;
            t += Time.deltaTime;
        }
        t = 0;

        //rightside
        while (t < 0.05f)
        {
            this.transform.Rotate(Vector3.forward * Time.deltaTime * -speed);
            yield return null;
            t += Time.deltaTime;

        }
        // Snapping to identity removes any tilt left because the frame times of the legs do not
        // cancel exactly.
        this.transform.rotation = Quaternion.identity;
    }


    /// <summary>
    /// Grows the tile by 0.1 on each axis for 0.1 s and plays a tap sound, then restores the saved
    /// scale, asks Update to reset the position and scale, and re-enables the hint button.
    /// </summary>
    IEnumerator Scaling()
    {
        Vector3 PrevScale = gameObject.transform.localScale;
        gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            // When exactly one answer block is selected, the tap-sound index goes back to zero
            // before the next sound plays.
            if (Camera.main.GetComponent<AnswerCheck>().selectedAnswerList.Count == 1)
            {
                SoundController.Instance.currentAnswerBlockTapSoundIndex = 0;
            }
            SoundController.Instance.PlayRandomAnswerBlockTapSound();
        }

        yield return new WaitForSeconds(0.1f);

        gameObject.transform.localScale = PrevScale;
        isResetPosAndScale = true;
        hintButton.gameObject.GetComponent<Button>().enabled = true;
    }
    public void Call_Anim_Font()
    {
        // Invoke defers the start, so the coroutine is not begun inside the caller's own call.
        Invoke("CallinfScalingFont", 0f);
    }

    void CallinfScalingFont()
    {
        StartCoroutine("ScalingFont");
    }
    /// <summary>
    /// Bumps the letter size to 140, 160 and 140, one end-of-frame apart, then settles at 120, the
    /// same size that Update's default branch uses.
    /// </summary>
    IEnumerator ScalingFont()
    {

        gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 140;
        yield return new WaitForEndOfFrame();
        gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 160;
        yield return new WaitForEndOfFrame();
        gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 140;
        yield return new WaitForEndOfFrame();
        gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 120;
        gameObject.transform.GetChild(0).GetComponent<Text>().fontSize = 120;
    }
}
