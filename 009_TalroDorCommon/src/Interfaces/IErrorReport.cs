/*
 * Shape of an error report: an id, an optional facility, a time, the platform, product and
 * version, an IP address and request URL, and the exception stored as strings.
 */
using System;

namespace TalroDor.Common.Interfaces
{
    public interface IErrorReport
    {
        Guid Id { get; set; }

        Guid? FacilityId { get; set; }

        DateTime DateTime { get; set; }

        Enums.ErrorPlatform Platform { get; set; }

        Enums.ErrorProduct Product { get; set; }

        string Version { get; set; }

        string IpAddress { get; set; }

        string Info { get; set; }

        string ExceptionType { get; set; }

        string Exception { get; set; }

        string InnerExceptions { get; set; }

        string StackTrace { get; set; }

        string RequestUrl { get; set; }
    }
}
