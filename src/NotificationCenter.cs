using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Delivers named notifications: posting a name sends it as a message to the object of each live
/// observer of that name, once an object.
/// </summary>
public class NotificationCenter : MonoBehaviour {

	static NotificationCenter defaultCenter;

	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	/// <summary>
	/// Made on first use, on an object that outlives scene loads.
	/// </summary>
	public static NotificationCenter DefaultCenter {
		get {
			if (!defaultCenter) {
				GameObject notificationObject = new GameObject("Default Notification Center");
				DontDestroyOnLoad(notificationObject);
				defaultCenter = notificationObject.AddComponent<NotificationCenter>();
			}
			return defaultCenter;
		}
	}

	public void AddObserver (Component observer, string name) {
		if (!observers.ContainsKey(name)) {
			observers[name] = new List<Component>();
		}
		if (!observers[name].Contains(observer)) {
			observers[name].Add(observer);
		}
	}

	public void RemoveObserver (Component observer, string name) {
		if (observers.ContainsKey(name)) {
			observers[name].Remove(observer);
		}
	}

	public void PostNotification (Component sender, string name) {
		if (!observers.ContainsKey(name)) {
			return;
		}
		// Observers destroyed without removing themselves are dropped.
		observers[name].RemoveAll(observer => !observer);
		foreach (GameObject target in observers[name].Select(observer => observer.gameObject).Distinct().ToArray()) {
			target.SendMessage(name, SendMessageOptions.DontRequireReceiver);
		}
	}
}
