/*
 * Keeps player progress in PlayerPrefs: the highest unlocked level, the selected level, and the
 * best star count for each level. It also holds the life count in memory only. It is a singleton
 * that survives scene loads, and OnEnable reloads everything from PlayerPrefs and resets lives to
 * 3. Lives are clamped to the range 0 to 5, and every add or subtract pushes an update to the game
 * UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public int UnlockLevel { get { return unlockLevel; } }
    public int CurSelectLevel { get { return curSelectLevel; } }
    public int CurLife { get { return curLife; } }

    /// <summary>
    /// Set by the first instance in Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static StoreManager Instance { get; private set; }

    private int unlockLevel;
    private int curSelectLevel;

    /// <summary>
    /// Maps level number to the best star count recorded for that level.
    /// </summary>
    private Dictionary<int, int> levelData = new Dictionary<int, int>();

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this);
    }

    private void OnEnable()
    {
        // Progress is re-read from PlayerPrefs each time this component is enabled.
        ReadData();
    }

    void Start()
    {
        SDKManager.Instance.U2M_ConsumeProduct();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ReadData()
    {
        ReadUnlockLevel();
        ReadCurSelectLevel();
        ReadLevelData();

        // Lives are reset to 3 whenever saved data is read.
        curLife = 3;
    }

    private int curLife = 3;

    public void SetCurLife(int cnt)
    {
        curLife = cnt;
    }

    public void AddCurLife(int cnt)
    {
        // Adding is capped at 5: 4 lives plus 3 gives 5.
        curLife += cnt;
        if (curLife > 5)
        {
            curLife = 5;
        }

        UIManager.Instance.UpdateGameUI();
    }

    public void SubCurLife()
    {
        // Subtracting floors at 0, so lives never go negative.
        curLife--;
        if (curLife <= 0)
        {
            curLife = 0;
        }

        UIManager.Instance.UpdateGameUI();
    }

    public void SaveCurSelectLevel()
    {
        PlayerPrefs.SetInt("save_cur_select_level", curSelectLevel);
        PlayerPrefs.Save();
    }

    public void ReadCurSelectLevel()
    {
        curSelectLevel = PlayerPrefs.GetInt("save_cur_select_level", 1);
    }

    public void SaveUnlockLevel()
    {
        PlayerPrefs.SetInt("save_unlock_level", unlockLevel);
        PlayerPrefs.Save();
    }

    public void ReadUnlockLevel()
    {
        // Both a missing key and a stored value below 10 give 10; for example, a stored 4 becomes
        // 10.
        unlockLevel = PlayerPrefs.GetInt("save_unlock_level", 10);
        if (unlockLevel < 10)
        {
            unlockLevel = 10; // 前10关默认解锁
        }
    }

    public void SaveLevelData()
    {
        // Writes "level,star#" pairs, so {3:2, 5:4} is saved as "3,2#5,4#", in dictionary
        // enumeration order.
        string ss = string.Empty;
        foreach (KeyValuePair<int, int> item in levelData)
        {
            ss += item.Key.ToString() + "," + item.Value.ToString() + "#";
        }

        PlayerPrefs.SetString("save_level_data", ss);
        PlayerPrefs.Save();
    }

    public void ReadLevelData()
    {
        string ss = PlayerPrefs.GetString("save_level_data", string.Empty);
        // Splitting "3,2#5,4#" on '#' gives "3,2", "5,4" and a trailing empty entry, which the
        // empty check skips.
        string[] arr = ss.Split(new char[] { '#' });
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] != null && arr[i] != string.Empty)
            {
                string[] arr2 = arr[i].Split(new char[] { ',' });
                // Entries with fewer than two fields or an empty field are skipped; int.Parse
                // throws on non-numeric text.
                if (arr2.Length >= 2)
                {
                    if (arr2[0] != null && arr2[0] != string.Empty
                        && arr2[1] != null && arr2[1] != string.Empty)
                    {
                        int key = int.Parse(arr2[0]);
                        int value = int.Parse(arr2[1]);
                        levelData.Add(key, value);
                    }
                }
            }
        }
    }

    public int GetStarCntByLife()
    {
        // The star rating for a finished level is simply the remaining lives, so it falls between
        // 0 and 5.
        return curLife;
    }

    /// <summary>
    /// 解锁所有关卡
    /// </summary>
    public void UnlockAllLevel()
    {
        // Raising the threshold to TotalLevel unlocks every level. The threshold is saved, the tip
        // is closed, and the select panel is refreshed so its lock image clears.
        unlockLevel = LevelManager.GetInstance().TotalLevel;
        SaveUnlockLevel();
        UIManager.Instance.HideUnlockTipUI();
        UIManager.Instance.RefreshSelectUI();
    }

    public void SetCurSelectLevel(int level)
    {
        curSelectLevel = level;

        // Only values above TotalLevel wrap to 1; values below 1 are stored unchanged. Every call
        // saves immediately.
        if (curSelectLevel > LevelManager.GetInstance().TotalLevel)
        {
            curSelectLevel = 1;
        }

        SaveCurSelectLevel();
    }

    public void AddLevelData(int level, int star)
    {
        bool isChanged = false;
        if (levelData.ContainsKey(level))
        {
            // Only a better result is kept: with 3 stored, 2 changes nothing and triggers no save,
            // while 4 replaces it and is saved.
            if (levelData[level] < star)
            {
                levelData[level] = star;
                isChanged = true;
            }
        }
        else
        {
            levelData.Add(level, star);
            isChanged = true;
        }

        if (isChanged)
        {
            SaveLevelData();
        }
    }

    public int GetLevelStar(int level)
    {
        if (levelData.ContainsKey(level))
        {
            return levelData[level];
        }

        return 0;
    }

    public bool IsLockedLevel(int levelId)
    {
        // Levels up to and including unlockLevel are open: with 10, level 10 is playable and level
        // 11 is locked.
        if (levelId > unlockLevel)
        {
            return true;
        }

        return false;
    }
}
