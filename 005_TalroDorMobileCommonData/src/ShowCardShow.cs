/*
 * Links a show card to one show by their ids and holds a Show built from the source link's show.
 */
using System;
using TalroDor.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    public class ShowCardShow : IShowCardShow
    {
        public ShowCardShow()
        {
        }

        public ShowCardShow(IShowCardShow show)
        {
            ShowCardId = show.ShowCardId;
            ShowId = show.ShowId;
            // Needs show.Show to be set, since the Show constructor reads its members.
            Show = new Show(show.Show);
        }

        public Guid ShowCardId { get; set; }
        public Guid ShowId { get; set; }
        public Show Show { get; set; }

        #region Explicit IShowCardShow Implementation

        IShow IShowCardShow.Show => Show;

        #endregion
    }
}
