/*
 * Joins a discount id to a facility id.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IDiscountFacility
    {
        Guid DiscountId { get; set; }
        Guid FacilityId { get; set; }
    }
}
