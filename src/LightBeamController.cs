using UnityEngine;

/// <summary>
/// The light beam of a revive (HeroReborn); mainSprite is the beam whose height places it.
/// </summary>
public class LightBeamController : MonoBehaviour {

	public SpriteRenderer mainSprite;
}
