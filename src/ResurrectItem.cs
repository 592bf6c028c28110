using UnityEngine;

/// <summary>
/// Something that can bring the dead hero back (HeroReborn). HeroController finds it in Start on
/// the "Reborn" object.
/// </summary>
public abstract class ResurrectItem : MonoBehaviour {

	/// <summary>Whether a revive is left; the call may spend it.</summary>
	public abstract bool ResurrectPossible();

	/// <summary>Starts the revive once the dying animation is over.</summary>
	public abstract void DyingDone();

	/// <summary>Called when the resurrect animation ends: the hero is alive again.</summary>
	public abstract void ResurrectDone();
}
