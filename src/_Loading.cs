using UnityEngine;

public class _Loading : MonoBehaviour {

	public void levelName (string scene) {
		UnityEngine.SceneManagement.SceneManager.LoadScene (scene);
	}
}
