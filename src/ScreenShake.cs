using UnityEngine;

/// <summary>
/// The main camera's shake around its start position: Refresh runs each LateUpdate, Stop puts the
/// camera back.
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
