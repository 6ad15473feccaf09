/*
 * Checks the paging numbers PagedList derives from one page of items, the page number, the page
 * size and the total count.
 */
using System.Linq;
using Xunit;

namespace PelbeNo.Web.Common.Tests
{
    public class PagedListTests
    {
        [Fact]
        public void MiddlePageOfAPartialLastPageSet()
        {
            // Page 2 of 45 items at 20 a page gives 3 pages and holds items 21 to 40;
            // FirstItemOnPage and LastItemOnPage read 20 and 40.
            var page = new PagedList<int>(Enumerable.Range(21, 20), 2, 20, 45);

            Assert.Equal(3, page.PageCount);
            Assert.Equal(20, page.Count);
            Assert.True(page.HasPreviousPage);
            Assert.True(page.HasNextPage);
            Assert.Equal(20, page.FirstItemOnPage);
            Assert.Equal(40, page.LastItemOnPage);
        }

        [Fact]
        public void FirstAndLastPage()
        {
            var first = new PagedList<int>(Enumerable.Range(1, 20), 1, 20, 45);
            // The last page holds only the 5 remaining items, 41 to 45.
            var last = new PagedList<int>(Enumerable.Range(41, 5), 3, 20, 45);

            Assert.False(first.HasPreviousPage);
            Assert.True(first.HasNextPage);
            Assert.True(last.IsLastPage);
            Assert.False(last.HasNextPage);
        }
    }
}
