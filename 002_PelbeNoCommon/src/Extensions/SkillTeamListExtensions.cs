/*
 * Builds SkillTeamList combinations one skill at a time. After each skill it drops any combination
 * whose MaxPrimaryTeamSize exceeds maxTeamSize.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Collections;

namespace PelbeNo.Common.Extensions
{
    public static class SkillTeamListExtensions
    {
        public static List<SkillTeamList> GetSkillTeamCombinations(this IEnumerable<SkillPlayerOrGroup> skills,
            int maxTeamSize, int teamCount)
        {
            var skillTeam = new SkillTeam();
            skills.ForEach(skillTeam.Add);
            var combinations = new List<SkillTeamList>();
            foreach (var skill in skillTeam)
            {
                // ct is read first so that clones added in this pass are not cloned again. Each
                // existing combination stays unchanged and gains teamCount - 1 clones, with the
                // skill added at index 0 up to teamCount - 2. With two teams and skills s1, s2
                // this gives {s1@0}, then {s1@0}, {s1@0,s2@0}, {s2@0}.
                var ct = combinations.Count;
                for (var i = 0; i < ct; i++)
                {
                    for (var oi = 0; oi < teamCount - 1; oi++)
                    {
                        var cloned = combinations[i].Clone();
                        cloned.Add(skill, oi);
                        combinations.Add(cloned);
                    }
                }

                var newSkillTeamList = new SkillTeamList(skillTeam, teamCount) { { skill, 0 } };
                combinations.Add(newSkillTeamList);
                combinations.RemoveAll(x => x.MaxPrimaryTeamSize > maxTeamSize);

                if (teamCount > 2)
                {
                    // Distinct relies on SkillTeamList's own equality and runs only for more than
                    // two teams.
                    combinations = combinations.Distinct().ToList();
                }
            }

            return combinations;
        }
    }
}
