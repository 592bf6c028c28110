/// <summary>
/// Holds the sprite atlases; here there is no art to load, so loading only records that it happened.
/// </summary>
public class AtlasHolder {

	private static AtlasHolder instance;

	public static AtlasHolder Instance {
		get {
			if (instance == null) {
				instance = new AtlasHolder();
			}
			return instance;
		}
	}

	public bool IsLoaded { get; private set; }

	public void loadAllAtlanten() {
		IsLoaded = true;
	}
}
