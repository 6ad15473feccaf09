namespace TalroDor.Web.Data.Services
{
    using Microsoft.AspNet.Identity.EntityFramework;

    using PelbeNo.Common;
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Extensions;
    using PelbeNo.Logging.Services;
    using PelbeNo.Web.Common.Services;

    using TalroDor.Web.Data.DataContext;
    using TalroDor.Web.Data.Models;
    using TalroDor.Web.Data.Sql;
    using ServiceStackModels = TalroDor.Web.ServiceStack.Data.Common.Models;



    /// <summary>
    /// Entry point for preparing the database before use.
    /// </summary>
    public interface IDatabaseService
    {
        /// <summary>
        /// Call this once at startup, before any other service touches the data context.
        /// </summary>
        void InitalizeDatabase();
    }

}
