using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card details panel: the card's name and description.
/// </summary>
public class CardDetailsController : MonoBehaviour
{
    public Text title;
    public Text description;

    public void Show(CardView card)
    {
        title.text = card.Name;
        description.text = card.Description;
    }

    public void HideMe()
    {
        gameObject.SetActive(false);
    }
}
