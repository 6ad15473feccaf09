using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// Links a show card to one of its shows (table dbo.ShowCardShows).
    /// </summary>
    public class ShowCardShow : IShowCardShow
    {
        [Key, Column(Order = 1), ForeignKey(nameof(ShowCard))]
        public Guid ShowCardId { get; set; }
        public virtual ShowCard ShowCard { get; set; }

        [Key, Column(Order = 2), ForeignKey(nameof(Show))]
        public Guid ShowId { get; set; }
        public virtual Show Show { get; set; }

        IShow IShowCardShow.Show => Show;
    }
}
