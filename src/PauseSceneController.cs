using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pause screen. GameController calls PrepareOpen just before showing it.
/// </summary>
public class PauseSceneController : MonoBehaviour {

	/// <summary>
	/// Optional: shows the run's score.
	/// </summary>
	public Text scoreTxt;

	public void PrepareOpen() {
		if (scoreTxt != null && GameController.Instance != null) {
			scoreTxt.text = GameController.Instance.score.ToString("D8");
		}
	}
}
