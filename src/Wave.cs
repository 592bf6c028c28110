/// <summary>
/// One room of a level.
/// </summary>
public class Wave {
	/// <summary>
	/// Which minion set fills the room: a line number of Config/Minions/MinionSets, from 1.
	/// </summary>
	public int fileNumber;
}
