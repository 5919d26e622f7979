/*
 * Drives the level-select panel. The arrow buttons change the selected level held by StoreManager,
 * tell BrickManager to load that level, and then redraw the star and lock indicators through
 * Layout. The level label is re-read from StoreManager every frame, while the stars and lock are
 * only recomputed on Show, Refresh or a level change. Starting a level goes through GameManager,
 * and locked levels open the unlock tip through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectUI : MonoBehaviour
{
    [Header("select ui component")]
    public Text levelLabel;

    /// <summary>
    /// Layout shows at most one of these five star objects at a time, chosen by the saved star
    /// count for the selected level.
    /// </summary>
    public GameObject starImg01;
    public GameObject starImg02;
    public GameObject starImg03;
    public GameObject starImg04;
    public GameObject starImg05;

    public GameObject lockImg;

    public void Show()
    {
        gameObject.SetActive(true);
        // Show calls Layout so the stars and lock match the current selection each time the panel
        // opens.
        Layout();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// UIManager.RefreshSelectUI calls this after all levels are unlocked, so the lock image is
    /// cleared without reopening the panel.
    /// </summary>
    public void Refresh()
    {
        Layout();
    }

    private bool isStart;

    // Start is called before the first frame update
    void Start()
    {
        isStart = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (levelLabel)
        {
            // The label is rewritten every frame with at least two digits: level 7 shows "07",
            // while level 123 shows "123".
            levelLabel.text = string.Format("{0:D2}", StoreManager.Instance.CurSelectLevel);
        }
    }

    public void OnHomeBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();
        GameManager.Instance.OnMenu();
    }

    public void OnStartBtnClick()
    {
        // Until BallManager has pre-created its balls, the click is ignored entirely, with no
        // click sound.
        if (!BallManager.Instance.IsPreCreateBallComplete)
        {
            return;
        }

        UIManager.Instance.PlayBtnClickSound();

        // A locked level opens the unlock tip instead of starting.
        if (StoreManager.Instance.IsLockedLevel(StoreManager.Instance.CurSelectLevel))
        {
            UIManager.Instance.ShowUnlockTipUI();
        }
        else
        {
            GameManager.Instance.OnStart(false);
        }
    }

    public void OnLockBtnClick()
    {
        if (StoreManager.Instance.IsLockedLevel(StoreManager.Instance.CurSelectLevel))
        {
            UIManager.Instance.ShowUnlockTipUI();
        }
    }

    public void OnNextBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();

        int oriLvl = StoreManager.Instance.CurSelectLevel;
        int curLvl = StoreManager.Instance.CurSelectLevel + 1;

        // Next wraps past the last level back to level 1.
        if (curLvl > LevelManager.GetInstance().TotalLevel)
        {
            curLvl = 1;
        }

        // With a single level, wrapping lands on the same level, so nothing is saved or reloaded.
        if (curLvl != oriLvl)
        {
            StoreManager.Instance.SetCurSelectLevel(curLvl);
            BrickManager.Instance.OnChangeLevel(curLvl);
            Layout();
        }
    }

    public void OnLastBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();

        int oriLvl = StoreManager.Instance.CurSelectLevel;
        int curLvl = StoreManager.Instance.CurSelectLevel - 1;

        // Previous wraps from level 1 to the last level.
        if (curLvl < 1)
        {
            curLvl = LevelManager.GetInstance().TotalLevel;
        }

        if (curLvl != oriLvl)
        {
            StoreManager.Instance.SetCurSelectLevel(curLvl);
            BrickManager.Instance.OnChangeLevel(curLvl);
            Layout();
        }
    }

    public void OnFirstBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();

        int oriLvl = StoreManager.Instance.CurSelectLevel;
        // Steps back ten levels and clamps at 1: from 15 it goes to 5, from 7 to 1, and at level 1
        // nothing changes.
        int curLvl = StoreManager.Instance.CurSelectLevel - 10;

        if (curLvl <= 0)
        {
            curLvl = 1;
        }

        if (curLvl != oriLvl)
        {
            StoreManager.Instance.SetCurSelectLevel(curLvl);
            BrickManager.Instance.OnChangeLevel(curLvl);
            Layout();
        }
    }

    public void OnEndBtnClick()
    {
        UIManager.Instance.PlayBtnClickSound();

        int oriLvl = StoreManager.Instance.CurSelectLevel;
        // Steps forward ten levels and clamps at the last one: with 100 levels, 95 goes to 100.
        int curLvl = StoreManager.Instance.CurSelectLevel + 10;
        if (curLvl > LevelManager.GetInstance().TotalLevel)
        {
            curLvl = LevelManager.GetInstance().TotalLevel;
        }

        if (curLvl != oriLvl)
        {
            StoreManager.Instance.SetCurSelectLevel(curLvl);
            BrickManager.Instance.OnChangeLevel(curLvl);
            Layout();
        }
    }

    public void Layout()
    {
        // A level with no record returns 0 stars, so all five images stay hidden, and any count of
        // 5 or more shows the fifth image.
        int starCnt = StoreManager.Instance.GetLevelStar(StoreManager.Instance.CurSelectLevel);
        starImg01.SetActive(false);
        starImg02.SetActive(false);
        starImg03.SetActive(false);
        starImg04.SetActive(false);
        starImg05.SetActive(false);

        if (starCnt == 1)
        {
            starImg01.SetActive(true);
        }
        else if (starCnt == 2)
        {
            starImg02.SetActive(true);
        }
        else if (starCnt == 3)
        {
            starImg03.SetActive(true);
        }
        else if (starCnt == 4)
        {
            starImg04.SetActive(true);
        }
        else if (starCnt >= 5)
        {
            starImg05.SetActive(true);
        }

        // The lock image follows StoreManager's unlock threshold for the selected level.
        if (StoreManager.Instance.IsLockedLevel(StoreManager.Instance.CurSelectLevel))
        {
            lockImg.SetActive(true);
        }
        else
        {
            lockImg.SetActive(false);
        }
    }
}
