/*
 * Declares a news article shape: a title, a link Uri and a publication time.
 */
namespace TalroDor.Web.Data.Client
{
    using System;

    public interface TalroDorNewsArticle
    {
        string        Title       { get; set; }
        Uri           Link        { get; set; }
        DateTime      PublishedOn { get; set; }
    }
}
