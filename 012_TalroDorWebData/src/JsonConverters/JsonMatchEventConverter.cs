/*
 * Picks the concrete MatchEvent subclass for a JSON object by checking which marker property it
 * contains, testing them in a fixed order.
 */
using System;
using Newtonsoft.Json.Linq;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.JsonConverters
{
    public class JsonMatchEventConverter : JsonCreationConverter<MatchEvent>
    {
        protected override MatchEvent Create(Type objectType, JObject jsonObject)
        {
            // The order of checks decides ties: an object with both ShooterMatchPlayerId and
            // EquipmentDeviceType becomes a MatchEventHit. A property whose value is an explicit
            // JSON null still counts as present.
            if (jsonObject["ShooterMatchPlayerId"] != null)
            {
                return new MatchEventHit();
            }
            if (jsonObject["EquipmentDeviceType"] != null)
            {
                return new MatchEventHitEquipment();
            }
            if (jsonObject["CauseType"] != null)
            {
                return new MatchEventRespawn();
            }
            // The message reports the requested type, not the JSON content, so a payload with no
            // known marker gets the same text whatever it contains.
            throw new ApplicationException(string.Format("The given match event type {0} is not supported!", objectType));
        }
    }
}
