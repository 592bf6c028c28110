using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The taunt scene's content per boss: its picture and its texts ("taunt.&lt;boss&gt;.1" to ".3").
/// </summary>
public class TauntSceneUtil {

	public const int TextsPerBoss = 3;

	private static TauntSceneUtil instance;

	public static TauntSceneUtil Instance {
		get {
			if (instance == null) {
				instance = new TauntSceneUtil();
			}
			return instance;
		}
	}

	public List<string> Texts = new List<string>();

	private Dictionary<string, Sprite> images = new Dictionary<string, Sprite>();

	/// <summary>
	/// A blank placeholder picture named after the boss.
	/// </summary>
	public Sprite GetTauntSceneImage(string bossName) {
		Sprite image;
		if (!images.TryGetValue(bossName, out image) || image == null) {
			image = new Sprite();
			image.name = bossName;
			images[bossName] = image;
		}
		return image;
	}

	public void SetTauntSceneText(string bossName) {
		Texts.Clear();
		for (int i = 1; i <= TextsPerBoss; i++) {
			Texts.Add(I18N.Instance.Get("taunt." + bossName + "." + i));
		}
	}
}
