using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace TalroDor.Web.Data.Client.Tests
{
    public class NewsServiceTests
    {
        [Fact]
        public async Task NewsIsReadFromTheFeed()
        {
            using (var server = new StandInServer("CombatNewsBaseAddress"))
            {
                server.Answer("/wp-json/wp/v2/posts", 200,
                    "[{\"title\":{\"rendered\":\"Night ops\"},\"link\":\"http://127.0.0.1/night\",\"date\":\"2026-03-01T10:00:00\"}]");

                var articles = (await new CombatNewsService().GetNews()).Cast<CombatNewsService.CombatNewsArticle>().ToList();

                Assert.Equal("Night ops", Assert.Single(articles).Title);
                Assert.Equal("http://127.0.0.1/night", articles[0].Link.ToString());
                Assert.Equal("/wp-json/wp/v2/posts?page=1&per_page=5", server.Requests.Single().Item2);
            }
        }

        [Fact]
        public async Task FailedFeedGivesNoArticles()
        {
            using (var server = new StandInServer("CombatNewsBaseAddress"))
            {
                server.Answer("/wp-json/wp/v2/posts", 500, "");

                Assert.Empty(await new CombatNewsService().GetNews());
            }
        }
    }
}
