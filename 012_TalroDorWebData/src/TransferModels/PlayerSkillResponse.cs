/*
 * Carries a player id and a skill level; the parameterless constructor leaves both at zero.
 */
namespace TalroDor.Web.Data.TransferModels
{
    public class PlayerSkillResponse
    {
        public PlayerSkillResponse()
        {
        }

        public PlayerSkillResponse(int playerId, double skillLevel)
        {
            PlayerId = playerId;
            PlayerSkillLevel = skillLevel;
        }

        public int PlayerId { get; set; }
        public double PlayerSkillLevel { get; set; }
    }
}
