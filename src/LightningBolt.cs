using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One link of the lightning chain: a jagged line of points between two positions, drawn by its
/// line objects, with a light at the end.
/// </summary>
public class LightningBolt {

	public float SegmentLength { get; private set; }
	public int Index { get; private set; }
	/// <summary>The points of the last drawn bolt, from start to end.</summary>
	public List<Vector2> Points { get; private set; }
	public List<GameObject> Lines { get; private set; }
	public GameObject Light { get; private set; }

	public LightningBolt(float segmentLength, int index) {
		SegmentLength = segmentLength;
		Index = index;
		Points = new List<Vector2>();
		Lines = new List<GameObject>();
	}

	/// <summary>
	/// Creates lightnings line objects and one light, all hidden until Activate.
	/// </summary>
	public void Init(int lightnings, GameObject lineRendererPrefab, GameObject lightRendererPrefab) {
		for (int i = 0; i < lightnings; i++) {
			GameObject line = Object.Instantiate(lineRendererPrefab);
			line.name = "Lightning" + Index + "_" + i;
			line.SetActive(false);
			Lines.Add(line);
		}
		Light = Object.Instantiate(lightRendererPrefab);
		Light.name = "LightningLight" + Index;
		Light.SetActive(false);
	}

	public void Activate() {
		SetActive(true);
	}

	public void Deactivate() {
		SetActive(false);
	}

	void SetActive(bool active) {
		for (int i = 0; i < Lines.Count; i++) {
			Lines[i].SetActive(active);
		}
		if (Light != null) {
			Light.SetActive(active);
		}
	}

	/// <summary>
	/// Lays points from -> to every SegmentLength, each inner point pushed sideways by up to half a
	/// segment; every line object gets its own jagged path (Points keeps the last one).
	/// </summary>
	public void DrawLightning(Vector2 from, Vector2 to) {
		int segments = Mathf.Max(1, Mathf.CeilToInt(Vector2.Distance(from, to) / SegmentLength));
		Vector2 side = (to - from).normalized;
		side = new Vector2(-side.y, side.x);
		for (int l = 0; l < Mathf.Max(1, Lines.Count); l++) {
			Points.Clear();
			for (int i = 0; i <= segments; i++) {
				Vector2 point = Vector2.Lerp(from, to, (float)i / segments);
				if (i > 0 && i < segments) {
					point += side * Random.Range(-SegmentLength / 2f, SegmentLength / 2f);
				}
				Points.Add(point);
			}
			LineRenderer lineRenderer = l < Lines.Count ? Lines[l].GetComponent<LineRenderer>() : null;
			if (lineRenderer != null) {
				lineRenderer.positionCount = Points.Count;
				for (int i = 0; i < Points.Count; i++) {
					lineRenderer.SetPosition(i, Points[i]);
				}
			}
		}
		if (Light != null) {
			Light.transform.position = to;
		}
	}

	public void Clear() {
		for (int i = 0; i < Lines.Count; i++) {
			Object.Destroy(Lines[i]);
		}
		Lines.Clear();
		if (Light != null) {
			Object.Destroy(Light);
			Light = null;
		}
	}
}
