/*
 * View model for a menu entry tied to a license feature grouping. It holds the grouping's display
 * name, a separator flag, a per-grouping foreground color, and a command whose parameter is a
 * management URL carrying the facility id and the grouping. Three brushes shared by all instances
 * are created once in the static constructor. The parameterless constructor sets a white default,
 * and the full constructor chains to it before filling in every property.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Desktop.ViewModels
{
    public class UserDetailViewModel : BaseViewModel<UserDetailViewModel>
    {
        /// <summary>
        /// Static and shared by every instance, so each entry of the same grouping uses the same
        /// brush object.
        /// </summary>
        public static readonly Brush ApocalypseBrush;
        public static readonly Brush TacticalBrush;
        public static readonly Brush ManagementBrush;

        static UserDetailViewModel()
        {
            ApocalypseBrush = Brushes.Red;

            // The hex strings are parsed by ColorConverter and cast to Color.
            TacticalBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#a8c950"));
            
            ManagementBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffd700"));

            // Freezing makes the shared brushes immutable, which WPF requires before a Freezable
            // can be used across threads. Brushes.Red is already frozen.
            TacticalBrush.Freeze();
            
            ManagementBrush.Freeze();
        }

        public UserDetailViewModel(LicenseFeatureGrouping licenseFeatureGrouping, Guid facilityId, ICommand command)
            : this()
        {
            Text = licenseFeatureGrouping.ToDisplayName();
            ShowSeperator = true;
            Command = command;
            // Built as a Uri and passed as the command parameter, with the facility id and
            // grouping as query values.
            CommandParameter = new Uri(@"https://barracks.example/Management/Facility?facilityId={0}&licenseFeatureGrouping={1}".FormatWith(facilityId, licenseFeatureGrouping));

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
                // Any grouping not listed falls back to white, the same as the parameterless
                // default.
                default:
                    ForegroundBrush = Brushes.White;
                    break;
            }
        }

        public UserDetailViewModel()
        {
            ForegroundBrush = Brushes.White;
        }

        /// <summary>
        /// Each property below is stored through the base GetValue and SetValue, keyed by the
        /// property lambda.
        /// </summary>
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
