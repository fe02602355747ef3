/*
 * Data shapes for the ranking API's JSON, filled by matching property names during
 * deserialization; each enum has one value, which ApiCaller formats by name into its query.
 */
using System;
using System.Globalization;

namespace FensaRa.DataModel
{
    public enum RankingTermType { DAILY }

    public enum RankingGenreType { TOTAL }

    public enum TargetProductType { MUSIC }

    public class RankingInfo
    {
        public int Rank { get; set; }
        public string RankingDateFrom { get; set; }
        public MusicInfo MusicInfo { get; set; }

        public DateTime RankingDateFromAsDate
        {
            // Throws unless RankingDateFrom is exactly fourteen digits: year, month, day, hour,
            // minute and second.
            get { return DateTime.ParseExact(RankingDateFrom, "yyyyMMddHHmmss", CultureInfo.InvariantCulture); }
        }
    }

    public class MusicInfo
    {
        public string Title { get; set; }
        public string JacketImageUrl { get; set; }
        public ArtistInfo Artist { get; set; }
        public string Tieup { get; set; }
    }

    public class ArtistInfo
    {
        public string Name { get; set; }
    }
}
