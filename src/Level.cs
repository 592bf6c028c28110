using System.Collections.Generic;

/// <summary>
/// A level: its rooms, then the boss fight.
/// </summary>
public class Level {
	public List<Wave> waves = new List<Wave>();
}
