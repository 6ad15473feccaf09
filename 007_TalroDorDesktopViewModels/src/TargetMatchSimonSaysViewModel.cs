/*
 * Holds one Simon Says target match as bindable properties, each read and written through the base
 * class's GetValue/SetValue by property expression. Instances come only from the nested Builder:
 * the private constructor copies the builder's values. A caller creates a Builder, which seeds a
 * new Guid and the current local time, applies one or more Set overloads, and then calls Build.
 * Rank and Score are not copied from the builder and have to be assigned on the built instance.
 */
using TalroDor.Common.Enums;
using TalroDor.Data;
using TalroDor.Desktop.ViewModels.Helpers;
using PelbeNo.Common.Languages;
using PelbeNo.Windows.ViewModels;
using System;
using System.Linq;

namespace TalroDor.Desktop.ViewModels
{
    public class TargetMatchSimonSaysViewModel : BaseViewModel<TargetMatchSimonSaysViewModel>
    {

        /// <summary>
        /// Copies six builder values; Rank and Score are left for the caller to set after Build.
        /// </summary>
        private TargetMatchSimonSaysViewModel(Builder builder)
        {
            SequencesCompleted = builder.SequencesCompleted;
            SpeedSeconds = builder.SpeedSeconds;
            Id = builder.Id;
            Created = builder.Created;
            Level = builder.Level;
            PlayerName = builder.PlayerName;

        }


        public DateTime Created
        {
            get { return GetValue(c => c.Created); }
            set { SetValue(c => c.Created, value); }
        }


        public Guid Id
        {
            get { return GetValue(c => c.Id); }
            set { SetValue(c => c.Id, value); }
        }



      

        public TargetMatchLevel Level
        {
            get { return GetValue(c => c.Level); }
            set { SetValue(c => c.Level, value); }
        }

 

    
        public string PlayerName
        {
            get { return GetValue(c => c.PlayerName); }
            set { SetValue(c => c.PlayerName, value); }
        }

        public int Rank
        {
            get { return GetValue(c => c.Rank); }
            set { SetValue(c => c.Rank, value); }
        }

        public double Score
        {
            get { return GetValue(c => c.Score); }
            set { SetValue(c => c.Score, value); }
        }



        public double SequencesCompleted
        {
            get { return GetValue(c => c.SequencesCompleted); }
            set { SetValue(c => c.SequencesCompleted, value); }
        }

        public double SpeedSeconds
        {
            get { return GetValue(c => c.SpeedSeconds); }
            set { SetValue(c => c.SpeedSeconds, value); }
        }

        public string Summary => "0.0 " + DisplayResources.SequencesCompleted;



        /// <summary>
        /// Each Set overload returns the same builder so calls can chain. A later Set overwrites
        /// any values an earlier one wrote.
        /// </summary>
        public class Builder
        {

            /// <summary>
            /// The new Guid and DateTime.Now (local time) persist unless Set(TargetMatchSimonSays)
            /// replaces them with a stored match's Id and Created. The other two overloads leave
            /// them as they are.
            /// </summary>
            public Builder()
            {
             Id = Guid.NewGuid();
             Created = DateTime.Now;
            }
            public DateTime Created
            {
                get;
                private set;
            }

            public Guid Id
            {
                get;
                private set;
            }

            public TargetMatchLevel Level
            {
                get;
                private set;
            }

 

          
            public string PlayerName
            {
                get;
                private set;
            }

            /// <summary>
            /// Auto-properties start at 0, so a builder that only received a level and player name
            /// builds a match with zero sequences and zero speed.
            /// </summary>
            public double SequencesCompleted
            {
                get;
                private set;
            }

            public double SpeedSeconds
            {
                get;
                private set;
            }

            public TargetMatchSimonSaysViewModel Build()
            {
                return new TargetMatchSimonSaysViewModel(this);
            }

            /// <summary>
            /// Loads a stored match and copies all six values, including its identity and creation
            /// time, so the built view model stands for that record.
            /// </summary>
            public Builder Set(TargetMatchSimonSays targetMatchSimonSays)
            {
                SequencesCompleted = targetMatchSimonSays.SequencesCompleted;
                SpeedSeconds = targetMatchSimonSays.SpeedSeconds;
                Id = targetMatchSimonSays.Id;
                Created = targetMatchSimonSays.Created;
                Level = targetMatchSimonSays.Level;
                PlayerName = targetMatchSimonSays.PlayerName;
                return this;
            }

            /// <summary>
            /// Reads the level and player name from the first team of the selected mission. The
            /// null-conditional chain gives null when the setup view model is null, when it has no
            /// selected mission, or when the team list is empty; each of these cases throws, with a
            /// localized UserMessage for display.
            /// </summary>
            public Builder Set(MatchSetupViewModel matchSetupViewModel)
            {
                GameModeTeamViewModel playerTeam = matchSetupViewModel?.SelectedMission
                                                          ?.Teams.FirstOrDefault();
                if (playerTeam is null)
                    throw new CombatDesktopException("ERROR - UNABLE TO ACCESS TARGET TEAM")
                    {
                        UserMessage = DisplayResources.ErrorLoadingTargetMatch
                    };
                Level = playerTeam.TargetMatchLevel;
                PlayerName = playerTeam.PlayerName;
                return this;
            }

            /// <summary>
            /// Sets only the level and player name and keeps the seeded Id and Created.
            /// </summary>
            public Builder Set(string playerName, TargetMatchLevel targetMatchLevel)
            {
                Level = targetMatchLevel;
                PlayerName = playerName;
                return this;
            }
        }
    }
}
