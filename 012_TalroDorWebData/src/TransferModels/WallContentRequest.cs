/*
 * Request for a player's wall content in a given session mode, with an optional last request time.
 * All values come from the constructor, and PlayerId and LastRequestDateTime cannot be changed
 * afterward.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class WallContentRequest
    {
        public WallContentRequest(int playerId, SessionMode sessionMode, DateTime? lastRequestDateTime)
        {
            PlayerId = playerId;
            SessionMode = sessionMode;
            LastRequestDateTime = lastRequestDateTime;
        }

        public DateTime? LastRequestDateTime { get; }

        public int PlayerId { get; }

        public SessionMode SessionMode { get; private set; }
    }
}
