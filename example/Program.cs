/*
 * Runs the game from a console. Main can first point the game's settings and cross-promo links at
 * a given server, then registers the scenes, loads the loading scene and advances the engine
 * before reading commands. Each input line is split into words and handed to Run. Call and Click
 * find their targets among Engine.SceneObjects, and Call accepts only components recorded in
 * Scenes.Placed. A failing command prints its message and the loop goes on, and one frame of time
 * passes after every command.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AlneZo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game as Unity would: the loading scene, then "Scene_1", then one command a line from
/// standard input. With the URL of the settings server as argument, the game's links point at it,
/// the network counts as reachable, and the saved data starts fresh.
/// </summary>
public static class Program
{
    const string Help = "commands: call <Component> <Method> [args] | click <object or item name> | answer <button index> | wait <seconds> | key Escape | pause | resume | show | quit";

    public static int Main(string[] args)
    {
        if (args.Length > 0)
        {
            // Trailing slashes are trimmed and exactly one is appended, so an argument with or
            // without a final slash gives the same base; the cross-promo link is built from this.
            string server = args[0].TrimEnd('/') + "/";
            PhoenixAPIModel.BaseLink = server;
            PhoenixAPIModel.ApiProjectName = "settings.json";
            PhoenixAPIModel.ApiCrossPromo_Android = PhoenixAPIModel.ApiCrossPromo_iOS = server + "crosspromo.json";
            // The network is reported reachable, so code such as WatchVideo does not take its
            // offline branch.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // The stored data is wiped and written at once, so the session starts with nothing
            // saved.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }
        // Registration has to come before LoadScene, since loading looks up the builder by scene
        // name.
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Loading);
        // Advances six seconds, as "wait 6" would, before the first prompt.
        Engine.Run(6);
        Console.WriteLine("Ready. " + Help);

        string line;
        // The loop stops at the end of input, when ReadLine gives null, or once the game has asked
        // to quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces add no empty words and a blank line is
            // skipped.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown inside the called method in
                // TargetInvocationException, so the inner one is printed. A command with too few
                // words ends up here too.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
            // Runs even after a failed command, so time keeps moving at one frame a command.
            Engine.Run(Time.deltaTime);
        }
        PlayerPrefs.Save();
        return 0;
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "call":
                Call(words[1], words[2], words.Skip(3).ToArray());
                break;
            case "click":
                Click(string.Join(" ", words.Skip(1)));
                break;
            case "answer":
                // Takes the last alert that SceneObjects lists. The index goes in as text, the
                // form the native side sends.
                var alert = Engine.SceneObjects().Select(g => g.GetComponent<MobileNativeAlert>()).LastOrDefault(a => a != null);
                if (alert == null) throw new InvalidOperationException("no native alert is open");
                alert.OnNativeAlertCallback(words[1]);
                break;
            case "wait":
                Engine.Run(float.Parse(words[1]));
                break;
            case "key":
                // The key is held for exactly one frame and then released. An unknown key name
                // makes Enum.Parse throw.
                Input.heldKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Run(Time.deltaTime);
                Input.heldKeys.Clear();
                break;
            case "pause":
            case "resume":
                Engine.ApplicationPause(words[0] == "pause");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(Help);
                break;
        }
    }

    /// <summary>What a button's OnClick does: a public method of a component saved in the scene, with its arguments.</summary>
    static void Call(string componentName, string methodName, string[] args)
    {
        // Matches by the short type name and takes the first component that is also in
        // Scenes.Placed.
        var component = Engine.SceneObjects().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == componentName && Scenes.Placed.Contains(c));
        if (component == null) throw new InvalidOperationException("no " + componentName + " in the scene");
        // Takes the first public overload that can take this many arguments, with every parameter
        // past them having a default. For example, "call HomeScript DrawerSideMenuClick 1" fits
        // DrawerSideMenuClick(int).
        var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length >= args.Length
            && m.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue));
        if (method == null) throw new InvalidOperationException(componentName + " has no method " + methodName + " taking " + args.Length + " arguments");
        var parameters = method.GetParameters();
        // Missing trailing parameters take their defaults, enum parameters parse by member name,
        // and other parameters go through Convert.ChangeType, so "1" becomes the int 1.
        var values = parameters.Select((p, i) => i >= args.Length ? p.DefaultValue
            : p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
        var result = method.Invoke(component, values);
        // Void results and coroutine enumerators are not printed.
        if (method.ReturnType != typeof(void) && !(result is System.Collections.IEnumerator)) Console.WriteLine(result);
    }

    /// <summary>Clicks the active button of that object name, or of the picture tile of that item name.</summary>
    static void Click(string name)
    {
        // Takes the first active object that is named so, or whose PhoenixItem has that itemName,
        // and that also has a Button; matches without a Button are passed over.
        var button = Engine.SceneObjects().Where(g => g.activeInHierarchy && (g.name == name || g.GetComponent<PhoenixItem>()?.itemName == name))
            .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null) throw new InvalidOperationException("no active button " + name);
        button.onClick.Invoke();
    }

    /// <summary>Prints the active objects that show something: texts, buttons, pictures and the board.</summary>
    static void Show()
    {
        foreach (var go in Engine.SceneObjects().Where(g => g.activeInHierarchy))
        {
            // Two spaces for each ancestor, so a root object has no indent.
            string indent = new string(' ', 2 * Depth(go.transform));
            var item = go.GetComponent<PhoenixItem>();
            var board = go.GetComponent<PhoenixBoard>();
            var text = go.GetComponent<Text>();
            // Checks run in order: picture, board, button, text, then a bare name for other
            // objects with children. Leaves matching none of these are left out.
            if (item != null) Console.WriteLine(indent + go.name + " [picture " + item.itemName + "]");
            else if (board != null) Console.WriteLine(indent + go.name + " [board, number " + board.number + (board.isGameComplete ? ", complete" : string.Empty) + "]");
            else if (go.GetComponent<Button>() != null) Console.WriteLine(indent + go.name + " [button]");
            else if (text != null) Console.WriteLine(indent + go.name + ": " + text.text);
            else if (go.transform.childCount > 0) Console.WriteLine(indent + go.name);
        }
    }

    static int Depth(Transform t)
    {
        // Counts parents recursively: a root gives 0 and its direct child gives 1.
        return t.parent == null ? 0 : 1 + Depth(t.parent);
    }
}
