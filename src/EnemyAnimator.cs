using UnityEngine;

/// <summary>
/// Drives the enemy's Animator, if it has one.
/// </summary>
public class EnemyAnimator : MonoBehaviour {

	public void SetDie() {
		Animator animator = GetComponent<Animator>();
		if (animator != null) {
			animator.SetTrigger("die");
		}
	}
}
