using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the host, a player and the Android side would.
static class Game
{
    static StringWriter output = new StringWriter();

    // What the game wrote since the last Clear (android:, sound: and Debug.Log lines).
    public static string Out { get { return output.ToString(); } }
    public static void Clear() { output.GetStringBuilder().Clear(); }

    // A fresh start: the last scene destroyed and the plain singletons cleared; only a first start
    // forgets the PlayerPrefs.
    public static void Start(bool first = true, float seconds = 1)
    {
        Engine.Unload();
        foreach (Type t in new[] { typeof(ColorManager), typeof(LevelFileManager), typeof(LevelManager) })
            t.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Single().SetValue(null, null);
        Time.timeScale = 1;
        if (first) PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Clear();
        Scene.Load();
        Engine.Frames(seconds);
    }

    // A tap on a button of an active screen, then a frame.
    public static void Tap<T>(string method) where T : MonoBehaviour
    {
        typeof(T).GetMethod(method).Invoke(Screen<T>(), null);
        Engine.Frame();
    }

    public static T Screen<T>() where T : MonoBehaviour
    {
        GameObject screen = GameObject.Find(typeof(T).Name);
        Assert.True(screen, typeof(T).Name + " is not shown");
        return screen.GetComponent<T>();
    }

    public static bool Shown(string name) { return GameObject.Find(name); }

    public static string[] ShownScreens() { return Scene.Screens.Where(Shown).ToArray(); }

    // From the start screen into a round of the selected level.
    public static void Play(int nextTaps = 0)
    {
        Tap<StartUI>("OnStartBtnClick");
        for (int i = 0; i < nextTaps; i++) Tap<SelectUI>("OnNextBtnClick");
        Tap<SelectUI>("OnStartBtnClick");
    }

    // A tap on the play field at screen x, which launches a ball from the beat there.
    public static void Launch(float x)
    {
        Engine.Pointer(x, true);
        Engine.Frame();
        Engine.Pointer(x, false);
        Engine.Frame();
    }

    // Launches a ball away from the bricks, then moves the beat so that the ball is missed.
    public static void Miss()
    {
        int lives = StoreManager.Instance.CurLife;
        Launch(60);
        Engine.Pointer(660, true);
        Until(() => StoreManager.Instance.CurLife < lives, 5);
    }

    public static void Until(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Frame();
        Assert.True(done(), "not done in " + seconds + " s");
    }

    public static GameManager Manager { get { return GameManager.Instance; } }
    public static StoreManager Store { get { return StoreManager.Instance; } }
    public static Game_State State { get { return GameManager.Instance.GameState; } }
}
