/*
 * Carries a player's post-session survey together with the game mode choices, an edit flag and an
 * optional message. The short constructor starts an editable, empty survey, and Error builds a
 * non-editable result carrying only a message. UpdateFacilitySessionSummaryPlayerSurvey copies the
 * answers onto another survey object. IsValid checks that no rating is negative.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class SessionSurveyTransport
    {
        /// <summary>
        /// Editable, with no message and a new, empty survey.
        /// </summary>
        public SessionSurveyTransport(IEnumerable<GameModeType> gameModeTypes, Guid id, Guid facilityId)
            : this(true, string.Empty, gameModeTypes, new FacilitySessionSummaryPlayerSurvey(), id, facilityId)
        {

        }

        public SessionSurveyTransport(bool canEdit, string message, IEnumerable<GameModeType> gameModeTypes, FacilitySessionSummaryPlayerSurvey facilitySessionSummaryPlayerSurvey, Guid id, Guid facilityId)
        {
            Id = id;
            FacilityId = facilityId;
            CanEdit = canEdit;
            Message = message;
            GameModeTypes = gameModeTypes;
            FacilitySessionSummaryPlayerSurvey = facilitySessionSummaryPlayerSurvey;
        }

        public bool CanEdit { get; private set; }

        public Guid FacilityId { get; set; }

        public Coupon Coupon { get; set;}

        public bool HasCoupon { get { return Coupon != null; } }

        public FacilitySessionSummaryPlayerSurvey FacilitySessionSummaryPlayerSurvey { get; private set; }

        public IEnumerable<GameModeType> GameModeTypes { get; private set; }

        public string Message { get; private set; }

        public string ToAddress { get; set; }

        public Guid Id { get; set; }

        /// <summary>
        /// Produces a non-editable result with empty game modes and Guid.Empty ids. Its survey is
        /// null, so UpdateFacilitySessionSummaryPlayerSurvey and IsValid throw
        /// NullReferenceException on it.
        /// </summary>
        public static SessionSurveyTransport Error(string message)
        {
            return new SessionSurveyTransport(false, message, Enumerable.Empty<GameModeType>(), null, Guid.Empty, Guid.Empty);
        }

        /// <summary>
        /// The copy runs from this instance's survey into other, not the reverse. Only the listed
        /// comment, rating and game mode fields are written, and any other fields of other are left
        /// unchanged.
        /// </summary>
        public void UpdateFacilitySessionSummaryPlayerSurvey(FacilitySessionSummaryPlayerSurvey other)
        {
            other.CleanlinessComment = FacilitySessionSummaryPlayerSurvey.CleanlinessComment;
            other.CleanlinessValue = FacilitySessionSummaryPlayerSurvey.CleanlinessValue;
            other.Comment = FacilitySessionSummaryPlayerSurvey.Comment;
            other.ExplainComment = FacilitySessionSummaryPlayerSurvey.ExplainComment;
            other.ExplainValue = FacilitySessionSummaryPlayerSurvey.ExplainValue;
            other.FriendlinessFrontDeskComment = FacilitySessionSummaryPlayerSurvey.FriendlinessFrontDeskComment;
            other.FriendlinessFrontDeskValue = FacilitySessionSummaryPlayerSurvey.FriendlinessFrontDeskValue;
            other.FriendlinessJudgeComment = FacilitySessionSummaryPlayerSurvey.FriendlinessJudgeComment;
            other.FriendlinessJudgeValue = FacilitySessionSummaryPlayerSurvey.FriendlinessJudgeValue;
            other.LeastFavoriteComment = FacilitySessionSummaryPlayerSurvey.LeastFavoriteComment;
            other.LeastFavoriteGameModeType = FacilitySessionSummaryPlayerSurvey.LeastFavoriteGameModeType;
            other.MostFavoriteComment = FacilitySessionSummaryPlayerSurvey.MostFavoriteComment;
            other.MostFavoriteGameModeType = FacilitySessionSummaryPlayerSurvey.MostFavoriteGameModeType;
            other.PlayComment = FacilitySessionSummaryPlayerSurvey.PlayComment;
            other.PlayValue = FacilitySessionSummaryPlayerSurvey.PlayValue;
            other.RecommendComment = FacilitySessionSummaryPlayerSurvey.RecommendComment;
            other.RecommendValue = FacilitySessionSummaryPlayerSurvey.RecommendValue;
            other.SignUpComment = FacilitySessionSummaryPlayerSurvey.SignUpComment;
            other.SignUpValue = FacilitySessionSummaryPlayerSurvey.SignUpValue;
        }

        /// <summary>
        /// True only when all seven rating values are zero or more, so a single -1 among them fails
        /// the check. Comments and the favorite and least favorite game mode fields are not
        /// checked.
        /// </summary>
        public bool IsValid()
        {
            return new[] {
                FacilitySessionSummaryPlayerSurvey.CleanlinessValue, 
                FacilitySessionSummaryPlayerSurvey.ExplainValue,
                FacilitySessionSummaryPlayerSurvey.FriendlinessFrontDeskValue,
                FacilitySessionSummaryPlayerSurvey.FriendlinessJudgeValue,
                FacilitySessionSummaryPlayerSurvey.PlayValue,
                FacilitySessionSummaryPlayerSurvey.RecommendValue,
                FacilitySessionSummaryPlayerSurvey.SignUpValue
            }.All(x => x >= 0);
        }
    }
}
