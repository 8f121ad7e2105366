using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour {

	public Text titleText;
	public Text messageText;
	public Text buttonText;
	string action;

	public void setPopUp (string title, string message, string button, string action) {
		titleText.text = title;
		messageText.text = message;
		buttonText.text = button;
		this.action = action;
	}

	public void ButtonClicked () {
		if (action.Equals ("ok"))
			Destroy (gameObject);
	}
}
