using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The escape game's stats (httpManager), answered by the server stand-in.
/// </summary>
public class ServerTests : GameTest
{
    [Fact]
    public void EscapeStatsAreInsertedThenUpdatedWithThePayDate()
    {
        ServerFixture.Restart(); // no rows yet: the engine's Random makes the same userId in every test
        Text debug = StatsManager();
        Assert.True(RunWhileWaiting(() => debug.text.StartsWith("insert:")));
        string userId = PlayerPrefs.GetString("userId");
        Assert.Equal("insert:" + userId, debug.text);

        PlayerPrefs.SetString("payDate", "2020-05-06 07:08:09");
        GameObject.Find("httpManager").SendMessage("OnApplicationPause", true);
        Assert.True(RunWhileWaiting(() => debug.text.StartsWith("payDate:")));
        Assert.Equal("payDate:2020-05-06 07:08:09", debug.text);
        Assert.Equal("2020-05-06 07:08:09", PlayerPrefs.GetString("payDate"));
    }

    [Fact]
    public void AnEscapeStatsInsertThatCannotReachTheServerIsTriedFiveTimesThenTheIdIsDropped()
    {
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);   // no network
        try
        {
            Text debug = StatsManager();
            Assert.True(RunWhileWaiting(() => debug.text == "insert失敗"), debug.text);
            Assert.Equal("", PlayerPrefs.GetString("userId"));
        }
        finally
        {
            WebRequest.DefaultWebProxy = proxy;
        }
    }

    /// <summary>httpManager with updateUserData, started; the debug text its replies are shown in.</summary>
    static Text StatsManager()
    {
        var b = new SceneBuild();
        b.Obj("httpManager", typeof(httpManager), typeof(updateUserData));
        Text debug = b.Add<Text>("httpManager/adCanvas/adDebugText");
        b.Done();
        return debug;
    }

    /// <summary>httpManager answers on a thread-pool callback, so frames run while the answer is on its way.</summary>
    static bool RunWhileWaiting(Func<bool> condition)
    {
        for (int i = 0; i < 300 && !condition(); i++)
        {
            Host.Frame();
            Thread.Sleep(10);
        }
        Host.Frame();
        return condition();
    }
}
