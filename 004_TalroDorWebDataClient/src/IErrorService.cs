/*
 * Declares two ways to report errors: a prepared report, or a raw exception.
 */
namespace TalroDor.Web.Data.Client
{
    using System;
    using TalroDor.Common.Interfaces;

    public interface IErrorService
    {
        void    UploadErrorReport(IErrorReport report);
        /// <summary>
        /// Facility id and extra info are optional and default to null.
        /// </summary>
        void    SendException(Exception exception, Guid? facilityId = null, string info = null);
    }
}
