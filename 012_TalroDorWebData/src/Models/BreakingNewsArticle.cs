/*
 * Headline article with a title, a body and start and end dates. A new instance gets a fresh Id
 * and a span running from the current UTC time to one day later.
 */
using System;

namespace TalroDor.Web.Data.Models
{
    public class BreakingNewsArticle
    {
        public string Body { get; set; }

        public DateTime EndDate { get; set; }

        public Guid Id { get; set; }

        public DateTime StartDate { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Data flows from this instance into the argument: this article's body, dates and title
        /// are written onto the passed article, whose Id is left as is.
        /// </summary>
        public void Update(BreakingNewsArticle breakingNewsArticle)
        {
            breakingNewsArticle.Body = Body;
            breakingNewsArticle.EndDate = EndDate;
            breakingNewsArticle.StartDate = StartDate;
            breakingNewsArticle.Title = Title;
        }

        public BreakingNewsArticle()
        {
            Id = Guid.NewGuid();
            StartDate = DateTime.UtcNow;
            EndDate = DateTime.UtcNow.AddDays(1);
        }
    }
}
