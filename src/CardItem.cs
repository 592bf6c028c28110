/// <summary>
/// A card dropped in the game. Looting it counts it as found and reports the achievement.
/// </summary>
public class CardItem : Item
{
    public string cardId;

    protected override void OnLooted()
    {
        base.OnLooted();
        if (CardsService.Instance != null)
        {
            CardsService.Instance.CardFound(cardId);
        }
        if (GameController.Instance != null)
        {
            GameController.Instance.StartCoroutine(GameController.Instance.HandleCardFoundAchievement(cardId));
        }
    }
}
