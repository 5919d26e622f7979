/*
 * Holds the game state and broadcasts each change to the other managers through the static
 * OnGameStateChanged event. Its On* methods are the entry points for menu, select, play, pause,
 * restart and game over. Some of them call the ball and brick managers directly, where a broadcast
 * would not fire. Game over freezes time, then after one unscaled second sets SUCCESS or FAILED
 * and asks SDKManager for an interstitial.
 */
using UnityEngine;
using DG.Tweening;
using PRILARIX;

public class GameManager : MonoBehaviour
{
	[Header("game settings")]
	public float ballVelocity;
	public float itemVelocity;

	[HideInInspector]
	public float gameTime;


	Node gameMgr;
	bool isOver;
	bool isTryPlay;

	public bool IsOver{
		get{
			return isOver;
		}
	}
	public bool IsTryPlay{
		get{
			return isTryPlay;
		}
	}	

	/// <summary>
	/// Subscribers receive the old state first, then the new one.
	/// </summary>
	public static System.Action<Game_State, Game_State> OnGameStateChanged;
	private Game_State gameState;
	public Game_State GameState
	{
		get { return gameState; }
		private set
		{
			//只有跟上次的游戏状态不一样才广播
			if (value != gameState)
			{ 
				// Setting the same state again sends nothing, which is why restart paths call the
				// managers directly.
				Game_State tmp = gameState;
				gameState = value;
				OnGameStateChanged(tmp, gameState);
			}
		}
	}

	//单例
	public static GameManager Instance { get; private set; }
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

	void Start()
	{
		//设置不能自动待机
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		Input.multiTouchEnabled = false;

		// Assigned to the field rather than the property, so the initial MENU is not broadcast.
		gameState = Game_State.GAME_ST_MENU;

		gameMgr = GetComponent<Node>();

		ColorManager.GetInstance().LoadColorConfig();
		LevelFileManager.GetInstance().LoadLevelFileConfig();

		Reset();
	}

	// Update is called once per frame
	void Update()
	{
		if (gameState == Game_State.GAME_ST_PLAYING)
		{
			// Accumulates only in PLAYING; Reset sets it back to zero.
			gameTime += Time.deltaTime;
		}
	}

	public void OnSelect()
    {
        GameState = Game_State.GAME_ST_SELECT;

        Time.timeScale = 1;
    }

    public void OnMenu()
    {
    	GameState = Game_State.GAME_ST_MENU;
    }

    public void OnStart(bool isTry = false)
    {
        Reset();

        // Set before the state change so BallManager.OnStart, which reads IsTryPlay while handling
        // the broadcast, sees this run's mode.
        isTryPlay = isTry;

        GameState = Game_State.GAME_ST_PLAYING;
    }

    public void OnTryPlay()
    {
        UIManager.Instance.HideUnlockTipUI();

        // A try-play request arriving mid-play is ignored, though the unlock tip is still hidden.
        if(GameState == Game_State.GAME_ST_PLAYING)
        {
            return;
        }

        OnStart(true);
    }

    public void OnTryPlayOver()
    {   
        // These direct resets are followed by OnSelect's SELECT broadcast, which resets them again
        // and makes BrickManager lay out the selected level.
        BrickManager.Instance.OnTryPlayOver();
        BallManager.Instance.OnTryPlayOver();

        OnSelect();
    }

    public void OnPause()
    {
        Time.timeScale = 0;

        GameState = Game_State.GAME_ST_PAUSE;
    }

    public void OnResume()
    {
        Time.timeScale = 1;

        GameState = Game_State.GAME_ST_PLAYING;

    }

    public void OnRestart()
    {
        // From SUCCESS or FAILED, OnStart's PLAYING broadcast already runs BallManager.OnStart.
        // From PLAYING nothing is broadcast, so these direct calls rebuild the bricks and restore
        // the lives.
        OnStart();
        BrickManager.Instance.OnRestart();
        BallManager.Instance.OnRestart();
    }

    public void OnNextLevel()
    {
        StoreManager.Instance.SetCurSelectLevel(StoreManager.Instance.CurSelectLevel + 1);
        OnRestart();
    }

    public void OnOver(bool isSuccess)
    {
        // isOver blocks a second game-over report until Reset clears it.
        if(isOver)
        {
            return;
        }

        isOver = true;

        //游戏次数统计
        SDKManager.Instance.U2M_EventPlayCnt();

        // Time stops at once; the tweens use SetUpdate(true), so their one-second delay runs on
        // unscaled time while timeScale is 0.
        Time.timeScale = 0;

        if (isSuccess)
        {
            // Stars are computed from the remaining lives and stored before the delay.
            int starCnt = StoreManager.Instance.GetStarCntByLife();
            StoreManager.Instance.AddLevelData(StoreManager.Instance.CurSelectLevel, starCnt);
            gameMgr.Sequence(new Tween[]
                {
                    gameMgr.Delay( 1.0f).SetUpdate(true),
                    gameMgr.Finish(() =>
                    {
                        DelayOnOverSuccess();
                    }).SetUpdate(true)
                }).SetUpdate(true);
        }        
        else
        {
            gameMgr.Sequence(new Tween[]
                {
                    gameMgr.Delay( 1.0f).SetUpdate(true),
                    gameMgr.Finish(() =>
                    {
                        DelayOnOverFail();
                    }).SetUpdate(true)
                }).SetUpdate(true);
        }     
    }

    public void DelayOnOverSuccess()
    {
        // Time is restored before the broadcast, so listeners run at normal speed.
        Time.timeScale = 1;

        GameState = Game_State.GAME_ST_SUCCESS;

        SDKManager.Instance.U2M_ShowAdChaping();
    }

    public void DelayOnOverFail()
    {
        Time.timeScale = 1;

        GameState = Game_State.GAME_ST_FAILED;

        SDKManager.Instance.U2M_ShowAdChaping();
    }


    public void Reset()
    {
    	gameTime = 0;
    	isOver = false;
    }

}
