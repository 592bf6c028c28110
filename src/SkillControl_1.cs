/*
 * A skill button that spends one saved chain-lightning charge per click. If too few charges
 * remain, it opens the purchase panel and pauses the game instead. On a successful click, the
 * lightning chain runs from the hero to nearby enemies and is rebuilt and redrawn about every 0.01
 * seconds. Each linked enemy takes damage at most every 0.4 seconds. The effect ends after
 * activeTime seconds, or as soon as the hero stops shooting. Awake must create the bolt and target
 * lists before Start calls Prepare, which fills the bolts that BuildChain and Update index by
 * position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillControl_1 : TimedItem {

	public GameObject Info_1;
	public GameObject shop;
	public GameObject PauseUI;
	public GameObject hero;
	public GameObject skill_1;
	public GameObject windows;
	public GameObject CZLB;
	public Sprite image;
	/// <summary>
	/// Cooldown overlay whose fillAmount falls from 1 to 0 over `time` seconds after a successful
	/// click.
	/// </summary>
	Image shady;
	Text numberText;
	Button btn;

	/// <summary>
	/// Cooldown length in seconds. elapsedTime counts up to it in ShadyTime.
	/// </summary>
	float time = 3;
	float elapsedTime;
	bool isClick;

	public Sprite[] btnSprite;
	public Image btns;
	/// <summary>
	/// frameTime and index drive FrameCycleAnimation, which steps through btnSprite every 0.1
	/// seconds.
	/// </summary>
	float frameTime;
	int index;

	#region Prefabs

	[Header("Prefabs")]
	public GameObject lineRendererPrefab;
	public GameObject lightRendererPrefab;

	#endregion

	[Header("Config")]
	public int chainLength;
	public int lightnings;

	#region Variables

	List<LightningBolt> LightningBolts { get; set; }
	List<EnemyController> Targets { get; set; }

	/// <summary>
	/// Time.time after which Update rebuilds and redraws the chain.
	/// </summary>
	float nextRefresh;

	/// <summary>
	/// Seconds ChainLightningStop waits before it calls StopItem.
	/// </summary>
	float activeTime = 4;
	float segmentLength = 0.2f;

	#endregion

	#region Initialization


	/// <summary>
	/// Looks up the children Image_1 and Text_1, which must exist. Awake has already created
	/// LightningBolts by this point.
	/// </summary>
	void Start() {
		shady = transform.Find("Image_1").GetComponent<Image>();
		numberText = transform.Find("Text_1").GetComponent<Text>();
		btn = gameObject.GetComponent<Button>();
		Prepare();
	}

	/// <summary>
	/// One charge is spent before the check, and three are held back. With chainNumber 5, a click
	/// leaves 4 and shows 1. With chainNumber 3, a click leaves 2, which is below 3: the saved
	/// count is reset to 3, the purchase panel opens and time stops.
	/// </summary>
	public void OnClick() {
		isClick = true;
		StaticData.chainNumber--;
		numberText.text = (StaticData.chainNumber - 3).ToString();
		if (StaticData.chainNumber < 3) {
			numberText.text = "0";
			StrengthenData.Instance.SaveChainNumData(3);
			CZLB.SetActive(true);
			PauseUI.SetActive(false);
			Time.timeScale = 0;
			isClick = false;
		} else {
			StrengthenData.Instance.SaveChainNumData(StaticData.chainNumber);
			TriggerUltimate();
			GameObject pickup = Instantiate(windows);
			pickup.GetComponent<ItemPickup>().itemIcon.sprite = image;
			pickup.GetComponent<ItemPickup>().itemName.text = "超级闪电链";
			pickup.GetComponent<ItemPickup>().itemText.text = "特斯拉将以你为荣";
			// Stopping first means a second click restarts the full timer instead of leaving an
			// earlier stop pending.
			StopCoroutine("ChainLightningStop");
			StartCoroutine("ChainLightningStop");
			Umeng.GA.Use("useChain", 1, 0);
		}
	}

	public void CloseShop() {
		Time.timeScale = 1;
		shop.SetActive(false);
		PauseUI.SetActive(true);
		if(DeathScene.infoToShop_1){
			Info_1.SetActive(true);
			PauseUI.SetActive(false);
		}
	}

	/// <summary>
	/// While at least three charges remain after a click, the button stays disabled and the overlay
	/// shrinks. For example, 1.5 s into a 3 s cooldown the fillAmount is 0.5. Below three charges,
	/// the overlay is simply hidden.
	/// </summary>
	void ShadyTime() {
		if (StaticData.chainNumber < 3) {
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
	/// The index wraps to 0 after the last sprite, so btnSprite must not be empty.
	/// </summary>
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

	void Awake() {
		onAwake();
		// Prepare, called from Start, and Update both use these lists.
		LightningBolts = new List<LightningBolt>();
		Targets = new List<EnemyController>();
	}

	// Prepare the chain for use
	public override void Prepare() {
		// Pop all the prefabs we will need in queue
		for (int i = 0; i < chainLength; i++) {
			// Prepare adds chainLength bolts in order, so the indices BuildChain uses stay within
			// range.
			LightningBolt link = new LightningBolt(segmentLength, i);
			link.Init(lightnings, lineRendererPrefab, lightRendererPrefab);
			LightningBolts.Add(link);
		}
	}
	#endregion

	// Build the chain to find the enemies to target
	public override void TriggerUltimate() {
		isActive = true;
		BuildChain();
		TriggerUltimate(true);
	}

	/// <summary>
	/// Starts at the hero and repeatedly asks FindNearestEnemy for the enemy nearest the last link,
	/// passing the targets found so far. It stops early on null. For example, with chainLength 3
	/// and two enemies found, bolts 0 and 1 are activated and bolt 2 is deactivated.
	/// </summary>
	public void BuildChain() {
		Targets.Clear();
		// Compute all the targets using the chain concept
		Transform target = HeroController.Instance.transform;
		for (int i = 0; i < chainLength; i++) {
			EnemyController nearestEnemy = EnemyUtils.FindNearestEnemy(target.position, Targets);
			if (nearestEnemy == null) {
				// No more enemies
				break;
			}
			// Update the chain using this new target
			Targets.Add(nearestEnemy);
			target = nearestEnemy.transform;
			LightningBolts[i].Activate();
		}
		// Deactivate others
		for (int i = Targets.Count; i < LightningBolts.Count; i++) {
			LightningBolts[i].Deactivate();
		}
		// Bolt 0 stays active even with no targets, because Update then draws it straight up from
		// the hero. This needs chainLength of at least 1.
		LightningBolts[0].Activate();			// Always activate first bolt
	}
	public override void Update(){
		base.Update();
		ShadyTime();
		FrameCycleAnimation();
		if (StaticData.chainNumber < 3) {
			numberText.text = "0";
		} else {
			numberText.text = (StaticData.chainNumber - 3).ToString();
		}

		// When shooting stops, the pending timer is cancelled and the effect ends immediately.
		if (HeroShoot.shoot == GameShooting.Stop) {
			StopCoroutine("ChainLightningStop");
			StopItem();
		}
		if (isActive) {
			if (Time.time > nextRefresh) {
				BuildChain();
				// No enemies, build a segment vertical from the hero
				if (Targets.Count == 0) {
					// The vertical bolt ends 0.2 units above the top screen edge, at the hero's x
					// position.
					LightningBolts[0].DrawLightning(HeroController.Instance.transform.position, new Vector2(HeroController.Instance.transform.position.x, GameController.MaximumScreen.y + 0.2f));
				} else {
					for (int i = 0; i < Targets.Count; i++) {
						if (i == 0) {
							// First link, go from player to enemy
							LightningBolts[i].DrawLightning(HeroController.Instance.transform.position, Targets[i].transform.position);
						} else {
							// Other links; go from one enemy to the other
							LightningBolts[i].DrawLightning(Targets[i - 1].transform.position, Targets[i].transform.position);
						}
						// Deal damage to the enemy we are currently stunning
						if (Time.time > Targets[i].NextDamagePerSecondByItem) {
							Targets[i].Hit(StaticData.chainSkill, EffectType.Lightning);
							Targets[i].NextDamagePerSecondByItem = Time.time + 0.4f;
						}

					}
				}
				// A 0.01 s interval means the chain is rebuilt on nearly every frame.
				nextRefresh = Time.time + 0.01f;
			}
		} else {
			// Inactive : clear the rendering
			for (int i = 0; i < chainLength; i++) {
				// While inactive, every bolt is hidden on every frame.
				LightningBolts[i].Deactivate();
			}
		}
	}

	#region Stop

	/// <summary>
	/// Clearing isActive makes Update hide the bolts from then on instead of drawing them.
	/// </summary>
	public override void StopItem() {
		base.StopItem();
		for (int i = 0; i < chainLength; i++) {
			LightningBolts[i].Deactivate();
		}
		isActive = false;
	}

	public override void Clear() {
		base.Clear();
		for (int i = 0; i < LightningBolts.Count; i++) {
			LightningBolts[i].Clear();
		}
	}

	#endregion
	/// <summary>
	/// WaitForSeconds counts scaled time, so pausing with timeScale 0 also delays the stop.
	/// </summary>
	private System.Collections.IEnumerator ChainLightningStop() {
		yield return new WaitForSeconds(activeTime);
		StopItem();
	}
}
