/*
 * Builds the brick layout for the selected level from LevelManager data and clears it around play.
 * Entering SELECT rebuilds the board for StoreManager's current level, and menu or game over empty
 * both pools. GameManager calls OnRestart directly to lay the current level out again. Cell code
 * 64 goes to the wall pool, 0 leaves a gap, and any other code becomes a Brick from brickPool,
 * tinted by ColorManager.
 */
using UnityEngine;
using PRILARIX;

public class BrickManager : MonoBehaviour
{
    [Header("brick pool")]
    public Pool brickPool;
    public Pool wallPool;

    [Header("brick panel")]
    public BrickPanel brickPanel;

    //单例
    public static BrickManager Instance { get; private set; }
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
    }

    void OnEnable()
    {
        GameManager.OnGameStateChanged += OnGameStateChanged;
    }

    void OnDisable()
    {
        GameManager.OnGameStateChanged -= OnGameStateChanged;
    }

    public void OnGameStateChanged(Game_State oldState, Game_State newState)
    {
        if (newState == Game_State.GAME_ST_MENU)
        {
            OnMenu();
        }
        else if(newState == Game_State.GAME_ST_SELECT)
        {
            OnSelect();
        }
        else if (newState == Game_State.GAME_ST_SUCCESS || newState == Game_State.GAME_ST_FAILED)
        {
            OnOver();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnMenu()
    {
    	Reset();
    }

    public void OnSelect()
    {
    	Reset();
    	// The board is rebuilt from StoreManager's current level each time SELECT is entered.
    	OnChangeLevel(StoreManager.Instance.CurSelectLevel);
    }

    public void OnStart()
    {

    }

    public void OnTryPlay()
    {
        OnStart();
    }

    public void OnTryPlayOver()
    {
        OnOver();
    }

    public void OnOver()
    {
    	Reset();
    }

    public void OnRestart()
    {
        LayoutLevel(StoreManager.Instance.CurSelectLevel);
    }

    public void Reset()
    {
        wallPool.Clear();
        brickPool.Clear();
    }

    public void OnChangeLevel(int level)
    {
        LayoutLevel(level);
    }

    public void LayoutLevel(int level)
    {
        // The pools are emptied first, so an unknown level leaves an empty board rather than the
        // previous one.
        Reset();

        if(!LevelManager.GetInstance().LevelDic.ContainsKey(level))
        {
            return;
        }

        LevelInfo info = LevelManager.GetInstance().LevelDic[level];

        float brickOffX = -351;
        float brickOffY = 381;

        float posX = 0;
        float posY = 0;
        // The grid is 51 rows by 47 columns at a 15-unit pitch (12 plus a 3 gap). Row 0 sits at y
        // 375 and row 50 at −375; column 0 sits at x −345 and column 46 at 345.
        for(int i = 0; i < 51; i++)
        {
            posY = brickOffY - (3 * i + 6 + 12 * i);
            for(int j = 0; j < 47; j ++)
            {
                posX = brickOffX + 3 * j + 6 + 12 * j;

                // levelData is indexed [row, column].
                int color = info.levelData[i, j];

                // Code 64 becomes a BrickStatic from wallPool, kept apart from the ordinary bricks
                // in brickPool.
                if(color == 64)
                {
                    Color c = ColorManager.GetInstance().GetColor(color);
                    BrickStatic brick = (BrickStatic)wallPool.Create();
                    brick.SetParent(brickPanel);
                    brick.SetPosition(posX, posY, 0);
                    brick.SetColor(c);
                }
                else if(color == 0)
                {

                }
                else 
                {
                    Color c = ColorManager.GetInstance().GetColor(color);
                    Brick brick = (Brick)brickPool.Create();
                    brick.SetParent(brickPanel);
                    brick.SetPosition(posX, posY, 0);
                    brick.SetColor(c);
                }
            }
        }
    }
}
