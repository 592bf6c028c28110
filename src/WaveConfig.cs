using System.Collections.Generic;

/// <summary>
/// The enemies of one room, or of a boss fight: one EnemyConfig per enemy, in all subwaves.
/// </summary>
public class WaveConfig {
	public List<EnemyConfig> EnemyConfigs = new List<EnemyConfig>();
}
