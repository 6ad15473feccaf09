/*
 * Associates a picture string with a facility, exposing both the id and the object.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IFacilityPicture
    {
        Guid FacilityId { get; set; }

        IFacility Facility { get; set; }

        string Picture { get; set; }
    }
}
