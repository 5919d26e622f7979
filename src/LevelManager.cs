using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// One level's grid: 51 rows of 47 cells; 0 is empty, 64 a static brick, any other value a
/// breakable brick of that colour index.
/// </summary>
public class LevelInfo
{
    public int[,] levelData = new int[51, 47];
}

public class LevelManager
{
    private static LevelManager instance;

    private Dictionary<int, LevelInfo> levelDic = new Dictionary<int, LevelInfo>();
    public Dictionary<int, LevelInfo> LevelDic
    {
        get
        {
            return levelDic;
        }
    }

    public int TotalLevel
    {
        get
        {
            return levelDic.Count;
        }
    }

    public static LevelManager GetInstance()
    {
        if(instance == null)
        {
            instance = new LevelManager();
        }

        return instance;
    }

    public void LoadLevelConfig(string path, int level)
    {
        LoadManager.Instance.AddLoadConfig(path, (LoadItem item) =>
        {
            LoadComplete(item, level);
        });
    }

    /// <summary>
    /// The file lists only the filled cells: {"bricks":[[row, col, colour], ...]}.
    /// </summary>
    public void LoadComplete(LoadItem item, int level)
    {
        TextAsset content = item.resAsset as TextAsset;
        JsonData jsonData = JsonMapper.ToObject(content.text);
        LevelInfo info = new LevelInfo();
        if (jsonData.ContainsKey("bricks"))
        {
            JsonData bricks = jsonData["bricks"];
            for(int i = 0; i < bricks.Count; ++i)
            {
                JsonData brick = bricks[i];
                info.levelData[int.Parse(brick[0].ToString()), int.Parse(brick[1].ToString())] = int.Parse(brick[2].ToString());
            }
        }

        levelDic[level] = info;
    }
}
