using UnityEngine.UI;

/// <summary>
/// A button with an icon that the menu locks and unlocks.
/// </summary>
public class IconButton : Button
{
    public void SetInteractable(bool value)
    {
        interactable = value;
    }
}
