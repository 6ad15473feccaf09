/*
 * Pairs a company Id with an integer search score.
 */
using System;

namespace TalroDor.Web.Data.Models
{
    public class CompanySearchResult
    {
        public Guid CompanyId { get; set; }

        public Int32 Score { get; set; }
    }
}
