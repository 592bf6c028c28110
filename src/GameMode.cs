/// <summary>
/// The kind of run.
/// </summary>
public enum GameMode {
	DailyRun,
	NormalRun
}
