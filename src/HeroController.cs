using UnityEngine;

/// <summary>
/// The hero: follows the pointer while it is held, keeps the active item and a speech bubble, and
/// counts kills. HeroHealth, HeroAnimator and HeroShoot sit on the same GameObject.
/// </summary>
public class HeroController : MonoBehaviour {

	public static HeroController Instance { get; private set; }

	HeroHealth heroHealth;
	HeroAnimator heroAnimator;
	HeroShoot heroShoot;

	public HeroHealth HeroHealth { get { if (heroHealth == null) heroHealth = GetComponent<HeroHealth>(); return heroHealth; } }
	public HeroAnimator HeroAnimator { get { if (heroAnimator == null) heroAnimator = GetComponent<HeroAnimator>(); return heroAnimator; } }
	public HeroShoot HeroShoot { get { if (heroShoot == null) heroShoot = GetComponent<HeroShoot>(); return heroShoot; } }

	public Item LootedActiveItem { get; set; }
	public ResurrectItem ResurrectItem { get; set; }
	public bool IsIndestructable { get; set; }
	public float DoubleTapTimeD { get; set; }

	[Header("Speech Bubble")]
	public string speechBubbleText;
	public bool speechBubbleShown;

	/// <summary>With Direct control the hero stands this far above the finger.</summary>
	public float fingerOffset = 0.3f;

	bool pressed;
	Vector2 pressPointer;
	Vector2 pressHero;

	void Awake() {
		Instance = this;
		heroHealth = GetComponent<HeroHealth>();
		heroAnimator = GetComponent<HeroAnimator>();
		heroShoot = GetComponent<HeroShoot>();
	}

	void Start() {
		GameObject reborn = GameObject.Find("Reborn");
		if (reborn != null) {
			ResurrectItem = reborn.GetComponent<ResurrectItem>();
		}
	}

	/// <summary>
	/// Direct control puts the hero under the finger; Relative moves it by the finger's way since
	/// the press. No moving while dead, paused (timeScale 0) or in the final boss outro.
	/// </summary>
	void Update() {
		if (!Input.GetMouseButton(0) || HeroHealth.IsDead || Time.timeScale == 0
			|| (GameController.Instance != null && GameController.Instance.CurrentGamePhase == GamePhase.FinalBossOutro)) {
			pressed = false;
			return;
		}
		Vector2 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if (!pressed) {
			pressed = true;
			pressPointer = pointer;
			pressHero = transform.position;
		}
		Vector2 target;
		if (ApplicationModel.Settings.Controls == ApplicationModel.Settings.ControlType.Direct) {
			target = new Vector2(pointer.x, pointer.y + fingerOffset);
		} else {
			target = pressHero + (pointer - pressPointer);
		}
		target.x = Mathf.Clamp(target.x, -GameController.MaximumScreen.x, GameController.MaximumScreen.x);
		target.y = Mathf.Clamp(target.y, -GameController.MaximumScreen.y, GameController.MaximumScreen.y);
		transform.position = new Vector3(target.x, target.y, transform.position.z);
	}

	/// <summary>
	/// Forgets the press, so a finger still held counts as a new press.
	/// </summary>
	public void ResetMovement() {
		pressed = false;
	}

	/// <summary>
	/// Shows text above the hero after delay seconds; duration &gt; 0 hides it again that long
	/// after. onlyIfHidden leaves a bubble that is already shown as it is.
	/// </summary>
	public void ShowSpeechBubble(string text, float duration, float delay, bool onlyIfHidden) {
		if (onlyIfHidden && speechBubbleShown) {
			return;
		}
		CancelInvoke("OpenSpeechBubble");
		CancelInvoke("HideSpeechBubble");
		pendingBubbleText = text;
		bubbleDuration = duration;
		if (delay > 0) {
			Invoke("OpenSpeechBubble", delay);
		} else {
			OpenSpeechBubble();
		}
	}

	string pendingBubbleText;
	float bubbleDuration;

	void OpenSpeechBubble() {
		speechBubbleText = pendingBubbleText;
		speechBubbleShown = true;
		if (bubbleDuration > 0) {
			Invoke("HideSpeechBubble", bubbleDuration);
		}
	}

	public void HideSpeechBubble() {
		CancelInvoke("OpenSpeechBubble");
		CancelInvoke("HideSpeechBubble");
		speechBubbleShown = false;
	}

	public void EnemyGotKilled(EnemyController enemy) {
	}
}
