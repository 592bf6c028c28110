/// <summary>
/// infoToShop_1 is set while the upgrade panel is open inside the game scene (Info_1): running
/// out of gold there opens that scene's shop, and closing the shop goes back to the panel.
/// </summary>
public class DeathScene {
	public static bool infoToShop_1;
}
