/*
 * Reads a JSON list of level file names and has LevelManager load each one. LoadLevelFileConfig
 * queues "Config/file". LoadComplete appends each non-empty name to fileList and then calls
 * LoadAllLevel, which numbers levels from 1 in list order.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class LevelFileManager 
{
    private static LevelFileManager instance;

    public bool levelLoadComplete = false;

    private List<string> fileList = new List<string>();

    public static LevelFileManager GetInstance()
    {
        if(instance == null)
        {
            instance = new LevelFileManager();
        }

        return instance;
    }

    public void LoadLevelFileConfig()
    {
        string filePath = "Config/file";

        LoadManager.Instance.AddLoadConfig(filePath, LoadComplete);
    }

    public void LoadComplete(LoadItem item)
    {
        TextAsset content = item.resAsset as TextAsset;
        string jsonString = content.text;
        JsonData jsonData = JsonMapper.ToObject(jsonString);
        if (jsonData.ContainsKey("files"))
        {
            JsonData fileData = jsonData["files"];

            for(int i =0; i<fileData.Count; ++i)
            {
                string fileName = fileData[i].ToString();
                if(fileName != null && fileName != string.Empty)
                {
                    // fileList keeps names from earlier calls, so each LoadComplete reloads every
                    // name gathered so far.
                    fileList.Add(fileName);
                }
            }
        }

        // Cleared before the level loads are requested. LoadAllLevel sets it again once every
        // LoadLevelConfig call has returned.
        levelLoadComplete = false;

        LoadAllLevel();
    }

    public void LoadAllLevel()
    {
        for(int i = 0; i < fileList.Count; ++i)
        {
            // Level numbers are 1-based, so the first listed file "a" is loaded from "Config/a" as
            // level 1.
            LevelManager.GetInstance().LoadLevelConfig("Config/" + fileList[i], i+1);
        }

        levelLoadComplete = true;
    }
}
