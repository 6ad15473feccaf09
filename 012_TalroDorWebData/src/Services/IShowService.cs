/*
 * Declares uploading a facility's shows as a batch and reading them back by facility id.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.Services
{

    public interface IShowService
    {
        bool UploadShows(Guid facilityId, IEnumerable<Show> shows);

        IEnumerable<Show> GetShows(Guid facilityId);
    }
}
