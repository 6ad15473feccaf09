using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using TalroDor.Data;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Collections;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    /// <summary>
    /// View model for ShowCardControl
    /// </summary>
    public class ShowCardViewModel : BaseViewModel<ShowCardViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowCardViewModel"/> class.
        /// </summary>
        /// <param name="selectShowCardCommand">The select show card command.</param>
        public ShowCardViewModel(ICommand selectShowCardCommand)
        {
            SelectShowCardCommand = selectShowCardCommand;

            MissionsCovered = new ConcurrentObservableCollection<MissionsCoveredViewModel>();
            ShowCardShows = new ConcurrentObservableCollection<ShowCardShowViewModel>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowCardViewModel"/> class from an existing show card.
        /// </summary>
        /// <param name="showCard">The show card.</param>
        /// <param name="selectShowCardCommand">The select show card command.</param>
        /// <param name="availableShows">The available shows.</param>
        public ShowCardViewModel(
            ShowCard showCard,
            ICommand selectShowCardCommand,
            IEnumerable<Show> availableShows)
            : this(selectShowCardCommand)
        {
            Id = showCard.Id;
            Name = showCard.Name;

            // Every available show gets a row, not just the shows on the card; a row starts
            // enabled only when the stored card already holds that show's id. Rows are sorted by
            // show name.
            ShowCardShows.AddRange(availableShows
                .Select(x => new ShowCardShowViewModel(
                    x,
                    Id,
                    showCard.ShowCardShows.Any(s => s.ShowId == x.Id)))
                .OrderBy(x => x.ShowName));

            // Subscribe only after the collection is filled, so building it does not recount the
            // missions once per row. RemovePropertyChangedEvents undoes this subscription.
            ShowCardShows.ForEach(x => x.PropertyChanged += ShowCardShowPropertyChanged);

            // Counts are built once here; after that they are rebuilt only when a row's Enabled
            // changes.
            PopulateMissionsCovered();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ShowCardViewModel"/> class with default values for a new show card.
        /// </summary>
        /// <param name="selectShowCardCommand">The select show card command.</param>
        /// <param name="availableShows">The available shows.</param>
        public ShowCardViewModel(
            ICommand selectShowCardCommand,
            IEnumerable<Show> availableShows)
            : this(selectShowCardCommand)
        {
            // A new card gets its id before its rows are built, because every row copies it as its
            // ShowCardId.
            Id = Guid.NewGuid();

            ShowCardShows.AddRange(
                availableShows.Select(x =>
                    new ShowCardShowViewModel(
                        x,
                        Id,
                        false)).OrderBy(x => x.ShowName));

            // MissionsCovered starts empty here and is first filled when a row's Enabled changes.
            ShowCardShows.ForEach(x => x.PropertyChanged += ShowCardShowPropertyChanged);
        }

        #region PROPERTIES

        public Guid Id
        {
            get => GetValue(c => c.Id);
            set => SetValue(c => c.Id, value);
        }

        /// <summary>
        /// Name of the show card.
        /// </summary>
        public string Name
        {
            get => GetValue(c => c.Name);
            set => SetValue(c => c.Name, value);
        }

        /// <summary>
        /// Select show card command.
        /// </summary>
        public ICommand SelectShowCardCommand
        {
            get => GetValue(c => c.SelectShowCardCommand);
            set => SetValue(c => c.SelectShowCardCommand, value);
        }

        /// <summary>
        /// Shows in the show card.
        /// </summary>
        public ConcurrentObservableCollection<ShowCardShowViewModel> ShowCardShows
        {
            get => GetValue(c => c.ShowCardShows);
            set => SetValue(c => c.ShowCardShows, value);
        }

        /// <summary>
        /// Missions and modes covered in the show card.
        /// </summary>
        public ConcurrentObservableCollection<MissionsCoveredViewModel> MissionsCovered
        {
            get => GetValue(c => c.MissionsCovered);
            set => SetValue(c => c.MissionsCovered, value);
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Converts view model to a data model object.
        /// </summary>
        /// <param name="facilityId">The facility identifier.</param>
        /// <returns></returns>
        public ShowCard ToShowCard(Guid facilityId)
        {
            var showCard = new ShowCard
            {
                Id = Id,
                Name = Name,
                FacilityId = facilityId
            };

            showCard.ShowCardShows = new List<ShowCardShow>();

            // Only enabled rows are saved, so a disabled row means the card does not hold that
            // show.
            foreach (var showCardShowViewModel in ShowCardShows.Where(
                         x => x.Enabled))
            {
                var showCardShow = new ShowCardShow
                {
                    ShowId = showCardShowViewModel.ShowId,
                    ShowCardId = showCardShowViewModel.ShowCardId
                };

                showCard.ShowCardShows.Add(showCardShow);
            }

            return showCard;
        }

        /// <summary>
        /// Populates the missions covered.
        /// </summary>
        private void PopulateMissionsCovered()
        {
            // The list is rebuilt from scratch on every change, so entries never carry over from
            // an earlier state.
            MissionsCovered.Clear();

            // If any row covers all game modes, even a disabled one, every game mode type without
            // TargetGameModeAttribute is listed, sorted by display text.
            if (ShowCardShows.Any(x => x.AllGameModesEnabled))
            {
                // All game types covered
                MissionsCovered.AddRange(EnumDisplay<GameModeType>
                    .ToListWithoutAttribute(
                        typeof(TargetGameModeAttribute))
                    .OrderBy(x => x.Display)
                    .Select(x => new MissionsCoveredViewModel(x.Value)));
            }
            else
            {
                // Find all enabled show card shows, group by game mode type.
                foreach (var showCardShow in ShowCardShows
                             .Where(x => x.Enabled)
                             .OrderBy(x => x.GameModeType))
                {
                    // If the missions covered does not contain the game mode type of the show card show, add it.
                    if (MissionsCovered.All(x => x.GameModeType != showCardShow.GameModeType))
                    {
                        // One entry per game mode type, even when several enabled shows share it.
                        // Example: two enabled shows in one mode and one in another give two
                        // entries.
                        MissionsCovered.Add(new MissionsCoveredViewModel(showCardShow.GameModeType));
                    }
                }
            }

            // Counts are reset before the second pass, so a count only reflects the rows counted
            // in that pass.
            MissionsCovered.ForEach(x => x.Count = 0);

            // Iterate again, incrementing the count (based on game mode type) on the MissionsCovered object.
            foreach (var showCardShow in ShowCardShows
                         .Where(x => x.Enabled))
            {
                // A show covering all game modes adds one to every entry. Example: one all-modes
                // show and two single-mode shows in mode A give A a count of 3.
                if (showCardShow.AllGameModesEnabled)
                {
                    // If all game modes are enabled the show card shows will count for each missions covered game mode type.
                    MissionsCovered.ForEach(x => x.Count++);
                }
                else
                {
                    // Increment count for that specific game mode type.
                    var missionsCovered = MissionsCovered.First(x =>
                        x.GameModeType == showCardShow.GameModeType);

                    missionsCovered.Count++;
                }
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the ShowCardShowPropertyChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ShowCardShowPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only Enabled changes affect coverage, so other property changes are ignored.
            if (e.PropertyName == GetPropertyName<ShowCardShowViewModel>(c => c.Enabled))
            {
                PopulateMissionsCovered();
            }
        }

        /// <summary>
        /// Removes the property changed events.
        /// </summary>
        public void RemovePropertyChangedEvents()
        {
            // Call this before dropping the card. Otherwise the rows keep a reference to it
            // through the handler.
            ShowCardShows.ForEach(x => x.PropertyChanged -= ShowCardShowPropertyChanged);
        }
        #endregion
    }
}
