/*
 * Refreshes the app's live tile with the latest daily music ranking. UpdateLiveTile asks the
 * server for its current date. It then tries that day and earlier days, up to seven in all, until
 * a top-five daily ranking loads. If the date or every ranking load fails, it returns and leaves
 * the tile untouched. The rows become one large square tile holding the first three entries and up
 * to four wide tiles, which are paired by index and queued on the app's tile updater, and a
 * successful run saves the local time in ApplicationConfig.
 */
using NotificationsExtensions.TileContent;
using FensaRa.ApiCore;
using FensaRa.CommonLib.Configuration;
using FensaRa.CommonLib.Logging;
using FensaRa.DataModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.UI.Notifications;

namespace FensaRa.CommonLib.Utils
{
    public class TileUtil
    {
        public static async Task UpdateLiveTile()
        {
            await UpdateLiveTile(true);
        }

        /// <summary>
        /// Because this is async void, callers cannot await it or observe when or whether it
        /// finished.
        /// </summary>
        public static async void UpdateLiveTileNowait()
        {
            await UpdateLiveTile(true);
        }

        private static async Task<DateTime?> GetServerDateTime()
        {
            // Passes false to the same flag that UpdateLiveTile(useCache) forwards, so the date is
            // fetched without cache whatever the caller asked for.
            var caller = new ApiCaller(false);
            return await caller.GetServerDateTime();
        }

        public static async Task UpdateLiveTile(bool useCache)
        {
            ApiCaller caller = new ApiCaller(useCache);

            List<RankingInfo> rankingList = null;
            DateTime? lastUpdate = null;
            // Any failure while getting the date, API-specific or not, ends the update quietly and
            // leaves the current tile as it was.
            try
            {
                lastUpdate = await GetServerDateTime();
            }
            catch (RecoApiException)
            {
                return;
            }
            catch (Exception)
            {
                return;
            }
            if (lastUpdate == null)
            {
                return;
            }

            // Tries the server's date first, then each earlier day. The first call that returns
            // without throwing wins, even if it has no rows, and failed calls are only logged.
            for (var i = 0; i < 7; i++)
            {
                try
                {
                    var day = lastUpdate.Value.AddDays(-i);
                    // The stamp is eight date digits followed by six zeros, which is midnight of
                    // that day.
                    var daystr = day.ToString("yyyyMMdd") + "000000";
                    // Requests the daily, total-genre music ranking from offset 0, five rows.
                    var result = await caller.LoadRanking(RankingTermType.DAILY, RankingGenreType.TOTAL, TargetProductType.MUSIC, 0, 5, daystr);
                    rankingList = new List<RankingInfo>(result);
                    break;
                }
                catch (Exception e)
                {
                    LoggingService.Current.Error(e);
                }
            }
            // The tile is not changed when all seven attempts failed or the winning day returned
            // no entries.
            if (rankingList == null || rankingList.Count == 0)
            {
                return;
            }

            TileUpdater updater = TileUpdateManager.CreateTileUpdaterForApplication();
            // Clears earlier notifications before queuing the new ones, so old rankings don't
            // rotate in with the new set.
            updater.Clear();
            updater.EnableNotificationQueue(true);

            List<ISquare310x310TileNotificationContent> squareList = MakeBigNotification(rankingList);
            List<IWide310x150TileNotificationContent> wideList = MakeWideNotification(rankingList);

            // Index i pairs square i with wide i. MakeBigNotification returns one square, so i = 0
            // sends the square with wide 0 attached, and later indices send wide-only
            // notifications. With five rows that gives four notifications.
            for (int i = 0; true; i++)
            {
                if (squareList.Count > i)
                {
                    var cell = squareList[i];
                    if (wideList.Count > i)
                    {
                        cell.Wide310x150Content = wideList[i];
                        // The combined payload carries no 150x150 content, so that size is marked
                        // as not required.
                        cell.Wide310x150Content.RequireSquare150x150Content = false;
                    }
                    else
                    {
                        cell.RequireWide310x150Content = false;
                    }
                    updater.Update(cell.CreateNotification());
                }
                else if (wideList.Count > i)
                {
                    var cell = wideList[i];
                    cell.RequireSquare150x150Content = false;
                    updater.Update(cell.CreateNotification());
                }
                else
                {
                    break;
                }
            }

            // Recorded in local time, and only after the tile was updated.
            ApplicationConfig.Current.LivetileLastUpdate = DateTime.Now;
            ApplicationConfig.Current.Save();
        }

        /// <summary>
        /// Builds one wide tile per ranking row, four at most. rank is incremented before the add,
        /// so the fifth row reaches rank 5 and breaks out without being added.
        /// </summary>
        private static List<IWide310x150TileNotificationContent> MakeWideNotification(List<RankingInfo> rankingList)
        {
            int rank = 0;
            List<IWide310x150TileNotificationContent> notificationList = new List<IWide310x150TileNotificationContent>();
            foreach (var row in rankingList)
            {
                var cell = TileContentFactory.CreateTileWide310x150SmallImageAndText02();
                cell.Image.Src = row.MusicInfo.JacketImageUrl;
                cell.Image.Alt = row.MusicInfo.Title;
                cell.TextHeading.Text = row.MusicInfo.Title;
                if (row.MusicInfo.Artist != null)
                {
                    cell.TextBody1.Text = row.MusicInfo.Artist.Name;
                }
                if (row.MusicInfo.Tieup != null)
                {
                    cell.TextBody2.Text = row.MusicInfo.Tieup;
                }
                // The third line shows the rank and the ranking date with a daily label. For
                // example, rank 3 gives 【3位】, then month/day, then デイリー.
                cell.TextBody3.Text = string.Format("【{0}位】{1:MM/dd} デイリー", row.Rank, row.RankingDateFromAsDate);

                rank++;
                if (rank > 4)
                {
                    break;
                }
                notificationList.Add(cell);
            }
            return notificationList;
        }

        /// <summary>
        /// Fills the three slots of a single 310x310 template from the first three rows and returns
        /// it in a one-element list. With fewer rows the remaining slots stay unset.
        /// </summary>
        private static List<ISquare310x310TileNotificationContent> MakeBigNotification(List<RankingInfo> rankingList)
        {
            int rank = 0;
            List<ISquare310x310TileNotificationContent> notificationList = new List<ISquare310x310TileNotificationContent>();
            ITileSquare310x310SmallImagesAndTextList03 cell = TileContentFactory.CreateTileSquare310x310SmallImagesAndTextList03();

            foreach (var row in rankingList)
            {
                switch (rank)
                {
                    case 0:
                        cell.Image1.Src = row.MusicInfo.JacketImageUrl;
                        cell.Image1.Alt = row.MusicInfo.Title;
                        cell.TextHeading1.Text = string.Format("【{0}】", row.Rank) + row.MusicInfo.Title;
                        if (row.MusicInfo.Artist != null)
                        {
                            cell.TextWrap1.Text += row.MusicInfo.Artist.Name;
                        }
                        // The newline is added even when there is no artist, so the tie-up always
                        // appears on the second line.
                        cell.TextWrap1.Text += "\n";
                        if (row.MusicInfo.Tieup != null)
                        {
                            cell.TextWrap1.Text += row.MusicInfo.Tieup;
                        }
                        break;
                    case 1:
                        cell.Image2.Src = row.MusicInfo.JacketImageUrl;
                        cell.Image2.Alt = row.MusicInfo.Title;
                        cell.TextHeading2.Text = string.Format("【{0}】", row.Rank) + row.MusicInfo.Title;
                        if (row.MusicInfo.Artist != null)
                        {
                            cell.TextWrap2.Text += row.MusicInfo.Artist.Name;
                        }
                        cell.TextWrap2.Text += "\n";
                        if (row.MusicInfo.Tieup != null)
                        {
                            cell.TextWrap2.Text += row.MusicInfo.Tieup;
                        }
                        break;
                    case 2:
                        cell.Image3.Src = row.MusicInfo.JacketImageUrl;
                        cell.Image3.Alt = row.MusicInfo.Title;
                        cell.TextHeading3.Text = string.Format("【{0}】", row.Rank) + row.MusicInfo.Title;
                        if (row.MusicInfo.Artist != null)
                        {
                            cell.TextWrap3.Text += row.MusicInfo.Artist.Name;
                        }
                        cell.TextWrap3.Text += "\n";
                        if (row.MusicInfo.Tieup != null)
                        {
                            cell.TextWrap3.Text += row.MusicInfo.Tieup;
                        }
                        break;
                }
                rank++;
                // Stops after the third row because the template has only three slots.
                if (rank >= 3)
                {
                    break;
                }
            }
            notificationList.Add(cell);
            return notificationList;
        }
    }
}
