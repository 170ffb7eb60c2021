using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartsOnASceneWhoseControllerListensToTheSocket()
    {
        var output = new List<string>();
        User.money = "250000";
        Host.Start("SelectZone", output.Add);
        Assert.Contains("label SelectZone/lblMoney = 250,000 $", output);
        Host.Handle("plugin LobbyPlugin {\"cmd\":505,\"27\":4}");
        Assert.Empty(PlayerLoop.Exceptions);
        Host.Handle("click SelectZoneVC.SendExp");
        Assert.Equal("ExpLevel", Application.loadedLevelName);
        Assert.NotNull(Host.Get<ExpLevel>());

        Host.Start("Login", output.Add);
        Assert.Equal(new[] { "Login" }, PlayerLoop.LoadedLevels);
        Assert.Null(GameObject.Find("Login"));
    }

    // A small local config server: the first `failures` requests answer 404.
    static HttpListener Serve(int failures, List<string> asked, out int port)
    {
        var listener = new HttpListener();
        port = new System.Random().Next(20000, 40000);
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch { return; }
                lock (asked) asked.Add(c.Request.Url.AbsolutePath);
                byte[] body = Encoding.UTF8.GetBytes("{\"ip\":\"127.0.0.1\",\"port\":\"9899\",\"support\":\"0900 111 222\",\"charing\":\"1\",\"email\":\"help@example.com\"}");
                c.Response.StatusCode = asked.Count <= failures ? 404 : 200;
                c.Response.OutputStream.Write(body);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void RunUntilLevel(string level)
    {
        for (int i = 0; i < 500 && !PlayerLoop.LoadedLevels.Contains(level); i++)
        {
            PlayerLoop.Tick(Host.Frame);
            Thread.Sleep(20);
        }
    }

    [Fact]
    public void LoaddingFetchesItsConfigThenLoadsLogin()
    {
        var asked = new List<string>();
        using HttpListener server = Serve(0, asked, out int port);
        Environment.SetEnvironmentVariable("UNITY_STANDIN_HOSTS", "config.example=127.0.0.1:" + port);
        Host.Start("Loadding");
        RunUntilLevel("Login");
        Assert.Equal(new[] { "/download/android1.json" }, asked);
        Assert.Equal(("127.0.0.1", 9899, "0900 111 222", "1", "help@example.com"), (User.ip, User.port, User.numberSupport, User.charing, User.email));
        Assert.Contains("Login", PlayerLoop.LoadedLevels);
    }

    [Fact]
    public void LoaddingShowsItsAlertAndFetchesAgainWhenTheFetchFails()
    {
        var asked = new List<string>();
        using HttpListener server = Serve(1, asked, out int port);
        Environment.SetEnvironmentVariable("UNITY_STANDIN_HOSTS", "config.example=127.0.0.1:" + port);
        Host.Start("Loadding");
        PlayerLoop.Tick(Host.Frame);
        PlayerLoop.Tick(Host.Frame);
        Assert.True(Host.Object("goAlert").activeSelf);
        RunUntilLevel("Login");
        Assert.Equal(new[] { "/download/android1.json", "/download/ios1.json" }, asked);
        Assert.Contains("Login", PlayerLoop.LoadedLevels);
    }
}
