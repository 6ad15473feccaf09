/*
 * Describes one show as it appears on a show card, with ready-made display strings for its
 * facility fields and its game modes. ShowId and ShowCardId are plain auto-properties, so changing
 * them raises no change notification. The other properties go through the base class store. The
 * constructor fills everything from a Show, the owning card's id and an enabled flag supplied by
 * the caller.
 */
using TalroDor.Data;
using System;
using System.Linq;
using PelbeNo.Common;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ShowCardShowViewModel : BaseViewModel<ShowCardShowViewModel>
    {

        public Guid ShowId { get; set; }

        public Guid ShowCardId { get; set; }

        public string ShowName
        {
            get { return GetValue<string>(c => ShowName); }
            set { SetValue(c => ShowName, value); }
        }

        public bool Enabled
        {
            get { return GetValue<bool>(c => Enabled); }
            set { SetValue(c => Enabled, value); }
        }

        public string FacilityFieldDisplay
        {
            get { return GetValue<string>(c => FacilityFieldDisplay); }
            set { SetValue(c => FacilityFieldDisplay, value); }
        }

        public string GameModeDisplay
        {
            get { return GetValue<string>(c => GameModeDisplay); }
            set { SetValue(c => GameModeDisplay, value); }
        }

        public PelbeNo.Common.Enums.GameModeType GameModeType
        {
            get { return GetValue<PelbeNo.Common.Enums.GameModeType>(c => GameModeType); }
            set { SetValue(c => GameModeType, value); }
        }

        public bool AllGameModesEnabled
        {
            get { return GetValue<bool>(c => AllGameModesEnabled); }
            set { SetValue(c => AllGameModesEnabled, value); }     
        }


        public ShowCardShowViewModel(Show show, Guid showCardId, bool enabled)
        {
            ShowId = show.Id;
            ShowCardId = showCardId;
            // With no facility fields this shows the None resource. With one field it shows that
            // field's name. With several fields the names are joined by commas with no spaces,
            // such as A,B.
            FacilityFieldDisplay = show.ShowFacilityFields.Any() ? (show.ShowFacilityFields.Count > 1 ? string.Join(",", show.ShowFacilityFields.Select(f => f.FacilityField.Name)) : show.ShowFacilityFields.First().FacilityField.Name) : DisplayResources.None;
            GameModeType = show.GameModeType;
            AllGameModesEnabled = show.EnableAllGameModes;
            ShowName = show.Name;
            // When all game modes are enabled, the summary text replaces the single mode name, but
            // GameModeType still holds the show's own value.
            GameModeDisplay = AllGameModesEnabled ? DisplayResources.AllGameModesEnabled : show.GameModeType.ToDisplayName();
            Enabled = enabled;
        }



    }
}
