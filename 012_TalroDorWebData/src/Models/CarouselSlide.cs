/*
 * Carousel slide that belongs to a facility, with a caption, an image path, a navigation URL and
 * an integer position.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class CarouselSlide
    {
        public const String DefaultImageSource = "/Content/Images/logo_talrodor.png";

        public CarouselSlide()
        {
            // New slides get their own Id and show the default logo image until ImageSource is
            // replaced.
            Id = Guid.NewGuid();
            ImageSource = DefaultImageSource;
        }

        public String Caption { get; set; }

        public virtual Facility Facility { get; set; }

        [ForeignKey("Facility")]
        public Guid FacilityId { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public String ImageSource { get; set; }

        public String NavigationUrl { get; set; }

        public Int32 SlideIndex { get; set; }
    }
}
