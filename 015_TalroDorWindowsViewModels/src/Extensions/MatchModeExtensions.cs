/*
 * Maps each game mode category to three things: the resource text for its setup page name, a new
 * setup page view model, and a session mode. All three methods throw ArgumentOutOfRangeException
 * for a category they do not list, so a new category needs a case in each.
 */
using System;

using TalroDor.Windows.ViewModels.Enums;

using TalroDor.Common.Enums;

using PelbeNo.Common.Languages;
using PelbeNo.Common.Enums;

namespace TalroDor.Windows.ViewModels.Extensions
{
    public static class MatchModeExtensions
    {
        /// <summary>
        /// Uses resource to get Text value that aligns to a match setup window name
        /// </summary>
        public static string ToPageName(this GameModeCategory gameModeCateogry)
        {
            switch (gameModeCateogry)
            {
                case GameModeCategory.TacticalCustom:
                    return DisplayResources.SetupTacticalCustom;
                case GameModeCategory.TacticalGameMode:
                    return DisplayResources.SetupTacticalMission;
                // HighVolume is named with the Apocalypse setup text, which matches the Apocalypse
                // session mode it maps to in ToSessionMode.
                case GameModeCategory.HighVolume:
                    return DisplayResources.SetupApocalypseMissions;
                case GameModeCategory.DraveZoCustom:
                    return DisplayResources.SetupDraveZoCustom;
                case GameModeCategory.DraveZoGameMode:
                    return DisplayResources.SetupDraveZoMission;
                default:
                    throw new ArgumentOutOfRangeException("gameModeCateogry");
            }
        }

        public static MatchSetupPageViewModel ToMatchSetupPageViewModel(this GameModeCategory gameModeCateogry)
        {
            // The two custom categories share MatchSetupCustomPageViewModel and the two mission
            // categories share MatchSetupGameModePageViewModel, told apart only by the category
            // passed in. HighVolume gets its own page type, built with no arguments. Each call
            // creates a new instance, so callers do not share page state.
            switch (gameModeCateogry)
            {
                case GameModeCategory.TacticalCustom:
                    return new MatchSetupCustomPageViewModel(true, GameModeCategory.TacticalCustom);
                case GameModeCategory.DraveZoCustom:
                    return new MatchSetupCustomPageViewModel(true, GameModeCategory.DraveZoCustom);
                case GameModeCategory.DraveZoGameMode:
                    return new MatchSetupGameModePageViewModel(true, GameModeCategory.DraveZoGameMode);
                case GameModeCategory.TacticalGameMode:
                    return new MatchSetupGameModePageViewModel(true, GameModeCategory.TacticalGameMode);
                case GameModeCategory.HighVolume:
                    return new MatchSetupHighVolumePageViewModel();
                default:
                    throw new ArgumentOutOfRangeException("gameModeCateogry");
            }
        }

        /// <summary>
        /// Two categories map to each of Tactical and DraveZo, so the session mode loses the
        /// custom-versus-mission distinction, and the result cannot be mapped back to one category.
        /// </summary>
        public static PelbeNo.Common.Enums.SessionMode ToSessionMode(this GameModeCategory gameModeCateogry)
        {
            switch (gameModeCateogry)
            {
                case GameModeCategory.TacticalCustom:
                case GameModeCategory.TacticalGameMode:
                    return PelbeNo.Common.Enums.SessionMode.Tactical;
                case GameModeCategory.HighVolume:
                    return PelbeNo.Common.Enums.SessionMode.Apocalypse;
                case GameModeCategory.DraveZoCustom:
                case GameModeCategory.DraveZoGameMode:
                    return PelbeNo.Common.Enums.SessionMode.DraveZo;
                default:
                    throw new ArgumentOutOfRangeException("gameModeCateogry");
            }
        }
    }
}
