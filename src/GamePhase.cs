/// <summary>
/// The run's phases; enemies act and the hero shoots only while Playing.
/// </summary>
public enum GamePhase {
	TauntScene,
	PreTauntScene,
	PostTauntScene,
	Playing,
	Pause,
	DeathScene,
	FinalBossOutro
}
