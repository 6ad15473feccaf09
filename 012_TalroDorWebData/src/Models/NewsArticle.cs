/*
 * Stores a news article with a title and content. It is optionally tied to one facility through a
 * nullable FacilityId, optionally dated by a nullable PublishDate, and always linked by id to the
 * user who posted it.
 */
using TalroDor.Web.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models
{
    public class NewsArticle
    {
        [Key]
        public Guid Id { get; set; }

        /// <summary>
        /// Null leaves the article without a facility.
        /// </summary>
        [ForeignKey("Facility")]
        [Display(Name = "Location", ResourceType = typeof(DisplayResources))]
        public Guid? FacilityId { get; set; }
        public virtual Facility Facility { get; set; }

        [DataType(DataType.Date)]
        public DateTime? PublishDate { get; set; }

        [RequiredLocalized]
        public string Title { get; set; }

        [RequiredLocalized]
        public string Content { get; set; }

        /// <summary>
        /// The users id who posted the note
        /// </summary>
        [ForeignKey("PostedByUser")]
        public Int32 PostedByUserId { get; set; }

        /// <summary>
        /// The user who posted the note
        /// </summary>
        public virtual User PostedByUser { get; set; }
    }
}
