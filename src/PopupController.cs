/*
 * Shows and hides its own GameObject, optionally animating the scale of the popup child. Open and
 * Close go straight to OnAnimationComplete when popup is null or animationType is NONE. With
 * PIMPOM they start a two-leg scale coroutine instead. The shared isAnimating flag makes both
 * methods ignore calls while a coroutine runs. OnAnimationComplete sets the active state and then
 * runs the caller's callback.
 */
using UnityEngine;
using System.Collections;
using System;

public class PopupController : MonoBehaviour{
	public GameObject popup;
	public PopupAnimationType animationType;
	private bool isAnimating = false;

	public void Open() {
		// Opens only when the first child is inactive in the hierarchy, so a second call while it
		// is showing does nothing.
		if (!gameObject.transform.GetChild (0).gameObject.activeInHierarchy) {
			Open(null);
		}
	}

	public void Open(Action onComplete) {
		// A call made during an animation is dropped outright, and its onComplete is not run
		// either.
		if (isAnimating) return;
		// The object is activated before animating because a coroutine cannot be started on an
		// inactive GameObject.
		gameObject.SetActive(true);
		if (popup == null) {
			OnAnimationComplete(onComplete, true);
			return;
		}
		switch(animationType) {
		case PopupAnimationType.NONE:
			OnAnimationComplete(onComplete, true);
			break;
		case PopupAnimationType.PIMPOM:
			StartCoroutine(PimPomOpen(onComplete));
			break;
		}
	}

	public void Close() {
		Close(null);
	}
	public void Close(Action onComplete) {
		if (isAnimating) return;
		if (popup == null) {
			OnAnimationComplete(onComplete, false);
			return;
		}
		switch(animationType) {
		case PopupAnimationType.NONE:
			OnAnimationComplete(onComplete, false);
			break;
		case PopupAnimationType.PIMPOM:
			StartCoroutine(PimPomClose(onComplete));
			break;
		}
	}
	/// <summary>
	/// Treats the scale at call time as full size. Example: with localScale (1,1,1), the popup
	/// grows from 0.1 to 1.15 and then settles at 1, each leg taking about 0.1 s. The assignment
	/// after each loop snaps to the exact target, because t can overshoot the duration.
	/// </summary>
	IEnumerator PimPomOpen(Action onComplete) {
		isAnimating = true;
		Vector3 originalScale = popup.transform.localScale;
		Vector3 from = originalScale * 0.1f;
		Vector3 to = originalScale * 1.15f;

		float t = 0f; float duration = 0.1f;
		while (t < duration) {
			popup.transform.localScale = Vector3.Lerp(from, to, t / duration);
			yield return null;
			t += Time.deltaTime;
		}
		popup.transform.localScale = to;

		from = to;
		to = originalScale;
		t = 0f; duration = 0.1f;
		while (t < duration) {
			popup.transform.localScale = Vector3.Lerp(from, to, t / duration);
			yield return null;
			t += Time.deltaTime;
		}
		popup.transform.localScale = to;
		// The flag is cleared before the callback, so the callback may call Open or Close again.
		isAnimating = false;
		OnAnimationComplete(onComplete, true);
	}

	/// <summary>
	/// Mirrors PimPomOpen, going from full size to 115% and then shrinking to 10% before the object
	/// is deactivated.
	/// </summary>
	IEnumerator PimPomClose(Action onComplete) {
		isAnimating = true;
		Vector3 originalScale = popup.transform.localScale;

		Vector3 from = originalScale;
		Vector3 to = originalScale * 1.15f;
		
		float t = 0f; float duration = 0.1f;
		while (t < duration) {
			popup.transform.localScale = Vector3.Lerp(from, to, t / duration);
			yield return null;
			t += Time.deltaTime;
		}
		popup.transform.localScale = to;
		
		from = to;
		to = originalScale * 0.1f;
		t = 0f; duration = 0.1f;
		while (t < duration) {
			popup.transform.localScale = Vector3.Lerp(from, to, t / duration);
			yield return null;
			t += Time.deltaTime;
		}
		popup.transform.localScale = to;
		isAnimating = false;
		// Resets the scale to full size, because PimPomOpen reads the current scale as full size.
		// Leaving it at 10% would make each reopening smaller.
		popup.transform.localScale = originalScale;
		OnAnimationComplete(onComplete, false);
	}
	void OnAnimationComplete(Action onComplete, bool isOpen) {
		gameObject.SetActive(isOpen);
		if (onComplete != null) onComplete();
	}

}
