/*
 * Wraps a user transfer model as a selectable employee entry for the point-of-sale screen. The
 * constructor copies the names, card and id from the facility user when one is present, otherwise
 * from the company user. It also keeps the manager flag and the shared select command. Display
 * names fall back to the username when no first name is set.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using TalroDor.Web.Data;
using TalroDor.Web.Data.TransferModels;
using System.Windows.Input;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class PointOfSalesEmployeeViewModel : BaseViewModel<PointOfSalesEmployeeViewModel>
    {
        #region Constructors
        public PointOfSalesEmployeeViewModel()
        {

        }

        public PointOfSalesEmployeeViewModel(UserTransportModel user, ICommand selectEmployeeCommand) : this()
        {
            // The facility user takes precedence. If neither user is set, the string properties
            // stay null and UserId stays 0.
            if (user.FacilityUser is not null)
            {
                Username = user.FacilityUser.User.UserName;
                FirstName = user.FacilityUser.FirstName;
                LastName = user.FacilityUser.LastName;
                CardId = user.FacilityUser.User.CardId;
                UserId = user.FacilityUser.UserId;
            }
            else if (user.CompanyUser is not null)
            {
                Username = user.CompanyUser.User.UserName;
                FirstName = user.CompanyUser.FirstName;
                LastName = user.CompanyUser.LastName;
                CardId = user.CompanyUser.User.CardId;
                UserId = user.CompanyUser.UserId;
            }

            // UserId and IsManager are get-only, so they are fixed once construction finishes.
            IsManager = user.IsManagerOrHigher;
            SelectEmployeeCommand = selectEmployeeCommand;
        } 
        #endregion
        #region Properties

        #region Column backed properties
        public ICommand SelectEmployeeCommand
        {
            get => GetValue<ICommand>(c => c.SelectEmployeeCommand);
            set => SetValue(c => c.SelectEmployeeCommand, value);
        }
        #endregion

        /// <summary>
        /// FirstName "Ana" gives "Ana"; a null or empty first name gives Username.
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(FirstName) ? Username : FirstName;
        /// <summary>
        /// FirstName "Ana" with LastName "Lee" gives "Ana Lee"; without a first name, LastName is
        /// ignored and Username is returned.
        /// </summary>
        public string FullDisplayName => !string.IsNullOrEmpty(FirstName) ? FirstName + " " + LastName : Username;

        public string Username
        {
            get => GetValue<string>(c => c.Username);
            set => SetValue(c => c.Username, value, c => c.DisplayName);
        }

        public string FirstName
        {
            get => GetValue<string>(c => c.FirstName);
            set => SetValue(c => c.FirstName, value, c => c.DisplayName);
        }

        public string LastName
        {
            get => GetValue<string>(c => c.LastName);
            set => SetValue(c => c.LastName, value, c => c.DisplayName);
        }

        public string CardId
        {
            get => GetValue<string>(c => c.CardId);
            set => SetValue(c => c.CardId, value);
        }
        public int UserId { get; }
        public bool IsManager { get; }
        #endregion
    }
}
