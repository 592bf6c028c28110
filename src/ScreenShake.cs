using UnityEngine;

/// <summary>
/// The main camera's shake. No script starts one, so Refresh (each LateUpdate) has nothing to move;
/// Stop puts the camera back at its start position.
/// </summary>
public class ScreenShake {

	private Vector3 cameraStart;

	public ScreenShake(Vector3 cameraStart) {
		this.cameraStart = cameraStart;
	}

	public void Stop() {
		if (Camera.main != null) {
			Camera.main.transform.position = cameraStart;
		}
	}

	public void Refresh() {
	}
}
