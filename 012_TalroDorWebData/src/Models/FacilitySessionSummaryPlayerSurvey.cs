/*
 * Entity for one player's post-session survey, and it shares its primary key with the
 * FacilitySessionSummaryPlayer it belongs to. There are seven numeric ratings, each paired with a
 * free-text comment, plus favorite and least-favorite game modes and an optional completion time.
 * Every rating starts at -1 when the object is built. The count property reports how many of the
 * seven ratings sit at or below the negative threshold.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
	public class FacilitySessionSummaryPlayerSurvey
	{
		/// <summary>
		/// The threshold is inclusive: a rating of exactly 5 counts as negative.
		/// </summary>
		private const int NegativeAnswerThreshold = 5;

		public FacilitySessionSummaryPlayerSurvey()
		{
			// -1 is the starting value for each rating until one is set.
			CleanlinessValue = -1;
			ExplainValue = -1;
			FriendlinessFrontDeskValue = -1;
			FriendlinessJudgeValue = -1;
			PlayValue = -1;
			RecommendValue = -1;
			SignUpValue = -1;
		}

		public string CleanlinessComment { get; set; }
		public int CleanlinessValue { get; set; }
		public string Comment { get; set; }
		public string ExplainComment { get; set; }
		public int ExplainValue { get; set; }

		/// <summary>
		/// Foreign Key is actually primary key of this entity as well.
		/// </summary>
		[Key]
		[ForeignKey("FacilitySessionSummaryPlayer")]
		public Guid FacilitySessionSummaryPlayerId { get; set; }
		public virtual FacilitySessionSummaryPlayer FacilitySessionSummaryPlayer { get; set; }

		public string FriendlinessFrontDeskComment { get; set; }
		public int FriendlinessFrontDeskValue { get; set; }
		public string FriendlinessJudgeComment { get; set; }
		public int FriendlinessJudgeValue { get; set; }
		public string LeastFavoriteComment { get; set; }
		public GameModeType LeastFavoriteGameModeType { get; set; }
		public string MostFavoriteComment { get; set; }
		public GameModeType MostFavoriteGameModeType { get; set; }
		public string PlayComment { get; set; }
		public int PlayValue { get; set; }
		public string RecommendComment { get; set; }
		public int RecommendValue { get; set; }
		public string SignUpComment { get; set; }
		public int SignUpValue { get; set; }

		public DateTime? CompletedOn { get; set; }

	    /// <summary>
	    /// Checks all seven ratings against the threshold. Ratings of 9, 5, 2, 8, 10, 7 and 6 give
	    /// 2. A rating still at its starting -1 is also at or below 5, so it is counted too.
	    /// </summary>
	    public int CountAnswersAtOrBelowNegativeAnswerThreshold
	    {
	        get
	        {
	            int negatives = 0;
	            if (CleanlinessValue <= NegativeAnswerThreshold) { negatives++; }
	            if (ExplainValue <= NegativeAnswerThreshold) { negatives++; }
	            if (FriendlinessFrontDeskValue <= NegativeAnswerThreshold) { negatives++; }
	            if (FriendlinessJudgeValue <= NegativeAnswerThreshold) { negatives++; }
	            if (PlayValue <= NegativeAnswerThreshold) { negatives++; }
	            if (RecommendValue <= NegativeAnswerThreshold) { negatives++; }
	            if (SignUpValue <= NegativeAnswerThreshold) { negatives++; }

	            return negatives;
	        }
	    }
	}
}
