using UnityEngine;

public class TerroristController : MonoBehaviour {

	public bool isAlert;

	public void getAlert () {
		isAlert = true;
	}
}
