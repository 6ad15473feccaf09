/*
 * Declares reading, saving and deleting news articles. It covers website and player feeds,
 * published news limited by count or date range with optional facility and global filters, and
 * company-scoped listing and deletion. GetNewsForPlayerAsync returns a Task, and the other members
 * are synchronous.
 */
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalroDor.Web.Data.Services
{
    public interface INewsService
    {
        IEnumerable<NewsArticle> GetNewsForWebsite(int limit, Guid facilityId);

        /// <summary>
        /// facilityId is nullable here, unlike in GetNewsForWebsite, and includeGlobalNews has no
        /// default. The shorter overloads below take no facility arguments.
        /// </summary>
        IEnumerable<NewsArticle> GetPublishedNews(int limit, Guid? facilityId, bool includeGlobalNews);
        IEnumerable<NewsArticle> GetPublishedNews(DateTime beginDate, DateTime endDate, Guid? facilityId, bool includeGlobalNews);

        IEnumerable<NewsArticle> GetPublishedNews(int limit);

        IEnumerable<NewsArticle> GetPublishedNews(DateTime beginDate, DateTime endDate);

        IEnumerable<NewsArticle> GetNews(int limit);

        IEnumerable<NewsArticle> GetNewsForPlayer(DateTime beginDate, DateTime endDate, int playerId);

        Task<IEnumerable<NewsArticle>> GetNewsForPlayerAsync(PlayerWallContentContext playerWallContentContext);

        NewsArticle GetNews(Guid id);

        void Save(NewsArticle newsArticle);

        IEnumerable<NewsArticle> NewsArticles(Company company);

        /// <summary>
        /// Delete takes the Company along with the article id.
        /// </summary>
        void Delete(Guid id, Company company);
    }
}
