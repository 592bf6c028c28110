/// <summary>
/// Switch for the hero's firing: death sets Stop, a revive sets Start.
/// </summary>
public enum GameShooting {
	Start,
	Stop
}
