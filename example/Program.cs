// Plays the game as the Unity player would: MainMenu, a Favela_Scene mission won on the
// helicopter, a second mission lost on time, and back; prints what the screens show.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static void Say(string line) { Console.WriteLine("== " + line); }

    /// <summary>Runs frames of a tenth of a second for the given game time.</summary>
    public static void Run(float seconds)
    {
        EngineHost.Frames(Mathf.FloorToInt(seconds * 10 + 0.5f), 0.1f);
    }

    /// <summary>Runs frames until the condition holds, at most the given time.</summary>
    public static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f) EngineHost.Frame(0.1f);
    }

    static string Button(Button b) { return b.GetComponentInChildren<Text>().text; }

    public static void Main()
    {
        Scenes.Start("MainMenu");
        Run(0.2f);
        MainMenu menu = Scenes.Menu;
        Say("Daily tasks: " + menu.dailyTasks.day.text);
        foreach (DailyTaskComponent c in menu.TaskCards)
            Say("  " + c.TaskTitle.text + " | " + c.rewardText.text + " | " + c.taskStatus.text + " | " + Button(c.btn));
        Say("Achievements:");
        foreach (GameAchievementComponents c in menu.AchievementCards)
            Say("  " + c.TaskTitle.text + " | " + c.rewardText.text + " | " + c.taskStatus.text + " | " + Button(c.btn));
        Say("Player level " + menu.levels.levelNo + ", xp needed " + menu.levels.xpNeeded);
        Say("Single instance found: " + (GameControllerSingleton.Instance == menu.singleton));

        Say("Ads panel:");
        AdsTestManager ads = menu.adsTest;
        ads.ShowBanner(); ads.ShowAdmobInterstitial(); ads.ShowAdmobRewardBasedVideo(); ads.EveryLoadingScreen();
        ads.GamePausePanel(); ads.GameFailPanel(); ads.GameCompletePanel(); ads.MoreGameExitPanel(); ads.ExitGamePanel();
        ads.ReplayButton(); ads.HomeButton(); ads.SettingsGamePanel(); ads.PurchaseProduct("remove_ads");
        ads.GetLocalizedPrice("remove_ads"); ads.ShowRateUsPopUp(); ads.ShowRemoveAdsPopUp(); ads.ShowRateUsDialog();
        ads.ShowRemoveAdsDialog(); ads.PlayAdcolonyAd();
        Say("Cash after the rewarded video: " + GameConstants.getTotalCash());

        Say("Data path check:");
        DataPathTest paths = menu.dataPath;
        foreach (Action button in new Action[] { paths.TestPathButton_1, paths.TestPathButton_2, paths.TestPathButton_3, paths.TestPathButton_4, paths.TestPathButton_5 })
        {
            button();
            Say("  " + paths.CallBack.text.Replace("\n", " "));
        }
        paths.Clear();

        DailyTaskComponent timerTask = menu.TaskCards[0];
        timerTask.ActionBtn();
        Say("Claim early: " + menu.LastPopUp.titleText.text + " - " + menu.LastPopUp.messageText.text);
        menu.LastPopUp.ButtonClicked();
        RunUntil(() => Button(timerTask.btn) == "Claim", 400);
        Say("Timer task after its minutes: " + timerTask.taskStatus.text + " | " + Button(timerTask.btn));
        timerTask.ActionBtn();
        Say("Claim: " + menu.LastPopUp.titleText.text + " - " + menu.LastPopUp.messageText.text + " Cash now " + GameConstants.getTotalCash());
        timerTask.ActionBtn();
        Say("Claim again: " + menu.LastPopUp.titleText.text);

        // The mission the menu's mission list would pick: daily series, level 1, one helicopter target.
        PlayerPrefs.SetString("GPSeason", "Season1");
        PlayerPrefs.SetString("GPSeries", "Daily");
        PlayerPrefs.SetInt("Season1Daily_Level", 1);
        PlayerPrefs.SetInt("Season1Daily_LevelComp", 2);
        PlayerPrefs.SetString("GPTarget", "Heli");
        PlayerPrefs.SetInt("GPHeli", 1);
        PlayerPrefs.SetFloat("GPTime", 120);
        PlayerPrefs.SetInt("Grenades", 2);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Favela_Scene");
        Run(0.1f);
        PlayMission();

        Say("Back in " + Application.loadedLevelName + ": Level_Completed " + PlayerPrefs.GetString("Level_Completed")
            + ", LevelComp " + PlayerPrefs.GetInt("Season1Daily_LevelComp") + ", daily mission " + GameConstants.getDailyMission()
            + ", Timer " + PlayerPrefs.GetFloat("Timer").ToString("0.0"));

        PlayerPrefs.SetFloat("GPTime", 5);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Favela_Scene");
        Run(0.1f);
        LoseMission();
        Say("Back in " + Application.loadedLevelName + ": daily mission " + GameConstants.getDailyMission());
        Run(0.2f);
        Say("Daily tasks: " + Scenes.Menu.dailyTasks.day.text + ", " + Scenes.Menu.TaskCards.Length + " cards");
        EngineHost.Quit();
        Say("Quit: Timer kept " + PlayerPrefs.HasKey("Timer"));
    }

    static void PlayMission()
    {
        Favela level = Scenes.Level;
        GamePlayController game = level.game;
        Say("Favela_Scene: grenades " + game.GrenateText.text + ", grenade button " + game.GrenateButton.activeSelf);
        level.gunSelection.GunButtonClicked();
        Run(5);
        Say("Timer " + game.GameTimerTxt.text + ", helicopter moving " + level.heliPath.moving);

        game.getHitPoint("Chief");
        game.addScoreBonus(100, 20);
        level.inGame.PlayerKill("Chief", null);
        Say(game.hitText.text + ", score " + game.scoreTxt.text + ", bonus " + PlayerPrefs.GetInt("LevelBonus")
            + ", daily chiefs " + GameConstants.getDailyChiefs());

        level.damage.Damage(30);
        Run(0.3f);
        Say("Hit for 30: health bar " + level.damage.HealthBar.fillAmount + ", blood alpha " + level.damage.bloodEffect.canvasRenderer.GetAlpha().ToString("0.00"));

        EngineHost.Trigger(level.triggerCollider, level.player.GetComponent<BoxCollider>());
        Say("Enemy alerted: " + level.terrorist.isAlert);
        Run(0.5f);
        Say("Body hidden " + !level.body.activeSelf + ", gun pickup dropped " + (level.gunPickup.transform.parent == null)
            + ", arrow falling " + level.arrow.falling);

        level.enableWeapon.EnableObject(2);
        Say("Wave 2 weapons shown: " + level.waveWeapon.activeSelf);
        level.fade.fadeOut = true;
        Run(0.5f);
        Say("Fade out: alpha " + level.fadeGroup.alpha.ToString("0.00"));

        EngineHost.Touch(new Vector2(300, 300), TouchPhase.Began);
        Run(0.1f);
        EngineHost.Touch(new Vector2(500, 300), TouchPhase.Moved);
        Run(0.1f);
        Say("Touch drag turns the view: rotation y " + level.player.transform.localRotation.y.ToString("0.000"));

        EngineHost.PressKey(KeyCode.Y);
        Run(0.5f);
        Say("Y: walking to " + level.mover.PlayerDestPoint.transform.position + ", look on " + level.look.enabled);
        RunUntil(() => level.look.enabled, 10);
        Say("Arrived at " + level.player.transform.position + ", look on " + level.look.enabled);

        level.userData.SetThisFightID(3);
        EngineHost.PressKey(KeyCode.L);
        Run(0.1f);
        level.userData.ItemPickedUp("Knife");
        Say("Combo id " + level.userData.GetComboID() + ", knife in hand " + level.userData.Weapons[1].activeSelf
            + ", registered " + (level.inGame.userDataComponent == level.userData));

        game.Hud("pause");
        Run(0.1f);
        string paused = game.GameTimerTxt.text;
        Run(2);
        Say("Paused: menu shown " + (level.Pause != null) + ", timer held " + (paused == game.GameTimerTxt.text));
        level.Pause.slider.value = 0.8f;
        level.Pause.SetSliderValue();
        level.Pause.ClickButton("resume");
        Run(2);
        Say("Resumed: timer " + game.GameTimerTxt.text + ", sensitivity " + PlayerPrefs.GetFloat("sens"));

        level.heli.ApplyDamage(100);
        Run(0.1f);
        Say("Helicopter shot down: removed " + (level.heli == null) + ", wreck " + (GameObject.Find("HeliWreck(Clone)") != null) + ", " + game.progressTxt.text);
        RunUntil(() => game.LevelStatusMsg.text.Length > 0 && game.LevelStatusMsg.text.Length == game.MissionCompleteMsg[game.level].Length, 20);
        Say(game.LevelStatusText.text + ": " + game.LevelStatusMsg.text);
        RunUntil(() => Application.loadedLevelName == "MainMenu", 20);
    }

    static void LoseMission()
    {
        Favela level = Scenes.Level;
        level.gunSelection.GunButtonClicked();
        Run(1);
        float timer = PlayerPrefs.GetFloat("Timer");
        level.game.pauseButtonsAction("replay");
        Run(0.1f);
        Say("Replay through the loading screen: " + Application.loadedLevelName + ", Timer grew " + (PlayerPrefs.GetFloat("Timer") > timer));
        level = Scenes.Level;
        level.gunSelection.GunButtonClicked();
        RunUntil(() => level.game.LevelStatusText.text == "Game Over", 20);
        Say("Time up: " + level.game.LevelStatusText.text);
        RunUntil(() => Application.loadedLevelName == "MainMenu", 20);
    }
}
