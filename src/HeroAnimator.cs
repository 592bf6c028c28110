using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the hero's Animator (when the object has one) for death and resurrection.
/// </summary>
public class HeroAnimator : MonoBehaviour {

	/// <summary>Length of the resurrect animation in seconds.</summary>
	public float resurrectTime = 1f;

	Animator animator;

	void Awake() {
		animator = GetComponent<Animator>();
	}

	public void TriggerDeath() {
		if (animator != null) {
			animator.SetTrigger("die");
		}
	}

	/// <summary>
	/// Plays the resurrect animation; its end tells the resurrect item that the hero is back.
	/// </summary>
	public void TriggerResurrect() {
		if (animator != null) {
			animator.SetTrigger("resurrect");
		}
		StartCoroutine(ResurrectAnimation());
	}

	IEnumerator ResurrectAnimation() {
		yield return new WaitForSeconds(resurrectTime);
		if (HeroController.Instance.ResurrectItem != null) {
			HeroController.Instance.ResurrectItem.ResurrectDone();
		}
	}
}
