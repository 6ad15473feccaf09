using System;
using System.Collections.Generic;
using PelbeNo.Web.Common.Interfaces;

namespace PelbeNo.Web.Common
{
    /// <summary>
    /// A List&lt;T&gt; that holds one page of items and carries the paging figures for the whole
    /// result set. It does no slicing itself: the caller passes in an already-paged collection and
    /// the total count.
    /// </summary>
    public class PagedList<T> : List<T>, IPagedList<T>
    {
        /// <summary>
        /// Initializes a new instance of the PagedList<T> class.
        /// </summary>
        /// <param name="collection">Collection of item</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        public PagedList(IEnumerable<T> collection, int pageNumber, int pageSize, int totalItemCount)
            : base(collection)
        {
            // The values are stored as given and not checked. PageNumber is treated as 1-based by
            // IsFirstPage.
            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalItemCount = totalItemCount;
            FirstItemOnPage = (pageNumber - 1) * pageSize;
        }

        /// <summary>
        /// Total item count
        /// </summary>
        public int TotalItemCount { get; private set; }

        /// <summary>
        /// Page number
        /// </summary>
        public int PageNumber { get; private set; }

        /// <summary>
        /// Page size
        /// </summary>
        public int PageSize { get; private set; }

        /// <summary>
        /// Page count
        /// </summary>
        public int PageCount
        {
            get
            {
                // The division is done in double so that a partial last page still counts. For
                // example, 45 items with a page size of 20 gives 2.25, which rounds up to 3 pages.
                return (int)Math.Ceiling(TotalItemCount / (double)PageSize);
            }
        }

        /// <summary>
        /// Has previous page
        /// </summary>
        public bool HasPreviousPage
        {
            get
            {
                return !IsFirstPage;
            }
        }

        /// <summary>
        /// Has next page
        /// </summary>
        public bool HasNextPage
        {
            get
            {
                return !IsLastPage;
            }
        }

        /// <summary>
        /// Compares against page 1, so the paging is 1-based.
        /// </summary>
        public bool IsFirstPage
        {
            get
            {
                return PageNumber == 1;
            }
        }

        /// <summary>
        /// Is last page
        /// </summary>
        public bool IsLastPage
        {
            get
            {
                // This is an exact match against PageCount. A PageNumber greater than PageCount is
                // therefore never treated as the last page.
                return PageNumber == PageCount;
            }
        }

        /// <summary>
        /// First item on page, as a 0-based index into the whole result set; LastItemOnPage is
        /// the index just past the page.
        /// </summary>
        public int FirstItemOnPage { get; private set; }

        /// <summary>
        /// Last item on page
        /// </summary>
        public int LastItemOnPage
        {
            get
            {
                return FirstItemOnPage + PageSize;
            }
        }

        /// <summary>
        /// Gets meta data for this subset.
        /// </summary>
        /// <returns></returns>
        public IPagedList GetMetaData()
        {
            return this;
        }
    }
}
