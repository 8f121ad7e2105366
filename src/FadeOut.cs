using UnityEngine;

public class FadeOut : MonoBehaviour {

	public bool fadeOut;
	public bool fadeIn;
	public float speed;

	CanvasGroup cg;
	// Use this for initialization
	void Start () {
		// Requires a CanvasGroup on the same object.
		this.cg = this.GetComponent<CanvasGroup> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (this.fadeOut) {
			// Alpha is clamped to 0 to 1 by CanvasGroup, so a positive speed lowers it to 0.
			this.cg.alpha -= Time.deltaTime * this.speed;
		}
		if (this.fadeIn) {
			this.cg.alpha += Time.deltaTime * this.speed;
		}
	}
}
