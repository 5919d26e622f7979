/*
 * Loads a color table from a JSON config and serves colors by integer key. GetInstance lazily
 * creates one shared instance. LoadColorConfig queues the "Config/color" asset with the load
 * manager, and LoadComplete receives the loaded item and fills the dictionary that GetColor and
 * ColorDic read. Until that callback has run, GetColor returns black for every key.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ColorManager
{
    private static ColorManager Instance = null;
    /// <summary>
    /// Config channels are 0–255 integers; dividing by this maps them into Unity's 0–1 color range.
    /// </summary>
    public const float colorConst = 255f;

    private Dictionary<int, Color> colorDic = new Dictionary<int, Color>();
    public Dictionary<int, Color> ColorDic
    {
        get
        {
            return colorDic;
        }
    }

    public static ColorManager GetInstance()
    {
        if(Instance == null)
        {
            Instance = new ColorManager();
        }
        return Instance;
    }

    public void LoadColorConfig()
    {
        LoadManager.Instance.AddLoadConfig("Config/color", LoadComplete);
    }

    public void LoadComplete(LoadItem item)
    {
        TextAsset content = item.resAsset as TextAsset;
        string jsonString = content.text;
        JsonData jsonData = JsonMapper.ToObject(jsonString);
        if(jsonData.ContainsKey("data"))
        {
            JsonData data = jsonData["data"];
            for(int i =0;i<data.Count;++i)
            {
                JsonData element = data[i];
                if(element.ContainsKey("index"))
                {
                    int index = int.Parse(element["index"].ToString());

                    if(element.ContainsKey("color"))
                    {
                        JsonData colors = element["color"];
                        
                        // Entries without exactly three channels are skipped. With no alpha given,
                        // the three-argument Color constructor sets alpha to 1.
                        if (colors.Count != 3)
                            continue;

                        // For example, [255, 128, 0] becomes (1, about 0.502, 0).
                        Color color = new Color((int.Parse(colors[0].ToString()) / colorConst),
                            (int.Parse(colors[1].ToString()) / colorConst), (int.Parse(colors[2].ToString()) / colorConst));

                        // Dictionary.Add throws on a repeated index, which ends the parse of the
                        // remaining entries.
                        colorDic.Add(index, color);
                    }                    
                }
            }
        }



    }

    public Color GetColor(int key)
    {
        if(colorDic.ContainsKey(key) == true)
        {
            return colorDic[key];
        }
        // Unknown keys fall back to black instead of throwing.
        return Color.black;
    }
}
