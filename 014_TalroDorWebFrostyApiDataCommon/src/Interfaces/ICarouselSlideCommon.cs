/*
 * Describes one carousel slide for a facility: its image, caption, link and its SlideIndex
 * position among the slides.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ICarouselSlideCommon
    {
        string Caption { get; set; }
        Guid FacilityId { get; set; }
        Guid Id { get; set; }
        string ImageSource { get; set; }
        string NavigationUrl { get; set; }
        int SlideIndex { get; set; }
    }
}
