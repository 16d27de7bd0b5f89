using UnityEngine;

/// <summary>
/// The store's pop-up; shows a message on its label.
/// </summary>
public class Notification : MonoBehaviour {

	public void MyText (string text) {
		GetComponent<UILabel>().text = text;
	}
}
