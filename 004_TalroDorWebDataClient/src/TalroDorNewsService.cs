/*
 * Declares one asynchronous call that fetches a collection of news articles.
 */
namespace TalroDor.Web.Data.Client
{
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Threading.Tasks;

    public interface TalroDorNewsService
    {
        Task<IEnumerable<TalroDorNewsArticle>>   GetNews();
    }
}
