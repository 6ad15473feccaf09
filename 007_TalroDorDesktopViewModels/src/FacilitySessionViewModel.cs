/*
 * Presents one facility session for display and selection, built from a ranked transport model, an
 * unranked session or a match. Most derived properties read the transport model first and fall
 * back to the unranked session. The public constructors chain to a private one that fetches the
 * web API service from the container, then fill the display fields; only the first two clear the
 * loading flag. Once that flag is clear, changing MaximumSlots on a ranked session writes the
 * value into the transport model and posts it, with SettingStatus tracking the request.
 */
using TalroDor.Common.Interfaces;
using TalroDor.Data;
using TalroDor.Web.Data;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Linq;
using System.Linq.Expressions;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.ViewModels;
using TalroDor.Desktop.ViewModels.Interfaces;
using Match = TalroDor.Data.Match;

namespace TalroDor.Desktop.ViewModels
{
    public class FacilitySessionViewModel : BaseViewModel<FacilitySessionViewModel>, IFacilitySessionModel
    {
        public FacilitySessionViewModel(IFacilitySessionDayTransportModel model) : this()
        {
            TransportModel = model;
            SettingStatus = SettingStatus.Valid;
            // The start uses hh:mm with no AM/PM marker and only the end adds tt, so a session
            // starting at 14:30 and lasting 90 minutes shows 02:30 - 04:00 PM.
            TimeDisplay = $"{model.SessionDateTimeLocal:hh:mm} - {model.SessionDateTimeLocal.Add(model.SessionDuration):hh:mm tt}";
            MaximumSlots = model.MaximumSlots;
            AssignedSlotCount = model.AssignedSlots;
            _isLoading = false;
        }

        public FacilitySessionViewModel(UnrankedSession model) : this()
        {
            UnrankedSession = model;
            SettingStatus = SettingStatus.Valid;
            TimeDisplay = model.SessionDate.ToString("d");
            MaximumSlots = model.MaximumSlotCount;
            // Counts players across groups not marked deleted; groups of 4 and 3 players plus a
            // deleted group of 5 give 7.
            AssignedSlotCount = model.UnrankedSessionGroups
                .Where(x => !x.IsDeleted)
                .Sum(x => x.UnrankedSessionGroupPlayers.Count);
            _isLoading = false;
        }

        public FacilitySessionViewModel(Match match) : this()
        {
            // Only a match with both a session id and a date time gets a transport model, and its
            // field, name, duration and slots keep their defaults. Loading stays true here, so
            // later slot changes are not saved.
            if (match.FacilitySessionId != null && match.FacilitySessionDateTime != null)
            {
                TransportModel = new FacilitySessionDayTransportModel()
                {
                    SessionId = (Guid)match.FacilitySessionId,
                    SessionDateTime = (DateTime)match.FacilitySessionDateTime,
                };
            }
        }

        /// <summary>
        /// Starts true so property sets made while constructing or cloning do not trigger a save;
        /// the transport and unranked constructors set it to false at their end.
        /// </summary>
        private readonly bool _isLoading = true;

        private FacilitySessionViewModel()
        {
            WebApiService = Container.GetObject<IWebApiService>();
        }

        protected IFacilitySessionDayTransportModel TransportModel { get; set; }

        protected UnrankedSession UnrankedSession { get; set; }

        public bool IsRankedSession => TransportModel != null;

        protected IWebApiService WebApiService { get; set; }

        public DateTime DateTimeUtc => TransportModel?.SessionDateTime ?? UnrankedSession.SessionDate.ToUniversalTime();

        public DateTime DateTime => TransportModel?.SessionDateTimeLocal ?? UnrankedSession.SessionDate.ToLocalTime();

        /// <summary>
        /// Unranked sessions have no duration, so their end equals their start.
        /// </summary>
        public DateTime EndDateTime => DateTime.Add(TransportModel?.SessionDuration ?? TimeSpan.Zero);

        public DateTime EndDateTimeUtc => DateTimeUtc.Add(TransportModel?.SessionDuration ?? TimeSpan.Zero);

        public SettingStatus SettingStatus
        {
            get { return GetValue(c => c.SettingStatus); }
            set { SetValue(c => c.SettingStatus, value); }
        }

        public string TimeDisplay
        {
            get { return GetValue(c => c.TimeDisplay); }
            private set { SetValue(c => c.TimeDisplay, value); }
        }

        public Guid FacilitySessionId => TransportModel?.SessionId ?? UnrankedSession.Id;

        public Guid FacilityFieldId => TransportModel?.FieldId ?? Guid.Empty;

        public string FieldName => TransportModel?.FieldName ?? string.Empty;

        public int AssignedSlotCount
        {
            get { return GetValue(c => c.AssignedSlotCount); }
            set { SetValue(c => c.AssignedSlotCount, value, c => c.SlotDisplay); }
        }

        public int MaximumSlots
        {
            get { return GetValue(c => c.MaximumSlots); }
            set
            {
                SetValue(c => c.MaximumSlots, value, c => c.SlotDisplay);
                // For unranked sessions, or while still loading, only the displayed value changes.
                if (!_isLoading && TransportModel != null)
                {
                    TransportModel.MaximumSlots = value;
                    SaveSession();
                }
            }
        }

        private async void SaveSession()
        {
            // Skips the post while an earlier one is still pending, even though the transport
            // model already holds the new value.
            if (SettingStatus == SettingStatus.Working) return;

            SettingStatus = SettingStatus.Working;
            bool result = await WebApiService.PostFacilitySession((FacilitySessionDayTransportModel)TransportModel);
            SettingStatus = result ? SettingStatus.Valid : SettingStatus.Invalid;
        }

        /// <summary>
        /// With 3 assigned and 10 maximum slots, the pattern gives 3/10.
        /// </summary>
        public string SlotDisplay => "{0}/{1}".FormatWith((object)AssignedSlotCount, MaximumSlots);

        public bool IsSelected
        {
            get { return GetValue(c => c.IsSelected); }
            set { SetValue(c => c.IsSelected, value); }
        }

        public string Name => TransportModel?.Name ?? UnrankedSession.Name;

        public SessionMode SessionMode => TransportModel?.SessionMode ?? SessionMode.ClubTeam;

        public bool IsUnrankedSession => UnrankedSession != null;

        public FacilitySessionViewModel Clone()
        {
            // Uses the private constructor, so _isLoading stays true and setting MaximumSlots here
            // posts nothing. The clone holds the same TransportModel instance as the source, not a
            // copy.
            return new FacilitySessionViewModel()
            {
                IsSelected = this.IsSelected,
                AssignedSlotCount = this.AssignedSlotCount,
                MaximumSlots = this.MaximumSlots,
                TimeDisplay = this.TimeDisplay,
                TransportModel = this.TransportModel,
            };
        }
    }
}
