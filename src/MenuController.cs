using UnityEngine;

public class MenuController : MonoBehaviour {

	public GameObject popup;

	public void UpdateCash (int value) {
		PlayerPrefs.SetInt ("total_cash", PlayerPrefs.GetInt ("total_cash") + value);
	}

	public void UpdateGold (int value) {
		PlayerPrefs.SetInt ("total_gold", PlayerPrefs.GetInt ("total_gold") + value);
	}
}
