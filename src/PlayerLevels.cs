/*
 * At Start, reads the XP needed and the player level for the saved current level from the
 * Resources XML "CustomData/PlayerLevels". readingData finds the node for that level and parses
 * its xp_need and player_level children into the public fields.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using UnityEngine.SceneManagement;
using System;

public class PlayerLevels : MonoBehaviour 
{

	int size;
	public int xpNeeded;


	public int levelNo;

	private void checkFileExists(string file)
	{
		if(File.Exists(getPath(file)+".xml"))
		{
			readingData(File.ReadAllText(getPath(file)+".xml"));
			
		}
	}
	
	string getPath (string name)
	{
		return Application.persistentDataPath + name;
	}
	
	string GetiPhoneDocumentsPath()   
	{         
		string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);         
		path = path.Substring(0, path.LastIndexOf('/'));   
		return path + "/Documents";     
	}

	void Start()
	{

		TextAsset playerLevelsData = Resources.Load("CustomData/PlayerLevels") as TextAsset;
		readingData(playerLevelsData.text);

	}



	private void readingData(string file)
	{
		
		XmlDocument xml = new XmlDocument();
		xml.LoadXml (file);
		// The level nodes are taken from the last child of the document's last node, so a
		// different XML layout selects the wrong list.
		XmlNode levelsNode = xml.LastChild.LastChild;
		int size = levelsNode.ChildNodes.Count;
		for (int i  = 0; i <size; i ++)
		{
			XmlNode node  = levelsNode.ChildNodes.Item(i);
			// With curr_lvl 3 this matches a node named xp_3. A missing curr_lvl key reads as 0,
			// which gives xp_0.
			if (node.Name.Equals("xp_"+ PlayerPrefs.GetInt("curr_lvl").ToString()))
			{
				for (int e = 0; e < node.ChildNodes.Count; e ++)
				{
					XmlNode field = node.ChildNodes.Item(e);
					
					if (field.Name == "xp_need")
					{
						xpNeeded = int.Parse(field.InnerText);
					
					
					} else if (field.Name == "player_level")
					{
						levelNo = int.Parse(field.InnerText);

					
					}

				}
			}
		}
		
	

	}

}
