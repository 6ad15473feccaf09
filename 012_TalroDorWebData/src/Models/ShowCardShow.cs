using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Join row between show cards and shows. The composite key ShowCardId then ShowId makes each
    /// pairing unique.
    /// </summary>
    public class ShowCardShow
    {
        #region Data Class Properties

        /// <summary>
        /// Gets or sets the unique id of the data class instance.
        /// </summary>
        /// <value>The unique identifier and primary key of the data instance.</value>
        [Key, Column(Order = 1)]
        [ForeignKey("ShowCard")]
        public Guid ShowCardId
        {
            get;
            set;
        }
        public virtual ShowCard ShowCard
        {
            get;
            set;
        }

        [Key, Column(Order = 2)]
        [ForeignKey("Show")]
        public Guid ShowId
        {
            get;
            set;
        }
        public virtual Show Show
        {
            get;
            set;
        }
        #endregion
    }
}
