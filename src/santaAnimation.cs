/*
 * Shows a Santa figure and snowfall only around the year-end holidays and, on request, cycles
 * Santa's sprites during a four-second snowfall, with isPlaying blocking overlapping runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class santaAnimation : MonoBehaviour
{

	public GameObject santa;
	public Sprite[] santaImages;
	public ParticleSystem snowFall;
	bool isPlaying;

	void Awake()
	{
		// True from December 16 to January 14: a day above 15 in December or below 15 in January.
		if ((System.DateTime.Today.Day > 15 && System.DateTime.Today.Month == 12) || (System.DateTime.Today.Day < 15 && System.DateTime.Today.Month == 1))
		{
			santa.SetActive(true);
			snowFall.gameObject.SetActive(true);

		}
		else
		{
			santa.SetActive(false);
			snowFall.gameObject.SetActive(false);

		}
	}

	public void PlayAnimationWithSound()
	{
		if (!isPlaying)
		{
			isPlaying = true;
			// The sound plays only when the saved Sound setting equals 1.
			if (PlayerPrefs.GetInt("Sound") == 1)
			{
				SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.santaSound);
			}
			// The last sprite loop may still be finishing its pass; it is stopped before a new one.
			StopAllCoroutines();
			StartCoroutine(SantaAnimation(santaImages));
			StartCoroutine("SnowFall");
		}
	}

	IEnumerator SantaAnimation(Sprite[] img)
	{
		for (int i = 0; i < img.Length; i++)
		{
			santa.transform.GetComponent<Image>().sprite = img[i];
			yield return new WaitForSeconds(.25f);
			// While isPlaying holds, setting i to -1 restarts from the first frame; once SnowFall
			// clears the flag, the loop ends after its current pass.
			if (i == img.Length - 1 && isPlaying)
				i = -1;
		}
	}

	IEnumerator SnowFall()
	{
		snowFall.Play();
		yield return new WaitForSeconds(4);
		snowFall.Stop();
		yield return new WaitForSeconds(0.01f);
		// Cleared only after the snow has stopped, so the next call can start a new run.
		isPlaying = false;
	}
}
