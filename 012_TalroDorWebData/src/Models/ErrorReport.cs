/*
 * Stores one error report, optionally linked to a facility, with the exception's type, message,
 * stack trace and a flattened chain of inner exceptions. The exception constructor fills the
 * timestamp and exception fields; Platform, Product, Version, IpAddress and RequestUrl are left
 * for the caller to set.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class ErrorReport : IErrorReport
    {
        public ErrorReport()
        {
            // Both constructors end up here, so every report gets a fresh key.
            Id = Guid.NewGuid();
        }

        public ErrorReport(Exception e, Guid? facilityId = null, string info = null)
            : this()
        {
            // DateTime is recorded in UTC at the moment the report is built.
            DateTime = DateTime.UtcNow;
            FacilityId = facilityId;
            Info = info;
            ExceptionType = e.GetType().ToString();
            Exception = e.Message;
            StackTrace = e.StackTrace;
            InnerExceptions = GetInnerExceptionString(e);
        }

        #region Public Properties

        [Key]
        public Guid Id { get; set; }

        [ForeignKey(nameof(Facility))]
        public Guid? FacilityId { get; set; }

        public virtual Facility Facility { get; set; }

        public DateTime DateTime { get; set; }

        public ErrorPlatform Platform { get; set; }

        public ErrorProduct Product { get; set; }

        public string Version { get; set; }

        public string IpAddress { get; set; }

        public string Info { get; set; }

        public string ExceptionType { get; set; }

        public string Exception { get; set; }

        public string InnerExceptions { get; set; }

        public string StackTrace { get; set; }

        public string RequestUrl { get; set; }

        #endregion

        /// <summary>
        /// Walks the InnerException chain recursively and prepends each inner exception's message
        /// and stack trace, so the deepest exception ends up first. For e wrapping A wrapping B,
        /// the result is B's block followed by A's block. With no inner exception, it returns null.
        /// </summary>
        private static string GetInnerExceptionString(Exception exception, string current = null)
        {
            if (exception?.InnerException == null)
                return current;

            return GetInnerExceptionString(exception.InnerException, $"[{exception.InnerException.Message}]\n-{exception.InnerException.StackTrace}\n\n\n\n{current}");
        }
    }
}
