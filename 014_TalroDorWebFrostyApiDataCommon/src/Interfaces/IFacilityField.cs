using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IFacilityField
    {
        Guid Id { get; set; }

        Guid FacilityId { get; set; }

        string Name { get; set; }

        bool IsDeleted { get; set; }
    }
}
