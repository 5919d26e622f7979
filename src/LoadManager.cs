using UnityEngine;

/// <summary>
/// What a load hands to its callback: the path asked for and the asset found there.
/// </summary>
public class LoadItem
{
    public string path;
    public Object resAsset;
}

/// <summary>
/// Loads config assets from Resources and hands each one to its callback.
/// </summary>
public class LoadManager : MonoBehaviour
{
    //单例
    public static LoadManager Instance { get; private set; }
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

    public void AddLoadConfig(string path, System.Action<LoadItem> callback)
    {
        LoadItem item = new LoadItem();
        item.path = path;
        item.resAsset = Resources.Load<TextAsset>(path);

        callback(item);
    }
}
