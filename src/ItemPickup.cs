using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window that names an item just used or picked up; it closes itself after showTime seconds.
/// </summary>
public class ItemPickup : MonoBehaviour {

	public Image itemIcon;
	public Text itemName;
	public Text itemText;

	public float showTime = 2f;

	void Start() {
		Destroy(gameObject, showTime);
	}
}
