using System.Collections.Generic;

/// <summary>
/// Lays out a set of levels from a seed: the same seed always gives the same levels. The set is
/// 18 levels long, so the difficulty steps on entering levels 7, 13 and 18 are reached.
/// </summary>
public class LevelGenerator {

	public const int LevelCount = 18;
	public const int MinRooms = 2;
	public const int MaxRooms = 4;

	private static LevelGenerator instance;

	public static LevelGenerator Instance {
		get {
			if (instance == null) {
				instance = new LevelGenerator();
			}
			return instance;
		}
	}

	public List<Level> levels = new List<Level>();

	/// <summary>
	/// Each level gets 2 to 4 rooms. Early levels draw from the first, easier minion sets; every
	/// second level opens one more set, until all are in play.
	/// </summary>
	public void GenerateLevels(int seed) {
		System.Random random = new System.Random(seed);
		int setCount = LevelConfig.MinionSetCount;
		levels = new List<Level>();
		for (int i = 0; i < LevelCount; i++) {
			Level level = new Level();
			int rooms = random.Next(MinRooms, MaxRooms + 1);
			int highestSet = System.Math.Min(setCount, 4 + i / 2);
			for (int j = 0; j < rooms; j++) {
				Wave wave = new Wave();
				wave.fileNumber = random.Next(1, highestSet + 1);
				level.waves.Add(wave);
			}
			levels.Add(level);
		}
	}
}
