using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of prefab copies, used as extension methods: prefab.Spawn() hands out a recycled copy (or a
/// new one), copy.Recycle() puts it back inactive. Recycling an object that no pool handed out
/// destroys it.
/// </summary>
public static class ObjectPool {

	// Keys compare by reference: a destroyed Object equals null, and so every other destroyed one.
	private static Dictionary<GameObject, List<GameObject>> pooled;
	private static Dictionary<GameObject, GameObject> spawned;

	/// <summary>
	/// Pooled (recycled) copies by prefab.
	/// </summary>
	private static Dictionary<GameObject, List<GameObject>> pooledObjects {
		get {
			if (pooled == null) {
				pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
			}
			return pooled;
		}
	}

	/// <summary>
	/// The prefab of each copy in use.
	/// </summary>
	private static Dictionary<GameObject, GameObject> spawnedObjects {
		get {
			if (spawned == null) {
				spawned = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);
			}
			return spawned;
		}
	}

	public static void CreatePool(this GameObject prefab, int initialPoolSize) {
		if (prefab == null) {
			return;
		}
		List<GameObject> pool = GetPool(prefab);
		while (pool.Count < initialPoolSize) {
			GameObject obj = Object.Instantiate(prefab);
			obj.SetActive(false);
			pool.Add(obj);
		}
	}

	/// <summary>
	/// An active copy at the prefab's position, with no parent.
	/// </summary>
	public static GameObject Spawn(this GameObject prefab) {
		if (prefab == null) {
			Debug.LogError("ObjectPool: no prefab to spawn");
			return null;
		}
		List<GameObject> pool = GetPool(prefab);
		GameObject obj = null;
		while (obj == null && pool.Count > 0) {
			obj = pool[pool.Count - 1];
			pool.RemoveAt(pool.Count - 1);
		}
		if (obj == null) {
			obj = Object.Instantiate(prefab);
		}
		obj.transform.SetParent(null);
		obj.transform.position = prefab.transform.position;
		obj.transform.rotation = prefab.transform.rotation;
		spawnedObjects[obj] = prefab;
		obj.SetActive(true);
		return obj;
	}

	public static void Recycle(this GameObject obj) {
		if (obj == null) {
			return;
		}
		GameObject prefab;
		if (spawnedObjects.TryGetValue(obj, out prefab)) {
			spawnedObjects.Remove(obj);
			obj.SetActive(false);
			GetPool(prefab).Add(obj);
		} else if (!IsPooled(obj)) {
			Object.Destroy(obj);
		}
	}

	public static void Recycle<T>(this T obj) where T : Component {
		if (obj != null) {
			obj.gameObject.Recycle();
		}
	}

	/// <summary>
	/// Puts every spawned copy of the prefab back into its pool.
	/// </summary>
	public static void RecycleAll(this GameObject prefab) {
		List<GameObject> copies = new List<GameObject>();
		foreach (KeyValuePair<GameObject, GameObject> pair in spawnedObjects) {
			if (ReferenceEquals(pair.Value, prefab)) {
				copies.Add(pair.Key);
			}
		}
		for (int i = 0; i < copies.Count; i++) {
			if (copies[i] == null) {
				spawnedObjects.Remove(copies[i]);
			} else {
				copies[i].Recycle();
			}
		}
	}

	/// <summary>
	/// Destroys every copy of the prefab, spawned or pooled, and forgets its pool.
	/// </summary>
	public static void DestroyAll(this GameObject prefab) {
		List<GameObject> copies = new List<GameObject>();
		foreach (KeyValuePair<GameObject, GameObject> pair in spawnedObjects) {
			if (ReferenceEquals(pair.Value, prefab)) {
				copies.Add(pair.Key);
			}
		}
		for (int i = 0; i < copies.Count; i++) {
			spawnedObjects.Remove(copies[i]);
			Object.Destroy(copies[i]);
		}
		List<GameObject> pool;
		if (!ReferenceEquals(prefab, null) && pooledObjects.TryGetValue(prefab, out pool)) {
			for (int i = 0; i < pool.Count; i++) {
				Object.Destroy(pool[i]);
			}
			pooledObjects.Remove(prefab);
		}
	}

	private static List<GameObject> GetPool(GameObject prefab) {
		List<GameObject> pool;
		if (!pooledObjects.TryGetValue(prefab, out pool)) {
			ForgetDestroyed();
			pool = new List<GameObject>();
			pooledObjects[prefab] = pool;
		}
		return pool;
	}

	private static bool IsPooled(GameObject obj) {
		foreach (List<GameObject> pool in pooledObjects.Values) {
			for (int i = 0; i < pool.Count; i++) {
				if (ReferenceEquals(pool[i], obj)) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Drops pools and copies left over from an unloaded scene.
	/// </summary>
	private static void ForgetDestroyed() {
		List<GameObject> gone = new List<GameObject>();
		foreach (GameObject prefab in pooledObjects.Keys) {
			if (prefab == null) {
				gone.Add(prefab);
			}
		}
		for (int i = 0; i < gone.Count; i++) {
			pooledObjects.Remove(gone[i]);
		}
		gone.Clear();
		foreach (GameObject obj in spawnedObjects.Keys) {
			if (obj == null) {
				gone.Add(obj);
			}
		}
		for (int i = 0; i < gone.Count; i++) {
			spawnedObjects.Remove(gone[i]);
		}
	}
}
