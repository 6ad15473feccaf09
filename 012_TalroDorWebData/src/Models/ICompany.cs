using System;

namespace TalroDor.Web.Data.Models
{
    /// <summary>
    /// Abstraction interface for the company concept.
    /// </summary>
    public interface ICompany
    {
        /// <summary>
        /// The unique identifier of the company.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// The name of the company.
        /// </summary>
        string Name { get; set; }
    }
}
