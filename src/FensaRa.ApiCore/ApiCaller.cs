/*
 * Fetches JSON from the ranking API and deserializes it into DataModel types. Both queries go
 * through Get, which appends the relative request to the base URL read from FENSARA_API_URL on
 * every call. Get throws RecoApiException on a non-success status. Successful bodies go into one
 * cache shared by all instances and keyed by the relative request, but only instances built with
 * useCache read from it.
 */
using FensaRa.DataModel;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace FensaRa.ApiCore
{
    public class RecoApiException : Exception
    {
        public RecoApiException(string message) : base(message)
        {
        }
    }

    public class ApiCaller
    {
        private static readonly HttpClient Client = new HttpClient();
        private static readonly Dictionary<string, string> Cache = new Dictionary<string, string>();
        private readonly bool useCache;

        public ApiCaller(bool useCache)
        {
            this.useCache = useCache;
        }

        public async Task<DateTime?> GetServerDateTime()
        {
            return JsonSerializer.Deserialize<DateTime?>(await Get("servertime"));
        }

        public async Task<List<RankingInfo>> LoadRanking(RankingTermType term, RankingGenreType genre, TargetProductType product, int offset, int count, string date)
        {
            // Enum arguments format by name, so term gives term=DAILY; date is inserted as given,
            // without escaping.
            var request = string.Format("ranking?term={0}&genre={1}&product={2}&offset={3}&count={4}&date={5}", term, genre, product, offset, count, date);
            return JsonSerializer.Deserialize<List<RankingInfo>>(await Get(request));
        }

        private async Task<string> Get(string request)
        {
            if (useCache && Cache.TryGetValue(request, out var body))
            {
                return body;
            }
            var response = await Client.GetAsync(Environment.GetEnvironmentVariable("FENSARA_API_URL") + request);
            if (!response.IsSuccessStatusCode)
            {
                throw new RecoApiException(string.Format("{0}: {1}", request, response.StatusCode));
            }
            return Cache[request] = await response.Content.ReadAsStringAsync();
        }
    }
}
