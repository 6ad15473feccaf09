/*
 * Declares role and access checks on users: whether a role can be assigned, whether a facility
 * user can be edited, a user's highest role, access to a company or facility, and resolving a
 * company or facility.
 */
using TalroDor.Web.Data.Models;
using System;

namespace TalroDor.Web.Data.Services
{

    public interface IUserHelper
    {
        bool CanAssignRole(string role, bool hasRankingLicense);

        bool CanEditUser(FacilityUser facilityUser, string roleAssigment);

        bool CanEditUser(FacilityUser facilityUser);

        /// <summary>
        /// Both ids are optional and default to null, and allowFacilityUsers and ignoreAccess
        /// default to false.
        /// </summary>
        Company GetUserCompany(Guid? companyId = null, bool allowFacilityUsers = false);

        Facility GetUserFacility(Guid? facilityId = null, bool ignoreAccess = false);

        string GetUsersHighestRole(FacilityUser facilityUser);

        string GetUsersHighestRole(string originalUsername);

        bool HasAccessToCompany(Guid companyId);

        bool HasAccessToFacility(Guid facilityId);

        bool IsEmployeeOrHigher();

        bool IsManagement(string userName);
    }
}
