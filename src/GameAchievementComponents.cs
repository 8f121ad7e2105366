/*
 * Shows one achievement row. It picks a progress counter from GameConstants according to
 * kill_type, fills the bar and the "current/target" text, and lets the player claim a cash or gold
 * reward. Progress state lives in a PlayerPrefs string keyed by the GameObject's name. These
 * methods move it from "NotDone" to "Done" when the counter reaches the target, and from "Done" to
 * "Claimed" when ActionBtn pays out. setReward stores the reward and refreshes the row, while
 * Start and UpdateRecords run the same refresh dispatch and also clear isKilled.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameAchievementComponents : MonoBehaviour
{
    public Text rewardText;
    public Text taskStatus;
    public Image bar;
    public Button btn;
    public Text TaskTitle;
    GamePlayController GC;
    public Sprite icooGold;
    public Sprite iconCash;
    public Image RewardIcon;
    public AudioClip clicked;
    public AudioClip Completed;
    public AudioClip Collected;

    public string kill_type;
    public int totalKill;
    public int totalLevel;
    public int totalCash;
    public int totalGold;

    /// <summary>
    /// Keeps the kill branches from running their completion block, and its sound, a second time
    /// when UpdateKillsAch is called again without Start in between, as setReward does; Start
    /// clears it.
    /// </summary>
    bool isKilled = false;

    /// <summary>
    /// ActionBtn reads this to decide which currency to pay; only "cash" and "gold" lead to a
    /// payout.
    /// </summary>
    public string TypeOfReward;
    public int RewardValue = 0;

    private void OnEnable()
    {
        // Resets the label on each enable; the refresh methods replace it with "Claim!" or
        // "Claimed" when the stored state calls for that.
        btn.GetComponentInChildren<Text>().text = "In Progress";
        btn.interactable = true;

        GC = FindObjectOfType<GamePlayController>();
    }

    public void UpdateRecords()
    {
        // Calls the Unity Start message directly to rerun the refresh, which also resets isKilled.
        Start();
    }

    // Start is called before the first frame update
    void Start()
    {
        isKilled = false;
        // Any kill_type value not matched below leaves the row's text, bar and button unchanged.
        if (kill_type.Equals("ach_cash"))
        {
            updateCashAch();
        }
        else if (kill_type.Equals("ach_gold"))
        {
            updateGoldAch();
        }
        else if (kill_type.Equals("ach_level"))
        {
            updateLevelAch();
        }
        else if (kill_type.Equals("chief") || kill_type.Equals("enemy") || kill_type.Equals("soldier") || kill_type.Equals("ranger"))
        {
            UpdateKillsAch();
        }



    }

    void Sound(AudioClip aud)
    {
        // A missing "Sounds" key reads as an empty string, so sound stays off unless the value is
        // exactly "True"; an AudioSource must be on this object.
        if (PlayerPrefs.GetString("Sounds").Equals("True"))
        {
            
            this.GetComponent<AudioSource>().PlayOneShot(aud);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateKillsAch()
    {
        // A claimed row shows target/target with a full bar and returns before any counter is
        // read, so no sound plays.
        if (PlayerPrefs.GetString(this.gameObject.name).Equals("Claimed"))
        {
            taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
            btn.GetComponentInChildren<Text>().text = "Claimed";
            bar.fillAmount = 1;
            return;
        }

        if (kill_type.Equals("chief"))
        {
            // Multiplying by 1.0f makes the division floating point: 3 chiefs against a target of
            // 10 give 0.3, where integer division would give 0.
            bar.fillAmount = GameConstants.getGameChiefs() * 1.0f / totalKill;
            taskStatus.text = GameConstants.getGameChiefs().ToString() + "/" + totalKill.ToString();

            if (GameConstants.getGameChiefs() >= totalKill && !isKilled)
            {
                // The stored state advances to "Done" only from "NotDone", so a row that is
                // already "Done" keeps that value and any other value is left unchanged.
                if (PlayerPrefs.GetString(this.gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(this.gameObject.name, "Done");
                }
                Sound(Completed);
                // Shows the target instead of the raw counter, so 12 kills against a target of 10
                // display as "10/10".
                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                btn.GetComponentInChildren<Text>().text = "Claim!";
                bar.fillAmount = 1;
                isKilled = true;
            }
        }
        else if (kill_type.Equals("ranger"))
        {
            // Same flow as the chief branch, reading the ranger counter.
            bar.fillAmount = GameConstants.getGameRangers() * 1.0f / totalKill;
            taskStatus.text = GameConstants.getGameRangers().ToString() + "/" + totalKill.ToString();

            if (GameConstants.getGameRangers() >= totalKill && !isKilled)
            {
                if (PlayerPrefs.GetString(this.gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(this.gameObject.name, "Done");
                }
                Sound(Completed);
                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                btn.GetComponentInChildren<Text>().text = "Claim!";
                bar.fillAmount = 1;
                isKilled = true;
            }
        }
        else if (kill_type.Equals("soldier"))
        {
            // Same flow as the chief branch, reading the soldier counter.
            bar.fillAmount = GameConstants.getGameSoldiers() * 1.0f / totalKill;
            taskStatus.text = GameConstants.getGameSoldiers().ToString() + "/" + totalKill.ToString();

            if (GameConstants.getGameSoldiers() >= totalKill && !isKilled)
            {
                if (PlayerPrefs.GetString(this.gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(this.gameObject.name, "Done");
                }
                Sound(Completed);
                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                btn.GetComponentInChildren<Text>().text = "Claim!";
                bar.fillAmount = 1;
                isKilled = true;
            }
        }
        else if (kill_type.Equals("enemy"))
        {
            // Same flow as the chief branch, reading the enemy counter.
            bar.fillAmount = GameConstants.getGameEnemy() * 1.0f / totalKill;
            taskStatus.text = GameConstants.getGameEnemy().ToString() + "/" + totalKill.ToString();

            if (GameConstants.getGameEnemy() >= totalKill && !isKilled)
            {
                if (PlayerPrefs.GetString(this.gameObject.name).Equals("NotDone"))
                {
                    PlayerPrefs.SetString(this.gameObject.name, "Done");
                }
                Sound(Completed);
                taskStatus.text = totalKill.ToString() + "/" + totalKill.ToString();
                btn.GetComponentInChildren<Text>().text = "Claim!";
                bar.fillAmount = 1;
                isKilled = true;
            }
        }


    }

    /// <summary>
    /// Unlike the kill branches, this method has no isKilled guard, so the completed sound plays on
    /// every call while the level target is met and the row is unclaimed.
    /// </summary>
    public void updateLevelAch()
    {

        if (PlayerPrefs.GetString(this.gameObject.name).Equals("Claimed"))
        {
            taskStatus.text = totalLevel.ToString() + "/" + totalLevel.ToString();
            btn.GetComponentInChildren<Text>().text = "Claimed";
            bar.fillAmount = 1;
            return;
        }
        // With level 4 against a target of 20, the bar is filled to 0.2.
        bar.fillAmount = GameConstants.getPlayerLevel() * 1.0f / totalLevel;
        taskStatus.text = GameConstants.getPlayerLevel().ToString() + "/" + totalLevel.ToString();
        if (GameConstants.getPlayerLevel() >= totalLevel)
        {
            if (PlayerPrefs.GetString(this.gameObject.name).Equals("NotDone"))
            {
                PlayerPrefs.SetString(this.gameObject.name, "Done");
            }
            Sound(Completed);
            taskStatus.text = totalLevel.ToString() + "/" + totalLevel.ToString();
            btn.GetComponentInChildren<Text>().text = "Claim!";
            bar.fillAmount = 1;
        }
                  
        // Writes the stored state to the Unity console on every refresh.
        print(PlayerPrefs.GetString(this.gameObject.name) + " Levels");
    }

    public void updateCashAch()
    {
        if (PlayerPrefs.GetString(this.gameObject.name).Equals("Claimed"))
        {
            taskStatus.text = totalCash.ToString() + "/" + totalCash.ToString();
            btn.GetComponentInChildren<Text>().text = "Claimed";
            bar.fillAmount = 1;
            return;
        }
        // Reads the "total_cash" preference; for example, 250 against a 1000 target fills the bar
        // to 0.25 and shows "250/1000".
        bar.fillAmount = GameConstants.getTotalCash() * 1.0f / totalCash;
        taskStatus.text = GameConstants.getTotalCash().ToString() + "/" + totalCash.ToString();
        if (GameConstants.getTotalCash() >= totalCash)
        {
            if (PlayerPrefs.GetString(this.gameObject.name).Equals("NotDone"))
            {
                PlayerPrefs.SetString(this.gameObject.name, "Done");
            }
            Sound(Completed);
            taskStatus.text = totalCash.ToString() + "/" + totalCash.ToString();
            btn.GetComponentInChildren<Text>().text = "Claim!";
            bar.fillAmount = 1;
        }
         
        print(PlayerPrefs.GetString(this.gameObject.name) + " Cash Ach");
    }

    public void updateGoldAch()
    {
        if (PlayerPrefs.GetString(this.gameObject.name).Equals("Claimed"))
        {
            taskStatus.text = totalGold.ToString() + "/" + totalGold.ToString();
            btn.GetComponentInChildren<Text>().text = "Claimed";
            bar.fillAmount = 1;
            return;
        }
        // Same check as the cash method, against the "total_gold" preference and totalGold.
        bar.fillAmount = GameConstants.getTotalGold() * 1.0f / totalGold;
        taskStatus.text = GameConstants.getTotalGold().ToString() + "/" + totalGold.ToString();
        if (GameConstants.getTotalGold() >= totalGold)
        {
            if (PlayerPrefs.GetString(this.gameObject.name).Equals("NotDone"))
            {
                PlayerPrefs.SetString(this.gameObject.name, "Done");
            }
            Sound(Completed);
            taskStatus.text = totalGold.ToString() + "/" + totalGold.ToString();
            btn.GetComponentInChildren<Text>().text = "Claim!";
            bar.fillAmount = 1;
        }
         
        print(PlayerPrefs.GetString(this.gameObject.name) + " Gold Ach");
    }

    /// <summary>
    /// Types other than "cash" and "gold" leave the text and icon as they were, but they are still
    /// stored.
    /// </summary>
    public void setReward(string type, int value)
    {
        
        if (type == "cash")
        {
            rewardText.text = "Cash " + value.ToString();
            RewardIcon.sprite = iconCash;

        }
        else if (type == "gold")
        {
            rewardText.text = "Gold " + value.ToString();
            RewardIcon.sprite = icooGold;
        }

        TypeOfReward = type;
        RewardValue = value;

        // Refreshes the row by kill_type as Start does, but without clearing isKilled, so a kill
        // row already completed in Start does not replay its sound.
        if (kill_type.Equals("ach_cash"))
        {
            updateCashAch();
        }
        else if (kill_type.Equals("ach_gold"))
        {
            updateGoldAch();
        }
        else if (kill_type.Equals("ach_level"))
        {
            updateLevelAch();
        }
        else if (kill_type.Equals("chief") || kill_type.Equals("enemy") || kill_type.Equals("soldier") || kill_type.Equals("ranger"))
        {
            UpdateKillsAch();
        }


    }

    public void setTaskTitle(string title)
    {
        TaskTitle.text = title;
    }

    /// <summary>
    /// Acts on the stored state: "NotDone" and "Claimed" only open an info popup, "Done" pays the
    /// reward and marks the row claimed, and any other value does nothing.
    /// </summary>
    public void ActionBtn()
    {
        if (PlayerPrefs.GetString(this.gameObject.name).Equals("NotDone"))
        {

            MenuController MC = FindObjectOfType<MenuController>();
            // Each branch instantiates the MenuController's popup prefab and parents it under that
            // controller.
            GameObject temp = Instantiate(MC.popup);

            temp.GetComponent<PopUp>().setPopUp("In progress", "Complete it to claim your reward.", "OK", "ok");
            temp.name = "AchievementNotDone";

            // Passing worldPositionStays as false keeps the prefab's local layout relative to the
            // menu rather than its world placement.
            temp.transform.SetParent(MC.gameObject.transform, false);
        }
        else
        if (PlayerPrefs.GetString(this.gameObject.name).Equals("Claimed"))
        {

            MenuController MC = FindObjectOfType<MenuController>();
            GameObject temp = Instantiate(MC.popup);

            temp.GetComponent<PopUp>().setPopUp("Already Unlocked", "You have unlocked this Achievement.", "OK", "ok");
            temp.name = "AchievementClaimedDone";

            temp.transform.SetParent(MC.gameObject.transform, false);
        }
        else if (PlayerPrefs.GetString(this.gameObject.name).Equals("Done"))
        {

            MenuController MC = FindObjectOfType<MenuController>();
            GameObject temp = Instantiate(MC.popup);

            // For any other TypeOfReward, no currency is added and setPopUp is not called on the
            // created popup.
            if (TypeOfReward == "cash")
            {
                MC.UpdateCash(RewardValue);
                string msg = "Congrats! You got " + RewardValue.ToString() + " Cash Reward!";
                temp.GetComponent<PopUp>().setPopUp("Achievement Unlocked!", msg, "CONTINUE", "ok");
            }
            else if (TypeOfReward == "gold")
            {
                MC.UpdateGold(RewardValue);
                string msg = "Congrats! You got " + RewardValue.ToString() + " Gold Reward!";
                temp.GetComponent<PopUp>().setPopUp("Achievement Unlocked!", msg, "CONTINUE", "ok");
            }
            temp.name = "AchievementDone";

            temp.transform.SetParent(MC.gameObject.transform, false);
            // This is written after the payout, so the next press lands in the "Claimed" branch
            // and this method does not pay the reward a second time.
            PlayerPrefs.SetString(this.gameObject.name, "Claimed");

            Sound(Collected);
            // "Claimed!" differs from the "Claimed" label that later refreshes set.
            btn.GetComponentInChildren<Text>().text = "Claimed!";


        }
    }
}
