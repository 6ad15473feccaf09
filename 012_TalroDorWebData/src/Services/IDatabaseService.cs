/*
 * Declares one method, InitalizeDatabase, which takes no arguments and returns nothing.
 */
namespace TalroDor.Web.Data.Services
{
    using Microsoft.AspNet.Identity.EntityFramework;

    using PelbeNo.Common;
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Extensions;

    using TalroDor.Web.Data.Models;



    public interface IDatabaseService
    {
        void InitalizeDatabase();
    }

}
