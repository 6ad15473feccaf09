/*
 * Holds a named SMS template text with an integer owner id and an optional company id.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface ISmsTemplate
    {
        Guid Id { get; set; }

        Guid? CompanyId { get; set; }

        int OwnerId { get; set; }

        string Name { get; set; }

        string Template { get; set; }
    }
}
