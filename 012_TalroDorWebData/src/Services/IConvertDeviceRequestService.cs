namespace TalroDor.Web.Data.Services
{
    using TalroDor.Web.Data.Models;

    using System;
    using System.Collections.Generic;



    /// <summary>
    /// Save updates an existing request and Insert adds a new one. Pick the method that matches
    /// whether the record already exists.
    /// </summary>
    public interface IConvertDeviceRequestService
    {
        /// <summary>
        /// Returns the ConvertDeviceRequest for the passed id
        /// </summary>
        ConvertDeviceRequest GetById(Guid id);

        /// <summary>
        /// Update convert device request
        /// </summary>
        void Save(ConvertDeviceRequest convertDeviceRequest);

        /// <summary>
        /// retrieves all convert device requests
        /// </summary>
        IEnumerable<ConvertDeviceRequest> List();

        /// <summary>
        /// Gets current convert device request for passed in facility
        /// </summary>
        ConvertDeviceRequest GetCurrentForFacilityId(Guid facilityId);

        /// <summary>
        /// Inserts a new convert device request
        /// </summary>
        void Insert(ConvertDeviceRequest convertDeviceRequest);

        /// <summary>
        /// Inserts a new convert device log
        /// </summary>
        void InsertLog(ConvertDeviceLog convertDeviceLog);
    }

}
