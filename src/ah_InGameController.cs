using UnityEngine;

public class ah_InGameController : Singleton<ah_InGameController> {

	public ah_UserDataController userDataComponent;
	int targetKilled;

	public void PlayerKill (string type, GameObject killed) {
		GameConstants.setDailyEnemy (1);
		GameConstants.setGameEnemy ();
		if (type.Equals ("Chief")) {
			GameConstants.setDailyChiefs (1);
			GameConstants.setGameChiefs ();
		} else if (type.Equals ("Soldier")) {
			GameConstants.setDailySoldiers (1);
			GameConstants.setGameSoldiers ();
		} else if (type.Equals ("Ranger")) {
			GameConstants.setDailyRangers (1);
			GameConstants.setGameRangers ();
		} else if (type.Equals ("Target")) {
			targetKilled++;
			GamePlayController GC = FindObjectOfType<GamePlayController> ();
			int left = GC.total_target - targetKilled;
			GC.UpdatePressText (left);
			if (left <= 0)
				GC.LevelCompleted ();
		}
	}

	public void MissionFailed () {
		FindObjectOfType<GamePlayController> ().PlayerDead ();
	}

	public void LoadingScreen (string scene) {
		GamePlayController GC = FindObjectOfType<GamePlayController> ();
		GameObject obj = Instantiate (GC.LoadingObj);
		obj.name = "Loading...";
		obj.GetComponent<_Loading> ().levelName (scene);
		obj.transform.SetParent (GC.CanvasObj.transform, false);
	}
}
