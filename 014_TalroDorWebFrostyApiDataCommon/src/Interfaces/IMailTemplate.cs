/*
 * Named mail template with subject and template text; CompanyId is nullable, so a template need
 * not belong to a company.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    public interface IMailTemplate
    {
        Guid Id { get; set; }

        Guid? CompanyId { get; set; }

        int OwnerId { get; set; }
        
        string Name { get; set; }

        string Template { get; set; }
        string Subject { get; set; }
    }
}
