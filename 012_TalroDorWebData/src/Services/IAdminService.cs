namespace TalroDor.Web.Data.Services
{
    using System;
    using System.Data.Entity;
    using System.Collections.Generic;
    using System.Data.Entity.SqlServer;
    using System.Data.Entity.Validation;

    using TalroDor.Common.Enums;
    using TalroDor.Common.Interfaces;
    using TalroDor.Web.Data.Models;
    using TalroDor.Web.Data.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Extensions;
    using System.Web.Mvc;



    /// <summary>
    /// Admin operations over companies, facilities, licences, users, news, computers and settings.
    /// Several lookups are overloaded by key type, Guid for companies and facilities and int for
    /// users, so the argument type picks the query.
    /// </summary>
    public interface IAdminService
    {
        /// <summary>
        /// Get all patch releases for the passed device type
        /// </summary>
        List<PatchRelease> GetAllPatchReleases(DeviceType deviceType);

        /// <summary>
        /// Overload without a device type filter, returning releases for every device type.
        /// </summary>
        List<PatchRelease> GetAllPatchReleases();

        /// <summary>
        /// Returns every stored article, while GetCurrentBreakingNewArticles narrows the list to
        /// those currently in effect.
        /// </summary>
        IEnumerable<BreakingNewsArticle> GetBreakingNewArticles();
        BreakingNewsArticle GetBreakingNewsArticleById(Guid id);

        IEnumerable<BreakingNewsArticle> GetCurrentBreakingNewArticles();

        /// <summary>
        /// Reports the outcome through DatabaseOperationResult, so callers must inspect the result
        /// and not rely on an exception to detect failure.
        /// </summary>
        DatabaseOperationResult DeleteBreakingNews(Guid id);

        /// <summary>
        ///     Gets all companies in the system.
        /// </summary>
        List<Company> GetCompanies();

        /// <summary>
        ///     Gets the company based on the passed in companyid
        /// </summary>
        /// <param name="id">The identifier for the company.</param>
        /// <returns>
        ///     Company object
        /// </returns>
        Company GetCompany(Guid id, bool includeFacilities = false);

        /// <summary>
        /// Gets a list of facilities assigned to the company
        /// </summary>
        List<Facility> GetCompanyFacilities(Guid companyId);

        /// <summary>
        /// Gets a list of facilities assigned to the user's company
        /// </summary>
        List<Facility> GetCompanyFacilities(int userId);

        /// <summary>
        ///     Gets the company user.
        /// </summary>
        /// <param name="userName">Name of the user.</param>
        /// <returns>
        ///     A company user object.
        /// </returns>
        CompanyUser GetCompanyUser(string userName);

        /// <summary>
        ///     Gets the company user.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>
        ///     A companyuser object
        /// </returns>
        CompanyUser GetCompanyUser(int userId);

        /// <summary>
        ///     Gets a list of company users by company id.
        /// </summary>
        /// <param name="companyId">The identifier.</param>
        /// <returns>
        ///     List of company users with matching companyId
        /// </returns>
        List<CompanyUser> GetCompanyUsers(Guid companyId, bool filterLockedAccounts = false);

        /// <summary>
        ///     Gets the latest license based on the facility id and license feature grouping
        /// </summary>
        /// <param name="facilityId">The facility id.</param>
        /// <param name="featureGrouping">The feature grouping.</param>
        License GetFacilityLicense(Guid facilityId, LicenseFeatureGrouping featureGrouping);

        /// <summary>
        /// Returns license for the passed id.
        /// </summary>
        License GetFacilityLicense(Guid licenseId);

        /// <summary>
        ///     Gets the current facility license.
        /// </summary>
        /// <param name="facilityId">The facility id.</param>
        /// <returns>
        ///     current facility license for the passed facility id.
        /// </returns>
        License GetCurrentFacilityLicense(Guid facilityId);

        /// <summary>
        /// Gets a list of facilities with the passed license component identifier
        /// </summary>
        IList<Facility> GetFacilitiesWithLicenseComponent(string featureComponentId);

        /// <summary>
        /// Company counterpart of GetFacilitiesWithLicenseComponent, matching on the same component
        /// identifier string.
        /// </summary>
        IList<Company> GetCompaniesWithLicenseComponent(string featureComponentId);

        /// <summary>
        ///     Gets the facility license histories.
        /// </summary>
        /// <param name="licenseId">The license id.</param>
        /// <returns>
        ///     A list of license history records
        /// </returns>
        List<LicenseHistory> GetFacilityLicenseHistories(Guid licenseId);

        /// <summary>
        ///     Gets the licenses for the passed facility id.
        /// </summary>
        /// <param name="facilityId">The facility id.</param>
        /// <returns>
        ///     List of license for the passed in facility id.
        /// </returns>
        List<License> GetFacilityLicenses(Guid facilityId);

        /// <summary>
        /// Returns all facility licenses
        /// </summary>
        /// <returns>
        /// List of license
        /// </returns>
        List<License> GetFacilityLicenses();

        /// <summary>
        /// Create new license history record
        /// </summary>
        void CreateLicenseHistory(LicenseHistory licenseHistory);

        /// <summary>
        /// Adds or edits the license
        /// </summary>
        void SaveLicense(License license, bool isAdmin);

        /// <summary>
        /// Returns one settings object, the same type that SaveGlobalSettings writes back.
        /// </summary>
        GlobalSetting GetGlobalSettings();

        /// <summary>
        /// Gets the ice advertisements
        /// </summary>
        IEnumerable<IceAdvertisement> GetIceAdvertisements();

        /// <summary>
        ///     Determines whether user has access to company.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <param name="userId">The user id.</param>
        /// <returns>
        ///     Returns true if user has access to the company
        /// </returns>
        bool HasAccessToCompany(Guid companyId, int userId);

        /// <summary>
        /// Like DeleteBreakingNews, this returns a result object, so failures are reported through
        /// that object.
        /// </summary>
        DatabaseOperationResult SaveBreakingNewsArticle(BreakingNewsArticle breakingNewsArticle);

        /// <summary>
        /// Add new company to the database
        /// </summary>
        void SaveCompany(Company company);

        /// <summary>
        /// Creates a new company user record for each facility in the company
        /// </summary>
        void SaveCompanyUser(Guid companyId, int userId, string emailAddress, string pin);

        /// <summary>
        ///     Insert or update company user depending on whether the CompanyUserId is greater than 0
        /// </summary>
        /// <param name="companyUser">The company user.</param>
        void SaveCompanyUser(CompanyUser companyUser);

        /// <summary>
        ///     Add new facility to the database.
        /// </summary>
        /// <param name="facility">The facility.</param>
        void SaveFacility(Facility facility);

        /// <summary>
        ///     Add facility field to the database.
        /// </summary>
        /// <param name="facilityField">The facility field.</param>
        void SaveFacilityField(FacilityField facilityField);

        /// <summary>
        ///     Save facility user to database.
        /// </summary>
        /// <param name="facilityUser">The facility user.</param>
        void SaveFacilityUser(FacilityUser facilityUser);

        /// <summary>
        /// Takes a Player, not a FacilityUser, so the guest account is stored as a player record.
        /// </summary>
        void SaveFacilityGuestAccount(Player player);

        /// <summary>
        ///     Save logging options global settings
        /// </summary>
        void SaveGlobalSettings(GlobalSetting model);

        /// <summary>
        /// Saves the advertisements and updates their ordering
        /// </summary>
        void SaveIceAdvertisements(IEnumerable<IceAdvertisement> advertisements);

        /// <summary>
        /// Gets the computer based on passed facilityid and mac address
        /// </summary>
        FacilityComputer GetFacilityComputer(string macAddress, Guid facilityId);

        /// <summary>
        /// Gets a list of computers by facility id
        /// </summary>
        IEnumerable<FacilityComputer> GetFacilityComputers(Guid facilityId);

        /// <summary>
        /// Save facility computer. Update if id is greater than 0, otherwise insert
        /// </summary>
        void SaveFacilityComputer(FacilityComputer model);

        /// <summary>
        /// retrieves a user account.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>A user account object.</returns>
        User GetUser(int userId);

        /// <summary>
        /// Changes the stored user name by id. Any code that keys on the old user name, such as
        /// GetCompanyUser(string), will no longer find the user by that name.
        /// </summary>
        void UpdateUserName(int userId, string userName);

        /// <summary>
        ///     Enables the franchise mode. 
        /// </summary>
        /// <param name="facilityId">The facility id.</param>
        /// <param name="membershipPrice">The membership price.</param>
        bool EnableFranchiseMode(Guid facilityId, decimal? membershipPrice);

        /// <summary>
        /// Add a new inventory category
        /// </summary>
        void AddInventoryCategory(InventoryCategory inventoryCategory);

        /// <summary>
        /// The boolean tells whether the report was stored. Callers decide what to do when it is
        /// false.
        /// </summary>
        bool SaveErrorReport(ErrorReport report);

        /// <summary>
        /// Meant to be checked before DeleteCompany. The two are separate calls, so data can change
        /// between them.
        /// </summary>
        bool CanDeleteCompany(Guid companyId);

        /// <summary>
        /// ignoredCompanyId excludes one company from the check, so an edited company is not
        /// counted as a duplicate of its own name. Pass null when creating a new company.
        /// </summary>
        bool CompanyExists(string companyName, Guid? ignoredCompanyId);

        /// <summary>
        /// Two overloads: a plain search term, or a request object for searches that need more than
        /// a term.
        /// </summary>
        CompanySearchResponse CompanySearch(string searchTerm);
        CompanySearchResponse CompanySearch(CompanySearchRequest companySearchRequest);

        DatabaseOperationResult DeleteCompany(Guid companyId);

        DatabaseOperationResult DeleteMatch(Guid id);

        DatabaseOperationResult DeleteSessionSummaryAndMatches(Guid id);

        /// <summary>
        /// Takes no arguments and returns nothing, so it works across all listing groups at once.
        /// </summary>
        void UpdateAllListingGroups();
    }

}
