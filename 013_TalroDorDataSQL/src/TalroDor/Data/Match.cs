/*
 * Defines the stored match: its settings, timing, ownership and upload state as scalar properties,
 * its game mode, teams and events as navigation properties, and a copy constructor. MatchService
 * uses the copy constructor when inserting a new match row, and reads Completed and UploadState to
 * tell finished and uploaded matches apart.
 */
using TalroDor.Data.Transports;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    public class Match : Entity
    {
        public Int32 Duration { get; set; }
        /// <summary>
        /// Set from the incoming match when MatchService completes it.
        /// </summary>
        public TimeSpan? ActualDuration { get; set; }
        public Boolean IsRanked { get; set; }
        public Boolean HasStats { get; set; }
        public Boolean HasMusic { get; set; }
        public Int32? Countdown { get; set; }
        public Boolean FriendlyFire { get; set; }
        public Int32? DefendingTeam { get; set; }
        public Int32? Order { get; set; }
        public Boolean IsTeamOnly { get; set; }
        public Boolean IsFreePlay { get; set; }
        public DateTime? Started { get; set; }
        /// <summary>
        /// Null while the match is open; MatchService stamps it with UTC time on completion and
        /// uses HasValue to separate finished matches from open ones.
        /// </summary>
        public DateTime? Completed { get; set; }
        public GameModeType GameModeType { get; set; }
        public Guid? GameModeId { get; set; }
        public MatchType MatchType { get; set; }
        public Singles SinglesPlayer { get; set; }
        public Guid LicensedFacilityId { get; set; }
        public Guid? MissionCardId { get; set; }
        /// <summary>
        /// Matches sharing this id form one mission card group; GetLastMissionCardMatches returns
        /// all completed matches of the latest group.
        /// </summary>
        public Guid? MissionCardGroupId { get; set; }
        public WinningMode WinningMode { get; set; }
        public ElimType? ElimType { get; set; }
        public MatchUploadedState UploadState { get; set; }
        public Guid FacilitySessionId { get; set; }
        public DateTime? FacilitySessionDateTime { get; set; }
        public Int32? RevisionNumber { get; set; }
        public Guid? PlayArenaId { get; set; }
        public virtual GameMode GameMode { get; set; }
        public virtual ICollection<MatchTeam> MatchTeams { get; set; }
        public virtual ICollection<MatchEvent> MatchEvents { get; set; }
        public Int32? SentToChallongeState { get; set; }

        public Match() : base() { }
        /// <summary>
        /// Copies every scalar property. When the source has no GameMode the copy stops there,
        /// leaving teams and events unset even if the source has them.
        /// </summary>
        public Match(Match source) : base(source)
        {
            Duration = source.Duration;
            ActualDuration = source.ActualDuration;
            HasStats = source.HasStats;
            HasMusic = source.HasMusic;
            IsRanked = source.IsRanked;
            Countdown = source.Countdown;
            FriendlyFire = source.FriendlyFire;
            DefendingTeam = source.DefendingTeam;
            Order = source.Order;
            IsTeamOnly = source.IsTeamOnly;
            IsFreePlay = source.IsFreePlay;
            Started = source.Started;
            Completed = source.Completed;
            GameModeType = source.GameModeType;
            GameModeId = source.GameModeId;
            MatchType = source.MatchType;
            SinglesPlayer = source.SinglesPlayer;
            LicensedFacilityId = source.LicensedFacilityId;
            MissionCardId = source.MissionCardId;
            MissionCardGroupId = source.MissionCardGroupId;
            WinningMode = source.WinningMode;
            ElimType = source.ElimType;
            UploadState = source.UploadState;
            FacilitySessionId = source.FacilitySessionId;
            FacilitySessionDateTime = source.FacilitySessionDateTime;
            RevisionNumber = source.RevisionNumber;
            PlayArenaId = source.PlayArenaId;
            SentToChallongeState = source.SentToChallongeState;

            if (source.GameMode == null) { return; }
            GameMode = new GameMode(source.GameMode);

            if (source.MatchTeams == null) { return; }
            // Teams are copied with this match as their parent; without teams, events are not
            // carried over either.
            MatchTeams = new List<MatchTeam>(source.MatchTeams.Select(mt => new MatchTeam(mt, this)));
            if (source.MatchEvents.IsNullOrEmpty()) { return; }
            // Events are not copied: the source's own event objects are repointed to this match
            // and shared by both matches' lists.
            foreach (MatchEvent e in source.MatchEvents)
            {
                e.Match = this;
            }
            MatchEvents = new List<MatchEvent>(source.MatchEvents);
        }
    }
}
