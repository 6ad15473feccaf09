/*
 * Holds a user's name and email copied from the User behind a FacilityUser or CompanyUser, so that
 * User navigation must be loaded. The setters are private, so the values are fixed at
 * construction, and the parameterless constructor leaves both null.
 */
namespace TalroDor.Web.Data.Models
{
    public class UserNameEmail
    {
        public UserNameEmail(FacilityUser facilityUser)
        {
            UserName = facilityUser.User.UserName;
            EmailAddress = facilityUser.User.Email;
        }

        public UserNameEmail(CompanyUser companyUser)
        {
            UserName = companyUser.User.UserName;
            EmailAddress = companyUser.User.Email;
        }

        public UserNameEmail()
        {
        }

        public string EmailAddress { get; private set; }
        public string UserName { get; private set; }
    }
}
