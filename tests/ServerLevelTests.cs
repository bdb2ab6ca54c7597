/*
 * Starts a LevelServer on a free loopback port for each test and points
 * ServerSetup.LevelsServerAddress at it. The tests then drive publishing, fetching, checking,
 * rating and banning a community level, and also cover an empty server. xUnit creates a new
 * instance for every test, so the constructor and Dispose wrap each test with a fresh server and
 * put the address back afterwards. Stored and State read the server's level table under a lock on
 * that table.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// Community levels: the game talks to the level-server stand-in started in-process on a free
/// loopback port.
/// </summary>
public class ServerLevelTests : IDisposable
{
    private readonly LevelServer server;
    /// <summary>
    /// Field initializers run before the constructor body, so this keeps the address from before
    /// the change for Dispose to restore.
    /// </summary>
    private readonly string address = ServerSetup.LevelsServerAddress;

    public ServerLevelTests()
    {
        // Binding to port 0 lets the system choose a free port; the probe is stopped so the server
        // can bind to that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = new LevelServer(port);
        server.Start();
        ServerSetup.LevelsServerAddress = "http://127.0.0.1:" + port + "/editor/";
    }

    public void Dispose()
    {
        server.Stop();
        ServerSetup.LevelsServerAddress = address;
    }

    /// <summary>
    /// Runs frames (at most ten seconds' worth; a frame takes real time while a request is out)
    /// until the condition holds.
    /// </summary>
    private static void Until(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++)
        {
            EngineHost.Step();
        }
        Assert.True(done());
    }

    private StoredLevel Stored(string id)
    {
        lock (server.Levels)
        {
            StoredLevel level;
            // An unknown id gives null.
            return server.Levels.TryGetValue(id, out level) ? level : null;
        }
    }

    private string State(string id)
    {
        StoredLevel level = Stored(id);
        return level == null ? null : level.State;
    }

    [Fact]
    public void PublishedLevelIsFetchedMarkedRatedAndBanned()
    {
        LevelConfig played = TestGame.PlayLevel(1, level =>
        {
            level.id = "community-7";
            level.author = "Ann";
            level.description = "Two loops";
        });
        ServerLevels.Publish(The.level);
        Until(() => Stored("community-7") != null && !ServerLevels.sending);
        Assert.Equal("unchecked", State("community-7"));
        // The publisher is recorded as the device ID and the partner joined by "@".
        Assert.Equal(GlobalSetup.deviceID + "@" + PartnerSetup.partner, Stored("community-7").Publisher);

        ScenesLogic.LoadUnCheckedLevelButton();
        Assert.Equal(Localization.Get("CheckLevelWarning"), TestGame.Popup<ConfirmPopup>().text);
        TestGame.Do("click " + Localization.Get("CheckLevelWarningButton"));
        // Waits until a different level has loaded and its GUI buttons are present.
        Until(() => The.level != null && The.level != played && EngineHost.GuiButtons.Count > 0);
        Assert.Equal(GameKind.RandomServerLevel, The.gameKind);
        Assert.Equal("Level01", SceneBuilders.Names[Application.loadedLevel]);
        Assert.Equal("community-7", The.level.id);
        Assert.Contains("Ann", EngineHost.GuiLabels);
        Assert.Contains("Two loops", EngineHost.GuiLabels);

        TestGame.Do("click " + Localization.Get("MarkAsChecked"));
        // The request is already in flight straight after the click.
        Assert.True(ServerLevels.sending);
        Until(() => State("community-7") == "checked" && !ServerLevels.sending);
        // Clicking the "4" button rates the level 4.
        TestGame.Do("click 4");
        Until(() => Stored("community-7").Ratings.Count > 0 && !ServerLevels.sending);
        Assert.Equal(new[] { 4 }, Stored("community-7").Ratings);

        // Banning also asks for the next unchecked level; none is left, so the popup offers the
        // way back to the campaign.
        TestGame.Do("click " + Localization.Get("MarkAsBanned"));
        Until(() => State("community-7") == "banned" && TestGame.Popup<ConfirmPopup>() != null);
        Assert.Equal(Localization.Get("NoRandomLevels"), TestGame.Popup<ConfirmPopup>().text);
        TestGame.Do("click " + Localization.Get("Close"));
        // Closing the popup returns to scene 1 and switches the game back to Campaign.
        Until(() => Application.loadedLevel == 1);
        Assert.Equal(GameKind.Campaign, The.gameKind);
    }

    [Fact]
    public void EmptyServerOffersNoRandomLevels()
    {
        TestGame.Start();
        ScenesLogic.LoadCheckedLevelButton();
        Until(() => TestGame.Popup<ConfirmPopup>() != null);
        ConfirmPopup popup = TestGame.Popup<ConfirmPopup>();
        Assert.Equal(Localization.Get("NoRandomLevels"), popup.text);
        // The popup offers OK and Close; OK leads back to scene 1 with no popups left showing.
        Assert.Equal(new[] { Localization.Get("OK"), Localization.Get("Close") }, popup.buttons);
        TestGame.Do("click " + Localization.Get("OK"), "run 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(GameKind.Campaign, The.gameKind);
        Assert.False(IngamePopup.PopupsShown());
    }
}
