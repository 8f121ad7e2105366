/*
 * Runs one level's play session. Awake reads the level index, target count and time limit from
 * PlayerPrefs, and Update counts the timer down only after the gun selection event has started
 * play. The run ends in OnGameOver when time runs out or PlayerDead is called, or in OnGameUp when
 * LevelCompleted is called. Both coroutines set the static isOver, animate the status popup with
 * sounds, type out a per-level message, write progress keys and then load MainMenu through
 * showLoadingBar. Pause buttons store action before showLoadingBar reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GamePlayController : MonoBehaviour {

	/// <summary>
	/// Zero-based index into MissionCompleteMsg and MissionFailedMsg. Awake sets it to the stored
	/// "_Level" value minus one, so a stored 3 gives 2.
	/// </summary>
	public int level;
	public int size;
	public AudioClip click;
	public GameObject pauseMenu;
	public UnityEngine.AI.NavMeshAgent agent;
	public int chiefs;
	public int rangers;
	public int commandors;
	public int soldiers;
	/// <summary>
	/// Remaining seconds. Update subtracts frame time from it and ends the run once it drops below
	/// 1.
	/// </summary>
	public float time;
	public AudioSource Musics;
	public GameObject PopObj;
	public GameObject ObjectivePanel;
	/// <summary>
	/// Only GameStart sets this, through the GunSelectionClicked event. PlayerDead, the timeout and
	/// OnGameUp clear it, so the countdown runs only between those points.
	/// </summary>
	bool isGameStarted;
	public Text GameTimerTxt;
	public int total_target;
	bool isLoading;
	public GameObject LoadingObj;
	public GameObject ControllerObj;
	public Text hitText;
	public Text targetText;
	public Text scoreTxt;
	public Image blacky;
	/// <summary>
	/// pauseButtonsAction sets this before calling showLoadingBar("paused"), which calls Equals on
	/// it. That call needs a non-null value, so the action must be stored first.
	/// </summary>
	string action;
	/// <summary>
	/// Static, so shared by all instances; Awake starts each level with it false. Update stops the
	/// timer while it is true.
	/// </summary>
	public static bool isOver;
	int targetKilled;
	bool isTimeUp;
	public Text progressTxt;
	int targetKilledShotgun;
	public Text GrenateText;
	public GameObject GrenateButton;
	//Mission Complete/Mission Failed
	public GameObject MissionStatusPopUp;
	public string[] MissionCompleteMsg,MissionFailedMsg;
	public GameObject[] StarsActive;
	public Text LevelStatusText,LevelStatusMsg;
	AudioSource LevelAudio,LevelStatusTypeWrite;
	public AudioClip[] LevelStatusAudios;
	public AudioClip LevelSound,typeWriteAudio;
	public GunSelectionScript ref_GunSelectionScript;
	/// <summary>
	/// Running totals that addScoreBonus adds to and copies into PlayerPrefs.
	/// </summary>
	int myScore,myBonus;
    public GameObject CanvasObj;
    public bool isPause = false;
    public void UpdatePressText(int value)
	{
		progressTxt.text=value+" Enemies left";
	}

	public void PlayerDead()
	{
		isGameStarted=false;
		StartCoroutine(OnGameOver());
	}

	void Awake()
	{
		// Two separate sources are used so the popup sounds on LevelAudio don't affect the
		// isPlaying check that paces the typewriter sound.
		LevelAudio=gameObject.AddComponent<AudioSource>();
		LevelStatusTypeWrite=gameObject.AddComponent<AudioSource>();
		if(PlayerPrefs.GetString("Musics").Equals("True"))
			Musics.Play();
		else
			Musics.Stop();
		// The lookup must finish here because Unity calls OnEnable after Awake, and OnEnable
		// subscribes to this reference.
		if(!ref_GunSelectionScript)
		{
			ref_GunSelectionScript=FindObjectOfType<GunSelectionScript>();	
		}
		blacky.CrossFadeAlpha(0,0.01f,true);
        isPause = false;
        isOver = false;
        hitText.CrossFadeAlpha(0,1.0f,true);
		// The key joins two stored strings, so GPSeason "A" and GPSeries "Primary" read
		// "APrimary_Level".
		level = PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_Level") -1 ;
		total_target = PlayerPrefs.GetInt("GP"+(PlayerPrefs.GetString("GPTarget")));
		PlayerPrefs.SetInt("LevelBonus",0);//reset it.
		// Hud sets timeScale to 0 on pause, and that global value persists across scene loads, so
		// it is restored on every level start.
		Time.timeScale =1;

		time = PlayerPrefs.GetFloat("GPTime");
		// GetFloat returns 0 for a missing key, so an unset or non-positive GPTime falls back to
		// level 0 with 90 seconds.
		if (time <=0)
		{
			level=0;
			time=90.0f;
		}
		UpdateGrenateText();
	}
	void OnEnable()
	{
		ref_GunSelectionScript.GunSelectionClicked+=GameStart;
	}
	void OnDisable()
	{
		// Unsubscribing keeps the selection script from calling GameStart on this object while it
		// is disabled.
		ref_GunSelectionScript.GunSelectionClicked-=GameStart;
	}
	public void HideBanner()
	{
		if(AdsManager.Instance)
		AdsManager.Instance.HideBanner();
	}
	void GameStart()
	{
		isGameStarted=true;
	}
	public void UpdateGrenateText()
	{
		// The button is shown with the current count when the count is positive and hidden
		// otherwise.
		if(GunStoreController.Instance.GetGrenadeCount()>0)
		{
			GrenateButton.SetActive(true);
			GrenateText.text=GunStoreController.Instance.GetGrenadeCount().ToString();
		}
		else
		{
			GrenateButton.SetActive(false);	
		}
	}
	void Update () 
	{
		if(isPause)
			return;
		if(isGameStarted&&!isOver)
		{
			time -= Time.deltaTime;
			// For time 125.4, mins is 2, hrs is 0 and secs is FloorToInt(5.4) = 5, so the text
			// reads "00:2:05".
			int mins = Mathf.FloorToInt(time / 60f);
			int hrs = Mathf.FloorToInt(mins / 60f);
			int secs = Mathf.FloorToInt(time - mins * 60);
			GameTimerTxt.text = string.Format ("{00:00}:{01:0}:{02:00}",hrs,mins,secs);
			if(time<1)
			{
				// Clearing isGameStarted stops this branch on later frames, so OnGameOver starts
				// only once.
				time=0;
				isGameStarted=false;
				StartCoroutine(OnGameOver());
			}
		}
	}

	public void addBonus(int value)
	{
		
		// addScoreBonus later writes myBonus over this same key, so values added here are replaced
		// by its next call.
		PlayerPrefs.SetInt("LevelBonus",  PlayerPrefs.GetInt("LevelBonus")+value);
	}

	public void getHitPoint(string name)
	{
		hitText.text = name+" Shot";
		// The text fades in over 0.2 s, and delayed fades it back out two seconds later.
		hitText.CrossFadeAlpha(1,0.2f,true);
		StartCoroutine(delayed());
	}
	IEnumerator delayed()
	{
		yield return new WaitForSeconds(2.0f);
		hitText.CrossFadeAlpha(0,0.2f,true);
	}
	public void getHitScore(int score)
	{
		// Shows the given score as is; it doesn't touch the myScore total.
		scoreTxt.text = score.ToString();
	}
	public void addScoreBonus(int score,int bonus)
	{
		myScore+=score;
		myBonus+=bonus;
		scoreTxt.text=myScore.ToString();
		PlayerPrefs.SetInt("PlayerGameScore",myScore);
		PlayerPrefs.SetInt("LevelBonus",myBonus);
	}

	public IEnumerator OnGameOver()
	{
		// Setting isOver stops Update's countdown while the popup sequence plays.
		PlayerPrefs.SetString("GameStatus","GameOver");
		isOver=true;
		if(PlayerPrefs.GetString("GPSeries")=="Daily")
			GameConstants.setDailyMission("NotDone");
		Musics.Stop();
		Musics.volume=1;
		Musics.PlayOneShot(LevelStatusAudios[1]);
		LevelStatusText.gameObject.SetActive(false);
		LevelStatusMsg.gameObject.SetActive(false);
		yield return new WaitForSeconds(1);
		LevelAudio.PlayOneShot(LevelSound);
		MissionStatusPopUp.SetActive(true);
		LeanTween.move(MissionStatusPopUp.GetComponent<RectTransform>(),Vector3.zero,0.5f).setEase(LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds(1);
		LevelAudio.PlayOneShot(LevelSound);
		LevelStatusText.transform.localScale=Vector3.one*2;
		LevelStatusText.gameObject.SetActive(true);
		LevelStatusText.text="Game Over";
		LeanTween.scale(LevelStatusText.gameObject,Vector3.one,0.5f).setEase(LeanTweenType.easeOutQuart);
		// Random.Range with integers excludes the upper bound, so with three star objects this
		// picks 0 or 1 stars.
		int randomStars=Random.Range(0,StarsActive.Length-1);
		int index=0;
		while(randomStars>0)
		{
			StarsActive[index].SetActive(true);
			LeanTween.move(StarsActive[index].GetComponent<RectTransform>(),Vector3.zero,0.5f).setEase(LeanTweenType.easeOutBounce);
			LevelAudio.PlayOneShot(LevelSound);
			yield return new WaitForSeconds(0.5f);
			randomStars--;
			index++;
		}
		LevelStatusMsg.gameObject.SetActive(true);
		// MissionFailedMsg needs at least level + 1 entries.
		string msg=MissionFailedMsg[level];
		// Appends one character every 0.02 s to the existing text, and starts the typing sound
		// only when it isn't already playing.
		for (int i = 0; i < msg.ToCharArray().Length; i++) 
		{
			LevelStatusMsg.text+=msg.ToCharArray()[i].ToString();
			if(!LevelStatusTypeWrite.isPlaying)
			LevelStatusTypeWrite.PlayOneShot(typeWriteAudio);
			yield return new WaitForSeconds(0.02f);
		}
		yield return new WaitForSeconds(2);
		showLoadingBar("gameover");
	}

	public void LevelCompleted()
	{
		// The first completion, when the key is missing or "NotSet", sets Level_Completed. A later
		// completion, when it is already "true", sets Level2_Completed.
		if(!PlayerPrefs.HasKey("Level_Completed")||PlayerPrefs.GetString("Level_Completed").Equals("NotSet"))
			PlayerPrefs.SetString("Level_Completed","true");
		else if(PlayerPrefs.GetString("Level_Completed").Equals("true"))
			PlayerPrefs.SetString("Level2_Completed","true");
		StartCoroutine(OnGameUp());
	}
	IEnumerator OnGameUp()
	{
		isOver=true;
		if(AdsManager.Instance)
		AdsManager.Instance.OnGameComplete();
		PlayerPrefs.SetString("GameStatus","GameUp");
		isGameStarted=false;
		LevelStatusText.gameObject.SetActive(false);
		LevelStatusMsg.gameObject.SetActive(false);
		Musics.Stop();
		Musics.volume=1;
		Musics.PlayOneShot(LevelStatusAudios[0]);//Mission Complete
		yield return new WaitForSeconds(1);
		LevelAudio.PlayOneShot(LevelSound);
		MissionStatusPopUp.SetActive(true);
		LeanTween.move(MissionStatusPopUp.GetComponent<RectTransform>(),Vector3.zero,0.5f).setEase(LeanTweenType.easeOutBounce);
		yield return new WaitForSeconds(1);
		LevelAudio.PlayOneShot(LevelSound);
		LevelStatusText.transform.localScale=Vector3.one*2;
		LevelStatusText.gameObject.SetActive(true);
		LevelStatusText.text="Mission Complete";
		LeanTween.scale(LevelStatusText.gameObject,Vector3.one,0.5f).setEase(LeanTweenType.easeOutQuart);
		LevelStatusMsg.gameObject.SetActive(true);
		// With randomStars at 0, the star loop below shows no stars on completion.
		int randomStars=0;
		int index=0;
		while(randomStars>0)
		{
			StarsActive[index].SetActive(true);
			LeanTween.move(StarsActive[index].GetComponent<RectTransform>(),Vector3.zero,0.5f).setEase(LeanTweenType.easeOutBounce);
			LevelAudio.PlayOneShot(LevelSound);
			yield return new WaitForSeconds(0.5f);
			randomStars--;
			index++;
		}
		string msg=MissionCompleteMsg[level];
		for (int i = 0; i < msg.ToCharArray().Length; i++) 
		{
			LevelStatusMsg.text+=msg.ToCharArray()[i].ToString();
			if(!LevelStatusTypeWrite.isPlaying)
				LevelStatusTypeWrite.PlayOneShot(typeWriteAudio);
			yield return new WaitForSeconds(0.02f);
		}
		yield return new WaitForSeconds(2);
		// Each branch raises _LevelComp by one only when it is exactly one above _Level. So _Level
		// 3 with _LevelComp 4 becomes 5, while replaying level 2 with _LevelComp 4 leaves it
		// unchanged.
		if(PlayerPrefs.GetString("GPSeries")=="Daily")
		{
			GameConstants.setDailyMission("Done");
			// Stores the current time as a DateTime.ToBinary string, and sets a countdown of 86400
			// seconds (24 hours).
			PlayerPrefs.SetString("DailyMissionTime",System.DateTime.Now.ToBinary().ToString());
			PlayerPrefs.SetFloat("DailyMissionRemainingTime",24*60*60);
			if(PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_Level") <5)
			{
				if(PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp")-PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_Level") ==1)
				{
					PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp",PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp")+1);
				}
			}
			else
			{
				// From level 5 onward in the Daily series, _LevelComp is set straight to 2.
				PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp",2);
			}
		}
		else if(PlayerPrefs.GetString("GPSeries")=="Support")
		{
			GameConstants.setGameContracts();
			if(PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_Level") <15)
			{
				if(PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp")-PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_Level") ==1)
				{
					PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp",PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp")+1);
				}
			}
			else
			{
				PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp",2);
			}
		}
		else  if(PlayerPrefs.GetString("GPSeries")=="Primary"&&PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_Level") <15)
		{
			if(PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp")-PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_Level") ==1)
			{
				PlayerPrefs.SetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp",PlayerPrefs.GetInt(PlayerPrefs.GetString("GPSeason")+PlayerPrefs.GetString("GPSeries")+"_LevelComp")+1);
			}
		}
		yield return new WaitForSeconds(2.0f);
		showLoadingBar("gameup");
	}

	public void showLoadingBar(string gameStatus)
	{
        // "paused" creates a loading object that loads the chosen scene. "gameover" and "gameup"
        // load MainMenu directly, and any other value does nothing.
        if (gameStatus.Equals("paused"))
        {
            GameObject obj = Instantiate(LoadingObj);
            obj.name = "Loading...";

            if (action.Equals("replay"))
            {
                // Timer adds up the seconds spent in each level across sessions.
                PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
                // Application.loadedLevelName is the current scene, so replay reloads the same
                // level.
                obj.GetComponent<_Loading>().levelName(Application.loadedLevelName);
            }
            else if (action.Equals("main"))
            {
                PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
                obj.GetComponent<_Loading>().levelName("MainMenu");
                PlayerPrefs.SetString("GameStatus", "NONE");
            }
            obj.transform.SetParent(CanvasObj.transform, false);
        }
        else if (gameStatus.Equals("gameover") || gameStatus.Equals("gameup"))
        {
            action = gameStatus;
            PlayerPrefs.SetFloat("Timer", PlayerPrefs.GetFloat("Timer") + Time.timeSinceLevelLoad);
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        }
		
	}
	
	public void pauseButtonsAction(string type)
	{
		// The click sounds only when the Sounds preference is "True". Types other than "replay"
		// and "main" do nothing beyond it.
		if(PlayerPrefs.GetString("Sounds").Equals("True"))
			GetComponent<AudioSource>().PlayOneShot(click);
		if(type.Equals("replay"))
		{
			action = type;
			showLoadingBar("paused");
		}
		else if(type.Equals("main"))
		{
			action=type;
			showLoadingBar("paused");
		}

	}
    public void setPauseStatus(bool status)
    {
        isPause = status;
    }
    public bool getPauseStatus()
    {
        return isPause;
    }
	public void Hud(string name)
	{
        // Only "pause" is handled. Setting isPause makes Update return early, and timeScale 0
        // freezes scaled time, including WaitForSeconds.
        if (name.Equals("pause"))
        {
            if (PlayerPrefs.GetString("Sounds").Equals("True"))
                GetComponent<AudioSource>().PlayOneShot(click);
            isPause = true;
            GameObject obj = Instantiate(pauseMenu);
            Time.timeScale = 0;
            obj.transform.SetParent(CanvasObj.transform, false);
            obj.name = "PauseMenu";
            if (AdsManager.Instance) { AdsManager.Instance.OnGamePause();}
        }
    }
}
