/*
 * Holds the current page, device type and page count for an equipment list, and computes a sliding
 * window of page links reaching Width pages on either side of the current page. The parameterless
 * constructor gives zero pages, so HasPages is false.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class EquipmentPagingModel
    {
        #region Private Constants

        private const int Width = 6;

        #endregion

        #region Constructors

        public EquipmentPagingModel()
                : this(0, DeviceType.None, 0)
        {
        }

        public EquipmentPagingModel(int currentPage, DeviceType deviceType, int numberOfPages)
        {
            CurrentPage = currentPage;
            DeviceType = deviceType;
            NumberOfPages = numberOfPages;
        }

        #endregion

        #region Public Properties

        public int CurrentPage { get; private set; }

        public DeviceType DeviceType { get; private set; }

        public bool HasPages => NumberOfPages > 1;

        public bool IsFirstPage => CurrentPage.Equals(1);

        public bool IsFirstWidth => CurrentPage - Width <= 1;

        public bool IsLastPage => CurrentPage.Equals(NumberOfPages);

        public bool IsLastWidth => CurrentPage + Width >= NumberOfPages;

        public int NextPage => CurrentPage + 1;

        public int NumberOfPages { get; private set; }

        public int PreviousPage => CurrentPage - 1;

        /// <summary>
        /// StartingIndex and UpperLimit bound the window, and UpperLimit is one past the last page
        /// shown. With 30 pages, page 3 shows 1 to 13, page 10 shows 4 to 16, and page 27 shows 18
        /// to 30.
        /// </summary>
        public int StartingIndex => IsFirstWidth ? 1 : IsLastWidth ? NumberOfPages - 2 * Width : CurrentPage - Width;

        public int UpperLimit => IsFirstWidth ? Math.Min(NumberOfPages + 1, 2 * Width + 2) : Math.Min(CurrentPage + Width + 1, NumberOfPages + 1);

        #endregion
    }
}
