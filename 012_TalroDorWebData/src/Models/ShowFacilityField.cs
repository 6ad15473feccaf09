using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Join row linking a show to a facility field. The composite key ShowId then FacilityFieldId
    /// allows each pairing once.
    /// </summary>
    public class ShowFacilityField
    {
        #region Data Class Properties

        /// <summary>
        /// Gets or sets the unique id of the data class instance.
        /// </summary>
        /// <value>The unique identifier and primary key of the data instance.</value>
        [Key, Column(Order = 1)]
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

        [Key, Column(Order = 2)]
        [ForeignKey("FacilityField")]
        public Guid FacilityFieldId
        {
            get;
            set;
        }
        public virtual FacilityField FacilityField
        {
            get;
            set;
        }
        #endregion
    }
}
