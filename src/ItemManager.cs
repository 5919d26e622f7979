/*
 * Spawns moving pickup items from three pools and empties all of them whenever the game goes to
 * menu, select, success or failure. BornItem picks the pool by item type and gives the item a
 * purely vertical speed taken from GameManager.itemVelocity.
 */
using UnityEngine;
using PRILARIX;

public class ItemManager : MonoBehaviour
{
    [Header("item pool")]
    public Pool itemBallShootPool;
    public Pool itemBallSplitPool;
    public Pool itemLifePool;

    [HideInInspector]
    public int noItemCounter;

    //单例
    public static ItemManager Instance { get; private set; }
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
        // PLAYING is not handled here, so items from a run are cleared only at its end or on
        // leaving to menu or select.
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
    }

    public void OnStart()
    {
    	
    }

    public void OnOver()
    {
    	Reset();
    }

    public void Reset()
    {
        // All three pools are cleared together; DestroyAllItem does the same.
        itemBallShootPool.Clear();
        itemBallSplitPool.Clear();
        itemLifePool.Clear();
    }

    public void DestroyAllItem()
    {
        Reset();
    }

    public void BornItem(Item_Type type, Vector3 pos)
    {
        // Each type has its own pool, and the cast must match that pool's element type; any other
        // type creates nothing.
        if(type == Item_Type.ITEM_TP_SHOOT)
        {
            ItemBallShoot item = (ItemBallShoot)itemBallShootPool.Create();
            item.SetPosition(pos);
            // The x speed is zero, so items move straight along y at itemVelocity, and its sign
            // sets the direction.
            item.SetVelocity(0, GameManager.Instance.itemVelocity);
        }
        else if(type == Item_Type.ITEM_TP_SPLIT)
        {
            ItemBallSplit item = (ItemBallSplit)itemBallSplitPool.Create();
            item.SetPosition(pos);
            item.SetVelocity(0, GameManager.Instance.itemVelocity);
        }
        else if(type == Item_Type.ITEM_TP_LIFE)
        {
            ItemLife item = (ItemLife)itemLifePool.Create();
            item.SetPosition(pos);
            item.SetVelocity(0, GameManager.Instance.itemVelocity);
        }
        else
        {

        }
    }
}
