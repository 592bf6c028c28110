/// <summary>
/// Flags of the hero's death: heroIsDead is set when the hero dies and cleared by GameController
/// once it has logged the failed level; isClickRebron is set when a paid revive went through.
/// </summary>
public class HeroDie {
	public static bool heroIsDead;
	public static bool isClickRebron;
}
