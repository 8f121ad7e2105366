/*
 * Drives one daily-task row in a menu. It shows either a countdown or a kill count, marks the task
 * finished in PlayerPrefs, and pays out the reward when its button is pressed. Task state is kept
 * in PlayerPrefs under the GameObject's name and moves from "NotDone" to "Done" to "Claimed". A
 * shared "TotalDailyTask" counter is lowered as rewards are claimed. Callers fill the row through
 * setTaskTitle, setReward and either setKillStatus or setTimerStatus. setTimerStatus starts the
 * countdown that Update runs, while UpdateKills and UpdateRecords redraw kill progress from
 * GameConstants.getDailyChiefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskComponent : MonoBehaviour
{
    public Text rewardText;
    public AudioClip clicked, Completed, Collected;

    /// <summary>
    /// Resets the button label and re-enables it each time the row is shown; Update or UpdateKills
    /// replace the label once the stored state is read.
    /// </summary>
    private void OnEnable()
    {
        btn.GetComponentInChildren<Text>().text = "In Progress";
        GC = FindObjectOfType<GamePlayController>();
        btn.interactable = true;
    }
    /// <summary>
    /// Reruns Start, which re-reads the RectTransform and, for kill tasks, recomputes progress
    /// through UpdateKills.
    /// </summary>
    public void UpdateRecords()
    {
        Start();
    }

    public Text taskStatus;
    public Image bar;
    public Button btn;
    public Text TaskTitle;
    public Sprite icooGold, iconCash;
    public Image RewardIcon;
    public string taskType;
    /// <summary>
    /// True only from setTimerStatus until the countdown ends or Update finds a stored "Done" or
    /// "Claimed" state.
    /// </summary>
    bool isTime;
    int totalKill, kills;
    public float timer;
    public float totalTime;

    GamePlayController GC;
    void Start()
    {
        thisTransform = GetComponent<RectTransform>();
        if (taskType.Equals("kill_target"))
        {
            UpdateKills();
        }
    }

    void Sound(AudioClip aud)
    {
        // Sound plays only when the "Sounds" preference is exactly "True", and needs an
        // AudioSource on this same object.
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            GetComponent<AudioSource>().PlayOneShot(aud);
            print("Name Sound of  : " + gameObject.name);
        }
    }
    /// <summary>
    /// Latches once the kill target is reached, so later UpdateKills calls only redraw the finished
    /// UI and do not replay the completion sound.
    /// </summary>
    bool isKilled;
    void Update()
    {

        if (isTime)
        {
            // The stored state is checked before ticking, so a task that is already done or
            // claimed shows as finished right away and stops counting.
            if (PlayerPrefs.GetString(gameObject.name).Equals("Done"))
            {
                OnCompletedUI();
                btn.interactable = true;
                isTime = false;
                return;
            }
            if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
            {
                Text txt = btn.GetComponentInChildren<Text>();
                PlayerPrefs.SetInt("TotalDailyTask", PlayerPrefs.GetInt("TotalDailyTask") - 1);
                taskStatus.text = string.Format("{0:0}:{1:00}", 0, 0);
                bar.fillAmount = 1;
                txt.text = "Claimed";
                isTime = false;
                return;
            }
            timer -= Time.deltaTime;
            // For example, a timer of 125.4 gives minutes 2 and seconds floor(125.4 - 120) = 5,
            // which is shown as "2:05".
            int minutes = Mathf.FloorToInt((timer / 60));
            int seconds = Mathf.FloorToInt(timer - minutes * 60);
            taskStatus.text = string.Format("{0:0}:{1:00}", minutes, seconds);
            // The bar drains from 1 toward 0 as the remaining time shrinks relative to the full
            // duration.
            bar.fillAmount = timer / totalTime;
            if (timer <= 0)
            {
                isTime = false;
                // Only a "NotDone" task is promoted to "Done", so reaching zero with any other
                // stored value just stops the countdown.
                if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(gameObject.name, "Done");
                    btn.GetComponentInChildren<Text>().text = "Claim";
                    Sound(Completed);
                    OnCompletedUI();
                }
            }
        }
    }
    void OnCompletedUI()
    {
        bar.fillAmount = 1;
        if (taskType == "timer")
        {
            btn.GetComponentInChildren<Text>().text = "Claim";
            taskStatus.text = string.Format("{0:0}:{1:00}", 0, 0);
        }
        else if (taskType == "kill_target")
        {
            btn.GetComponentInChildren<Text>().text = "Claim";
            taskStatus.text = totalKill + "/" + totalKill;
        }
    }
    public void UpdateKills()
    {
        if (taskType.Equals("kill_target"))
        {
            if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
            {
                taskStatus.text = totalKill + "/" + totalKill;
                btn.GetComponentInChildren<Text>().text = "Claimed";
                PlayerPrefs.SetInt("TotalDailyTask", PlayerPrefs.GetInt("TotalDailyTask") - 1);
                bar.fillAmount = 1;
                return;
            }
            if (isKilled)
            {
                OnCompletedUI();
                return;
            }
            // Multiplying by 1f forces float division, so 3 chiefs out of 5 gives 0.6 rather than
            // 0.
            bar.fillAmount = (GameConstants.getDailyChiefs() * 1f) / totalKill;
            taskStatus.text = GameConstants.getDailyChiefs() + "/" + totalKill;
            // Reaching the target stores "Done" only if the task was "NotDone", and the sound
            // plays once because isKilled is set afterward.
            if (GameConstants.getDailyChiefs() >= totalKill && !isKilled)
            {
                taskStatus.text = totalKill + "/" + totalKill;
                if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(gameObject.name, "Done");
                }
                Sound(Completed);
                OnCompletedUI();
                isKilled = true;
            }
        }
    }
    public void setTimerStatus(float time)
    {
        // The input is in minutes and is converted to seconds, then the saved "Timer" value is
        // subtracted. For example, 10 gives 600, and with "Timer" at 150 the countdown starts at
        // 450.
        totalTime = time * 60;
        timer = totalTime - PlayerPrefs.GetFloat("Timer", 0);
        print("Game Time : " + PlayerPrefs.GetFloat("Timer") + "  Total Time : " + totalTime);
        isTime = true;
    }
    public void setKillStatus(int totalTarget)
    {
        totalKill = totalTarget;
    }
    public void setReward(string type, int value)
    {
        if (type == "cash")
        {
            rewardText.text = "Cash " + value;
            RewardIcon.sprite = iconCash;
        }
        else if (type == "gold")
        {
            rewardText.text = "Gold " + value;
            RewardIcon.sprite = icooGold;
        }
        // ActionBtn reads these stored values. A type other than "cash" or "gold" leaves the text
        // and icon unchanged and pays nothing on claim.
        rewardType = type;
        rewardValue = value;
    }
    public void setTaskTitle(string title)
    {
        TaskTitle.text = title;
    }
    public string rewardType;
    public int rewardValue;
    public RectTransform thisTransform;

    /// <summary>
    /// Branches on the stored task state. Each popup is instantiated from MenuController.popup and
    /// parented under the MenuController with worldPositionStays false, so it keeps its UI layout.
    /// </summary>
    public void ActionBtn()
    {
        Sound(clicked);
        print(PlayerPrefs.GetInt("TotalDailyTask"));
        if (PlayerPrefs.GetString(gameObject.name).Equals("NotDone"))
        {
            MenuController MC = FindObjectOfType<MenuController>();
            GameObject temp = Instantiate(MC.popup);
            temp.name = "TaskNotDone";
            temp.GetComponent<PopUp>().setPopUp("Task is in progress!", "Complete it to claim your reward.", "OK", "ok");
            temp.transform.SetParent(MC.gameObject.transform, false);


        }
        else if (PlayerPrefs.GetString(gameObject.name).Equals("Claimed"))
        {
            MenuController MC = FindObjectOfType<MenuController>();
            GameObject temp = Instantiate(MC.popup);
            // The wording depends on whether the shared counter has already reached zero.
            if (PlayerPrefs.GetInt("TotalDailyTask") <= 0)
                temp.GetComponent<PopUp>().setPopUp("Already Claimed", "You have claimed this reward \n already Come back tomorrow for more", "OK", "ok");
            else
                temp.GetComponent<PopUp>().setPopUp("Already Claimed", "You have claimed this reward", "OK", "ok");
            temp.name = "TaskClaimedDone";
            temp.transform.SetParent(MC.gameObject.transform, false);
            print("Total daily tasks : _ " + PlayerPrefs.GetString("DailyTaskAll") + " _ " + PlayerPrefs.GetInt("TotalDailyTask"));
        }
        else if (PlayerPrefs.GetString(gameObject.name).Equals("Done"))
        {
            MenuController MC = FindObjectOfType<MenuController>();
            GameObject temp = Instantiate(MC.popup);
            if (rewardType == "cash")
            {
                MC.UpdateCash(rewardValue);
                string txt = "Congrats! You got " + rewardValue + " Cash Reward!";
                temp.GetComponent<PopUp>().setPopUp("Task Completed!", txt, "CONTINUE", "ok");
            }
            else if (rewardType == "gold")
            {
                MC.UpdateGold(rewardValue);
                string txt = "Congrats! You got " + rewardValue + " Gold Reward!";
                temp.GetComponent<PopUp>().setPopUp("Task Completed!", txt, "CONTINUE", "ok");
            }
            temp.name = "TaskDone";
            temp.transform.SetParent(MC.gameObject.transform, false);
            Sound(Collected);
            btn.GetComponentInChildren<Text>().text = "Claimed!";
            // Writing "Claimed" sends a later press into the claimed branch instead of paying
            // again.
            PlayerPrefs.SetString(gameObject.name, "Claimed");
            PlayerPrefs.SetInt("TotalDailyTask", PlayerPrefs.GetInt("TotalDailyTask") - 1);
            // Once the counter reaches zero or below, all daily tasks are flagged done and the
            // counter is clamped back to 0.
            if (PlayerPrefs.GetInt("TotalDailyTask") <= 0)
            {
                PlayerPrefs.SetString("DailyTaskAll", "Done");
                PlayerPrefs.SetInt("TotalDailyTask", 0);
            }
            print("Total daily tasks : _ " + PlayerPrefs.GetString("DailyTaskAll") + " _ " + PlayerPrefs.GetInt("TotalDailyTask"));
        }
    }
}
