/*
 * Checks how CriterianParser turns a search string into criteria that filter companies. Spaces or
 * bars separate criteria, and a plus joins clauses that must all hold. A prefix such as n:, name:
 * or e: picks the field, while a bare term becomes an AnyClause.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Helpers;
using TalroDor.Web.Data.Models;
using Xunit;

namespace TalroDor.Web.Data.Tests
{
    public class CriterianParserTests
    {
        private static Company Company(string name, string userName, string email)
        {
            return new Company
            {
                Name = name,
                Facilities = new List<Facility>(),
                CompanyUsers = new List<CompanyUser> { new CompanyUser { User = new User { UserName = userName, Email = email } } }
            };
        }

        private static readonly Company[] Companies =
        {
            Company("Acme Arena", "bob", "bob@acme.example"),
            Company("Acme North", "ann", "ann@north.example"),
            Company("Big Co", "carl", "carl@big.example")
        };

        /// <summary>
        /// SelectMany concatenates the results criterion by criterion, so results follow criterion
        /// order and a company matched by two criteria would be listed twice.
        /// </summary>
        private static string[] Search(string query)
        {
            return CriterianParser.Parse(query)
                .SelectMany(criterian => criterian.Filter(Companies.AsQueryable()))
                .Select(company => company.Name)
                .ToArray();
        }

        [Fact]
        public void PlusJoinsClausesAndSpaceOrBarJoinsCriteria()
        {
            Assert.Equal(new[] { "Acme Arena" }, Search("n:Acme+e:bob@"));
            Assert.Equal(new[] { "Acme North", "Big Co" }, Search("e:north|name:Big"));
            // "bob" and "carl" appear only in user names and emails, so each bare term finds its
            // own company.
            Assert.Equal(new[] { "Acme Arena", "Big Co" }, Search("bob carl"));
        }

        [Fact]
        public void QuotedPhraseStaysOneTermAndPrefixSelectsTheField()
        {
            var criteria = CriterianParser.Parse("\"Big Co\" e:ann").ToList();

            Assert.Equal(2, criteria.Count);
            var any = Assert.IsType<AnyClause>(criteria[0].BaseSearchClauses.Single());
            Assert.Equal("Big Co", any.KeyWord);
            var email = Assert.IsType<EmailClause>(criteria[1].BaseSearchClauses.Single());
            Assert.Equal("ann", email.KeyWord);
            // The name prefix searches names only, so a term that appears only in an email matches
            // nothing.
            Assert.Empty(Search("n:ann@"));
        }
    }
}
