/*
 * Confirms and records which teams won a match. In manual selection mode, the constructor builds
 * one tickable option for each team shown with players. Then, unless the match is mobile, it shows
 * a yes/no box, or for business client test matches it sets Yes without asking. The caption names
 * the single winner, a tie, or asks which teams won. UpdateWinner later sets a team's Winner from
 * the user's ticks in manual mode, or from the score model's winners otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using PelbeNo.Common;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Enums;
using PelbeNo.Windows.Services;

namespace TalroDor.Desktop.ViewModels
{
    public class WinningMatchTeamValidator
    {
        private readonly MatchStandardPageViewModel _matchStandardPageViewModel;

        private readonly List<MessageBoxOption> _messageBoxOptions;

        private readonly IMessageBoxService _messageBoxService = Container.GetObject<IMessageBoxService>();

        public WinningMatchTeamValidator(MatchStandardPageViewModel matchStandardPageViewModel)
        {
            // Must be assigned first, because building the options reads IsManualSelection, which
            // uses this field.
            _matchStandardPageViewModel = matchStandardPageViewModel;

            // ToList creates the option objects once. The same instances are passed to the dialog
            // and read later by OptionWasSelected; a lazy sequence would create fresh options on
            // each pass.
            _messageBoxOptions = GetMessageBoxOptions(_matchStandardPageViewModel.Teams).ToList();

            // For mobile matches no box is shown and CustomMessageBoxResult keeps its default
            // value.
            if (_matchStandardPageViewModel.IsMobile)
            {
                return;
            }

            if (_matchStandardPageViewModel.MatchType != MatchType.Business_Client_Test)
            {
                CustomMessageBoxResult = _messageBoxService.ShowOptioned(Caption, _messageBoxOptions, CustomMessageBoxButtons.YES_NO);
            }
            else
            {
                // Business client test matches skip the prompt and are treated as confirmed.
                CustomMessageBoxResult = CustomMessageBoxResult.Yes;
            }
        }

        /// <summary>
        /// Manual mode asks which teams won. Exactly one winner gives "Name" plus TeamWins. Zero or
        /// two or more winners both give Tie.
        /// </summary>
        public string Caption
        {
            get
            {
                if (IsManualSelection)
                {
                    return PelbeNo.Common.Languages.DisplayResources.WhichTeamsWon;
                }

                // Count and First each call GetMatchWinners again through the property.
                if (WinningMatchTeamViewModels.Count() == 1)
                {
                    return WinningMatchTeamViewModels.First().Name + " " + PelbeNo.Common.Languages.DisplayResources.TeamWins;
                }

                return PelbeNo.Common.Languages.DisplayResources.Tie;
            }
        }

        public CustomMessageBoxResult CustomMessageBoxResult { get; private set; }
        
        public bool IsManualSelection
        {
            get
            {
                // Either the winning mode or the score model's own flag turns on manual selection.
                return _matchStandardPageViewModel.WinningMode == WinningMode.Manual_Teams_Win || _matchStandardPageViewModel.ScoreViewModel.AllowManualWinSelection;
            }
        }

        public IEnumerable<MatchTeamViewModel> WinningMatchTeamViewModels
        {
            get
            {
                return _matchStandardPageViewModel.ScoreViewModel.GetMatchWinners();
            }
        }

        public bool OptionWasSelected(MatchTeamViewModel matchTeamViewModel)
        {
            // A team that has no option, because it has no players or because the mode is not
            // manual, counts as not selected.
            return _messageBoxOptions.FirstOrDefault(x => x.MatchTeamViewModel == matchTeamViewModel)?.Selected ?? false;
        }

        public List<MessageBoxOption> GetMessageBoxOptions()
        {
            return _messageBoxOptions;
        }

        public bool WinningTeamsContain(MatchTeamViewModel matchTeamViewModel)
        {
            return WinningMatchTeamViewModels.Contains(matchTeamViewModel);
        }

        private MessageBoxOption GetMessageBoxOption(MatchTeamViewModel matchTeamViewModel)
        {
            // Each option starts ticked when the score model already counts its team among the
            // winners.
            return new MessageBoxOption(matchTeamViewModel, WinningTeamsContain(matchTeamViewModel));
        }

        //HACK: We don't want to ask about winners with teams that don't have players ex: Security in Milsim 
        private IEnumerable<MessageBoxOption> GetMessageBoxOptions(IEnumerable<MatchTeamViewModel> matchTeamViewModels)
        {
            if (!IsManualSelection)
            {
                // Outside manual mode the list is empty, so the box shows only the caption.
                return new MessageBoxOption[0];
            }
            return matchTeamViewModels.Where(x => x.IsDisplayTypePlayers).Select(GetMessageBoxOption);
        }

        public void UpdateWinner(MatchTeamViewModel matchTeamViewModel)
        {
            // Call after the dialog. In manual mode the user's ticks decide; otherwise the score
            // model's winners decide.
            matchTeamViewModel.Winner = IsManualSelection ? OptionWasSelected(matchTeamViewModel) : WinningTeamsContain(matchTeamViewModel);
        }

        public class MessageBoxOption : IMessageBoxOption
        {
            public MessageBoxOption(MatchTeamViewModel matchTeamViewModel, bool selected)
            {
                MatchTeamViewModel = matchTeamViewModel;
                // Brush and team color are copied when the option is created, so later changes on
                // the team do not reach the option.
                SelectedBrush = matchTeamViewModel.ColorBrush;
                TeamColor = matchTeamViewModel.TeamColor;
                Selected = selected;
            }

            public MatchTeamViewModel MatchTeamViewModel { get; }

            public string Display => MatchTeamViewModel.Name;

            public System.Guid MatchTeamId => MatchTeamViewModel.Id;

            public bool Selected { get; set; }

            public Brush SelectedBrush { get; set; }

            public TeamColor TeamColor { get; set; }
        }
    }
}
