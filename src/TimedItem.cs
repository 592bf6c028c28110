using UnityEngine;

/// <summary>
/// An item used for a while (the skill buttons SkillControl_1 and SkillControl_2). These sit on
/// buttons, not in the room, so they are never picked up.
/// </summary>
public class TimedItem : Item {

	protected bool isActive;

	/// <summary>No pickup: a timed item is not lying in the room.</summary>
	public override void Update() {
	}

	/// <summary>Readies what the item needs before its first use.</summary>
	public virtual void Prepare() {
	}

	public virtual void TriggerUltimate() {
		TriggerUltimate(true);
	}

	public void TriggerUltimate(bool active) {
		isActive = active;
	}

	public virtual void StopItem() {
		isActive = false;
	}

	public override void Clear() {
		isActive = false;
	}

	protected void onAwake() {
		isActive = false;
	}
}
