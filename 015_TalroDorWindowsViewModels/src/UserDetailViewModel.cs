/*
 * Holds one display entry for a license feature grouping. It shows the grouping's display name and
 * a separator, and carries a command whose parameter is a Uri built from the facility id and the
 * grouping. The text colour depends on the grouping. All bindable state goes through the base
 * class GetValue/SetValue, so changes reach the view.
 */
using TalroDor.Web.Common.Enums;
using TalroDor.Common.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.ViewModels;
using System.Windows.Input;

namespace TalroDor.Windows.ViewModels
{
    public class UserDetailViewModel : BaseViewModel<UserDetailViewModel>
    {
        /// <summary>
        /// The predefined Red brush is already frozen; the two custom brushes are frozen in the
        /// static constructor so single shared instances can be used across threads.
        /// </summary>
        public static readonly Brush ApocalypseBrush = Brushes.Red;
        public static readonly Brush TacticalBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#a8c950"));
        public static readonly Brush ManagementBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffd700"));
        static UserDetailViewModel()
        {
            TacticalBrush.Freeze();
            ManagementBrush.Freeze();
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so ForegroundBrush starts white and the
        /// switch below then replaces it.
        /// </summary>
        public UserDetailViewModel(LicenseFeatureGrouping licenseFeatureGrouping, Guid facilityId, ICommand command)
            :this()
        {
            Text = licenseFeatureGrouping.ToDisplayName();
            ShowSeperator = true;
            Command = command;
            // The facility id and grouping are filled into the address template, giving each
            // grouping and facility its own target.
            CommandParameter = new Uri(@"https://portal.example/Management/Facility?facilityId={0}&licenseFeatureGrouping={1}".FormatWith(facilityId,licenseFeatureGrouping));
            switch (licenseFeatureGrouping)
            {
                case LicenseFeatureGrouping.Management:
                    ForegroundBrush = ManagementBrush;
                    break;
                case LicenseFeatureGrouping.Tactical:
                    ForegroundBrush = TacticalBrush;
                    break;
                case LicenseFeatureGrouping.Apocalypse:
                    ForegroundBrush = ApocalypseBrush;
                    break;
                // Any grouping other than the three named ones falls back to white.
                default:
                    ForegroundBrush = Brushes.White;
                    break;
            }
        }
        /// <summary>
        /// Sets a default brush so an entry built without a grouping still has a foreground.
        /// </summary>
        public UserDetailViewModel()
        {
           ForegroundBrush = Brushes.White;
        }
        public bool ShowSeperator
        {
            get
            {
                return GetValue(c => c.ShowSeperator);
            }
            set
            {
                SetValue(c => c.ShowSeperator, value);
            }
        }
        public string Text
        {
            get
            {
                return GetValue(c => c.Text);
            }
            set
            {
                SetValue(c => c.Text, value);
            }
        }
        public Brush ForegroundBrush
        {
            get
            {
                return GetValue(c => c.ForegroundBrush);
            }
            set
            {
                SetValue(c => c.ForegroundBrush, value);
            }
        }
        public ICommand Command
        {
            get
            {
                return GetValue(c => c.Command);
            }
            set
            {
                SetValue(c => c.Command, value);
            }
        }
        public object CommandParameter
        {
            get
            {
                return GetValue(c => c.CommandParameter);
            }
            set
            {
                SetValue(c => c.CommandParameter, value);
            }
        }
    }
}
