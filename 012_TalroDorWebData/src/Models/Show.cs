/*
 * Describes a show configured for a facility. It holds a name, a single game mode or the
 * EnableAllGameModes flag, its ShowEvent steps, and the facility fields it is linked to through
 * ShowFacilityField rows. It also keeps a last-updated time and an IsDeleted flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class Show
    {
        /// <summary>
        /// Events starts as an empty list so events can be added to a new show at once.
        /// ShowFacilityFields is not initialized and stays null until it is assigned or loaded.
        /// </summary>
        public Show()
        {
            Id = Guid.NewGuid();
            Events = new List<ShowEvent>();
        }

        #region Data Class Properties

        /// <summary>
        /// Gets or sets the unique id of the data class instance.
        /// </summary>
        /// <value>The unique identifier and primary key of the data instance.</value>
        [Key]
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// Required link to the owning Facility, paired with the Facility navigation property.
        /// </summary>
        [ForeignKey("Facility")]
        public Guid FacilityId
        {
            get;
            set;
        }
        public virtual Facility Facility
        {
            get;
            set;
        }

        public GameModeType GameModeType
        {
            get;
            set;
        }

        public bool EnableAllGameModes
        {
            get;
            set;
        }

        [RequiredLocalized]
        public string Name
        {
            get;
            set;
        }

        public virtual ICollection<ShowEvent> Events
        {
            get;
            set;
        }

        public virtual ICollection<ShowFacilityField> ShowFacilityFields
        {
            get;
            set;
        }

        public DateTime LastUpdated
        {
            get;
            set;
        }

        public bool IsDeleted
        {
            get;
            set;
        }
        #endregion
    }
}
