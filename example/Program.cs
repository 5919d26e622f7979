/*
 * Drives the game from text: each input line is split on spaces, and its first word picks an
 * action: tap a button method, move or lift the pointer, let time pass, switch focus, or print the
 * screens. Any other non-empty command prints the usage. Tap looks up an active object by name and
 * calls a parameterless method ending in BtnClick on the first of its MonoBehaviours that has one.
 * Look prints each screen's active children, with any Text, then one line of game counters.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The host: builds the scene, then runs one frame after each typed command until the input ends.
Scene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A blank line leaves the command empty, so nothing is printed, yet the frame below still
    // runs.
    string command = words.Length > 0 ? words[0] : "";
    if (command == "tap" && words.Length == 3)
    {
        Tap(words[1], words[2]);
    }
    else if (command == "drag" && words.Length == 2)
    {
        Engine.Pointer(float.Parse(words[1]), true);
    }
    else if (command == "release")
    {
        // Release lifts the pointer where it already is, at the current mouse x.
        Engine.Pointer(Input.mousePosition.x, false);
    }
    else if (command == "wait" && words.Length == 2)
    {
        Engine.Frames(float.Parse(words[1]));
    }
    else if (command == "focus" && words.Length == 2)
    {
        Engine.Focus(words[1] == "on");
    }
    else if (command == "look")
    {
        Look();
    }
    else if (command != "")
    {
        Console.WriteLine("commands: tap <object> <method>, drag <x>, release, wait <seconds>, focus <on|off>, look");
    }
    Engine.Frame();
}

// A tap reaches only a ...BtnClick method of an active object, as a button on screen would.
static void Tap(string objectName, string method)
{
    GameObject target = GameObject.Find(objectName);
    foreach (MonoBehaviour behaviour in target ? target.GetComponents<MonoBehaviour>() : new MonoBehaviour[0])
    {
        // Type.EmptyTypes picks the public overload with no parameters, and the name must also end
        // in BtnClick, so a tap cannot call any other method.
        MethodInfo button = behaviour.GetType().GetMethod(method, Type.EmptyTypes);
        if (method.EndsWith("BtnClick") && button != null)
        {
            button.Invoke(behaviour, null);
            return;
        }
    }
    Console.WriteLine("no button " + objectName + " " + method);
}

static void Look()
{
    foreach (string name in Scene.Screens)
    {
        GameObject screen = GameObject.Find(name);
        if (!screen)
        {
            continue;
        }
        string children = "";
        foreach (Transform child in screen.transform)
        {
            // activeSelf reads the child's own flag, so hidden children are left out, such as life
            // images past the current life count.
            if (child.gameObject.activeSelf)
            {
                Text text = child.GetComponent<Text>();
                children += " " + child.name + (text ? " \"" + text.text + "\"" : "");
            }
        }
        Console.WriteLine(name + ":" + children);
    }
    Console.WriteLine("state " + GameManager.Instance.GameState + " level " + StoreManager.Instance.CurSelectLevel
        + " lives " + StoreManager.Instance.CurLife + " balls " + BallManager.Instance.ballPool.Count()
        + " bricks " + BrickManager.Instance.brickPool.Count() + " items "
        + (ItemManager.Instance.itemBallShootPool.Count() + ItemManager.Instance.itemBallSplitPool.Count() + ItemManager.Instance.itemLifePool.Count()));
}
