/*
 * Covers scene start-up. A lobby controller handles a socket message and moves to another scene,
 * and Loadding fetches its config over HTTP before loading Login. Serve runs an HttpListener on a
 * background thread. It records each path requested and can fail the first requests, either with
 * 404 or with a given body. An environment variable maps config.example to the listener's port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
        // The lobby shows User.money with a thousands separator and a $.
        Assert.Contains("label SelectZone/lblMoney = 250,000 $", output);
        Host.Handle("plugin LobbyPlugin {\"cmd\":505,\"27\":4}");
        Assert.Empty(PlayerLoop.Exceptions);
        Host.Handle("click SelectZoneVC.SendExp");
        Assert.Equal("ExpLevel", Application.loadedLevelName);
        Assert.NotNull(Host.Get<ExpLevel>());

        Host.Start("Login", output.Add);
        Assert.Equal(new[] { "Login" }, PlayerLoop.LoadedLevels);
        // Starting Login afresh leaves Login as the only level loaded, and no object is named
        // Login.
        Assert.Null(GameObject.Find("Login"));
    }

    // A small local config server: the first `failures` requests answer 404, or `broken` when it is given.
    static HttpListener Serve(int failures, List<string> asked, out int port, string broken = null)
    {
        var listener = new HttpListener();
        // A random port between 20000 and 39999 (Next's upper bound is exclusive) makes a clash
        // with another listener less likely.
        port = new System.Random().Next(20000, 40000);
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                // GetContext throws once the listener is stopped when the test disposes it, and
                // that ends the thread.
                try { c = listener.GetContext(); } catch { return; }
                lock (asked) asked.Add(c.Request.Url.AbsolutePath);
                // The count includes this request, so with failures of 1 only the first fails: 1
                // <= 1 fails, 2 <= 1 does not.
                bool failing = asked.Count <= failures;
                byte[] body = Encoding.UTF8.GetBytes(failing && broken != null ? broken : "{\"ip\":\"127.0.0.1\",\"port\":\"9899\",\"support\":\"0900 111 222\",\"charing\":\"1\",\"email\":\"help@example.com\"}");
                // If broken is given, a failing request gets status 200 with that body; otherwise
                // it gets 404 with the normal body.
                c.Response.StatusCode = failing && broken == null ? 404 : 200;
                c.Response.OutputStream.Write(body);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    // Loadding fills its bar on a real-time timer: the host's waits let real time pass.
    [Fact]
    public void LoaddingFetchesItsConfigThenLoadsLoginAndTheLobbysHelpShowsTheConfigsContacts()
    {
        var asked = new List<string>();
        using HttpListener server = Serve(0, asked, out int port);
        Environment.SetEnvironmentVariable("UNITY_STANDIN_HOSTS", "config.example=127.0.0.1:" + port);
        Host.Start("Loadding");
        Host.Handle("wait 3");
        Assert.Equal(new[] { "/download/android1.json" }, asked);
        // The config gives the port as the string "9899", and it arrives as the number 9899.
        Assert.Equal(("127.0.0.1", 9899, "1"), (User.ip, User.port, User.charing));
        Assert.Equal("Login", PlayerLoop.LoadedLevels.Last());
        Host.Handle("load SelectZone");                    // in the place of Login
        Host.Handle("wait 1.2");
        Host.Handle("click SelectZoneVC.clickHelp");
        Help help = Host.Get<Help>();
        Assert.Equal(("Gọi \n cho chúng tôi. \n0900 111 222", "Gửi Email \n cho chúng tôi. \nhelp@example.com"),
            (help.lbwhatsapp.transform.GetChild(0).GetComponent<UILabel>().text, help.lbMail.transform.GetChild(0).GetComponent<UILabel>().text));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("{\"ip\":\"127.0.0.1\"}")]   // a config without its port
    public void LoaddingShowsItsAlertAndFetchesAgainWhenTheFetchFails(string broken)
    {
        var asked = new List<string>();
        using HttpListener server = Serve(1, asked, out int port, broken);
        Environment.SetEnvironmentVariable("UNITY_STANDIN_HOSTS", "config.example=127.0.0.1:" + port);
        Host.Start("Loadding");
        // Two frames are enough for the failed fetch to show goAlert, before any time is waited.
        PlayerLoop.Tick(Host.Frame);
        PlayerLoop.Tick(Host.Frame);
        Assert.True(Host.Object("goAlert").activeSelf);
        Host.Handle("wait 3");
        // After the failure, the second fetch asks for a different path, and that one succeeds.
        Assert.Equal(new[] { "/download/android1.json", "/download/ios1.json" }, asked);
        Assert.Contains("Login", PlayerLoop.LoadedLevels);
    }
}
