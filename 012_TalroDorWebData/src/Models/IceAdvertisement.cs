/*
 * Stores an advertisement entry with an image link, an optional action link and a sort position,
 * and converts it into the Advertisement type used elsewhere. A new Guid Id is assigned on
 * construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using TalroDor.Common.Services;
using TalroDor.Web.Common.Attributes;

namespace TalroDor.Web.Data.Models
{
    public class IceAdvertisement
    {
        public IceAdvertisement()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [RequiredLocalized]
        public string ImageUrl { get; set; }

        public string ActionUrl { get; set; }

        public int Order { get; set; }

        /// <summary>
        /// Copies only the two URLs. Id and Order are dropped, so callers that need the ordering
        /// must sort before converting.
        /// </summary>
        public Advertisement ToAdvertisment()
        {
            return new Advertisement {ActionUriString = ActionUrl, ImageUriString = ImageUrl};
        }
    }
}
