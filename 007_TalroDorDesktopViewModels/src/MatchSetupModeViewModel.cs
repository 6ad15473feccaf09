/*
 * Represents one selectable match setup mode and works out whether the licence allows it. Setting
 * MatchSetupMode recomputes IsFeatureEnabled from the licence provider, and the Is* flags classify
 * the mode as offline, unranked session or ranked session.
 */
namespace TalroDor.Desktop.ViewModels
{
	using System;
	using TalroDor.Common.Enums;
	using TalroDor.Common.Services;
	using PelbeNo.Common;
	using PelbeNo.Common.Services;
	using PelbeNo.Windows.ViewModels;

	public class MatchSetupModeViewModel : BaseViewModel<MatchSetupModeViewModel>
	{
		/// <summary>
		/// Resolved from the container once, when the type is first used, and shared by all
		/// instances.
		/// </summary>
		private static readonly ILicenseProvider LicenseProvider = Container.GetObject<ILicenseProvider>();

		/// <summary>
		/// Takes the play page's own selection command for this tile.
		/// </summary>
		public MatchSetupModeViewModel(MatchSetupMode matchSetupMode, PlayPageViewModel playPageViewModel)
			: this(matchSetupMode, playPageViewModel.SelectModeCommand)
		{
		}

		public MatchSetupModeViewModel(MatchSetupMode matchSetupMode, System.Windows.Input.ICommand selectModeCommand)
		{
			MatchSetupMode = matchSetupMode;

			SelectModeCommand = selectModeCommand;
		}

		public bool IsFeatureEnabled { get => GetValue(c => c.IsFeatureEnabled); set => SetValue(c => c.IsFeatureEnabled, value); }

		public bool IsOffline => MatchSetupMode.OfflineFreePlay.Equals(MatchSetupMode);

		public bool IsUnranked => MatchSetupMode.SessionFreePlay == MatchSetupMode;

		public bool IsOnline => MatchSetupMode.SessionRankedPlay.Equals(MatchSetupMode);

		/// <summary>
		/// True for both session modes, ranked and unranked.
		/// </summary>
		public bool IsSession => IsOnline || IsUnranked;

		public bool IsSelected { get => GetValue(c => c.IsSelected); set => SetValue(c => c.IsSelected, value); }

		public MatchSetupMode MatchSetupMode
		{
			get => GetValue(c => c.MatchSetupMode);
			set
			{
				SetValue(c => c.MatchSetupMode, value);

				// Recomputed on every set, including the one in the constructor.
				switch (value)
				{
					// Offline play and an undefined mode need no licence.
					case MatchSetupMode.Undefined:
					case MatchSetupMode.OfflineFreePlay:
						IsFeatureEnabled = true;
						break;
					case MatchSetupMode.SessionRankedPlay:
						// Ranked play is enabled by either of two licence features.
						IsFeatureEnabled = LicenseProvider.IsFeatureEnabled("SetupRankedGameModeMatch") || LicenseProvider.IsFeatureEnabled("HighVolumeFeature");
						break;
					case MatchSetupMode.SessionFreePlay:
						IsFeatureEnabled = LicenseProvider.IsFeatureEnabled("SessionManagementUnrankedPageViewModel");
						break;
					default:
						// Any other value throws after SetValue has already stored it.
						throw new ArgumentOutOfRangeException(nameof(value), value, null);
				}
			}
		}

		public System.Windows.Input.ICommand SelectModeCommand { get => GetValue(c => c.SelectModeCommand); set => SetValue(c => c.SelectModeCommand, value); }
	}
}
