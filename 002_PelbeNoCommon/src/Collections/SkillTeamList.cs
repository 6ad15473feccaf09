/*
 * Holds a set of skill teams in which the last team acts as a pool. Add moves a player or group
 * into a chosen team and removes it from that last team. Both constructors clone every team passed
 * in, and Clone reuses the list constructor, so copies share no team objects with their source.
 * AverageDifference and IsValidOption judge how balanced a split is. Hashing and equality look
 * only at the teams before the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Collections
{
    public class SkillTeamList : IEnumerable<SkillTeam>, ICloneable, IEquatable<SkillTeamList>
    {
        private readonly int _lastTeamIndex;
        private readonly List<SkillTeam> _lists = new List<SkillTeam>();

        /// <summary>
        /// Example: teamCount 3 gives two empty teams followed by a clone of startTeam, which
        /// becomes the pool at index 2.
        /// </summary>
        public SkillTeamList(SkillTeam startTeam, int teamCount)
        {
            for (var i = 0; i < teamCount - 1; i++)
            {
                _lists.Add(new SkillTeam());
            }

            _lists.Add(startTeam.Clone());

            _lastTeamIndex = _lists.Count - 1;
        }

        public SkillTeamList(List<SkillTeam> lists)
        {
            foreach (var list in lists)
            {
                _lists.Add(list.Clone());
            }

            _lastTeamIndex = _lists.Count - 1;
        }

        public double AverageDifference
        {
            get
            {
                if (_lists.Count == 0)
                {
                    return 0.0;
                }

                if (_lists.Count == 1)
                {
                    return double.MaxValue;
                }

                if (_lists.Count == 2)
                {
                    return Math.Abs(_lists[0].Average - _lists[1].Average);
                }

                // Each pair of team averages from GetPermutations becomes an array, so its first
                // two values can be subtracted.
                var permutation = _lists.Select(x => x.Average).GetPermutations(2).Select(x => x.ToArray());

                if (permutation.Count() <= 1)
                {
                    return 0.0;
                }

                return permutation.Average(x => Math.Abs(x[0] - x[1]));
            }
        }

        /// <summary>
        /// Gives the largest team size, leaving out the last team; with two or fewer teams it is
        /// simply the first team's size.
        /// </summary>
        public int MaxPrimaryTeamSize
        {
            get
            {
                if (_lists.Count <= 2)
                {
                    return _lists[0].PlayerCount;
                }

                return _lists.Take(_lists.Count - 1).Max(x => x.PlayerCount);
            }
        }

        public bool IsValidOption()
        {
            // Example: sizes 3, 3, 2 pass because every team has 3 or 2 players, but 3, 1 fails.
            // The pool team is included in this check.
            var teamSize = _lists.Max(x => x.PlayerCount);

            return _lists.All(x => x.PlayerCount == teamSize || x.PlayerCount == teamSize - 1);
        }

        public void Add(SkillPlayerOrGroup element, int index)
        {
            _lists[index].Add(element);
            _lists[_lastTeamIndex].Remove(element);
        }

        public string GetIndexes()
        {
            return string.Join(" vs ", _lists.Select(x => x.GetTags()));
        }

        public string GetSums()
        {
            return string.Join(" vs ", _lists.Select(x => x.Sum));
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

        /// <summary>
        /// Two lists are equal when their hashes match. The hash is an XOR that skips the pool and
        /// ignores order, so lists differing only in the pool or in team order compare equal.
        /// </summary>
        public bool Equals(SkillTeamList other)
        {
            return other.GetHashCode() == GetHashCode();
        }

        public override int GetHashCode()
        {
            return _lists.Take(_lists.Count - 1).Select(x => x.GetHashCode()).Aggregate((start, next) => start ^ next);
        }

        public override string ToString()
        {
            return GetValues();
        }
    }
}
