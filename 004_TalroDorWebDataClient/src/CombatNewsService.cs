/*
 * Fetches the first page of posts, five at most, from a WordPress REST endpoint and turns each one
 * into a CombatNewsArticle carrying its title, link and publish date. GetNews is the only entry
 * point. It uses one HttpClient built in the constructor, whose base address comes from the
 * CombatNewsBaseAddress app setting. WordPressPost and WordPressTitle mirror the JSON shape that
 * Json.NET reads. Any failure along the way yields an empty list instead of an exception.
 */
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace TalroDor.Web.Data.Client
{
    public class CombatNewsService : TalroDorNewsService
    {
        private readonly HttpClient _client;
        public CombatNewsService()
        {
            _client = new HttpClient();

            // Setup HttpClient for working with API
            _client.DefaultRequestHeaders.Accept.Add(
                new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            // The request path in GetNews has no leading slash. A configured address therefore
            // needs a trailing slash, or its last segment is replaced instead of extended.
            _client.BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["CombatNewsBaseAddress"] ?? "https://talrodor.example/");
        }

        public async Task<IEnumerable<TalroDorNewsArticle>> GetNews()
        {
            try
            {
                var response = await _client.GetAsync("wp-json/wp/v2/posts?page=1&per_page=5");
                response.EnsureSuccessStatusCode();
                // A JSON body of null gives a null result, and the foreach then throws into the
                // catch. The same happens for a post with no title, or a link that is not an
                // absolute URI.
                var result = JsonConvert.DeserializeObject<List<WordPressPost>>(await response.Content.ReadAsStringAsync());
                var articles = new List<CombatNewsArticle>();
                foreach (var item in result)
                {
                    articles.Add(new CombatNewsArticle()
                    {
                        Title = item.title.rendered,
                        Link = new Uri(item.link),
                        PublishedOn = item.date
                    });
                }
                return articles;
            }
            catch (Exception)
            {
                return new List<TalroDorNewsArticle>();
            }
        }

        public class CombatNewsArticle : TalroDorNewsArticle
        {
            public string Title { get; set; }
            public Uri Link { get; set; }
            public DateTime PublishedOn { get; set; }
        }
        [Serializable]
        public class MainObject
{ }

        [Serializable]
        public class WordPressTitle
        {
            public string rendered { get; set; }
        }

        [Serializable]
        public class WordPressPost
        {
            public int id { get; set; }
            public DateTime date { get; set; }
            public string link { get; set; }
            public WordPressTitle title { get; set; }
        }
    }
}
