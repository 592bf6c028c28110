using UnityEngine;

/// <summary>
/// The items ItemFactory builds, one class for every kind; the GameObject is named by the item's id.
/// </summary>
public class LootItem : Item {

	public enum Kind { Passive, Active, Heart, HalfHeart, HeartContainer, Shield, ShotModifier }

	public Kind kind;
	public string Id;

	protected override void OnLooted() {
		HeroController hero = HeroController.Instance;
		GameController game = GameController.Instance;
		switch (kind) {
		case Kind.Heart:
			hero.HeroHealth.Heal(1f);
			break;
		case Kind.HalfHeart:
			hero.HeroHealth.Heal(0.5f);
			break;
		case Kind.HeartContainer:
			hero.HeroHealth.AddContainer();
			break;
		case Kind.Shield:
			hero.HeroHealth.AddShield();
			break;
		case Kind.ShotModifier:
			hero.HeroShoot.ShootLevel++;
			break;
		case Kind.Passive:
			game.PassiveCollected++;
			game.StartCoroutine(game.HandleItemPickUpAchievement(Id));
			break;
		case Kind.Active:
			// The hero holds one active item; a new one replaces the old.
			Item old = hero.LootedActiveItem;
			if (old != null && old != this) {
				if (old is TimedItem) {
					((TimedItem)old).StopItem();
				}
				Destroy(old.gameObject);
			}
			hero.LootedActiveItem = this;
			game.ActiveCollected++;
			break;
		}
	}
}
