using UnityEngine;

/// <summary>
/// The two room containers that scroll past each other when the hero moves on: the active one is
/// the room in play, the inactive one waits one screen above for the next room. StartMoveRooms
/// moves the inactive one down into view and the active one out below; ResetInactiveBackground,
/// called when that move completes, swaps their roles and sends the old room back up to wait.
/// </summary>
public class TileGenerator : MonoBehaviour {

	public const int DesignCount = 3;

	private static TileGenerator instance;

	public static TileGenerator Instance {
		get {
			if (instance == null) {
				instance = new GameObject("TileGenerator").AddComponent<TileGenerator>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Ambient light colour of each room design.
	/// </summary>
	public Color[] designColors = {
		new Color(1f, 1f, 1f, 1f),
		new Color(0.75f, 0.85f, 1f, 1f),
		new Color(1f, 0.85f, 0.7f, 1f)
	};

	public Transform roomA;
	public Transform roomB;

	public int TileDesign { get; private set; }

	private bool isRoomAActive = true;

	public Vector3 WaitPositionBottom {
		get { return new Vector3(0f, -2f * GameController.MaximumScreen.y, 0f); }
	}

	public Vector3 WaitPositionTop {
		get { return new Vector3(0f, 2f * GameController.MaximumScreen.y, 0f); }
	}

	void Awake() {
		instance = this;
		CreateRooms();
	}

	void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}

	private void CreateRooms() {
		if (roomA == null) {
			roomA = new GameObject("RoomA").transform;
			roomA.SetParent(transform);
		}
		if (roomB == null) {
			roomB = new GameObject("RoomB").transform;
			roomB.SetParent(transform);
		}
	}

	/// <summary>
	/// RoomA in view, RoomB waiting above.
	/// </summary>
	public void Init(int tileDesign) {
		CreateRooms();
		TileDesign = tileDesign;
		isRoomAActive = true;
		roomA.position = Vector3.zero;
		roomB.position = WaitPositionTop;
	}

	public Transform GetActiveContainer() {
		return isRoomAActive ? roomA : roomB;
	}

	public Transform GetInactiveContainer() {
		return isRoomAActive ? roomB : roomA;
	}

	public Color GetActiveColor() {
		return designColors[TileDesign % designColors.Length];
	}

	/// <summary>
	/// Readies the next room with the given design. Its container is put above the screen unless the
	/// rooms are already moving (the boss introduction moves them first).
	/// </summary>
	public void PrepareChangeRoom(int tileDesign) {
		TileDesign = tileDesign;
		if (GameController.Instance == null || !GameController.Instance.IsRoomMoving) {
			GetInactiveContainer().position = WaitPositionTop;
		}
	}

	/// <summary>
	/// After a room move: the room now in view becomes the active one, the one moved out waits above.
	/// </summary>
	public void ResetInactiveBackground() {
		isRoomAActive = !isRoomAActive;
		GetActiveContainer().position = Vector3.zero;
		GetInactiveContainer().position = WaitPositionTop;
	}
}
