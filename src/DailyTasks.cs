using UnityEngine;
using System.IO;
using UnityEngine.UI;
using System.Xml;
using System;

public class DailyTasks : MonoBehaviour {

    public int columnCount = 1;
    int size;

    [Header("	Tasks UI")]
    public Text day;
    [Header("	List Settings")]
    public GameObject itemPrefab;
    [Header("	Tasks Data by XML")]
    public string[] task_type;
    public string[] reward_type;
    public int[] task_target;
    public string[] title;
    public int[] reward_value;


    #region ======================================================== Difference Time ^^

    DateTime OldDate;
    DateTime currentDate;
    TimeSpan Difference;

    void checkDay()
    {
        // NowDate
        if (!PlayerPrefs.HasKey ("NowDate")) {
            PlayerPrefs.SetString ("NowDate", DateTime.Now.ToBinary().ToString());
        }
        currentDate = DateTime.Now; // NOW..
        // The stored value is the DateTime.ToBinary form written as a decimal string, so it must
        // be parsed back with Convert.ToInt64 and FromBinary; any other format here throws.
        DateTime nextDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("NowDate"))); 
        Difference = currentDate.Subtract(nextDate);
        
        // Difference.Days counts whole 24-hour spans from the stored stamp, not calendar days: a
        // stamp at 23:00 needs until 23:00 the next day to roll over.
        if (Difference.Days >= 1)
        {
            PlayerPrefs.SetString ("Login", "Done");
            // The stamp is refreshed on every full-day gap even when the day does not advance, so
            // an unfinished day keeps its tasks and restarts its wait.
            PlayerPrefs.SetString("NowDate", System.DateTime.Now.ToBinary().ToString());
            // The day only advances when every task of the current day was marked done; otherwise
            // only the login flag and stamp change.
            if (PlayerPrefs.GetString("DailyTaskAll").Equals("Done")) {
                PlayerPrefs.SetString ("DailyTaskAll", "NotDone");

                #region "Day Day"

                // Cycles day_1 to day_8 and wraps to day_1. A missing or unknown "Day" value also
                // falls through to i == 8 and resets to day_1.
                for (int i = 1; i <= 8; i++) {
                    if (PlayerPrefs.GetString("Day") == "day_" + i.ToString() && i != 8) {
                        PlayerPrefs.SetString("Day", "day_" + (i+1).ToString());
                        break;
                    }else if (i == 8) {
                        PlayerPrefs.SetString("Day", "day_1");
                        break;
                    }
                }

                #endregion

                // Reset Data Now
                GameConstants.resetDailyPrefs();
            }
        }
    }

    #endregion 


    public void Start() {
        if (!PlayerPrefs.HasKey ("Timer")) {
            PlayerPrefs.SetFloat ("Timer", 0f);
        }



        // Runs before "Day" is given its default, so on a first launch with an old stamp the loop
        // above sees no key and writes day_1 itself.
        this.checkDay ();

        if (!PlayerPrefs.HasKey ("Day")) {
            PlayerPrefs.SetString ("Day", "day_1");
        }

        #region "Give Day Title"

        // Sets the header from the stored day; day_8 is rewritten to day_1 and shown as Day 1. A
        // value outside day_1 to day_8 leaves the text unchanged.
        for (int s = 1; s <= 8; s++) {
            if (s == 8 && PlayerPrefs.GetString("Day").Equals("day_" + s.ToString())) {
                PlayerPrefs.SetString ("Day", "day_1");
                day.text = "Day 1";
                break;
            } else if (PlayerPrefs.GetString("Day") == "day_" + s.ToString()) {
                day.text = "Day " + s.ToString();
            }
        }

        #endregion

        // Loaded from Resources, so the file must live under a Resources/CustomData folder and be
        // imported as a TextAsset. Read after the title, so a day_8 wrapped to day_1 draws day 1.
        TextAsset txtAsset = (TextAsset)Resources.Load ("CustomData/Tasks");
        this.readingData (txtAsset.text);
    }

    private void checkFileExists(string file)
    {
		if (File.Exists (this.getPath (file) + ".xml")) {
			this.readingData (File.ReadAllText (this.getPath (file) + ".xml"));
		} else {
			day.text = "There is no file exist";
		}
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.DeleteKey("Timer");
    }

    private string getPath(string name)
    {
        // No separator is added, so callers must pass a name starting with "/".
        return Application.persistentDataPath + name;
    }

    private string GetiPhoneDocumentsPath()
    {
        // Your game has read+write access to /var/mobile/Applications/XXX/Documents
        // Application.dataPath returns
        // /var/mobile/Applications/XXX/myappname.app/Data
        // Strip "/Data" from path
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
        // Strip application name
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }

    private void readingData(string file)
    {
        //create the text content
        XmlDocument doc = new XmlDocument();
		doc.LoadXml (file);
        // Takes the last top-level node as the root and its last child as the list of day nodes,
        // so trailing comments or other nodes in the file would shift this.
        XmlNode rootNode = doc.LastChild;
        XmlNode instructNode = rootNode.LastChild;

        int cnt_day = instructNode.ChildNodes.Count;

        for (int j = 0; j < cnt_day; j++)
        {
            // Day nodes are matched by element name against the stored "Day" string, e.g. <day_3>.
            // If none match, the arrays keep their earlier contents and size.
            if (instructNode.ChildNodes.Item(j).Name == PlayerPrefs.GetString("Day"))
            {
                int childrenCount = instructNode.ChildNodes.Item(j).ChildNodes.Count;
                XmlNode dataDay = instructNode.ChildNodes.Item(j);
                size = childrenCount;

                this.title = new string[size];
                this.task_type = new string[size];
                this.reward_type = new string[size];
                this.task_target = new int[size];
                this.reward_value = new int[size];

                // Other code reads this count to know how many tasks the day has.
                PlayerPrefs.SetInt ("TotalDailyTask", childrenCount);

                for (int i = 0; i < childrenCount; i++)
                {
                    int fieldCount = dataDay.ChildNodes.Item(i).ChildNodes.Count;

                    for (int k = 0; k < fieldCount; k++)
                    {
                        XmlNode xdata = dataDay.ChildNodes.Item(i).ChildNodes.Item(k);

                        // Title
                        if (xdata.Name == "title"){
                            this.title[i] = xdata.InnerText;
                        }
                        // task_type
						if (xdata.Name == "task_type") {
							this.task_type [i] = xdata.InnerText;
						}
                        // reward_type
						else if (xdata.Name == "reward_type") {
							this.reward_type [i] = xdata.InnerText;
						}
                        // task_target
						else if (xdata.Name == "task_target") {
							// int.Parse throws on empty or non-numeric text, which stops the whole
							// load.
							this.task_target [i] = int.Parse (xdata.InnerText);
						}
                        // reward_value
						else if (xdata.Name == "reward_value") {
							this.reward_value [i] = int.Parse (xdata.InnerText);
						}
                    }
                }
            }
        }
        
        this.DrawingTasks();
    }

    #region "Drawing Props, I mean ATTEM"
    public void DrawingTasks()
    {
        #region ~~ Initial Area Layout ~~ 
        
        RectTransform iconItemRT = itemPrefab.GetComponent<RectTransform>();
        /// Get the data from the parent Object.
        RectTransform parentRT = this.gameObject.GetComponent<RectTransform>();

        // Calculate the width and height for each cell.
        float width = parentRT.rect.width / columnCount;        /// 6 col - 1 = 170 width/col
        float ratio = width / iconItemRT.rect.width;
        float height = iconItemRT.rect.height * ratio;        /// 170, scale 1:1 (height = width)

        // how much rows for this tables
        int rowCount = (size / columnCount);
        if (size % columnCount > 0) { // if remaining display > 0, tambah 1 row ji buat tampunng hungkul
            rowCount++;
        }
        
        float fitHeight = height * rowCount;
        // Resizes the parent symmetrically around its centre to exactly fit all rows.
        parentRT.offsetMin = new Vector2(parentRT.offsetMin.x, -fitHeight / 2);
        parentRT.offsetMax = new Vector2(parentRT.offsetMax.x, fitHeight / 2);

        #endregion

        int rowIndex = 0;
        for (int i = 0; i < size; i++)
        {
            // rowIndex starts at 1 for the first row, so the y below is already one cell below the
            // top edge, matching offsetMin being the cell's bottom-left.
            if (i % columnCount == 0)   // If column is 0, then increment row index.
            {
                rowIndex++;
            }

            // Only "timer" and "kill_target" are drawn; any other task_type gets no card but still
            // takes a grid slot.
            if (task_type[i] == "timer")
            {
                GameObject item = Instantiate(itemPrefab);
                // The name doubles as the PlayerPrefs key for the task's done flag, so two tasks
                // of the same type on one day share one flag.
                item.name = task_type[i] + "_Task" + PlayerPrefs.GetString("Day");

                if (!PlayerPrefs.HasKey(item.name)) {
                    PlayerPrefs.SetString (item.name, "NotDone");
                }

                // false keeps local values, so the prefab is not rescaled by the parent's world
                // scale.
                item.transform.SetParent(this.gameObject.transform, false);

                // Read data which was called before, either in the same turn or the past. 
                // And get the RectTransform component's offset for each item from these two data so that we can realign their position.
                RectTransform iconRT = item.GetComponent<RectTransform>();
                // Cell corners are measured from the parent's centre: column 0 starts at minus
                // half the width.
                float x = -parentRT.rect.width / 2 + width * (i % columnCount);       //reposition nu anyar
                float y = parentRT.rect.height / 2 - height * rowIndex;      //reposit Y
                iconRT.offsetMin = new Vector2(x, y);       // O-OF

                // Zeroing Z keeps the card on the canvas plane after reparenting.
                iconRT.localPosition = new Vector3(iconRT.localPosition.x, iconRT.localPosition.y, 0); // Change Z-Axis to 0

                // x-axis by column Index, y-axis by rowIndex.
                x = iconRT.offsetMin.x + width;         //manual reposite
                y = iconRT.offsetMin.y + height;        //manual reposite
                iconRT.offsetMax = new Vector2(x, y);       // O-MAX
                iconRT.localScale = new Vector3(1f, 1f, 1f);        // Scalling bug in Unity...

                //children 
                DailyTaskComponent questData = item.GetComponent<DailyTaskComponent>();
                questData.setTimerStatus(task_target[i]); // For Timer
                questData.setReward(reward_type[i], reward_value[i]);
                questData.setTaskTitle(title[i]);
                questData.taskType = task_type[i];
            }
            else if (task_type[i] == "kill_target")
            {
                GameObject item = Instantiate(itemPrefab);
                item.name = task_type[i] + "_Task" + PlayerPrefs.GetString("Day");
                // Unlike the timer branch, world position is kept on reparenting, so the scale and
                // Z reset below are what bring the card back into the canvas.
                item.transform.SetParent(this.gameObject.transform);

                if (!PlayerPrefs.HasKey(item.name)) {
                    PlayerPrefs.SetString (item.name, "NotDone");
                }

                // Read data which was called before, either in the same turn or the past. 
                // And get the RectTransform component's offset for each item from these two data so that we can realign their position.
                RectTransform iconRT = item.GetComponent<RectTransform>();
                float x = -parentRT.rect.width / 2 + width * (i % columnCount);
                float y = parentRT.rect.height / 2 - height * rowIndex;
                iconRT.offsetMin = new Vector2(x, y);

                x = iconRT.offsetMin.x + width;
                y = iconRT.offsetMin.y + height;
                iconRT.offsetMax = new Vector2(x, y);

                iconRT.localScale = new Vector3(1f, 1f, 1f);
                iconRT.localPosition = new Vector3(iconRT.localPosition.x, iconRT.localPosition.y, 0); // Change Z-Axis to 0
                // 3+ ini Data Component Task
                DailyTaskComponent questData = item.GetComponent<DailyTaskComponent>();
                questData.setKillStatus(task_target[i]); // For Kill
                questData.setReward(reward_type[i], reward_value[i]);
                questData.setTaskTitle(title[i]);
                questData.taskType = task_type[i];
            }
        }
    }
    #endregion
}
