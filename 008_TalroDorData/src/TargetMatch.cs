/*
 * Stores one result for each target game: an abstract base holds the id, creation time, level,
 * player name and speed, and each subclass adds its game's score. Every class has a parameterless
 * constructor that gets a new Id from the base. Each also has a copy constructor that copies
 * fields from the matching interface and keeps the source's Id.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Interfaces;
using System;
using System.ComponentModel.DataAnnotations;
using Attributes = TalroDor.Web.Common.Attributes;

namespace TalroDor.Data
{
	public abstract class TargetMatch : ITargetMatch
	{
		/// <summary>
		/// Only Id is set; Created stays DateTime.MinValue until a caller assigns it.
		/// </summary>
		protected TargetMatch()
		{
			Id = Guid.NewGuid();
		}

		/// <summary>
		/// Copies from any ITargetMatch but leaves IsUploaded at false, so a copy always starts as
		/// not uploaded.
		/// </summary>
		protected TargetMatch(ITargetMatch match)
		{
			Id = match.Id;
			Created = match.Created;
			Level = match.Level;
			PlayerName = match.PlayerName;
			SpeedSeconds = match.SpeedSeconds;
		}
        
		public DateTime Created { get; set; }

		[Key]
		public Guid Id { get; set; }

		public TargetMatchLevel Level { get; set; }

		[Attributes.RequiredLocalized]
		public string PlayerName { get; set; }
		public double SpeedSeconds { get; set; }
		public bool IsUploaded { get; set; }
	}

	public class TargetMatchShootingGallery : TargetMatch, ITargetMatchShootingGallery
	{
		public TargetMatchShootingGallery()
		{
		}

		public TargetMatchShootingGallery(ITargetMatchShootingGallery match) : base(match)
		{
			SuccessfulRounds = match.SuccessfulRounds;
		}

		public int SuccessfulRounds { get; set; }
	}

	public class TargetMatchSimonSays : TargetMatch, ITargetMatchSimonSays
	{
		public TargetMatchSimonSays()
		{
		}

		public TargetMatchSimonSays(ITargetMatchSimonSays match) : base(match)
		{
			SequencesCompleted = match.SequencesCompleted;
		}

		public double SequencesCompleted { get; set; }
	}

	public class TargetMatchTacticalAssault : TargetMatch, ITargetMatchTacticalAssault
	{
		public TargetMatchTacticalAssault()
		{
		}

		public TargetMatchTacticalAssault(ITargetMatchTacticalAssault match) : base(match)
		{
			BadGuyHits = match.BadGuyHits;
			GoodGuyHits = match.GoodGuyHits;
			TotalBadGuys = match.TotalBadGuys;
			TotalGoodGuys = match.TotalGoodGuys;
		}

		public int BadGuyHits { get; set; }
		public int GoodGuyHits { get; set; }
		public int TotalBadGuys { get; set; }
		public int TotalGoodGuys { get; set; }
	}

	public class TargetMatchTacticalCourse : TargetMatch, ITargetMatchTacticalCourse
	{
		public TargetMatchTacticalCourse()
		{
		}

		/// <summary>
		/// The course and assault copy constructors are alike, but each takes only its own
		/// interface, so one tactical kind cannot be copied into the other.
		/// </summary>
		public TargetMatchTacticalCourse(ITargetMatchTacticalCourse match) : base(match)
		{
			BadGuyHits = match.BadGuyHits;
			GoodGuyHits = match.GoodGuyHits;
			TotalBadGuys = match.TotalBadGuys;
			TotalGoodGuys = match.TotalGoodGuys;
		}

		public int BadGuyHits { get; set; }
		public int GoodGuyHits { get; set; }
		public int TotalBadGuys { get; set; }
		public int TotalGoodGuys { get; set; }
	}
}
