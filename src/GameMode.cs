/// <summary>
/// The kind of run. The menu starts a normal run with Normal while GameController tests NormalRun,
/// so both name the normal run.
/// </summary>
public enum GameMode {
	DailyRun,
	NormalRun,
	Normal
}
