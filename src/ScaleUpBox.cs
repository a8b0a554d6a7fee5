/*
 * Pops a box into view by enabling its Image and text, then growing its scale from zero to a given
 * size.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class ScaleUpBox : MonoBehaviour {
	public void Scaling(float maxScale){
		StartCoroutine(ScalingUp(maxScale));
	}

	IEnumerator ScalingUp(float maxScale){
		GetComponent<Image>().enabled = true;
		transform.GetChild(0).GetComponent<Text>().enabled = true;
		transform.localScale = Vector3.zero;
		// Grows by 0.1 per frame, so maxScale 1 takes about ten frames; the last step can
		// overshoot, hence the exact snap afterwards.
		while(transform.localScale.x<maxScale){
			transform.localScale += new Vector3(0.1f,0.1f,0);
			yield return null;
		}
		transform.localScale = new Vector3(maxScale,maxScale,0);
	}
}
