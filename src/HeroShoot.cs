using UnityEngine;

/// <summary>
/// Fires HeroShots upward from the hero every fireRate seconds while shooting is on and the game
/// is playing. Each shot deals StaticData.attackDamage times ShootLevel.
/// </summary>
public class HeroShoot : MonoBehaviour {

	public static GameShooting shoot;

	public int ShootLevel = 1;
	public float fireRate = 0.2f;

	float nextShot;

	void Update() {
		if (shoot != GameShooting.Start || GameController.Instance == null
			|| GameController.Instance.CurrentGamePhase != GamePhase.Playing
			|| HeroController.Instance.HeroHealth.IsDead) {
			return;
		}
		if (Time.time >= nextShot) {
			nextShot = Time.time + fireRate;
			GameObject shotGO = new GameObject("HeroShot");
			shotGO.transform.position = transform.position + new Vector3(0, 0.1f, 0);
			shotGO.AddComponent<HeroShot>().Damage = StaticData.attackDamage * ShootLevel;
		}
	}
}
