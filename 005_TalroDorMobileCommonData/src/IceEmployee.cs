/*
 * Flattens a user transport model into one employee record with name, card and id fields plus a
 * manager flag, and derives a display name from those fields.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Web.FrostyApi.Data.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    public class IceEmployee
    {
        public IceEmployee() { }
        /// <summary>
        /// FacilityUser is used ahead of CompanyUser when both are set. If neither is set, the
        /// name, card and id fields stay null or 0 and only IsManager is filled.
        /// </summary>
        public IceEmployee(IUserTransportModel user)
        {
            if (user.FacilityUser != null)
            {
                Username = user.FacilityUser.User.UserName;
                FirstName = user.FacilityUser.FirstName;
                LastName = user.FacilityUser.LastName;
                CardId = user.FacilityUser.User.CardId;
                UserId = user.FacilityUser.UserId;
            }
            else if (user.CompanyUser != null)
            {
                Username = user.CompanyUser.User.UserName;
                FirstName = user.CompanyUser.FirstName;
                LastName = user.CompanyUser.LastName;
                CardId = user.CompanyUser.User.CardId;
                UserId = user.CompanyUser.UserId;
            }
            IsManager = user.IsManagerOrHigher;
        }

        /// <summary>
        /// Falls back to Username when FirstName is null or empty. Otherwise it joins first and
        /// last name with a space, so "Ana" and "Ruiz" give "Ana Ruiz", and a null LastName leaves
        /// a trailing space.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return string.IsNullOrEmpty(FirstName) ? Username : FirstName + " " + LastName;
            }
        }

        /// <summary>
        /// Uses the same rule as DisplayName and gives the same result.
        /// </summary>
        public string FullDisplayName
        {
            get
            {
                return string.IsNullOrEmpty(FirstName) ? Username : FirstName + " " + LastName;
            }
        }

        public string Username { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CardId { get; set; }

        public int UserId { get; set; }

        public bool IsManager { get; set; }
    }
}
