using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using AlneZo;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh device: no saved data, offline, Android, nothing in the scene.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly StringWriter errors = new StringWriter();
    readonly TextWriter console = Console.Out, consoleError = Console.Error;
    HttpListener server;

    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Application.platform = RuntimePlatform.Android;
        Application.internetReachability = NetworkReachability.NotReachable;
        Application.quitRequested = false;
        LevelModel.level.Clear();
        PhoenixPopupModel.msgList.Clear();
        PhoenixPopupModel.IsCustomAlwaysPopUp = false;
        PhoenixAdsModel.IsAdsShow = true;
        PhoenixAdsModel.VType = PhoenixAdsModel.VideoType.None;
        PhoenixAdsModel.InterstitialTimeTicks = null;
        PhoenixRatingModel.isThisTimeSkipRating = false;
        MarketModel.alreadyCheckpackage = string.Empty;
        UniAndroidPermission.granted.Clear();
        UniAndroidPermission.userRefuses = false;
        UnityPurchasing.purchasesSucceedForTests = false;
        NotificationManager.scheduled.Clear();
        AudioListener.pause = false;
        Console.SetOut(output);
        Console.SetError(errors);
    }

    /// <summary>What a script threw while the engine ran it fails the test.</summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(consoleError);
        if (server != null) server.Close();
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
        Assert.DoesNotContain("Exception:", errors.ToString());
    }

    /// <summary>What the game logged.</summary>
    protected string Errors()
    {
        return errors.ToString();
    }

    /// <summary>What the game printed since the last call.</summary>
    protected string Output()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Launches the game as the host does, to the home screen.</summary>
    protected static void Launch()
    {
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Loading);
        Engine.Run(6);
    }

    /// <summary>Stops the game; its saved data stays for the next launch.</summary>
    protected static void Close()
    {
        PlayerPrefs.Save();
        Engine.Reset();
        LevelModel.level.Clear();
        PhoenixPopupModel.msgList.Clear();
    }

    /// <summary>
    /// Serves the stand-in settings server's files on this machine, the game's links pointed at it
    /// and the network reachable; the reply to settings.json can be replaced.
    /// </summary>
    protected void Serve(Func<string, string> settingsReply = null)
    {
        server = new HttpListener();
        int port = 0;
        for (int tries = 0; tries < 20 && !server.IsListening; tries++)
        {
            port = new System.Random().Next(20000, 60000);
            server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            try { server.Start(); } catch (HttpListenerException) { }
        }
        var listener = server;
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                string file = Path.Combine(AppContext.BaseDirectory, "server", context.Request.Url.AbsolutePath.Trim('/'));
                string body = File.ReadAllText(file);
                if (settingsReply != null && file.EndsWith("settings.json")) body = settingsReply(body);
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        PhoenixAPIModel.BaseLink = "http://127.0.0.1:" + port + "/";
        PhoenixAPIModel.ApiProjectName = "settings.json";
        PhoenixAPIModel.ApiCrossPromo_Android = PhoenixAPIModel.BaseLink + "crosspromo.json";
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    protected static T Find<T>() where T : Component
    {
        return Engine.SceneObjects().Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    protected static GameObject Named(string name)
    {
        return Engine.SceneObjects().First(g => g.name == name);
    }

    protected static void Click(string name)
    {
        Named(name).GetComponent<Button>().onClick.Invoke();
        Engine.Run(Time.deltaTime);
    }

    /// <summary>Answers the open native dialog with the zero-based index of a button.</summary>
    protected static void Answer(int button)
    {
        Engine.SceneObjects().Select(g => g.GetComponent<MobileNativeAlert>()).Last(a => a != null).OnNativeAlertCallback(button.ToString());
        Engine.Run(Time.deltaTime);
    }

    /// <summary>A picture of the given colours, one pixel each, in a row from the bottom left.</summary>
    protected static Sprite Picture(params Color32[] pixels)
    {
        var texture = new Texture2D(pixels.Length, 1);
        texture.SetPixels32(pixels);
        return Sprite.Create(texture, new Rect(0, 0, pixels.Length, 1), new Vector2(0.5f, 0.5f));
    }
}
