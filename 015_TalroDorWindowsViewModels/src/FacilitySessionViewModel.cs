/*
 * Wraps one day's facility session as a bindable view model. The constructor copies the transfer
 * model's fields into properties and keeps the model itself for later saves. Display strings for
 * start time, duration and remaining slots are derived from the stored values. Changing
 * MaximumSlots after construction writes the new limit back into the kept transfer model and posts
 * it through the web API service taken from the container.
 */
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;
using System;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels
{
    public class FacilitySessionViewModel:BaseViewModel<FacilitySessionViewModel>
    {
        /// <summary>
        /// Stays true only while the constructor runs, so the property assignments below copy model
        /// values without posting them back. The constructor clears it as its last step.
        /// </summary>
        private readonly bool _isLoading = true;

        public FacilitySessionViewModel(FacilitySessionDayTransportModel model) 
        {
            // The service and transport model are set before the properties, so both exist before
            // any setter that reads them runs.
            WebApiService = Container.GetObject<IWebApiService>();
            TransportModel = model;
            SessionDuration = model.SessionDuration;
            SessionDateTimeUtc = model.SessionDateTime;
            // Computed once here from the UTC session time converted to local time. hh gives a
            // zero-padded 12-hour hour and tt gives the AM/PM designator, so 14:05 local shows as
            // 02:05 PM in an English culture.
            StartTimeDisplay = SessionDateTimeUtc.ConvertTimeFromUtc(TimeZoneInfo.Local).ToString(@"hh\:mm tt"); 
            

            FacilitySessionId = model.SessionId;
            MaximumSlots = model.MaximumSlots;
            AssignedSlotCount = model.AssignedSlots;
            FieldName = model.FieldName;
            Name = model.Name;
            Cost = model.Cost;
            _isLoading = false;
        }

        protected FacilitySessionDayTransportModel TransportModel { get; set; }
        protected IWebApiService WebApiService { get; set; }

        public TimeSpan SessionDuration
        {
            get { return GetValue(c => c.SessionDuration); }
            private set { SetValue(c => c.SessionDuration, value, c => c.SessionDurationDisplay); }
        }
        public string SessionDurationDisplay
        {
            get { return string.Format(DisplayResources.SessionDurationMinutes,SessionDuration.TotalMinutes); }
        }

        public DateTime SessionDateTimeUtc
        {
            get { return GetValue(c => c.SessionDateTimeUtc); }
            set 
            {
                SetValue(c => c.SessionDateTimeUtc, value);
            }
        }
        public string StartTimeDisplay
        {
            get { return GetValue(c => c.StartTimeDisplay); }
            private set { SetValue(c => c.StartTimeDisplay, value, c=>c.StartTimeAndFieldDisplay, c=>c.StartTimeAndNameDisplay); }
        }
        public Guid FacilitySessionId
        {
            get { return GetValue(c => c.FacilitySessionId); }
            private set { SetValue(c => c.FacilitySessionId, value); }
        }

        public string FieldName
        {
            get { return GetValue(c => c.FieldName); }
            private set { SetValue(c => c.FieldName, value, c=>c.StartTimeAndFieldDisplay); }
        }

        public string StartTimeAndFieldDisplay
        {
            get { return string.Format("{0} ({1})", StartTimeDisplay, FieldName); }
        }

        public string StartTimeAndNameDisplay
        {
            get { return string.Format("{0} ({1})", StartTimeDisplay, Name); }
        }
        public int MaximumSlots
        {
            get { return GetValue(c => c.MaximumSlots); }
            set 
            {
                // After construction, the new limit is copied into the kept transfer model and the
                // whole model is posted, so every edit sends a save.
                SetValue(c => c.MaximumSlots, value, c => c.RemainingSlots);
                if (!_isLoading)
                {
                    TransportModel.MaximumSlots = value;
                    WebApiService.PostFacilitySession(TransportModel);
                }
            }
        }
        public int AssignedSlotCount
        {
            get { return GetValue(c => c.AssignedSlotCount); }
            set 
            {
                SetValue(c => c.AssignedSlotCount, value, c => c.RemainingSlots);
            }
        }
        public int RemainingSlots
        {
            // Clamped at zero when assignments exceed the limit: 10 maximum and 4 assigned gives
            // 6, while 10 maximum and 12 assigned gives 0.
            get { return Math.Max(0, MaximumSlots - AssignedSlotCount); }
        }
        public string Name
        {
            get { return GetValue(c => c.Name); }
            set
            {
                SetValue(c => c.Name, value, c => c.StartTimeAndNameDisplay);
            }
        }

        public decimal Cost
        {
            get { return GetValue(c => c.Cost); }
            set
            {
                SetValue(c => c.Cost, value);
            }
        }

        public SessionMode SessionMode
        {
            get 
            {
                // Read straight from the transfer model rather than stored here, so it has no
                // setter.
                return TransportModel.SessionMode;
            }
        }
    }
}
