/*
 * Round-trips the Level type through Unity's JsonUtility. It serializes a sample Level and logs
 * the result, then loads the "config/test" text asset from Resources, deserializes it, and logs
 * its data array and its ss field.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Level level = new Level();
        level.posX = 100;
        level.posY = 300;
        level.data = new int[5];
        for (int i = 0; i < 5; i++)
        {
            level.data[i] = 3;
        }

        string s = JsonUtility.ToJson(level);
        Debug.Log(s);

        TextAsset textAsset = Resources.Load<TextAsset>("config/test");
        // Resources.Load returns null if the asset is absent, and reading .text would then throw.
        string str = textAsset.text;

        Level level2 = JsonUtility.FromJson<Level>(str);
        for(int i = 0; i < level2.data.Length; i++)
        {
            Debug.Log("XX : " + level2.data[i]);
        }
        Debug.Log(level2.ss);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

[System.Serializable]
public class JsonInfo
{
    /// <summary>
    /// The matching JSON is an object with a "level" key that holds an array of Level objects.
    /// </summary>
    public Level[] level;
}

[System.Serializable]
public class Level
{
    public int posX;
    public int posY;
    public int[] data;
    /// <summary>
    /// JsonUtility does not serialize multidimensional arrays, so ss is left out of the output and
    /// is not filled in when reading.
    /// </summary>
    public int[,] ss;
}
