/*
 * Pairs a MatchPlayer with a creation timestamp; both properties are freely settable.
 */
using TalroDor.Web.Data.Models;
using System;

namespace TalroDor.Web.Data.TransferModels
{
    public class MatchPlayerMembershipTransportModel
    {
        public MatchPlayer MatchPlayer { get; set; }

        public DateTime CreateDateTime { get; set; }
    }
}
