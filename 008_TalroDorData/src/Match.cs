/*
 * Records a played match: its game mode link, timing values, type, winning mode, facility session,
 * upload state, order and optional license and mission card ids, together with its teams and
 * events. The default constructor assigns a new Guid and empty team and event lists, while the
 * copy constructor copies only scalar fields and ids. IMatch is implemented explicitly:
 * UploadState becomes an Uploaded flag and the collections are exposed as IEnumerable sequences.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Common.Attributes;
using PelbeNo.Common.Enums;
using TalroDor.Data.Interfaces;

namespace TalroDor.Data
{
	public class Match : IMatch
	{
		public Match()
		{
			Id = Guid.NewGuid();
			MatchTeams = new List<MatchTeam>();
			MatchEvents = new List<MatchEvent>();
		}

		/// <summary>
		/// This is a shallow field copy. The GameMode navigation is not set, and MatchTeams and
		/// MatchEvents stay null rather than empty.
		/// </summary>
		public Match(Match match)
		{
			Id = match.Id;
			Name = match.Name;
			Created = match.Created;
			Duration = match.Duration;
			Countdown = match.Countdown;
			Started = match.Started;
			Completed = match.Completed;
			MatchType = match.MatchType;
			WinningMode = match.WinningMode;
			GameModeType = match.GameModeType;
			FriendlyFire = match.FriendlyFire;
			UploadState = match.UploadState;
			ActualDuration = match.ActualDuration;
			FacilitySessionId = match.FacilitySessionId;
			FacilitySessionDateTime = match.FacilitySessionDateTime;
			GameModeId = match.GameModeId;
			Order = match.Order;
			LicensedFacilityId = match.LicensedFacilityId;
			MissionCardId = match.MissionCardId;
			MissionCardGroupId = match.MissionCardGroupId;
		}

		#region Public Properties

		[Key]
		public Guid Id { get; set; }
		[RequiredLocalized]
		public string Name { get; set; }
		[ForeignKey(nameof(GameMode))]
		public Guid? GameModeId { get; set; }
		public GameMode GameMode { get; set; }
		public DateTime Created { get; set; }
		public DateTime? Started { get; set; }
		public DateTime? Completed { get; set; }
		public long Duration { get; set; }
		public long ActualDuration { get; set; }
		public bool FriendlyFire { get; set; }
		public MatchType MatchType { get; set; }
		public GameModeType GameModeType { get; set; }
		public WinningMode WinningMode { get; set; }
		public Guid? FacilitySessionId { get; set; }
		public DateTime? FacilitySessionDateTime { get; set; }
		public MatchUploadedState UploadState { get; set; }
		public int Order { get; set; }

		#endregion Public Properties

		#region Virtual properties

		public virtual ICollection<MatchTeam> MatchTeams { get; set; }
		public virtual ICollection<MatchEvent> MatchEvents { get; set; }
		public long Countdown { get; set; }
		public Guid? LicensedFacilityId { get; set; }
		public Guid? MissionCardId { get; set; }
		public Guid? MissionCardGroupId { get; set; }
		#endregion

		/// <summary>
		/// True only for MatchUploadedState.Uploaded; any other state reads as false.
		/// </summary>
		bool IMatch.Uploaded => UploadState == MatchUploadedState.Uploaded;
		IEnumerable<IMatchTeam> IMatch.MatchTeams => MatchTeams;
		IEnumerable<Common.Interfaces.IMatchEvent> IMatch.MatchEvents => MatchEvents;
	}
}
