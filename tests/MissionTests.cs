/*
 * Plays the Favela_Scene mission through xUnit facts. Mission writes the season, series, level,
 * target count, time and grenade keys to PlayerPrefs and reloads the scene so the level reads
 * them. Each fact then drives the level's game, gun selection, pause, damage, heli and kill parts
 * directly and checks the HUD text and the PlayerPrefs the level writes. Facts that end a mission
 * wait in UntilMenu for MainMenu to load, and then read the end texts through the same Favela
 * reference.
 */
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
    public MissionTests() : base("Favela_Scene") { }

    /// <summary>
    /// Series keys join season and series. For example, Daily at level 1 writes Season1Daily_Level
    /// = 1 and Season1Daily_LevelComp = 2. The targets value is the number of Target kills that
    /// completes the mission.
    /// </summary>
    static Favela Mission(string series = "Daily", int level = 1, int comp = 2, int targets = 1, float time = 120, int grenades = 0)
    {
        PlayerPrefs.SetString("GPSeason", "Season1");
        PlayerPrefs.SetString("GPSeries", series);
        PlayerPrefs.SetInt("Season1" + series + "_Level", level);
        PlayerPrefs.SetInt("Season1" + series + "_LevelComp", comp);
        PlayerPrefs.SetString("GPTarget", "Heli");
        PlayerPrefs.SetInt("GPHeli", targets);
        PlayerPrefs.SetFloat("GPTime", time);
        PlayerPrefs.SetInt("Grenades", grenades);
        Load("Favela_Scene");
        return Scenes.Level;
    }

    /// <summary>
    /// Runs frames until MainMenu is loaded, with a limit of 30.
    /// </summary>
    static void UntilMenu() { Program.RunUntil(() => Application.loadedLevelName == "MainMenu", 30); }

    static void Win(Favela l)
    {
        l.game.LevelCompleted();
        UntilMenu();
    }

    /// <summary>
    /// The timer text stays empty until a gun is chosen. After that, 5 s less 0.5 s shows as
    /// 00:0:04. Running out of time at level 2 gives the second failure message, and the Done daily
    /// flag is expected back at NotDone.
    /// </summary>
    [Fact]
    public void TimerStartsOnGunSelectionAndTimeUpEndsInGameOver()
    {
        GameConstants.setDailyMission("Done");
        Favela l = Mission(level: 2, comp: 3, time: 5);
        Run(1);
        Assert.Equal("", l.game.GameTimerTxt.text);
        l.gunSelection.GunButtonClicked();
        Run(0.5f);
        Assert.Equal("00:0:04", l.game.GameTimerTxt.text);
        UntilMenu();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("Game Over", l.game.LevelStatusText.text);
        Assert.Equal(l.game.MissionFailedMsg[1], l.game.LevelStatusMsg.text);
        Assert.Equal("NotDone", GameConstants.getDailyMission());
    }

    /// <summary>
    /// After one mission ends with the player's death, the next mission's timer must still count:
    /// 120 s less 1 s gives 00:1:59.
    /// </summary>
    [Fact]
    public void NextMissionTimerRunsAfterAGameOver()
    {
        Favela l = Mission();
        l.game.PlayerDead();
        Run(0.1f);
        l = Mission();
        l.gunSelection.GunButtonClicked();
        Run(1);
        Assert.Equal("00:1:59", l.game.GameTimerTxt.text);
    }

    /// <summary>
    /// A GPTime of 0 falls back to 90 s, so 1 s later the timer shows 00:1:29. Death gives the
    /// first failure message, while running out of time gives the second.
    /// </summary>
    [Fact]
    public void UnsetTimeGivesNinetySecondsAndTheFirstMessage()
    {
        Favela l = Mission(level: 2, comp: 3, time: 0);
        l.gunSelection.GunButtonClicked();
        Run(1);
        Assert.Equal("00:1:29", l.game.GameTimerTxt.text);
        l.game.PlayerDead();
        UntilMenu();
        Assert.Equal(l.game.MissionFailedMsg[0], l.game.LevelStatusMsg.text);
    }

    /// <summary>
    /// Winning Daily level 1 with comp 2 raises comp to 3, sets Level_Completed and marks the daily
    /// mission Done. Level2_Completed is written only by level 2: the Support win also adds one
    /// contract and raises comp from 3 to 4.
    /// </summary>
    [Fact]
    public void MissionCompleteSetsFlagsAndSeriesProgress()
    {
        Favela l = Mission();
        Win(l);
        Assert.Equal("Mission Complete", l.game.LevelStatusText.text);
        Assert.Equal(l.game.MissionCompleteMsg[0], l.game.LevelStatusMsg.text);
        Assert.Equal("true", PlayerPrefs.GetString("Level_Completed"));
        Assert.False(PlayerPrefs.HasKey("Level2_Completed"));
        Assert.Equal(3, PlayerPrefs.GetInt("Season1Daily_LevelComp"));
        Assert.Equal("Done", GameConstants.getDailyMission());

        Win(Mission("Support", 2, 3));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("true", PlayerPrefs.GetString("Level2_Completed"));
        Assert.Equal(1, GameConstants.getGameContracts());
        Assert.Equal(4, PlayerPrefs.GetInt("Season1Support_LevelComp"));
    }

    /// <summary>
    /// Level 1 with comp 3 is not the newest level, so comp stays 3. Daily level 5 with comp 6 sets
    /// comp back to 2.
    /// </summary>
    [Fact]
    public void LevelCompAdvancesOnlyOnTheNewestLevelAndDailyFiveWrapsToTwo()
    {
        Win(Mission(level: 1, comp: 3));
        Assert.Equal(3, PlayerPrefs.GetInt("Season1Daily_LevelComp"));
        Win(Mission(level: 5, comp: 6));
        Assert.Equal(2, PlayerPrefs.GetInt("Season1Daily_LevelComp"));
    }

    /// <summary>
    /// Each kill counts in both the daily and game totals for its type, five in all. With two
    /// targets, one Target kill leaves 1 enemy. The second sets GameStatus to GameUp and ends in a
    /// completed mission.
    /// </summary>
    [Fact]
    public void KillsCountByTypeAndTheLastTargetWins()
    {
        Favela l = Mission(targets: 2);
        foreach (string t in new[] { "Chief", "Soldier", "Ranger", "Ranger", "Target" })
            l.inGame.PlayerKill(t, null);
        Assert.Equal(5, GameConstants.getDailyEnemy());
        Assert.Equal(5, GameConstants.getGameEnemy());
        Assert.Equal(1, GameConstants.getDailyChiefs());
        Assert.Equal(1, GameConstants.getGameChiefs());
        Assert.Equal(1, GameConstants.getDailySoldiers());
        Assert.Equal(1, GameConstants.getGameSoldiers());
        Assert.Equal(2, GameConstants.getDailyRangers());
        Assert.Equal(2, GameConstants.getGameRangers());
        Assert.Equal("1 Enemies left", l.game.progressTxt.text);
        Assert.False(PlayerPrefs.HasKey("Level_Completed"));
        l.inGame.PlayerKill("Target", null);
        Assert.Equal("0 Enemies left", l.game.progressTxt.text);
        Assert.Equal("GameUp", PlayerPrefs.GetString("GameStatus"));
        UntilMenu();
        Assert.Equal("Mission Complete", l.game.LevelStatusText.text);
    }

    /// <summary>
    /// The helicopter starts moving between 2.5 s and 3.5 s of run time. Damage of 60 leaves it
    /// alive. 40 more brings the total to 100 and stops it, and removal plus the wreck follow a
    /// frame later. Assert.True(l.heli) uses UnityEngine.Object's bool conversion, which is false
    /// once the object is destroyed.
    /// </summary>
    [Fact]
    public void HelicopterMovesAfterItsDelayAndShotDownLeavesItsWreck()
    {
        Favela l = Mission();
        Run(2.5f);
        Assert.False(l.heliPath.moving);
        Run(1);
        Assert.True(l.heliPath.moving);
        l.heli.ApplyDamage(60);
        Run(0.1f);
        Assert.True(l.heli);
        Assert.Null(GameObject.Find("HeliWreck(Clone)"));
        l.heli.ApplyDamage(40);
        l.heli.ApplyDamage(40); // a second hit before it is removed counts nothing more
        Assert.False(l.heliPath.moving);
        Run(0.1f);
        Assert.False(l.heli);
        Assert.NotNull(GameObject.Find("HeliWreck(Clone)"));
        Assert.Equal("0 Enemies left", l.game.progressTxt.text);
        Assert.Equal("GameUp", PlayerPrefs.GetString("GameStatus"));
    }

    [Fact]
    public void HelicopterNotDestroyedFailsTheMission()
    {
        Favela l = Mission();
        l.heli.GameOverIsVahicleNotDestroyed();
        UntilMenu();
        Assert.Equal("Game Over", l.game.LevelStatusText.text);
    }

    /// <summary>
    /// Uses the level built by the constructor. Damage of 30 leaves a 0.7 fill, so the bar shows
    /// health out of 100. The blood flash is near full by about 1.8 s and faded 0.7 s later. A
    /// further 70 empties the bar and ends in Game Over.
    /// </summary>
    [Fact]
    public void DamageFillsHealthBarFlashesBloodAndDeathIsGameOver()
    {
        Favela l = Scenes.Level;
        CanvasRenderer blood = l.damage.bloodEffect.canvasRenderer;
        Run(0.5f);
        Assert.True(blood.GetAlpha() < 0.1f);
        l.damage.Damage(30);
        Assert.Equal(0.7f, l.damage.HealthBar.fillAmount, 3);
        Run(1.8f);
        Assert.True(blood.GetAlpha() > 0.9f);
        Run(0.7f);
        Assert.True(blood.GetAlpha() < 0.1f);
        l.damage.Damage(70);
        Assert.Equal(0f, l.damage.HealthBar.fillAmount);
        UntilMenu();
        Assert.Equal("Game Over", l.game.LevelStatusText.text);
    }

    /// <summary>
    /// While paused, the timer text stays the same for 2 s. Resuming clears Pause, and the timer
    /// moves again.
    /// </summary>
    [Fact]
    public void PauseHoldsTheTimerAndResumeRunsItAgain()
    {
        Favela l = Mission();
        l.gunSelection.GunButtonClicked();
        Run(1);
        l.game.Hud("pause");
        Run(0.1f);
        string held = l.game.GameTimerTxt.text;
        Run(2);
        Assert.Equal(held, l.game.GameTimerTxt.text);
        Assert.NotNull(l.Pause);
        l.Pause.ClickButton("resume");
        Run(2);
        Assert.Null(l.Pause);
        Assert.NotEqual(held, l.game.GameTimerTxt.text);
    }

    /// <summary>
    /// The slider value is stored under sens and applied to sensitivityX of the reloaded level.
    /// Replay and main both show the Loading... object before the scene changes, and main leaves
    /// timeScale at 1.
    /// </summary>
    [Fact]
    public void PauseMenuSensitivityReplayAndMain()
    {
        Favela l = Scenes.Level;
        l.game.Hud("pause");
        l.Pause.slider.value = 0.8f;
        l.Pause.SetSliderValue();
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("sens"));
        l.Pause.ClickButton("replay");
        Assert.NotNull(GameObject.Find("Loading..."));
        Run(0.2f);
        Assert.NotSame(l, Scenes.Level);
        Assert.Equal("Favela_Scene", Application.loadedLevelName);
        Assert.Equal(0.8f, Scenes.Level.look.sensitivityX);
        Scenes.Level.game.Hud("pause");
        Scenes.Level.Pause.ClickButton("main");
        Assert.NotNull(GameObject.Find("Loading..."));
        Run(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// Replay and main each add at least the time played to Timer. Main also sets GameStatus to
    /// NONE.
    /// </summary>
    [Fact]
    public void PauseButtonsReplayAndMainGoThroughLoadingAndAddPlayTime()
    {
        Favela l = Scenes.Level;
        Run(1);
        l.game.pauseButtonsAction("replay");
        Assert.NotNull(GameObject.Find("Loading..."));
        float timer = PlayerPrefs.GetFloat("Timer");
        Assert.True(timer >= 1);
        Run(0.1f);
        Assert.NotSame(l, Scenes.Level);
        Run(1);
        Scenes.Level.game.pauseButtonsAction("main");
        Assert.True(PlayerPrefs.GetFloat("Timer") >= timer + 1);
        Assert.Equal("NONE", PlayerPrefs.GetString("GameStatus"));
        Run(0.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    /// <summary>
    /// With no grenades the grenade button is hidden. The hit text is at full alpha after 0.3 s and
    /// gone by 2.5 s. Scores add to 150 and bonuses add 20 + 5 = 25 under LevelBonus, which loading
    /// a new mission resets to 0.
    /// </summary>
    [Fact]
    public void HitsScoreBonusAndGrenadeButton()
    {
        Favela l = Scenes.Level;
        Assert.False(l.game.GrenateButton.activeSelf);
        l.game.getHitPoint("Chief");
        Assert.Equal("Chief Shot", l.game.hitText.text);
        Run(0.3f);
        Assert.Equal(1f, l.game.hitText.canvasRenderer.GetAlpha(), 2);
        Run(2.2f);
        Assert.Equal(0f, l.game.hitText.canvasRenderer.GetAlpha(), 2);
        l.game.addScoreBonus(100, 20);
        l.game.addScoreBonus(50, 5);
        Assert.Equal("150", l.game.scoreTxt.text);
        Assert.Equal(25, PlayerPrefs.GetInt("LevelBonus"));
        l = Mission(grenades: 2);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelBonus"));
        Assert.True(l.game.GrenateButton.activeSelf);
        Assert.Equal("2", l.game.GrenateText.text);
    }
}
