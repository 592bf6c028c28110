using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A found card in the menu's cards table, showing its name; a tap opens its details.
/// </summary>
public class CardUIController : MonoBehaviour
{
    public MenuScreenController menuController;
    public CardView CardView;
    public Transform CardDetailsPanel;
    public Text cardName;

    void Start()
    {
        cardName.text = CardView.Name;
    }

    public void OnClick()
    {
        CardDetailsPanel.gameObject.SetActive(true);
        CardDetailsController details = CardDetailsPanel.GetComponent<CardDetailsController>();
        details.Show(CardView);
        menuController.CurrentCardDetails = details;
        menuController.FadeInCardDetails();
    }
}
