/*
 * Runs TileUtil.UpdateLiveTile against the stub ranking server, started as a child process and
 * reached through FENSARA_API_URL, then checks the tile's notifications and the saved update time.
 * The second fact points at a port where no server is started. Both facts share the one static
 * TileUpdater.
 */
using FensaRa.CommonLib.Configuration;
using FensaRa.CommonLib.Utils;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Windows.UI.Notifications;
using Xunit;

public class TileUtilTest
{
    private readonly TileUpdater tile = TileUpdateManager.CreateTileUpdaterForApplication();

    [Fact]
    public async Task UpdateLiveTileShowsYesterdaysRanking()
    {
        var start = DateTime.Now;
        var server = Process.Start(new ProcessStartInfo("dotnet", "RecoApiServer.dll http://localhost:8093/ rankings.json") { RedirectStandardOutput = true });
        // Waits for the server's listening line, so no request is sent before it starts.
        server.StandardOutput.ReadLine();
        Environment.SetEnvironmentVariable("FENSARA_API_URL", "http://localhost:8093/");
        await TileUtil.UpdateLiveTile(false);
        server.Kill();
        Assert.Equal(4, tile.Notifications.Count);
        var first = tile.Notifications[0].Content.OuterXml;
        Assert.Contains(string.Format("【1位】{0:MM/dd}", start.AddDays(-1)), first);
        Assert.Contains("【3】", first);
        Assert.DoesNotContain("Square", tile.Notifications[1].Content.OuterXml);
        Assert.True(ApplicationConfig.Current.LivetileLastUpdate >= start);
    }

    [Fact]
    public async Task UpdateLiveTileKeepsTheTileWhenTheServerIsDown()
    {
        tile.Update(new TileNotification(null));
        var before = tile.Notifications.ToArray();
        Environment.SetEnvironmentVariable("FENSARA_API_URL", "http://localhost:8094/");
        // Must return normally, because a thrown failure fails the fact.
        await TileUtil.UpdateLiveTile(false);
        Assert.Equal(before, tile.Notifications);
    }
}
