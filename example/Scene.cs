/*
 * Builds the game world in code before the first frame: six object pools, each with an inactive
 * prefab, then the managers with the fields an inspector would set, then the screens with the
 * named children their scripts read. The pools and the beat are made first because the managers
 * are handed references to them. Each screen object is named after its class, which is what lets
 * Screens and the host's Look and Tap find it by name.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using PRILARIX;

/// <summary>
/// The host's part, as Unity's scene would hold it: every object of the game, with the fields its
/// inspector would set.
/// </summary>
public static class Scene
{
    public static readonly string[] Screens = { "StartUI", "SelectUI", "GameUI", "PauseUI", "SuccessUI", "FailUI", "WaitUI", "UnlockTipUI", "TipUI" };

    public static void Load()
    {
        // GameUI turns pointer positions into a world x through Camera.main.
        new GameObject("Main Camera").AddComponent<Camera>();

        // Balls get a body and a solid 12-unit box. Bricks and static bricks are solid but have no
        // body.
        Pool ballPool = MakePool<Ball>("ball", 12, true, false);
        Pool brickPool = MakePool<Brick>("brick", 12, false, false);
        Pool wallPool = MakePool<BrickStatic>("brickStatic", 12, false, false);
        // Items are triggers with bodies and a 24-unit box, so they report OnTriggerEnter2D rather
        // than bouncing.
        Pool shootPool = MakePool<ItemBallShoot>("itemBallShoot", 24, true, true);
        Pool splitPool = MakePool<ItemBallSplit>("itemBallSplit", 24, true, true);
        Pool lifePool = MakePool<ItemLife>("itemLife", 24, true, true);

        new GameObject("LoadManager").AddComponent<LoadManager>();
        new GameObject("SDKManager").AddComponent<SDKManager>();

        PurchaseManager purchase = new GameObject("PurchaseManager").AddComponent<PurchaseManager>();
        purchase.purchaseName = "remove_ads";
        purchase.purchasePrice = 1.99f;
        purchase.iosPurchaseName = "ios_remove_ads";
        purchase.iosPuchasePrice = 1.99f;
        purchase.unlockPurchaseName = "unlock_all_levels";
        purchase.unlockPurchasePrice = 2.99f;

        GameObject soundObject = new GameObject("SoundManager");
        soundObject.AddComponent<AudioSource>();
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        sound.btnSound = MakeSound("btn");
        sound.hitSound = MakeSound("hit");
        sound.propSound = MakeSound("prop");
        sound.failSound = MakeSound("fail");
        sound.successSound = MakeSound("success");
        sound.maxSimultaneousPlayCount = 3;

        new GameObject("StoreManager").AddComponent<StoreManager>();

        GameObject gameObject = new GameObject("GameManager");
        gameObject.AddComponent<Node>().autoCreate = true;
        GameManager game = gameObject.AddComponent<GameManager>();
        // GameUI launches a ball with velocity (0, ballVelocity), here (0, 600), straight up.
        game.ballVelocity = 600;
        game.itemVelocity = -300;

        GameObject beat = new GameObject("beat");
        beat.AddComponent<BoxCollider2D>().size = new Vector2(120, 16);
        // A ball is launched at y -414. The beat's 16-unit height is centred at -432, so its top
        // is at -424, and the 12-unit ball's bottom sits at -420, just above it.
        beat.transform.position = new Vector3(0, -432, -5);
        beat.SetActive(false);

        BallManager balls = new GameObject("BallManager").AddComponent<BallManager>();
        balls.ballPool = ballPool;
        balls.beat = beat.transform;
        balls.itemBallangle = 15;

        BrickManager bricks = new GameObject("BrickManager").AddComponent<BrickManager>();
        bricks.brickPool = brickPool;
        bricks.wallPool = wallPool;
        bricks.brickPanel = new GameObject("BrickPanel").AddComponent<BrickPanel>();
        bricks.brickPanel.autoCreate = true;

        ItemManager items = new GameObject("ItemManager").AddComponent<ItemManager>();
        items.itemBallShootPool = shootPool;
        items.itemBallSplitPool = splitPool;
        items.itemLifePool = lifePool;

        WallManager walls = new GameObject("WallManager").AddComponent<WallManager>();
        walls.upWall = new GameObject("upWall").transform;
        walls.downWall = new GameObject("downWall").transform;
        walls.leftWall = new GameObject("leftWall").transform;
        walls.rightWall = new GameObject("rightWall").transform;

        StartUI startUI = MakeScreen<StartUI>();
        startUI.soundOnBtn = Child(startUI, "soundOnBtn");
        startUI.soundOffBtn = Child(startUI, "soundOffBtn");
        startUI.removeAdsBtn = Child(startUI, "removeAdsBtn");
        startUI.moreGameBtn = Child(startUI, "moreGameBtn");
        startUI.redPoint = Child(startUI, "redPoint");
        startUI.restoreBtn = Child(startUI, "restoreBtn");

        SelectUI selectUI = MakeScreen<SelectUI>();
        // The Text component lets SelectUI set the label and lets Look print it.
        selectUI.levelLabel = Child(selectUI, "levelLabel").AddComponent<Text>();
        selectUI.starImg01 = Child(selectUI, "starImg01");
        selectUI.starImg02 = Child(selectUI, "starImg02");
        selectUI.starImg03 = Child(selectUI, "starImg03");
        selectUI.starImg04 = Child(selectUI, "starImg04");
        selectUI.starImg05 = Child(selectUI, "starImg05");
        selectUI.lockImg = Child(selectUI, "lockImg");

        GameUI gameUI = MakeScreen<GameUI>();
        gameUI.lifeImgs = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // The names run from lifeImg01 to lifeImg05. GameUI shows image i only while i is
            // below CurLife, so 3 lives show the first three images.
            gameUI.lifeImgs[i] = Child(gameUI, "lifeImg0" + (i + 1));
        }

        TipUI tipUI = MakeScreen<TipUI>();
        tipUI.tipText = Child(tipUI, "tipText").AddComponent<Text>();

        UIManager ui = new GameObject("UIManager").AddComponent<UIManager>();
        ui.startUI = startUI;
        ui.selectUI = selectUI;
        ui.gameUI = gameUI;
        // Screens whose scripts read no fields get no children.
        ui.pauseUI = MakeScreen<PauseUI>();
        ui.successUI = MakeScreen<SuccessUI>();
        ui.failUI = MakeScreen<FailUI>();
        ui.waitUI = MakeScreen<WaitUI>();
        // Only the wait screen starts hidden here.
        ui.waitUI.gameObject.SetActive(false);
        ui.unlockTipUI = MakeScreen<UnlockTipUI>();
        ui.tipUI = tipUI;
    }

    // A pool and its prefab: a Node of that class with a box collider and a sprite, and a body for
    // what moves. A prefab is not in play, so it stays inactive.
    static Pool MakePool<T>(string name, float size, bool body, bool trigger) where T : Node, new()
    {
        GameObject prefab = new GameObject(name);
        // The prefab is made inactive before any component is added, so its Node is never in play.
        prefab.SetActive(false);
        prefab.AddComponent<T>();
        BoxCollider2D collider = prefab.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(size, size);
        collider.isTrigger = trigger;
        prefab.AddComponent<SpriteRenderer>();
        if (body)
        {
            prefab.AddComponent<Rigidbody2D>();
        }

        Pool pool = new GameObject(name + "Pool").AddComponent<Pool>();
        // Pool keeps its prefab in a non-public field named reference. If that field were renamed,
        // GetField would return null and SetValue would throw.
        typeof(Pool).GetField("reference", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pool, prefab);
        return pool;
    }

    // A placeholder clip: a name and 0.2 s, no sound.
    static SoundManager.Sound MakeSound(string name)
    {
        SoundManager.Sound sound = new SoundManager.Sound();
        sound.audio = new AudioClip(name, 0.2f);
        return sound;
    }

    static T MakeScreen<T>() where T : MonoBehaviour, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static GameObject Child(Component parent, string name)
    {
        GameObject child = new GameObject(name);
        // Passing false keeps the child's local position at zero instead of its world position.
        // Look walks the children in the order they are added.
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
