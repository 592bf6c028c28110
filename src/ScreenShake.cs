using UnityEngine;

/// <summary>
/// Shakes the main camera around its start position: Shake starts it, Refresh (each LateUpdate)
/// moves the camera while it lasts, Stop puts the camera back.
/// </summary>
public class ScreenShake {

	public float intensity = 0.05f;

	private Vector3 cameraStart;
	private float remaining;

	public bool IsShaking {
		get { return remaining > 0f; }
	}

	public ScreenShake(Vector3 cameraStart) {
		this.cameraStart = cameraStart;
	}

	public void Shake(float duration) {
		remaining = duration;
	}

	public void Stop() {
		remaining = 0f;
		if (Camera.main != null) {
			Camera.main.transform.position = cameraStart;
		}
	}

	public void Refresh() {
		if (remaining <= 0f) {
			return;
		}
		remaining -= Time.deltaTime;
		if (remaining <= 0f) {
			Stop();
			return;
		}
		if (Camera.main != null) {
			Camera.main.transform.position = cameraStart
				+ new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), 0f);
		}
	}
}
