using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss's taunt before a level: its picture, name and speech bubble, and a continue button
/// whose click (OnContinueClicked) shows the next text. GameController fills and ends it.
/// </summary>
public class TauntScene : MonoBehaviour {

	public Image characterImage;
	public Text bossName;
	public Text speechBubbleText;
	public Text buttonText;

	/// <summary>
	/// The level within its block of six, 1 to 6.
	/// </summary>
	public int CurrentLevel { get; set; }

	public void StartAnimations() {
		Animator animator = GetComponent<Animator>();
		if (animator != null) {
			animator.SetTrigger("start");
		}
	}

	public void OnContinueClicked() {
		GameController.Instance.HandleNextTauntSceneText();
	}
}
