/*
 * Keeps a named tally of kills and deaths. AddKill and AddDeath change the instance and return it
 * so calls chain. For example, new DominationKill("A", 0, 0).AddKill().AddKill(3) ends with Kills
 * at 4.
 */
namespace TalroDor.Desktop.ViewModels
{
    public class DominationKill
    {
        public DominationKill(string name, int kills, int deaths)
        {
            Name = name;
            Kills = kills;
            Deaths = deaths;
        }

        public string Name { get; private set; }
        public int Kills { get; private set; }
        public int Deaths { get; private set; }

        public DominationKill AddKill(int kills = 1)
        {
            Kills += kills;

            return this;
        }

        public DominationKill AddDeath(int deaths = 1)
        {
            Deaths += deaths;

            return this;
        }
    }
}
