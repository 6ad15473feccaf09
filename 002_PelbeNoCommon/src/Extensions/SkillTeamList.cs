/*
 * Holds the teams of one candidate split, with the last team as a pool that starts with the
 * entries and the others empty. Add moves an entry from the pool into a chosen team.
 * AverageDifference, MaxPrimaryTeamSize and IsValidOption then score the split. Clone copies each
 * team, so the copy can change without touching this list.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace PelbeNo.Common.Extensions
{
    public class SkillTeamList : IEnumerable<SkillTeam>, ICloneable, IEquatable<SkillTeamList>
    {
        private readonly List<SkillTeam> _lists = new List<SkillTeam>();
        private readonly int _lastTeamIndex;

        public SkillTeamList(SkillTeam startTeam, int teamCount)
        {
            // With teamCount 3 this adds two empty teams and puts the start-team clone at index 2.
            // A count of 1 or less gives only the pool.
            for (int i = 0; i < teamCount - 1; i++)
            {
                _lists.Add(new SkillTeam());
            }

            _lists.Add(startTeam.Clone());
            _lastTeamIndex = _lists.Count - 1;
        }

        public SkillTeamList(List<SkillTeam> lists)
        {
            foreach (var l in lists)
            {
                // Each team is cloned, so the new list shares no SkillTeam with the source.
                _lists.Add(l.Clone());
            }

            _lastTeamIndex = _lists.Count - 1;
        }

        public double AverageDifference
        {
            get
            {
                // A single team scores double.MaxValue, the worst possible difference.
                if (_lists.Count == 1)
                {
                    return double.MaxValue;
                }

                if (_lists.Count == 2)
                {
                    return Math.Abs(_lists[0].Average - _lists[1].Average);
                }

                // Otherwise, averages the absolute gaps between team averages over the pairs that
                // GetPermutations(2) returns.
                return _lists.Select(x => x.Average).GetPermutations(2).Select(x => x.ToArray()).Select(c => Math.Abs(c[0] - c[1])).Average();

            }
        }


        public int MaxPrimaryTeamSize
        {
            get
            {
                // Gives the largest team size outside the pool. With one or two teams, it gives
                // the first team's size. Sizes 4, 5, 2 give 5.
                if (_lists.Count <= 2)
                {
                    return _lists[0].PlayerCount;
                }
                return _lists.Take(_lists.Count - 1).Max(x => x.PlayerCount);
            }
        }

        public bool IsValidOption()
        {
            var teamSize = _lists.Max(x => x.PlayerCount);
            // Every team, pool included, must be at the largest size or one below it: sizes 4, 3,
            // 4 pass, and 4, 2 fail.
            return _lists.All(x => x.PlayerCount == teamSize || x.PlayerCount == teamSize - 1);
        }

        public void Add(SkillPlayerOrGroup element, int index)
        {
            _lists[index].Add(element);
            _lists[_lastTeamIndex].Remove(element);
        }

        public string GetSums()
        {
            return string.Join(" vs ", _lists.Select(x => x.Sum));
        }

        public string GetIndexes()
        {
            return string.Join(" vs ", _lists.Select(x => x.GetTags()));
        }

        public string GetValues()
        {
            return string.Join(" vs ", _lists.Select(x => x.GetValues()));
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        public SkillTeamList Clone()
        {
            return new SkillTeamList(_lists);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<SkillTeam> GetEnumerator()
        {
            return _lists.GetEnumerator();
        }

        public bool Equals(SkillTeamList other)
        {
            return other.GetHashCode() == GetHashCode();
        }

        public override int GetHashCode()
        {
            // XORs the hashes of every team except the pool. XOR ignores order, so the same teams
            // in other slots hash alike.
            return _lists.Take(_lists.Count - 1).Select(x => x.GetHashCode()).Aggregate((start, next) => start ^ next);
        }

        public override string ToString()
        {
            return GetValues();
        }
    }
}
