/*
 * Collects what an automatic email needs for one recipient: a ranking, session summary, survey,
 * aggregate summary or mailing entry. It derives the player, address and ids from whichever of
 * these are set.
 */
using System;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class AutomaticEmailRecipientTransportModel
    {
        public GlobalPlayerRanking GlobalPlayerRanking { get; set; }
        public FacilitySessionSummaryPlayerTransportModel SessionSummary { get; set; }

        public FacilitySessionSummaryPlayerSurvey Survey { get; set; }

        public PlayerAggregateSummary AggregateSummary { get; set; }

        public MailingEmail MailingEmail { get; set; }

        public Player Player
        {
            // The ranking's player wins. The session summary's player is used only when there is
            // no ranking or it has no player.
            get { return GlobalPlayerRanking?.Player ?? SessionSummary?.FacilitySessionSummaryPlayer?.Player; }
        }

        public string EmailAddress
        {
            // A player without a User throws here. A player whose User has a null email falls back
            // to MailingEmail.
            get { return Player?.User.Email ?? MailingEmail?.EmailAddress; }
        }

        public int? UserId
        {
            get { return Player?.UserId; }
        }

        public Guid LookupIdentifier
        {
            // Prefers the user's alternate identifier. When there is no player, MailingEmail must
            // be set, or this throws.
            get { return Player?.User.AlternateIdentifier ?? MailingEmail.Id; }
        }

        public Guid? ReservationCodeId { get; set; }
        public Guid? ReservationId { get; set; }
    }
}
