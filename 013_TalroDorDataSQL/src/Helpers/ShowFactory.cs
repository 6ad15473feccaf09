/*
 * Converts shows, their events and their facility-field links in both directions between the
 * TalroDor.Web.Data.Models types and the unqualified Show, ShowEvent and ShowFacilityField types.
 * Each Show conversion builds its children by passing From as a method group to Select. The
 * compiler picks the From overload from the element type, so events and fields are converted by
 * the matching From below. The result holds new collections and new child objects rather than the
 * source's.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace TalroDor.Data.SQL.Helpers
{
    public class ShowFactory
    {
        public static Show From(TalroDor.Web.Data.Models.Show show)
        {
            return new Show
            {
                Id = show.Id,
                Name = show.Name,
                Events = new Collection<ShowEvent>(show.Events.Select(From).ToList()),
                LastUpdated = show.LastUpdated,
                IsDeleted = show.IsDeleted,
                FacilityId = show.FacilityId,
                ShowFacilityFields = new Collection<ShowFacilityField>(show.ShowFacilityFields.Select(From).ToList()),
                EnableAllGameModes = show.EnableAllGameModes,
                GameModeType = show.GameModeType
            };
        }

        public static ShowEvent From(TalroDor.Web.Data.Models.ShowEvent showEvent)
        {
            return new ShowEvent
            {
                Id = showEvent.Id,
                ShowId = showEvent.ShowId,
                EventType = (ShowEventType)showEvent.EventType,
                ParameterValue = showEvent.ParameterValue,
                LightingCommand = showEvent.LightingCommand,
                SoundFilePath = showEvent.SoundFilePath,
                ShouldSoundRepeat = showEvent.ShouldSoundRepeat
            };
        }

        public static ShowFacilityField From(TalroDor.Web.Data.Models.ShowFacilityField showFacilityField)
        {
            // Only the two ids are copied.
            return new ShowFacilityField
            {
                FacilityFieldId = showFacilityField.FacilityFieldId,
                ShowId = showFacilityField.ShowId
            };
        }

        public static TalroDor.Web.Data.Models.Show From(Show show)
        {
            return new TalroDor.Web.Data.Models.Show
            {
                Id = show.Id,
                Name = show.Name,
                Events = new Collection<TalroDor.Web.Data.Models.ShowEvent>(show.Events.Select(From).ToList()),
                LastUpdated = show.LastUpdated,
                IsDeleted = show.IsDeleted,
                FacilityId = show.FacilityId,
                GameModeType = show.GameModeType,
                EnableAllGameModes = show.EnableAllGameModes,
                ShowFacilityFields = new Collection<TalroDor.Web.Data.Models.ShowFacilityField>(show.ShowFacilityFields.Select(From).ToList())
            };
        }

        public static TalroDor.Web.Data.Models.ShowEvent From(ShowEvent showEvent)
        {
            // The web model receives its event fields through the constructor. The initializer
            // then sets Id and ShowId.
            return new TalroDor.Web.Data.Models.ShowEvent((TalroDor.Web.Data.Models.ShowEventType)showEvent.EventType, showEvent.LightingCommand, showEvent.ParameterValue, showEvent.SoundFilePath, showEvent.ShouldSoundRepeat)
            {
                Id = showEvent.Id,
                ShowId = showEvent.ShowId
            };
        }

        public static TalroDor.Web.Data.Models.ShowFacilityField From(ShowFacilityField showFacilityField)
        {
            return new TalroDor.Web.Data.Models.ShowFacilityField
            {
                FacilityFieldId = showFacilityField.FacilityFieldId,
                ShowId = showFacilityField.ShowId
            };
        }
    }
}
