// The host example: does Unity's part for the game's scripts. It registers the scenes, starts the
// title scene and runs the frames; it reads the user's clicks as lines on standard input and after
// each prints the screen: the active objects with their texts, the open dialog among them.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    // The optional argument names the menu button that opened the shop (Purchase_Btn,
    // ShopSaber_Btn, ShopItem_Btn), as the home screen would.
    public static void Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Scenes.Register();
        Start(args.Length > 0 ? args[0] : string.Empty);
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Input(line));
        }
    }

    public static void Start(string button)
    {
        GameManager.BackContents = button;
        Application.LoadLevel("Title");
        Run();
    }

    // Runs frames until the game waits for the user: nothing loads and no coroutine runs, but for
    // one that waits on a dialog.
    public static void Run()
    {
        for (int frame = 0; frame < 2 || Engine.Busy && (Engine.Loading || !DialogOpen()) && frame < 20000; frame++)
        {
            Engine.Step();
            if (Engine.Loading)
            {
                Thread.Sleep(1);
            }
        }
    }

    // "name" presses the button of that name, or calls the shop's handler of that name;
    // "name = text" types the text into the field of that name.
    public static string Input(string line)
    {
        string[] parts = line.Split(new[] { '=' }, 2);
        string name = parts[0].Trim();
        GameObject go = GameObject.Find(name);
        ChangeShop shop = Engine.Objects().Select(o => o.GetComponent<ChangeShop>()).FirstOrDefault(c => c != null);
        MethodInfo handler = typeof(ChangeShop).GetMethod(name, Type.EmptyTypes);
        if (parts.Length == 2 && go != null)
        {
            go.GetComponentsInChildren<Text>().First().text = parts[1].Trim();
            return Screen();
        }
        if (go != null && go.GetComponent<Button>() != null)
        {
            if (!go.GetComponent<Button>().interactable)
            {
                return name + " is disabled\n";
            }
            go.GetComponent<Button>().onClick.Invoke();
        }
        else if (shop != null && handler != null)
        {
            handler.Invoke(shop, null);
        }
        else
        {
            return "Nothing here is called " + name + "\n";
        }
        Run();
        return Screen();
    }

    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("---- diamond: " + GameManager.diamond + "\n");
        foreach (GameObject go in Engine.Objects().Where(o => o.activeInHierarchy))
        {
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                screen.Append("  ");
            }
            screen.Append(go.name);
            Text text = go.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                screen.Append(": ").Append(text.text.Replace("\n", " / "));
            }
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                screen.Append(button.interactable ? " [button]" : " [disabled]");
            }
            Billing billing = go.GetComponent<Billing>();
            if (billing != null && billing.answer != null)
            {
                screen.Append(": ").Append(billing.answer);
            }
            screen.AppendLine();
        }
        return screen.ToString();
    }

    private static bool DialogOpen()
    {
        return Engine.Objects().Any(o => o.activeInHierarchy && o.GetComponent<ErrorDialog2>() != null);
    }
}
