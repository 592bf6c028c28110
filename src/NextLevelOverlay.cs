using UnityEngine;

/// <summary>
/// The "next room" overlay GameController shows between rooms. A moment after it appears it starts
/// the room move, which hides it again when done.
/// </summary>
public class NextLevelOverlay : MonoBehaviour {

	public float delay = 1f;

	void OnEnable() {
		// An Invoke, unlike a coroutine, still comes if the overlay is hidden again at once.
		CancelInvoke("MoveRooms");
		Invoke("MoveRooms", delay);
	}

	private void MoveRooms() {
		GameController game = GameController.Instance;
		if (game != null && !game.IsRoomMoving) {
			game.StartMoveRooms(false);
		}
	}
}
