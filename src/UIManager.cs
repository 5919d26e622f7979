/*
 * Holds a reference to every screen panel and switches them when GameManager raises
 * OnGameStateChanged. Each handled (old, new) state pair hides and shows a fixed set of panels;
 * any pair not listed leaves the panels as they are. On Start it shows the home screen and hides
 * the others. It is also the singleton through which other classes open tips, refresh the select
 * panel, update the life display and play the button sound.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    [Header("UI")]
    /// <summary>
    /// 首页
    /// </summary>
    public StartUI startUI;
    /// <summary>
    /// 选关
    /// </summary>
    public SelectUI selectUI;
    /// <summary>
    /// 游戏内
    /// </summary>
    public GameUI gameUI;
    /// <summary>
    /// 暂停
    /// </summary>
    public PauseUI pauseUI;
    /// <summary>
    /// 通关
    /// </summary>
    public SuccessUI successUI;
    /// <summary>
    /// 失败
    /// </summary>
    public FailUI failUI;
    /// <summary>
    /// 等待界面
    /// </summary>
    public WaitUI waitUI;
    /// <summary>
    /// 解锁提示框
    /// </summary>
    public UnlockTipUI unlockTipUI;
    /// <summary>
    /// 提示者
    /// </summary>
    public TipUI tipUI;
    
    private void OnEnable()
    {
        // The handler is registered only while this component is enabled and removed in OnDisable,
        // so a disabled or destroyed manager stops reacting to state changes.
        GameManager.OnGameStateChanged += OnGameStateChanged;
    }

    private void OnDisable()
    {
        GameManager.OnGameStateChanged -= OnGameStateChanged;
    }

    /// <summary>
    /// Matching is on the exact pair of states. For example, MENU to PLAYING or PAUSE to MENU has
    /// no branch, so neither changes any panel.
    /// </summary>
    public void OnGameStateChanged(Game_State oldState, Game_State newState)
    {
        if (oldState == Game_State.GAME_ST_MENU && newState == Game_State.GAME_ST_SELECT)
        {
            // 主页 -> 选关
            startUI.Hide();
            selectUI.Show();
        }
        else if (oldState == Game_State.GAME_ST_SELECT && newState == Game_State.GAME_ST_MENU)
        {
            // 选关 -> 主页
            startUI.Show();
            selectUI.Hide();
        }
        else if (oldState == Game_State.GAME_ST_SELECT && newState == Game_State.GAME_ST_PLAYING)
        {
            // 选关状态 -> 开始游戏
            gameUI.Show();
            selectUI.Hide();
        }
        else if (oldState == Game_State.GAME_ST_PLAYING && newState == Game_State.GAME_ST_PAUSE)
        {
            // 游戏中状态 -> 暂停状态
            pauseUI.Show();
        }
        else if (oldState == Game_State.GAME_ST_PLAYING && newState == Game_State.GAME_ST_FAILED)
        {
            // 游戏中状态 -> 失败状态
            failUI.Show();
            gameUI.Hide();
        }
        else if (oldState == Game_State.GAME_ST_PLAYING && newState == Game_State.GAME_ST_SUCCESS)
        {
            // 游戏中状态 -> 通关状态
            successUI.Show();
            gameUI.Hide();
        }
        else if (oldState == Game_State.GAME_ST_PAUSE && newState == Game_State.GAME_ST_PLAYING)
        {
            // 暂停状态 -> 游戏中状态
            pauseUI.Hide();
        }
        else if (oldState == Game_State.GAME_ST_PAUSE && newState == Game_State.GAME_ST_SELECT)
        {
            // 暂停状态 -> 选关状态
            pauseUI.Hide();
            // Leaving the game from pause has to hide both the overlay and the game panel before
            // showing level select.
            gameUI.Hide();
            selectUI.Show();
        }
        else if (oldState == Game_State.GAME_ST_FAILED && newState == Game_State.GAME_ST_SELECT)
        {
            // 失败状态 -> 选关状态
            selectUI.Show();
            failUI.Hide();
        }
        else if (oldState == Game_State.GAME_ST_SUCCESS && newState == Game_State.GAME_ST_SELECT)
        {
            // 通关状态 -> 选关状态
            selectUI.Show();
            successUI.Hide();
        }
        else if (oldState == Game_State.GAME_ST_PLAYING && newState == Game_State.GAME_ST_SELECT)
        {
            // 游戏中 -> 选关状态
            gameUI.Hide();
            selectUI.Show();
        }
        else if (oldState == Game_State.GAME_ST_FAILED && newState == Game_State.GAME_ST_PLAYING)
        {
            // 失败状态 -> 游戏中状态
            gameUI.Show();
            failUI.Hide();
        }
        else if (oldState == Game_State.GAME_ST_SUCCESS && newState == Game_State.GAME_ST_PLAYING)
        {
            // 通关状态 -> 游戏中状态
            gameUI.Show();
            successUI.Hide();
            
        }
    }

    /// <summary>
    /// Set by the first instance in Awake; later copies destroy their own GameObject.
    /// </summary>
    public static UIManager Instance { get; private set; }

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

    // Start is called before the first frame update
    void Start()
    {
        // The SDK count request is sent first, and then every panel is put into its home-screen
        // state.
        SDKManager.Instance.U2M_GetDuGameCount();
        Reset();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Reset()
    {
        // Shows only the home screen. The wait panel is not touched here; it is driven separately
        // by ShowWaitUI and HideWaitUI.
        startUI.Show();
        selectUI.Hide();
        gameUI.Hide();
        pauseUI.Hide();
        successUI.Hide();
        failUI.Hide();
        unlockTipUI.Hide();
        tipUI.Hide();
    }

    public void ShowStartUI()
    {
        startUI.Show();
    }

    public void ShowWaitUI()
    {
        waitUI.Show();
    }

    public void HideWaitUI()
    {
        waitUI.Hide();
    }

    public void ShowUnlockTipUI()
    {
        // The unlock tip calls are null-checked, while the plain tip calls are not.
        if (unlockTipUI)
        {
            unlockTipUI.Show();
        }
    }

    public void HideUnlockTipUI()
    {
        if (unlockTipUI)
        {
            unlockTipUI.Hide();
        }
    }

    public void ShowTipUI(string str)
    {
        tipUI.Show(str);
    }

    public void HideTipUI()
    {
        tipUI.Hide();
    }

    public void RefreshSelectUI()
    {
        if (selectUI)
        {
            selectUI.Refresh();
        }
    }

    /// <summary>
    /// StoreManager calls this after every life change so the life images stay in step with
    /// CurLife.
    /// </summary>
    public void UpdateGameUI()
    {
        if (gameUI)
        {
            gameUI.UpdateLifeImg();
        }
    }

    public void PlayBtnClickSound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.btnSound, true, 1.0f);
    }
}
