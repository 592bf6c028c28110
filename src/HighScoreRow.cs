using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the menu's high score table; the menu fills it.
/// </summary>
public class HighScoreRow : MonoBehaviour
{
    public Text rankTxt;
    public Text aliasTxt;
    public Text pointsTxt;
    /// <summary>Shown on the player's own best row.</summary>
    public GameObject highlight;
}
