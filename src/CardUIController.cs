using UnityEngine;

/// <summary>
/// A found card in the menu's cards table; a tap opens its details.
/// </summary>
public class CardUIController : MonoBehaviour
{
    public MenuScreenController menuController;
    public CardView CardView;
    public Transform CardDetailsPanel;

    public void OnClick()
    {
        CardDetailsPanel.gameObject.SetActive(true);
        CardDetailsController details = CardDetailsPanel.GetComponent<CardDetailsController>();
        details.Show(CardView);
        menuController.CurrentCardDetails = details;
        menuController.FadeInCardDetails();
    }
}
