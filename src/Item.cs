using UnityEngine;

/// <summary>
/// Something lying in the room that the hero picks up by touching it: once the hero is within
/// pickupDistance it is looted (OnLooted), the score text refreshes and the item is destroyed,
/// except the one that became the hero's active item, which the hero keeps (hidden).
/// </summary>
public class Item : MonoBehaviour {

	public float pickupDistance = 0.3f;

	public bool IsLooted { get; protected set; }

	public virtual void Update() {
		HeroController hero = HeroController.Instance;
		if (IsLooted || hero == null || hero.HeroHealth.IsDead) {
			return;
		}
		if (Vector2.Distance(transform.position, hero.transform.position) <= pickupDistance) {
			Loot();
		}
	}

	void Loot() {
		IsLooted = true;
		OnLooted();
		if (GameController.Instance != null) {
			GameController.Instance.DroppedItems.Remove(gameObject);
			GameController.Instance.DroppedRefills.Remove(gameObject);
			GameController.Instance.DroppedCards.Remove(gameObject);
			GameController.Instance.RefreshHighScoreTxt();
		}
		if (HeroController.Instance.LootedActiveItem == this) {
			transform.SetParent(HeroController.Instance.transform);
			gameObject.SetActive(false);
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>The item's effect on the hero or the game.</summary>
	protected virtual void OnLooted() {
	}

	/// <summary>Called before an item is removed from the room unlooted.</summary>
	public virtual void Clear() {
	}
}
