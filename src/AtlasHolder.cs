/// <summary>
/// Holds the sprite atlases; here there is no art to load.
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

	public void loadAllAtlanten() {
	}
}
