using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// A named group of shows for a facility, linked through ShowCardShow.
    /// </summary>
    public class ShowCard
    {
        public ShowCard()
        {
            Id = Guid.NewGuid();
            ShowCardShows = new List<ShowCardShow>();
        }

        #region Data Class Properties
        /// <summary>
        /// Gets or sets the unique id of the data class instance.
        /// </summary>
        /// <value>The unique identifier and primary key of the data instance.</value>
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// No navigation or foreign key attribute is declared here, so this is a plain column.
        /// </summary>
        public Guid FacilityId
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public virtual ICollection<ShowCardShow> ShowCardShows
        {
            get;
            set;
        }
        #endregion
    }
}
