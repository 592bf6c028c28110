/*
 * A laser skill button that spends one saved charge per click, holding back 18 charges. When
 * charges run short, it opens the purchase panel and pauses the game. Prepare places six lasers,
 * each with a light and a start effect, alternating between the right and left screen edges at
 * evenly spaced heights. While IsSpawned is true, Update moves all six together up and down
 * between the screen edges. It also fires a set of pooled overlay projectiles every shootRate
 * seconds. The Stop coroutine, a halt in shooting, or StopItem ends the effect by hiding
 * everything and recycling the overlays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillControl_2 : TimedItem {

	#region Prefabs

	public GameObject shop;
	public GameObject PauseUI;
	public GameObject hero;
	public GameObject skill_2;
	public GameObject windows;
	public Sprite image;

	/// <summary>
	/// The cooldown overlay, counter text and button work the same way as in the chain skill, with
	/// a 3 second cooldown.
	/// </summary>
	Image shady;
	Text numberText;
	Button btn;

	float time = 3;
	float elapsedTime;
	bool isClick;

	public Sprite[] btnSprite;
	public Image btns;
	float frameTime;
	int index;

	[Header("Prefabs")]
	public GameObject laserPrefab;
	public GameObject startPrefab;
	public GameObject lightPrefab;
	public GameObject overlayPrefab;

	#endregion

	[Header("Config")]
	public float shootRate;
	public GameObject CZLB;

	#region Variables

	List<GameObject> Lasers { get; set; }
	List<GameObject> Starts { get; set; }
	List<GameObject> Lights { get; set; }

	/// <summary>
	/// While true, Update moves the lasers and fires. OnClick sets it and StopItem clears it.
	/// </summary>
	bool _isSpawned;
	float nextShoot;
	/// <summary>
	/// Vertical speed in units per second. It starts negative, so the lasers first move down, and
	/// flips sign at each screen edge.
	/// </summary>
	float moveRate = -1;

	/// <summary>
	/// Tracks the current direction so Update knows which screen edge to test.
	/// </summary>
	bool moveUp;

	/// <summary>
	/// Delay used by the Stop coroutine. OnClick sets it to 4 on use and to -1 when charges are
	/// short.
	/// </summary>
	float disableTime = 4;

	#endregion

	#region Initialization

	void Start() {
		shady = transform.Find("skiilshady").GetComponent<Image>();
		numberText = transform.Find("textnum").GetComponent<Text>();
		btn = gameObject.GetComponent<Button>();
		Prepare();
	}

	/// <summary>
	/// With 20 charges, a click leaves 19 and shows 1. With 18, a click leaves 17, which is below
	/// 18: the saved count resets to 18, the panel opens and time stops.
	/// </summary>
	public void OnClick() {
		isClick = true;
		StaticData.movingSdlNumber--;
		numberText.text = (StaticData.movingSdlNumber - 18).ToString();
		if (StaticData.movingSdlNumber < 18) {
			numberText.text = "0";
			disableTime = -1;
			CZLB.SetActive(true);
			print(shop);
			PauseUI.SetActive(false);
			Time.timeScale = 0;
			StrengthenData.Instance.SaveMovingNumData(18);
			isClick = false;
		} else {
			// Setting IsSpawned before TriggerUltimate shows the lasers and lights, and
			// TriggerUltimate then shows the start effects.
			IsSpawned = true;
			StrengthenData.Instance.SaveMovingNumData(StaticData.movingSdlNumber);
			TriggerUltimate();
			disableTime = 4;
			// Restarting the coroutine gives each click a fresh 4 second run.
			StopCoroutine("Stop");
			StartCoroutine("Stop");
			GameObject pickup = Instantiate(windows);
			pickup.GetComponent<ItemPickup>().itemIcon.sprite = image;
			pickup.GetComponent<ItemPickup>().itemName.text = "超能激光";
			pickup.GetComponent<ItemPickup>().itemText.text = "感谢彩虹独角兽研究实验室";
			Umeng.GA.Use("movingSdl", 1, 0);
		}
	}

	void ShadyTime() {
		if (StaticData.movingSdlNumber < 18) {
			shady.fillAmount = 0;
		} else {
			if (isClick) {
				btn.interactable = false;
				elapsedTime += Time.deltaTime;
				shady.fillAmount = (time - elapsedTime) / time;
				if (elapsedTime > time) {
					elapsedTime = 0;
					isClick = false;
					btn.interactable = true;
				}
			}
		}
	}


	/// <summary>
	/// The lists must exist before Start calls Prepare.
	/// </summary>
	void Awake() {
		Lasers = new List<GameObject>();
		Starts = new List<GameObject>();
		Lights = new List<GameObject>();
	}

	void FrameCycleAnimation() {
		frameTime += Time.deltaTime;
		if (frameTime > 0.1f) {
			index++;
			frameTime = 0;
			if (index > btnSprite.Length - 1) {
				index = 0;
			}
			btns.sprite = btnSprite[index];
		}
	}


	#endregion

	#region Accessors

	public bool IsSpawned {
		get {
			return _isSpawned;
		}
		// Objects are shown only on a false-to-true change. Setting false hides nothing, so
		// StopItem hides the objects itself.
		set {
			if (value && !IsSpawned) {
				// Enable display when not spawned
				for (int i = 0; i < Starts.Count; i++) {
					Lasers[i].SetActive(true);
					Lights[i].SetActive(true);
				}
			}
			_isSpawned = value;
		}
	}

	#endregion

	#region Ultimate
	// Prepare the laser while not in use
	public override void Prepare() {
		// Create the laser overluay pool
		overlayPrefab.CreatePool(30);
		// Spawn the lasers
		float interval = GameController.MaximumScreen.y * 2f * 0.66f / 6;
		GameObject laser, start, light;
		Vector2 scale = new Vector2(0.5f, 0.5f);
		float offset = -0.2f;
		float screenTop = GameController.MaximumScreen.y;
		for (int i = 0; i < 6; i++) {
			Vector2 pos;
			float angle;
			// Even indices sit on the right edge rotated 90 degrees and odd ones on the left
			// rotated -90, so neighbouring lasers face opposite ways.
			if (i % 2 == 0) {
				angle = 90;
				pos = new Vector3(GameController.MaximumScreen.x, screenTop - i * interval + offset);
			} else {
				angle = -90;
				pos = new Vector3(-GameController.MaximumScreen.x, screenTop - i * interval + offset);
			}
			// Create the laser
			laser = Instantiate(laserPrefab, pos, Quaternion.Euler(0, 0, angle));
			laser.transform.localScale = scale;
			laser.SetActive(false);
			// Create the light
			light = Instantiate(lightPrefab, pos, Quaternion.Euler(0, 0, angle));
			light.SetActive(false);
			light.transform.localScale = scale;
			// Create the start particles
			Vector2 startPos;
			if (i % 2 == 0) {
				startPos = new Vector2(GameController.MaximumScreen.x, pos.y);
			} else {
				startPos = new Vector2(-GameController.MaximumScreen.x, pos.y);
			}
			// Start effects share the laser's position but stay unrotated. All three objects start
			// inactive until the skill is used.
			start = Instantiate(startPrefab, startPos, Quaternion.identity);
			start.SetActive(false);
			Starts.Add(start);
			Lights.Add(light);
			Lasers.Add(laser);
		}
	}
	public override void TriggerUltimate() {
		for (int i = 0; i < Starts.Count; i++) {
			Starts[i].SetActive(true);
		}
	}
	#endregion

	#region Update

	public override void Update() {
		base.Update();
		ShadyTime();
		if (StaticData.movingSdlNumber < 18) {
			numberText.text = "0";
		} else {
			numberText.text = (StaticData.movingSdlNumber - 18).ToString();
		}
		FrameCycleAnimation();

		if (HeroShoot.shoot == GameShooting.Stop) {
			StopCoroutine("Stop");
			StopItem();
		}
		// Spawn the lasers
		if (IsSpawned) {
			// Calculate the laser move direction
			if (!moveUp) {
				// Starts[5] is the lowest and Starts[0] the highest, so the direction flips when
				// the lowest reaches the bottom edge or the highest reaches the top.
				if (Starts[Starts.Count - 1].transform.position.y <= -GameController.MaximumScreen.y) {
					moveUp = true;
					moveRate *= -1;
				}
			} else {
				if (Starts[0].transform.position.y >= GameController.MaximumScreen.y) {
					moveUp = false;
					moveRate *= -1;
				}
			}
			// Animate the lasers
			for (int i = 0; i < 6; i++) {
				// Move the start particles
				Starts[i].transform.Translate(new Vector2(0, moveRate * Time.deltaTime));
				// Move the lasers
				if (i % 2 == 0) {
					Lasers[i].transform.Translate(new Vector2(moveRate * Time.deltaTime, 0));
					Lights[i].transform.Translate(new Vector2(moveRate * Time.deltaTime, 0));

				} else {
					Lasers[i].transform.Translate(new Vector2(-moveRate * Time.deltaTime, 0));
					Lights[i].transform.Translate(new Vector2(-moveRate * Time.deltaTime, 0));
				}
			}
			// Laser shoot
			StartCoroutine(Shoot());
		}
	}

	/// <summary>
	/// Once per shootRate seconds, spawns one overlay per laser. Each is parented at the laser's
	/// origin, set as indestructible, and given damage from StaticData.movingSDlSkill.
	/// </summary>
	IEnumerator Shoot() {
		if (Time.time > nextShoot) {
			for (int i = 0; i < 6; i++) {
				GameObject laserOverlayGO = overlayPrefab.Spawn();
				RainbowLazerOverlay lazerOverlay = laserOverlayGO.GetComponent<RainbowLazerOverlay>();
				lazerOverlay.Reset();
				lazerOverlay.IsIndestructible = true;
				laserOverlayGO.transform.SetParent(Lasers[i].transform);
				// Setup
				lazerOverlay.MoveSpeed = new Vector3(0, 5);
				lazerOverlay.Damage = StaticData.movingSDlSkill;
				Renderer overlayRenderer = laserOverlayGO.GetComponent<Renderer>();
				overlayRenderer.sortingLayerName = "Characters";
				// Draws the overlays on the Characters sorting layer, at order 51.
				overlayRenderer.sortingOrder = 51;
				nextShoot = Time.time + shootRate;
				laserOverlayGO.transform.localPosition = Vector2.zero;
				laserOverlayGO.transform.localScale = Vector2.one;
				laserOverlayGO.transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
		}
		yield return null;
	}

	/// <summary>
	/// Runs only when OnClick started it, with disableTime set to 4.
	/// </summary>
	IEnumerator Stop() {
		yield return new WaitForSeconds(disableTime);
		StopItem();
	}
	#endregion
	#region Stop

	/// <summary>
	/// Positions, moveRate and moveUp are not reset, so the next use continues from where this one
	/// stopped.
	/// </summary>
	public override void StopItem() {
		base.StopItem();
		// Clear the small laser circles
		overlayPrefab.RecycleAll();
		// Deactivate all
		for (int i = 0; i < Starts.Count; i++) {
			Starts[i].SetActive(false);
			Lasers[i].SetActive(false);
			Lights[i].SetActive(false);
		}
		IsSpawned = false;
	}

	/// <summary>
	/// Destroys the pooled overlays instead of recycling them.
	/// </summary>
	public override void Clear() {
		base.Clear();
		overlayPrefab.DestroyAll();
	}
	#endregion
}
