/*
 * Records a bank deposit with its owner id, facility and creation time.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IBankDeposit
    {
        Guid Id { get; set; }

        int OwnerId { get; set; }

        Guid FacilityId { get; set; }

        DateTime CreatedDateTime { get; set; }
    }
}
