/*
 * Plays a vertical grow-in on a UI element each time this component is enabled. The coroutine sets
 * the RectTransform pivot to the top or bottom edge, collapses the y scale to zero, adds 0.05 per
 * frame until it reaches full size, then invokes OnComplete.
 */
using UnityEngine;
using System.Collections;
using System;
public class Anim : MonoBehaviour
{
    public GameObject objToBeAnimated;
    public Action OnComplete;

    void OnEnable()
    {
		AnimStart(1);
    }

	IEnumerator Animating(int up_down)
	{
		// 1 grows downward from the top edge; any other value grows upward from the bottom edge.
		if (up_down == 1) {
			objToBeAnimated.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 1f);
			objToBeAnimated.transform.localScale = new Vector3 (1, 0, 1);
			while (objToBeAnimated.transform.localScale.y < 1) {
			// Starting from 0, this takes roughly 20 frames; the snap to Vector3.one afterward
			// removes any overshoot.
			objToBeAnimated.transform.localScale = objToBeAnimated.transform.localScale + new Vector3 (0, 0.05f, 0);
				yield return null;
			}
			objToBeAnimated.transform.localScale = Vector3.one;
		} else {
			objToBeAnimated.GetComponent<RectTransform> ().pivot = new Vector2 (0.5f, 0f);
			objToBeAnimated.transform.localScale = new Vector3 (1, 0, 1);
			while (objToBeAnimated.transform.localScale.y < 1) {
			objToBeAnimated.transform.localScale = objToBeAnimated.transform.localScale + new Vector3 (0, 0.05f, 0);
				yield return null;
			}
			objToBeAnimated.transform.localScale = Vector3.one;
		}

		if (OnComplete != null) {
			OnComplete();
		}

	}

	public void AnimStart(int up_down)
	{
		StartCoroutine(Animating(up_down));
	}

}
