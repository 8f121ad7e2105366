/*
 * Builds the achievements list each time the object is enabled. It parses the achievement XML,
 * bundled as a Resources text asset, into five parallel arrays with one slot per entry. It then
 * lays out one prefab card per entry in a grid sized to the parent RectTransform. DrawingTasks
 * relies on readingData having set size and filled the arrays first. Each card's name doubles as a
 * PlayerPrefs key that gets a "NotDone" flag the first time it is seen, and the entry's target,
 * reward and title go to the card's GameAchievementComponents.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class GameAchievement : MonoBehaviour {

    /// <summary>
    /// Must be at least 1: DrawingTasks divides the integer size by it, so zero throws.
    /// </summary>
    public int columnCount = 1;
    int size;

    [Header("	List Settings")]
    public GameObject itemPrefab;
    [Header("	Tasks Data by XML")]
    public string[] task_type;
    public string[] reward_type;
    public int[] task_target;
    public string[] title;
    public int[] reward_value;

    public void OnEnable(){
        // Resources.Load returns null for a missing asset, and reading .text below then throws.
        TextAsset txtAsset = (TextAsset)Resources.Load("CustomData/Achievements");

        this.readingData(txtAsset.text);
    }

    private void checkFileExists(string file)
    {
        if (File.Exists(this.getPath(file) + ".xml"))
        {
            this.readingData(File.ReadAllText(this.getPath(file) + ".xml"));
        }
    }
    
    /// <summary>
    /// Joins by plain concatenation, so the name needs a leading slash to land inside the folder.
    /// </summary>
    private string getPath(string name)
    {

        return Application.persistentDataPath + name;
    }

    private string GetiPhoneDocumentsPath()
    {

        // "/x/app.app/Data" loses its last five characters to give "/x/app.app", then its last
        // segment to give "/x", and "/x/Documents" is returned.
        string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
     
        path = path.Substring(0, path.LastIndexOf('/'));
        return path + "/Documents";
    }

    private void readingData(string file)
    {
        //create the text content
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(file);
        // LastChild skips a leading XML declaration, so rootNode is the root element, and the
        // children of its last child are the achievement entries.
        XmlNode rootNode = doc.LastChild;
        XmlNode instructNode = rootNode.LastChild;

        int childrenCount = instructNode.ChildNodes.Count;
        size = childrenCount;

        this.title = new string[size];
        this.task_type = new string[size];
        this.reward_type = new string[size];
        this.task_target = new int[size];
        this.reward_value = new int[size];

        for (int i = 0; i < childrenCount; i++)
        {
            XmlNode xNodeData = instructNode.ChildNodes.Item(i);
            int fieldCount = xNodeData.ChildNodes.Count;

            for (int j = 0; j < fieldCount; j++)
            {
                XmlNode xdata = xNodeData.ChildNodes.Item(j);

                // Title
                if (xdata.Name == "title")
                {
                    // title is tested on its own, and the other four names form one else-if chain.
                    // A field that is absent from an entry leaves null or 0 at that index.
                    this.title[i] = xdata.InnerText;
                }
                // task_type
                if (xdata.Name == "task_type")
                {
                    this.task_type[i] = xdata.InnerText;
                }
                // reward_type
                else if (xdata.Name == "reward_type")
                {
                    this.reward_type[i] = xdata.InnerText;
                }
                // task_target
                else if (xdata.Name == "task_target")
                {
                    // int.Parse throws on non-numeric text, which stops the parse before any
                    // drawing.
                    this.task_target[i] = int.Parse(xdata.InnerText);
                }
                // reward_value
                else if (xdata.Name == "reward_value")
                {
                    this.reward_value[i] = int.Parse(xdata.InnerText);
                }

            }
        }
        this.DrawingTasks();
    }

    #region "Drawing Props, I mean ATTEM"
    public void DrawingTasks()
    {
        // Cards of an earlier draw are removed, so reopening the screen does not stack them.
        foreach (GameAchievementComponents oldItem in this.GetComponentsInChildren<GameAchievementComponents>(true))
            Destroy(oldItem.gameObject);

        #region ~~ Initial Area Layout ~~ 

        RectTransform iconItemRT = itemPrefab.GetComponent<RectTransform>();
        /// Get the data from the parent Object.
        RectTransform parentRT = this.gameObject.GetComponent<RectTransform>();

        // Calculate the width and height for each cell.
        float width = parentRT.rect.width / columnCount;        /// 6 col - 1 = 170 width/col
        // Cells keep the prefab's aspect ratio: a parent width of 600, columnCount 3 and a 100x150
        // prefab give width 200, ratio 2 and height 300.
        float ratio = width / iconItemRT.rect.width;
        float height = iconItemRT.rect.height * ratio;        /// 170, scale 1:1 (height = width)

        // how much rows for this tables
        int rowCount = (size / columnCount);
        // Rounds up: 7 entries over 3 columns give 2 full rows plus 1, so fitHeight is 900.
        if (size % columnCount > 0)
        { // if remaining display > 0, tambah 1 row ji buat tampunng hungkul
            rowCount++;
        }

        float fitHeight = height * rowCount;
        // The parent is resized to fit every row, split evenly around its anchors; here the
        // offsets are -450 and 450.
        parentRT.offsetMin = new Vector2(parentRT.offsetMin.x, -fitHeight / 2);
        parentRT.offsetMax = new Vector2(parentRT.offsetMax.x, fitHeight / 2);

        #endregion

        int rowIndex = 0;
        for (int i = 0; i < size; i++)
        {
            // rowIndex rises before a row's first card, so the first row uses 1 and y is that
            // row's bottom edge.
            if (i % columnCount == 0)   // If column is 0, then increment row index.
            {
                rowIndex++;
            }

            GameObject item = Instantiate(itemPrefab);
            // The name is also the PlayerPrefs key for the done flag, so it holds the target too:
            // two achievements of one type with different targets keep their own flags.
            item.name = task_type[i] + "_Achi" + task_target[i];
            if (!PlayerPrefs.HasKey(item.name)) {
                PlayerPrefs.SetString (item.name, "NotDone");
            }
            item.transform.SetParent(this.gameObject.transform, false);

            // Read data which was called before, either in the same turn or the past. 
            // And get the RectTransform component's offset for each item from these two data so that we can realign their position.
            RectTransform iconRT = item.GetComponent<RectTransform>();
            // rect is read after the resize. With the numbers above, i = 4 sits in column 1 of row
            // 2: x = -300 + 200 = -100 and y = 450 - 600 = -150.
            float x = -parentRT.rect.width / 2 + width * (i % columnCount);       //reposition nu anyar
            float y = parentRT.rect.height / 2 - height * rowIndex;      //reposit Y
            iconRT.offsetMin = new Vector2(x, y);

            x = iconRT.offsetMin.x + width;         //manual reposite
            y = iconRT.offsetMin.y + height;        //manual reposite
            // One cell past offsetMin, so the card spans (-100,-150) to (100,150) in that example.
            iconRT.offsetMax = new Vector2(x, y);
            iconRT.localScale = new Vector3(1f, 1f, 1f);
            iconRT.localPosition = new Vector3(iconRT.localPosition.x, iconRT.localPosition.y, 0); // Change Z-Axis to 0


            // Only these five types get data; a card of any other type is still placed and flagged
            // but gets no target, title or reward here.
            if (task_type[i] == "ach_level") {
                GameAchievementComponents questData = item.GetComponent<GameAchievementComponents>();
                questData.totalLevel = task_target[i];
                questData.kill_type = "ach_level";
                questData.setReward(reward_type[i], reward_value[i]);
                questData.setTaskTitle(title[i]);
            }
            else if (task_type[i] == "kill_chiefs") {
                GameAchievementComponents questData = item.GetComponent<GameAchievementComponents>();
                // kill_type becomes "chief" or "ranger" rather than the XML type name, while the
                // level, cash and gold entries keep their type name.
                questData.kill_type = "chief";
                questData.totalKill = task_target[i];
                questData.setReward(reward_type[i], reward_value[i]);
                questData.setTaskTitle(title[i]);
            } else if (task_type[i] == "kill_ranger") {
                GameAchievementComponents questData = item.GetComponent<GameAchievementComponents>();
                questData.kill_type = "ranger";
                questData.totalKill = task_target[i];
                questData.setReward(reward_type[i], reward_value[i]);
                questData.setTaskTitle(title[i]);
            } else if (task_type[i] == "ach_cash") {
                GameAchievementComponents questData = item.GetComponent<GameAchievementComponents>();
                questData.totalCash = task_target[i];
                questData.kill_type = "ach_cash";
                questData.setReward(reward_type[i], reward_value[i]);
                questData.setTaskTitle(title[i]);
            }
            else if (task_type[i] == "ach_gold")
            {
                GameAchievementComponents questData = item.GetComponent<GameAchievementComponents>();
                questData.totalGold = task_target[i];
                questData.kill_type = "ach_gold";
                questData.setReward(reward_type[i], reward_value[i]);
                questData.setTaskTitle(title[i]);
            }
        }
    }
    #endregion
}
