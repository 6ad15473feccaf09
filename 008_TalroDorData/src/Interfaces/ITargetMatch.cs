/*
 * Adds each target game's score to ITargetMatch: rounds, sequences, or good and bad hits against
 * totals. The assault and course variants add nothing beyond the shared tactical counts.
 */
using TalroDor.Common.Interfaces;

namespace TalroDor.Data.Interfaces
{
	public interface ITargetMatchShootingGallery : ITargetMatch
	{
		int SuccessfulRounds { get; }
	}

	public interface ITargetMatchSimonSays : ITargetMatch
	{
		double SequencesCompleted { get; }
	}

	public interface ITargetMatchTactical : ITargetMatch
	{
		int BadGuyHits { get; }
		int GoodGuyHits { get; }
		int TotalBadGuys { get; }
		int TotalGoodGuys { get; }
	}

	public interface ITargetMatchTacticalAssault : ITargetMatchTactical
	{
	}

	public interface ITargetMatchTacticalCourse : ITargetMatchTactical
	{
	}
}
