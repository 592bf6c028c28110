using UnityEngine;

/// <summary>
/// Builds the items as new GameObjects named by their id: passive items p1..p28, active items
/// a1..a15, hearts, half hearts, heart containers, shields and shot modifiers. An unknown id
/// gives null.
/// </summary>
public class ItemFactory {

	public const int PassiveItemCount = 28;
	public const int ActiveItemCount = 15;

	static ItemFactory instance;

	public static ItemFactory Instance {
		get {
			if (instance == null) {
				Init();
			}
			return instance;
		}
	}

	/// <summary>
	/// Creates the factory; reload creates it anew even if there is one (after a language change).
	/// </summary>
	public static void Init(bool reload = false) {
		if (instance == null || reload) {
			instance = new ItemFactory();
		}
	}

	/// <summary>
	/// Called at the start of every run. The factory keeps nothing from one run to the next, so
	/// there is nothing to forget.
	/// </summary>
	public void Reset() {
	}

	public GameObject GetPassiveItem(string id) {
		return IsId(id, "p", PassiveItemCount) ? Build(id, LootItem.Kind.Passive) : null;
	}

	public GameObject GetActiveItem(string id) {
		return IsId(id, "a", ActiveItemCount) ? Build(id, LootItem.Kind.Active) : null;
	}

	/// <summary>shootLevel is the hero's level now; looting the modifier raises it by one.</summary>
	public GameObject BuildShotModifier(int shootLevel) {
		return Build("shotModifier", LootItem.Kind.ShotModifier);
	}

	public GameObject GetHeart() {
		return Build("heart", LootItem.Kind.Heart);
	}

	public GameObject GetHalfHeart() {
		return Build("halfHeart", LootItem.Kind.HalfHeart);
	}

	public GameObject GetHeartContainer() {
		return Build("heartContainer", LootItem.Kind.HeartContainer);
	}

	public GameObject GetShield() {
		return Build("shield", LootItem.Kind.Shield);
	}

	static bool IsId(string id, string prefix, int count) {
		int number;
		return id != null && id.StartsWith(prefix) && int.TryParse(id.Substring(prefix.Length), out number)
			&& number >= 1 && number <= count && id == prefix + number;
	}

	static GameObject Build(string id, LootItem.Kind kind) {
		GameObject go = new GameObject(id);
		LootItem item = go.AddComponent<LootItem>();
		item.Id = id;
		item.kind = kind;
		return go;
	}
}
