using UnityEngine;

/// <summary>
/// Drives the enemy's Animator, if it has one.
/// </summary>
public class EnemyAnimator : MonoBehaviour {

	public bool IsDead;

	public void SetDie() {
		IsDead = true;
		Animator animator = GetComponent<Animator>();
		if (animator != null) {
			animator.SetTrigger("die");
		}
	}

	/// <summary>
	/// Back to life for a copy that the pool hands out again.
	/// </summary>
	public void SetAlive() {
		IsDead = false;
	}
}
