using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps effect objects for reuse. An object's type is the name of its prefab.
/// </summary>
public class ObjectPool : MonoBehaviour {

	public static ObjectPool instance;

	public GameObject[] objectPrefabs;

	List<GameObject> pooledObjects = new List<GameObject>();

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Hands out a pooled object of the type, activated; when none is pooled, a new instance of the
	/// prefab, or null if onlyPooled is set.
	/// </summary>
	public GameObject GetObjectForType (string objectType, bool onlyPooled) {
		GameObject pooledObject = pooledObjects.Find(o => o && o.name == objectType);
		if (pooledObject != null) {
			pooledObjects.Remove(pooledObject);
			pooledObject.transform.parent = null;
			pooledObject.SetActive(true);
			return pooledObject;
		}
		if (onlyPooled) {
			return null;
		}
		foreach (GameObject prefab in objectPrefabs) {
			if (prefab.name == objectType) {
				GameObject newObject = Instantiate(prefab) as GameObject;
				newObject.name = objectType;
				newObject.SetActive(true);
				return newObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Deactivates the object and keeps it under the pool, which outlives scene loads.
	/// </summary>
	public void PoolObject (GameObject obj) {
		obj.SetActive(false);
		obj.transform.parent = transform;
		if (!pooledObjects.Contains(obj)) {
			pooledObjects.Add(obj);
		}
	}
}
