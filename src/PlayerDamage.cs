/*
 * Subtracts damage from player health, shows it on the health bar as a fraction of 100, and
 * reports death to GamePlayController below 1. A hit sets a two-second attack flag, which Update
 * uses to fade the blood overlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerDamage : MonoBehaviour 
{
	public float PlayerHealth = 100f;
	public GamePlayController GC;
	public Image HealthBar;
	public Image bloodEffect;

	bool getAttack;

	void Start()
	{
		if (GC == null) {
			GC = FindObjectOfType<GamePlayController>();
		}

		HealthBar.fillAmount = PlayerHealth / 100f;
	}

	public void Damage(float dmg)
	{
		PlayerHealth -= dmg;
		if (!getAttack) {

			getAttack = true;
			StartCoroutine (_delay());
		}

		HealthBar.fillAmount = PlayerHealth / 100f;
		if ( PlayerHealth < 1)
		{
			HealthBar.fillAmount = 0;
			// Hits that land after health is below 1 call this again.
			GC.PlayerDead();
		}

	
	}


	IEnumerator _delay(){
		yield return new WaitForSeconds (2f);
		getAttack = false;
	
	
	}
	void Update(){
		if (getAttack) {
			bloodEffect.CrossFadeAlpha (1f,0.2f,true);

		} else {
			bloodEffect.CrossFadeAlpha (0f,0.2f,true);
		
		}
	
	}
}
