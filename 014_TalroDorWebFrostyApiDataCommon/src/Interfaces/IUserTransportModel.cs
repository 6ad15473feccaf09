namespace TalroDor.Web.FrostyApi.Data.Common.Interfaces
{
    /// <summary>
    /// An employee as the web API hands it to the desktop: a facility user or a company user.
    /// </summary>
    public interface IUserTransportModel
    {
        IFacilityUser FacilityUser { get; }

        ICompanyUser CompanyUser { get; }

        bool IsManagerOrHigher { get; }
    }
}
