using UnityEngine;

public class GunSelectionScript : MonoBehaviour {

	public delegate void GunSelection ();
	public event GunSelection GunSelectionClicked;

	public void GunButtonClicked () {
		if (GunSelectionClicked != null)
			GunSelectionClicked ();
	}
}
