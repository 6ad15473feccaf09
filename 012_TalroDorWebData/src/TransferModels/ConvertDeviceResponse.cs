/*
 * Reports the outcome of a device conversion. It is built either from a success flag and message
 * or from a stored ConvertDeviceRequest. ToError and ToException give failed responses whose
 * message is the given text or the exception's full ToString output, stack trace included.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class ConvertDeviceResponse
    {
        public ConvertDeviceResponse()
        {
        }

        public ConvertDeviceResponse(bool success, string message = null)
        {
            Success = success;
            Message = message;
        }

        public ConvertDeviceResponse(ConvertDeviceRequest convertDeviceRequest)
        {
            Success = convertDeviceRequest != null;

            if (convertDeviceRequest != null)
            {
                Message = convertDeviceRequest.Comments;
                ConvertDeviceRequestStatus = convertDeviceRequest.ConvertDeviceRequestStatus;
                // Remaining conversions never go below zero: issued 5 and used 2 gives 3, while
                // issued 2 and used 5 gives 0.
                NumberOfConversionsRemaining = convertDeviceRequest.AmountIssued > convertDeviceRequest.AmountUsed
                    ? convertDeviceRequest.AmountIssued - convertDeviceRequest.AmountUsed
                    : 0;
            }
            else
            {
                // A null request yields Success false, NotFound status, a null Message and zero
                // remaining conversions.
                ConvertDeviceRequestStatus = ConvertDeviceRequestStatus.NotFound;
            }
        }

        public ConvertDeviceRequestStatus ConvertDeviceRequestStatus { get; set; }

        public string Message { get; set; }

        public bool Success { get; set; }

        public int NumberOfConversionsRemaining { get; set; }

        public static ConvertDeviceResponse ToException(Exception exception)
        {
            return ToError(exception.ToString());
        }

        public static ConvertDeviceResponse ToError(string message)
        {
            return new ConvertDeviceResponse(false, message);
        }
    }
}
