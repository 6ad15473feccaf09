/*
 * Builds error reports from exceptions and passes them to an IWebApiService, tagging each with the
 * SW platform, the SW product and version 1.0. One static instance is shared. Constructing with a
 * service makes that object the one Instance returns. Calling Instance with no prior construction
 * creates an object without a service, and its SendException builds reports but sends none.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Web.Common.Http;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;

namespace TalroDor.Web.Data.Client
{
    public class ErrorService : IErrorService
    {
        private IWebApiService _webApiService;
        private static IErrorService _instance;
        private ErrorPlatform _platform = ErrorPlatform.SW;
        private ErrorService()
        {

        }
        /// <summary>
        /// Each call replaces the shared instance, so the most recently constructed service is the
        /// one Instance returns.
        /// </summary>
        public ErrorService(IWebApiService webApiService)
        {
            _webApiService = webApiService;

            // Placed here to avoid unwanted bad beahvior as ref to this could be passed to inner interfaces
            _instance = this; 
        }

        public static IErrorService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ErrorService();
                }
                return _instance;
            }
        }

        public void UploadErrorReport(IErrorReport report)
        {
            _webApiService.UploadErrorReport(report);
        }

        public void SendException(Exception e, Guid? facilityId = null, string info = null)
        {
            var errorReport = new ErrorReport(e, facilityId, info)
            {
                Platform = _platform,
                Product = ErrorProduct.SW,
                Version = "1.0"
            };

            _webApiService?.UploadErrorReport(errorReport);
        }
    }
}
