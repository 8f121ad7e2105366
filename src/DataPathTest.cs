/*
 * Test buttons that each build a candidate folder for Tasks.xml, check whether the file is there
 * and show the result in the CallBack text. On success the file's contents are shown, together
 * with a "Path Existed" note; otherwise the full path that was tried is shown. Clear empties the
 * text. The path field only holds the folder of the last button pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataPathTest : MonoBehaviour {

	public Text CallBack;
	string path;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void TestPathButton_1()
	{
		path = "jar:file://" + Application.dataPath + "!/assets/";
		if (System.IO.File.Exists(path + "Tasks.xml"))
		{
			CallBack.text = System.IO.File.ReadAllText(path + "Tasks.xml");
			CallBack.text += " \n Path Existed.";
		} else
		{
			CallBack.text = path + "Tasks.xml\nFile Not Existed at :\n";
		}
	}

	public void TestPathButton_2()
	{
		path = "jar:file://" + Application.persistentDataPath + "!/assets/";
		if (System.IO.File.Exists(path + "Tasks.xml"))
		{
			CallBack.text = System.IO.File.ReadAllText(path + "Tasks.xml");
			CallBack.text += " \n Path Existed.";
		}
		else
		{
			CallBack.text = path + "Tasks.xml\nFile Not Existed at :\n";
		}
	}

	public void TestPathButton_3()
	{
		path = Application.dataPath + "/StreamingAssets/";
		if (System.IO.File.Exists(path + "Tasks.xml"))
		{
			CallBack.text = "Path Existed.\n";
			CallBack.text += System.IO.File.ReadAllText(path + "Tasks.xml");
			
		}
		else
		{
			CallBack.text = path + "Tasks.xml\nFile Not Existed at :\n";
		}
	}

	public void TestPathButton_4()
	{
		path = Application.persistentDataPath + "/StreamingAssets/";

		if (System.IO.File.Exists(path + "Tasks.xml"))
		{
			CallBack.text = "Path Existed.\n";
			CallBack.text += System.IO.File.ReadAllText(path + "Tasks.xml");

		}
		else
		{
			CallBack.text = path + "Tasks.xml\nFile Not Existed at :\n";
		}
	}

	public void TestPathButton_5()
	{
		path = Application.streamingAssetsPath;

		

		// streamingAssetsPath has no trailing slash, so the separator is added here, unlike the
		// folders built in the other tests.
		if (System.IO.File.Exists(path + "/Tasks.xml"))
		{
			CallBack.text = "Path Existed.\n";
			CallBack.text += System.IO.File.ReadAllText(path + "/Tasks.xml");
		}
		else
		{
			CallBack.text = path + "/Tasks.xml\nFile Not Existed at :\n";
		}
	}

	public void Clear()
	{
		CallBack.text = "";
	}
}
