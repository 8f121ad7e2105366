/*
 * Drives the MainMenu scene through xUnit facts. Each fact seeds PlayerPrefs and GameConstants
 * counters and reloads the scene so the menu screens read those values, then checks the titles,
 * statuses, button labels and fill bars the screens draw. Each fact relies on the fresh engine
 * that the SceneTest base builds for it. Within a fact, a stored value only shows once Reload or a
 * direct redraw call such as UpdateRecords or DrawingTasks has run. Claims are checked through
 * M.LastPopUp, which holds the popup each button press opens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : SceneTest
{
    public MainMenuTests() : base("MainMenu") { }

    /// <summary>
    /// The getter calls Scenes.Menu on every access, so after a Reload it returns the menu of the
    /// newly loaded scene.
    /// </summary>
    static MainMenu M { get { return Scenes.Menu; } }
    /// <summary>
    /// Reads the label from the first Text component found under the button.
    /// </summary>
    static string Btn(Button b) { return b.GetComponentInChildren<Text>().text; }
    /// <summary>
    /// Loading the scene again makes the menu read PlayerPrefs anew, and 0.1 s more is run before
    /// any assertion.
    /// </summary>
    static void Reload() { Load("MainMenu"); Run(0.1f); }
    /// <summary>
    /// Gives the string of DateTime.ToBinary for local time that many days back, the form stored
    /// under NowDate. For example, Stamp(2) is two days ago and Stamp(0.5) is twelve hours ago.
    /// </summary>
    static string Stamp(double daysAgo) { return DateTime.Now.AddDays(-daysAgo).ToBinary().ToString(); }

    /// <summary>
    /// With no stored Day the screen shows day 1. After storing "day_3" under Day and reloading,
    /// the titles switch to that day's tasks, with one card per task.
    /// </summary>
    [Fact]
    public void DailyScreenShowsStoredDayWithOneCardPerTask()
    {
        Assert.Equal("Day 1", M.dailyTasks.day.text);
        Assert.Equal(new[] { "Play 5 minutes", "Kill 3 chiefs" }, M.TaskCards.Select(c => c.TaskTitle.text));
        Assert.Equal(new[] { "Cash 100", "Cash 150" }, M.TaskCards.Select(c => c.rewardText.text));
        PlayerPrefs.SetString("Day", "day_3");
        Reload();
        Assert.Equal("Day 3", M.dailyTasks.day.text);
        Assert.Equal(new[] { "Play 7 minutes", "Kill 4 chiefs" }, M.TaskCards.Select(c => c.TaskTitle.text));
    }

    /// <summary>
    /// The stored date is two days back but DailyTaskAll is unset, so the first reload must keep
    /// day 3 and the chief count of 2. The same gap moves to day 4 only after DailyTaskAll is Done,
    /// and it then sets the counters to 0 and the flags to NotDone.
    /// </summary>
    [Fact]
    public void DayMovesOnAndZeroesCountersOnlyAfterEveryTaskClaimed()
    {
        PlayerPrefs.SetString("Day", "day_3");
        PlayerPrefs.SetString("NowDate", Stamp(2));
        GameConstants.setDailyChiefs(2);
        Reload();
        Assert.Equal("Day 3", M.dailyTasks.day.text);
        Assert.Equal(2, GameConstants.getDailyChiefs());

        PlayerPrefs.SetString("NowDate", Stamp(2));
        PlayerPrefs.SetString("DailyTaskAll", "Done");
        GameConstants.setDailyEnemy(5);
        GameConstants.setDailyMission("Done");
        Reload();
        Assert.Equal("Day 4", M.dailyTasks.day.text);
        // Day 4's chief target is 5, one more than the 4 asserted for day 3.
        Assert.Equal("Kill 5 chiefs", M.TaskCards[1].TaskTitle.text);
        Assert.Equal(0, GameConstants.getDailyChiefs());
        Assert.Equal(0, GameConstants.getDailyEnemy());
        Assert.Equal("NotDone", PlayerPrefs.GetString("DailyTaskAll"));
        Assert.Equal("NotDone", GameConstants.getDailyMission());

        // less than a full day later the finished day stays
        PlayerPrefs.SetString("DailyTaskAll", "Done");
        PlayerPrefs.SetString("NowDate", Stamp(0.5));
        Reload();
        Assert.Equal("Day 4", M.dailyTasks.day.text);

        // after day 7 the week starts again, and the cards are day 1's as the title says
        PlayerPrefs.SetString("Day", "day_7");
        PlayerPrefs.SetString("NowDate", Stamp(2));
        Reload();
        Assert.Equal("Day 1", M.dailyTasks.day.text);
        Assert.Equal(new[] { "Play 5 minutes", "Kill 3 chiefs" }, M.TaskCards.Select(c => c.TaskTitle.text));
    }

    /// <summary>
    /// Timer holds 240 s already played. With day 1's 5-minute task that leaves 300 − 240 = 60 s,
    /// which shows as 0:59 once a fraction of a second has run. After 61 more seconds the card
    /// shows 0:00 and a full bar, and stores Done under timer_Taskday_1.
    /// </summary>
    [Fact]
    public void TimerTaskCountsDownTheMinutesLessTimerThenOffersClaim()
    {
        PlayerPrefs.SetFloat("Timer", 240);
        Reload();
        DailyTaskComponent task = M.TaskCards[0];
        Assert.Equal("0:59", task.taskStatus.text);
        Assert.Equal("In Progress", Btn(task.btn));
        Run(61);
        Assert.Equal("0:00", task.taskStatus.text);
        Assert.Equal("Claim", Btn(task.btn));
        Assert.Equal(1f, task.bar.fillAmount);
        Assert.Equal("Done", PlayerPrefs.GetString("timer_Taskday_1"));
    }

    /// <summary>
    /// The kill card compares the daily chief count from GameConstants with day 1's target of 3 and
    /// stores NotDone or Done under kill_target_Taskday_1.
    /// </summary>
    [Fact]
    public void KillTaskShowsDailyChiefKillsAndIsDoneAtTarget()
    {
        GameConstants.setDailyChiefs(2);
        Reload();
        DailyTaskComponent task = M.TaskCards[1];
        Assert.Equal("2/3", task.taskStatus.text);
        Assert.Equal("In Progress", Btn(task.btn));
        Assert.Equal("NotDone", PlayerPrefs.GetString("kill_target_Taskday_1"));
        // The assertion below expects 2 + 1 = 3, so setDailyChiefs adds to the stored count.
        // UpdateRecords redraws the card without a reload.
        GameConstants.setDailyChiefs(1);
        task.UpdateRecords();
        Assert.Equal("3/3", task.taskStatus.text);
        Assert.Equal("Claim", Btn(task.btn));
        Assert.Equal("Done", PlayerPrefs.GetString("kill_target_Taskday_1"));
    }

    /// <summary>
    /// Day 2 starts with 360 s of Timer and 3 chiefs, so the timer task can be claimed and the kill
    /// task is still short of its target.
    /// </summary>
    [Fact]
    public void ClaimingDailyTasksPaysOnceAndTheLastClaimFinishesTheDay()
    {
        PlayerPrefs.SetString("Day", "day_2");
        PlayerPrefs.SetFloat("Timer", 360);
        GameConstants.setDailyChiefs(3);
        Reload();
        DailyTaskComponent timer = M.TaskCards[0], kill = M.TaskCards[1];

        // Claiming an unfinished task pays nothing. Closing the popup and running a frame clears
        // LastPopUp.
        kill.ActionBtn();
        Assert.Equal("Task is in progress!", M.LastPopUp.titleText.text);
        Assert.Equal(0, GameConstants.getTotalCash());
        M.LastPopUp.ButtonClicked();
        Run(0.1f);
        Assert.Null(M.LastPopUp);

        // The timer claim pays 5 gold. DailyTaskAll stays unset because the kill task is still
        // open.
        timer.ActionBtn();
        Assert.Equal("Task Completed!", M.LastPopUp.titleText.text);
        Assert.Equal("Congrats! You got 5 Gold Reward!", M.LastPopUp.messageText.text);
        Assert.Equal(5, GameConstants.getTotalGold());
        Assert.Equal("Claimed!", Btn(timer.btn));
        Assert.NotEqual("Done", PlayerPrefs.GetString("DailyTaskAll"));
        // A second claim of the same task reports Already Claimed and the gold stays at 5.
        timer.ActionBtn();
        Assert.Equal("Already Claimed", M.LastPopUp.titleText.text);
        Assert.Equal(5, GameConstants.getTotalGold());

        // One more chief (3 + 1 = 4) finishes the kill task. Its claim pays 200 cash and, as the
        // last open task, stores Done under DailyTaskAll.
        GameConstants.setDailyChiefs(1);
        kill.UpdateRecords();
        kill.ActionBtn();
        Assert.Equal("Congrats! You got 200 Cash Reward!", M.LastPopUp.messageText.text);
        Assert.Equal(200, GameConstants.getTotalCash());
        Assert.Equal("Done", PlayerPrefs.GetString("DailyTaskAll"));
        // Once the day is finished, further claims only show the come-back-tomorrow message and
        // pay nothing.
        kill.ActionBtn();
        Assert.Contains("Come back tomorrow", M.LastPopUp.messageText.text);
        Assert.Equal(200, GameConstants.getTotalCash());
    }

    /// <summary>
    /// The status shows progress over target, capped at the target: 25 ranger kills show as 20/20
    /// with Claim!. The bar fill is progress divided by target, so 7 of 20 chiefs gives 0.35.
    /// </summary>
    [Fact]
    public void AchievementsScreenShowsEachProgress()
    {
        PlayerPrefs.SetInt("curr_lvl", 3);
        PlayerPrefs.SetInt("total_cash", 1200);
        PlayerPrefs.SetInt("total_gold", 40);
        PlayerPrefs.SetInt("Game_Chiefs_kills", 7);
        PlayerPrefs.SetInt("Game_Rangers_kills", 25);
        Reload();
        GameAchievementComponents[] cards = M.AchievementCards;
        Assert.Equal(new[] { "Reach level 5", "Kill 20 chiefs", "Kill 20 rangers", "Earn 5000 cash", "Earn 100 gold" }, cards.Select(c => c.TaskTitle.text));
        Assert.Equal(new[] { "3/5", "7/20", "20/20", "1200/5000", "40/100" }, cards.Select(c => c.taskStatus.text));
        Assert.Equal(new[] { "In Progress", "In Progress", "Claim!", "In Progress", "In Progress" }, cards.Select(c => Btn(c.btn)));
        Assert.Equal(0.35f, cards[1].bar.fillAmount, 3);
        Assert.Equal("Gold 10", cards[0].rewardText.text);

        // reopening the screen redraws the cards with the new progress, once
        PlayerPrefs.SetInt("Game_Chiefs_kills", 8);
        // Turning the achievements object off and on redraws the cards. The count stays at 5, so
        // the redraw does not add duplicate cards.
        M.achievements.gameObject.SetActive(false);
        M.achievements.gameObject.SetActive(true);
        Run(0.1f);
        Assert.Equal(5, M.AchievementCards.Length);
        Assert.Equal("8/20", M.AchievementCards[1].taskStatus.text);
    }

    /// <summary>
    /// Level 5 meets the first target and 20 rangers meet the third. The chief card stays in
    /// progress.
    /// </summary>
    [Fact]
    public void ClaimingAnAchievementPaysOnceThenAlreadyUnlocked()
    {
        PlayerPrefs.SetInt("curr_lvl", 5);
        PlayerPrefs.SetInt("Game_Rangers_kills", 20);
        Reload();
        GameAchievementComponents[] cards = M.AchievementCards;

        cards[1].ActionBtn();
        Assert.Equal("In progress", M.LastPopUp.titleText.text);
        cards[0].ActionBtn();
        Assert.Equal("Achievement Unlocked!", M.LastPopUp.titleText.text);
        Assert.Equal(10, GameConstants.getTotalGold());
        cards[2].ActionBtn();
        Assert.Equal("Congrats! You got 500 Cash Reward!", M.LastPopUp.messageText.text);
        Assert.Equal(500, GameConstants.getTotalCash());
        cards[2].ActionBtn();
        Assert.Equal("Already Unlocked", M.LastPopUp.titleText.text);
        Assert.Equal(500, GameConstants.getTotalCash());

        // The claim survives a reload: the card shows Claimed, and pressing it again pays nothing.
        Reload();
        Assert.Equal("Claimed", Btn(M.AchievementCards[2].btn));
        M.AchievementCards[2].ActionBtn();
        Assert.Equal(500, GameConstants.getTotalCash());

        // two chief achievements with different targets keep their own claims
        PlayerPrefs.SetInt("Game_Chiefs_kills", 7);
        // Slot 2 is changed to a 5-chief target and redrawn. With 7 kills it pays another 500 (500
        // → 1000). The 20-chief card still reads 7/20, so claims are kept per card and not per
        // task type.
        M.achievements.task_type[2] = "kill_chiefs";
        M.achievements.task_target[2] = 5;
        M.achievements.DrawingTasks();
        Run(0.1f);
        cards = M.AchievementCards;
        cards[2].ActionBtn();
        Assert.Equal(1000, GameConstants.getTotalCash());
        cards[1].UpdateRecords();
        Assert.Equal("7/20", cards[1].taskStatus.text);
    }

    /// <summary>
    /// The values fit levelNo = curr_lvl + 1 and xpNeeded = 100 × levelNo. An unset curr_lvl gives
    /// 1 and 100, and 4 gives 5 and 500.
    /// </summary>
    [Fact]
    public void PlayerLevelReadsXpNeededAndLevelForCurrLvl()
    {
        Assert.Equal(100, M.levels.xpNeeded);
        Assert.Equal(1, M.levels.levelNo);
        PlayerPrefs.SetInt("curr_lvl", 4);
        Reload();
        Assert.Equal(500, M.levels.xpNeeded);
        Assert.Equal(5, M.levels.levelNo);
    }

    [Fact]
    public void AdsPanelButtonsReachAdsManagerAndRewardedVideoPays()
    {
        AdsTestManager ads = M.adsTest;
        bool? paid = null;
        M.ads.OnItemPurchased += (result, id) => paid = result;
        // Console output is sent to a StringWriter while the buttons run. The finally block puts
        // the old writer back even if a call throws.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            ads.ShowBanner(); ads.ShowAdmobInterstitial(); ads.ShowAdmobRewardBasedVideo(); ads.EveryLoadingScreen();
            ads.GamePausePanel(); ads.GameFailPanel(); ads.GameCompletePanel(); ads.MoreGameExitPanel(); ads.ExitGamePanel();
            ads.ReplayButton(); ads.HomeButton(); ads.SettingsGamePanel(); ads.PurchaseProduct("remove_ads");
            ads.ShowRateUsPopUp(); ads.ShowRemoveAdsPopUp(); ads.ShowRateUsDialog(); ads.ShowRemoveAdsDialog();
        }
        finally { Console.SetOut(console); }
        string output = log.ToString();
        // Each button must log its own phrase, and the remove_ads purchase must log both lines
        // listed here.
        foreach (string s in new[] { "banner", "interstitial", "rewarded video", "loading screen", "game pause", "game fail",
            "game complete", "more games", "exit screen", "replay button", "home button", "settings screen",
            "remove_ads not paid", "Purchaed remove_ads" })
            Assert.Contains(s, output);
        // Splitting on a phrase gives one piece more than it occurs. The pop-up call and the
        // dialog call are together expected to log each phrase twice.
        Assert.Equal(2, output.Split("rate us pop-up").Length - 1);
        Assert.Equal(2, output.Split("remove ads pop-up").Length - 1);
        // The OnItemPurchased handler gets false for remove_ads, and the rewarded video adds 100
        // cash.
        Assert.False(paid);
        Assert.Equal(100, GameConstants.getTotalCash());
    }

    [Fact]
    public void DataPathButtonsSayWhetherTasksXmlIsThereAndClearEmpties()
    {
        // persistentDataPath points to a new temp folder, so the file checks see only what this
        // fact writes. The finally block restores the path and deletes the folder.
        string saved = Application.persistentDataPath;
        string dir = Path.Combine(Path.GetTempPath(), "mm_" + Guid.NewGuid().ToString("N"));
        Application.persistentDataPath = dir;
        try
        {
            DataPathTest paths = M.dataPath;
            paths.TestPathButton_4();
            // Before the file exists, button 4 reports the full path followed by File Not Existed.
            Assert.Equal(dir + "/StreamingAssets/Tasks.xml\nFile Not Existed at :\n", paths.CallBack.text);
            Directory.CreateDirectory(Path.Combine(dir, "StreamingAssets"));
            File.WriteAllText(Path.Combine(dir, "StreamingAssets", "Tasks.xml"), "<root/>");
            // The other four buttons check other locations, so they still report the file missing
            // after it is written under the new path.
            foreach (Action button in new Action[] { paths.TestPathButton_1, paths.TestPathButton_2, paths.TestPathButton_3, paths.TestPathButton_5 })
            {
                button();
                Assert.Contains("File Not Existed", paths.CallBack.text);
            }
            paths.TestPathButton_4();
            // Once the file exists, button 4 shows its content after Path Existed.
            Assert.Equal("Path Existed.\n<root/>", paths.CallBack.text);
            paths.Clear();
            Assert.Equal("", paths.CallBack.text);
        }
        finally
        {
            Application.persistentDataPath = saved;
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }
}
