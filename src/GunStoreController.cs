using UnityEngine;

public class GunStoreController : Singleton<GunStoreController> {

	public int GetGrenadeCount () {
		return PlayerPrefs.GetInt ("Grenades");
	}
}
