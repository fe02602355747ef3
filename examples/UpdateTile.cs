/*
 * Refreshes the live tile through TileUtil, then prints the XML of every notification on the app's
 * tile and the stored last update time.
 */
#:project ../src/FensaRa.CommonLib/FensaRa.CommonLib.csproj
#:property PublishAot=false
using FensaRa.CommonLib.Configuration;
using FensaRa.CommonLib.Utils;
using Windows.UI.Notifications;

await TileUtil.UpdateLiveTile();
foreach (var notification in TileUpdateManager.CreateTileUpdaterForApplication().Notifications)
{
    Console.WriteLine(notification.Content.OuterXml);
}
Console.WriteLine("LivetileLastUpdate: {0}", ApplicationConfig.Current.LivetileLastUpdate);
