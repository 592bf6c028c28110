/// <summary>
/// What kind of hit an enemy takes: the hero's shots are Normal, the chain lightning skill is Lightning.
/// </summary>
public enum EffectType {
	Normal,
	Lightning
}
